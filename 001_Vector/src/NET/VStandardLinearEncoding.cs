using System;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VStandardLinearEncoding class
    ********************************
    */
    // The identity encoding (factor 1, offset 0, no unit, every raw value) that a database environment hands out for
    // signals without linear encodings. It is no pool object: its unique key is 0.
    internal class VStandardLinearEncoding : ILinearEncoding, IDisposable
    {
        /* public: */
        public virtual uint UniqueKey
        {
            get{return 0;}
        }
        public virtual long LowerBound
        {
            get{return long.MinValue;}
        }
        public virtual long UpperBound
        {
            get{return long.MaxValue;}
        }
        public virtual double Factor
        {
            get{return 1.0;}
        }
        public virtual double Offset
        {
            get{return 0.0;}
        }
        public virtual string Unit
        {
            get{return string.Empty;}
        }
        public VStandardLinearEncoding()
        {
        }
        /* protected: */
        protected virtual void Dispose(bool fullDispose)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
