/*
 * A CompositeSpacePlatformNode subtype adding nothing beyond a base-calling constructor.
 */
using System.Runtime.CompilerServices;
using Random = System.Random;

public class CompositeSpacePlatformPassiveNode : CompositeSpacePlatformNode {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public CompositeSpacePlatformPassiveNode() : base() { }
}
