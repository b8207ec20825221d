/*
 * Read-only view of an environment variable: its type, length, range, start value and access kind,
 * plus its database, textual encodings, nodes, node links and attributes.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Runtime.InteropServices;

	public interface IEnvVar : ICOMdbLibObject
	{
		string Name { get; }

		string Comment { get; }

		string Unit { get; }

		EnvVarDataType DataType { get; }

		UInt32 DataLength { get; }

		double Min { get; }

		double Max { get; }

		double StartValue { get; }

		EnvVarAccessType AccessType { get; }

		IDatabase Database { get; }

		ITextualEncodingAccess TextualEncodingAccess { get; }

		/// <summary>
		/// Nodes gives the plain nodes, while EnvVarNodes gives the link objects, which carry
		/// attributes of their own.
		/// </summary>
		INodeSet Nodes { get; }

		IEnvVarNodeSet EnvVarNodes { get; }

		IAttributeAccess Attributes { get; }

		bool HasTextualEncodings { [return: MarshalAs(UnmanagedType.U1)] get; }
	}
}
#pragma warning restore 1591
