/*
 * Indexed, enumerable set of environment variables with lookup by name and name-sorted copies.
 */
#pragma warning disable 1591
namespace Vector.COMdbLib
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	public interface IEnvVarSet : ICOMdbLibObjectSet, IEnumerable<IEnvVar>
	{
		[System.Runtime.CompilerServices.IndexerName("EnvVar")]
		new IEnvVar this[UInt32 index] { get; }

		IEnvVar GetEnvVarByName( string name);

		/// <summary>
		/// Returns a set rather than one variable, the form to use when more than one match is
		/// possible.
		/// </summary>
		IEnvVarSet GetEnvVarsByName( string name);

		IEnvVarSet GetEnvVarsSortedByName( [MarshalAs(UnmanagedType.U1)] bool ascending);
	}
}
#pragma warning restore 1591
