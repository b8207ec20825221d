/*
 * Binds the attribute definition implementation to the IAttributeDefinition interface, forwarding
 * disposal to the base with the same flag.
 */
using InternalStorage;
using Vector.COMdbLib;

namespace NET
{
    /*
    ********************************
    VAttributeDefinition class
    ********************************
    */
    internal class VAttributeDefinition : AttributeDefinitionBase, IAttributeDefinition
    {
        /* public: */
        public VAttributeDefinition()
        {
        }
        /* protected: */ 
        protected override void Dispose(bool fullDispose)
        {
            // Exactly one base call runs: the one with true inside try, or the one with false
            // inside finally.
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
