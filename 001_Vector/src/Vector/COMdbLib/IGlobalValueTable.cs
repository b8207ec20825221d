#pragma warning disable 1591
namespace Vector.COMdbLib
{
	/// <summary>
	///Interface for global value table objects
    ///</summary>
	public interface IGlobalValueTable : ICOMdbLibObject
	{
		/// <summary>
        ///Name of the global value table
        ///</summary>
		string Name { get; }

		/// <summary>
        ///Textual encodings of the global value table
        ///</summary>
		ITextualEncodingAccess TextualEncodingAccess { get; }

		/// <summary>
        ///Database that contains the global value table
        ///</summary>
		IDatabase Database { get; }
	}
}
#pragma warning restore 1591
