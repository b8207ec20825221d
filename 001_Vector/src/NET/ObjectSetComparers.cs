using System;
using System.Collections.Generic;
using Vector.COMdbLib;

namespace NET
{
    //**************************************************************************
    /// <summary>
    /// Comparers of the sets' SortBy…Index1 methods: they order by the key of the index
    /// (ascending, or descending when created with ascending = false).
    /// </summary>
    //**************************************************************************
    internal abstract class SortKeyComparer<T> : IComparer<T>
    {
        private readonly bool m_bAscending;

        protected SortKeyComparer(bool ascending)
        {
            m_bAscending = ascending;
        }

        public virtual int Compare(T x, T y)
        {
            return m_bAscending ? CompareKeys(x, y) : CompareKeys(y, x);
        }

        protected abstract int CompareKeys(T x, T y);
    }

    // String index 1 of DBNetworkSetBase: IDBNetwork.Name
    internal class DBNetworkNameComparer : SortKeyComparer<IDBNetwork>
    {
        public DBNetworkNameComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(IDBNetwork x, IDBNetwork y) { return string.Compare(x.Name, y.Name); }
    }

    // String index 1 of EnvVarContainer: IEnvVar.Name
    internal class EnvVarSortComparer : SortKeyComparer<IEnvVar>
    {
        public EnvVarSortComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(IEnvVar x, IEnvVar y) { return string.Compare(x.Name, y.Name); }
    }

    // String index 1 of AttributeDefinitionListBase: IAttributeDefinition.Name
    internal class AttributeDefinitionComparer : SortKeyComparer<IAttributeDefinition>
    {
        public AttributeDefinitionComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(IAttributeDefinition x, IAttributeDefinition y) { return string.Compare(x.Name, y.Name); }
    }

    // String index 1 of AttributeValueListBase: the name of the attribute definition
    internal class AttributeValueComparer : SortKeyComparer<IAttributeValue>
    {
        public AttributeValueComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(IAttributeValue x, IAttributeValue y) { return string.Compare(x.AttributeDefinition.Name, y.AttributeDefinition.Name); }
    }

    // String index 1 of IndexedTextualEncodingSet: ITextualEncoding.Text
    internal class TextualEncodingTextComparer : SortKeyComparer<ITextualEncoding>
    {
        public TextualEncodingTextComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(ITextualEncoding x, ITextualEncoding y) { return string.Compare(x.Text, y.Text); }
    }

    // Large number index 1 of IndexedTextualEncodingSet: the index (lower bound) of the encoding
    internal class TextualEncodingLargeNumberComparer : SortKeyComparer<ITextualEncoding>
    {
        public TextualEncodingLargeNumberComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(ITextualEncoding x, ITextualEncoding y) { return x.LowerBound.CompareTo(y.LowerBound); }
    }

    // String index 1 of FibexSignalTypeAttributeSetBase: IFIBEXSignalTypeAttribute.Name
    internal class SortOrderComparer : SortKeyComparer<IFIBEXSignalTypeAttribute>
    {
        public SortOrderComparer(bool ascending) : base(ascending) { }
        protected override int CompareKeys(IFIBEXSignalTypeAttribute x, IFIBEXSignalTypeAttribute y) { return string.Compare(x.Name, y.Name); }
    }
}
