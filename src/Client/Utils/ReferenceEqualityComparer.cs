/*
 * Compares objects by identity only, ignoring any Equals or GetHashCode overrides. Its hash is the
 * runtime's identity hash, so equal hashes line up with ReferenceEquals.
 */
namespace Client.Utils
{
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	
	public class ReferenceEqualityComparer : EqualityComparer<object>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object x, object y)
		{
			return ReferenceEquals(x, y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode(object obj)
		{
			return RuntimeHelpers.GetHashCode(obj);
		}
	}
}
