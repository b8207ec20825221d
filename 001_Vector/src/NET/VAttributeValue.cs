/*
 * Binds the attribute value implementation to the IAttributeValue interface, forwarding disposal
 * to the base with the same flag.
 */
using Vector.COMdbLib;
using InternalStorage;

namespace NET
{
    /*
    ********************************
    VAttributeValue class
    ********************************
    */
    internal class VAttributeValue : AttributeValueBase, IAttributeValue
    {
        public VAttributeValue()
        {
        }
        /* protected: */ 
        protected override void Dispose(bool fullDispose)
        {
            // Exactly one base call runs, matching fullDispose, whichever branch applies.
            try
            {
                if (fullDispose)
                    base.Dispose(true);
            }
            finally
            {
                if (!fullDispose)
                    base.Dispose(false);
            }
        }
    }
}
