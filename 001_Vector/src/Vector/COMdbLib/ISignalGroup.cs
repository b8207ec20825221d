/*
 * A named signal group with its comment, bit count, owning network and the signals mapped into it.
 */
namespace Vector.COMdbLib
{
    using System;

    public interface ISignalGroup : ICOMdbLibObject
    {
        String Name { get; }
        String Comment { get; }
        UInt32 Bitcount { get; }
        IDBNetwork DBNetwork { get; }
        IMappedGroupSignalSet MappedGroupSignals { get; }	
    }
}
