/*
 * Mutable collection of network configurations. Entries can be created in place, added, removed,
 * or looked up by network name, and the whole set can be deleted.
 */
namespace Vector.COMdbLib
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface INetworkInfoSet : ICOMdbLibObjectSet, IEnumerable<INetworkInfo>
    {
        [System.Runtime.CompilerServices.IndexerName("NetworkInfo")]
        new INetworkInfo this[uint index] { get; }	
        /// <summary>
        /// This method builds a new entry and inserts it, while AddNetworkInfo inserts one the
        /// caller already holds.
        /// </summary>
        INetworkInfo CreateAndAddNetworkInfo();
        void AddNetworkInfo(INetworkInfo networkInfo);
        Boolean RemoveNetworkInfo(INetworkInfo networkInfo);
        INetworkInfo GetNetworkInfoByNetworkName(String networkName);
        void Delete();
    }
}
