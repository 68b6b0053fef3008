/*
 * A MonoBehaviour that refers to a collection of platform nodes through NodeCollectionRef and
 * carries a ChanceToSpawn; CompositeSpacePlatformNode holds these in ChildrenConnections.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = System.Random;

public class CompositeSpacePlatformNodeConnection : MonoBehaviour {
	[ResourceAssets.CompositeSpacePlatformNodeCollectionPicker]
	public ResourceAssets.CompositeSpacePlatformNodeCollectionRef NodeCollectionRef;

	public float ChanceToSpawn;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDrawGizmos() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string ToString() { return default; }
}
