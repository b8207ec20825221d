namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using DataManagement;
    using InternalStorage;
    using Vector.COMdbLib;

    /// <summary>
    /// Common part of the LIN network objects (the IDBNetwork members of the LIN bus).
    /// </summary>
    internal class LinObjectBase : VCOMdbLibObjectImpl, IDisposable
    {
        public LinObjectBase()
        {
        }


        public virtual string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                throw new NotImplementedException(); // issue 7: name string of the LIN bus record
            }
        }


        public virtual string LongName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                throw new NotImplementedException(); // issue 7: long name string of the LIN bus record
            }
        }


        public virtual string Comment
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                throw new NotImplementedException(); // issue 7: comment string of the LIN bus record
            }
        }


        public virtual ISignalSet Signals =>
            throw new NotImplementedException(); // issue 7: resolve the signal set of the LIN bus record


        public virtual IFrameOrPDUSet FrameOrPDUs =>
            throw new NotImplementedException(); // issue 7: resolve the frame set of the LIN bus record


        public virtual INodeSet Nodes =>
            throw new NotImplementedException(); // issue 7: resolve the node set of the LIN bus record


        public virtual ISignalGroupSet SignalGroups =>
            throw new NotImplementedException(); // issue 7: resolve the signal group set of the LIN bus record


        public virtual IDatabase Database =>
            throw new NotImplementedException(); // issue 7: resolve the database of the LIN bus record


        public virtual IAttributeAccess Attributes =>
            throw new NotImplementedException(); // issue 7: attribute access of the LIN bus record


        public virtual IMappedSignalSet MappedSignals =>
            throw new NotImplementedException(); // issue 7: resolve the mapped signal set of the LIN bus record


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
