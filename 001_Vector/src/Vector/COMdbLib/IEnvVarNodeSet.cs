/*
 * Indexed, enumerable set of variable-to-node links. A link can be found by the variable's name or
 * by the node's name, and the set can be sorted into a new set by either name.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IEnvVarNodeSet : ICOMdbLibObjectSet, IEnumerable<IEnvVarNode>
	{
		/// <summary>
		/// Exposes the typed indexer under the name EnvVarNode, and hides the base set's indexer
		/// behind it.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("EnvVarNode")]
		new IEnvVarNode this[UInt32 index] { get; }

		IEnvVarNode GetEnvVarNodeByEnvVarName( string envVarName);

		IEnvVarNode GetEnvVarNodeByNodeName( string nodeName);

		IEnvVarNodeSet GetEnvVarNodesSortedByEnvVarName( [MarshalAs(UnmanagedType.U1)] bool ascending);

		IEnvVarNodeSet GetEnvVarNodesSortedByNodeName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
