/*
 * Exposes a native LDF encoding type record as a managed object: its name, its owning LIN bus, and
 * its textual and linear encoding sets. InitializeDataLink must run first, since
 * InitializeEnvironment dereferences the stored pointer to copy the name before registering the
 * mediator. The mediator's late-initialization call fills the bus reference and both sets. When
 * LIN channel postfixes are active, it also appends the bus's postfix to the name.
 */
namespace NET
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using DataManagement;
    using InternalStorage;
    using Vector.COMdbLib;
    using InternalStorage.LIN;

    internal class LdfEncodingTypeBase : VCOMdbLibObjectImpl, IDisposable
    {
        private unsafe LDFEncodingType* m_pLDFEncodingType;
        private string m_Name;
        private ILinearEncodingSet m_LinearEncodingSet;
        private ITextualEncodingSet m_TextualEncodingSet;
        private readonly LinBusHolder m_LINBus;
        /// <summary>
        /// Created in the constructor and handed to AddLateInitObject. It keeps a reference back to
        /// this object and forwards the late-initialization call to it.
        /// </summary>
        private LdfEncodingTypeBase.LateInitMediator m_LateInitMediator;


        public unsafe LdfEncodingTypeBase()
        {
            m_pLDFEncodingType = null;
            m_LINBus = new LinBusHolder();
            m_LateInitMediator = new LdfEncodingTypeBase.LateInitMediator(this);
        }


        public virtual string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                // ILDFEncodingType: Name get method
                
                return m_Name;
            }
        }


        public virtual ILINBus LINBus => m_LINBus.Get();


        public virtual ITextualEncodingSet TextualEncodings =>
            // ILDFEncodingType: TextualEncodings get method
            m_TextualEncodingSet;


        public virtual ILinearEncodingSet LinearEncodings =>
            // ILDFEncodingType: LinearEncodings get method
            m_LinearEncodingSet;


        public unsafe void InternalDoLateInitialization(ILateInitInfos lateInitInfos)
        {
            // Resolves the record's bus pointer to its managed object. Until this line runs, the
            // holder is empty and LINBus returns null.
            m_LINBus.Init((ILINBus)GetPoolObject(m_pLDFEncodingType->LINBus));
            VTextualEncodingSet textualEncodings = new VTextualEncodingSet();
            // The textual encodings are filled from the record's embedded list through the set's
            // own initializer. The linear encodings below go through FillSet instead.
            textualEncodings.InitializeFromPoolObjectRepList(m_pBOLookup, m_pPoolObject, &m_pLDFEncodingType->TextualEncodings);
            m_TextualEncodingSet = textualEncodings;
            VLinearEncodingSet linearEncodings = new VLinearEncodingSet();
            FillSet(linearEncodings, &m_pLDFEncodingType->LinearEncodings);
            m_LinearEncodingSet = linearEncodings;

            // modify encoding type name if there is a LIN channel postfix

            if(lateInitInfos.IsLINChannelPostfixActive!=0)
            {
                string LINChannelPostfix = null;

                // Reads the postfix the bus copied in its own InitializeEnvironment. When the bus
                // has none, the result is not available and the name is left as it is.
                IOptionalPropertyResult result = LINBus.GetLINChannelPostfix(ref LINChannelPostfix);

                // PropertyOK is tested first, so Length is read only on a postfix that was
                // actually returned. An empty postfix leaves the name unchanged.
                if(result.PropertyOK && LINChannelPostfix.Length>0)
                {
                    StringBuilder postfixedName = new StringBuilder(Name);
                    
                    postfixedName.Append("_");
                    postfixedName.Append(LINChannelPostfix);

                    // For example, the name Enc with postfix CH1 becomes Enc_CH1.
                    m_Name = postfixedName.ToString();
                }
            }
        }


        public void Placeholder()
        {
        }


        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only an explicit Dispose releases the bus holder; the finalizer path, with disposing
            // false, does nothing here.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    m_LINBus.Dispose();
                }
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        public unsafe void InitializeDataLink(LDFEncodingType* dataStruct /* struct */)
        {
            base.InitializeDataLink((PoolObject*)dataStruct);
            m_pLDFEncodingType = dataStruct;
        }


        public new unsafe void InitializeEnvironment(IBusinessObjectLookupNET* boLookup, IDatabaseEnvironmentNET databaseEnvironmentNET)
        {
            base.InitializeEnvironment(boLookup, databaseEnvironmentNET);
            m_Name = GetStringFromCString(m_pLDFEncodingType->Name);
            AddLateInitObject(m_LateInitMediator);
        }


        private class LateInitMediator : IBusinessObjectLateInitNET
        {
            private LdfEncodingTypeBase m_ObjImpl;


            public virtual void DoLateInitialization([MarshalAs(UnmanagedType.Interface)] ILateInitInfos lateInitInfos)
            {
                m_ObjImpl.InternalDoLateInitialization(lateInitInfos);
            }


            public LateInitMediator(LdfEncodingTypeBase objImpl)
            {
                m_ObjImpl = objImpl;
            }
        }
    }
}
