/*
 * Extends a LIN schedule table slot for an UnconditionalFrameSlot record without any late
 * initialization. InitializeDataLink stores the typed record pointer and passes it to the base as
 * a generic slot. LINFrame and LINUnconditionalFrame both return the base slot's frame typed as
 * ILINUnconditionalFrame.
 */
using Vector.Util;
using Vector.COMdbLib;
using DataManagement;
using InternalStorage;
using InternalStorage.LIN;

namespace NET
{
    internal abstract class UnconditionalFrameSlotBase : LINScheduleTableSlotBase
    {
        #region Constructors and Destructors

        public unsafe UnconditionalFrameSlotBase()
            : base()
        {
            m_pUnconditionalFrameSlot = null;
        }

        #endregion

        #region Fields and Properties

        private unsafe InternalStorage.LIN.UnconditionalFrameSlot* m_pUnconditionalFrameSlot;

        #endregion

        #region get methods for the properties

        public override ILINFrame LINFrame
        {
            get
            {
                return (LINUnconditionalFrame);
            }
        }

        public virtual ILINUnconditionalFrame LINUnconditionalFrame
        {
            get
            {
                // The cast throws InvalidCastException if the base frame is non-null and not an
                // ILINUnconditionalFrame.
                return (ILINUnconditionalFrame)base.LINFrame;
            }
        }

        #endregion

        #region Methods

        public unsafe void InitializeDataLink(
            InternalStorage.LIN.UnconditionalFrameSlot* dataStruct
        )
        {
            base.InitializeDataLink((InternalStorage.LIN.LINScheduleTableSlot*)dataStruct);

            m_pUnconditionalFrameSlot = dataStruct;
        }

        #endregion
    }
}
