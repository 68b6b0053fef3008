/*
 * A MonoBehaviour node in a tree that makes up a CompositeSpacePlatform, and an
 * ISelfReferencingResourceAsset identified by its assetGuid. Each node links to its Platform, its
 * Parent and its Children, and lists the ChildrenConnections from which further child nodes come.
 * It also carries a NodePosition and a Seed. Initialize takes a local position and the platform,
 * and GenerateChildElements runs asynchronously with a parent node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Random = System.Random;

public abstract partial class CompositeSpacePlatformNode : MonoBehaviour, ISelfReferencingResourceAsset {
	[SerializeField]
	public GUIDUnion assetGuid;
	public uint NodePosition;

	public CompositeSpacePlatform Platform;
	public List<CompositeSpacePlatformNodeConnection> ChildrenConnections;
	public List<CompositeSpacePlatformNode> Children;
	public CompositeSpacePlatformNode Parent;

	/// <summary>
	/// The backing field is marked NonSerialized, so Seed is not stored with the object.
	/// </summary>
	[field: NonSerialized]
	public int Seed {
		[MethodImpl(MethodImplOptions.NoInlining)] get;
		[MethodImpl(MethodImplOptions.NoInlining)] set;
	}

	public GUIDUnion ContainerGuid {
		[MethodImpl(MethodImplOptions.NoInlining)] get;
		[MethodImpl(MethodImplOptions.NoInlining)] set;
	}

	public uint ParentId {
		[MethodImpl(MethodImplOptions.NoInlining)] get;
	}

	public uint Depth {
		[MethodImpl(MethodImplOptions.NoInlining)] get;
	}

	public uint LocalPositionIndex {
		[MethodImpl(MethodImplOptions.NoInlining)] get;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialize(uint localPosition, CompositeSpacePlatform platform) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public async Task GenerateChildElements(CompositeSpacePlatformNode parent) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Clean() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() { }
}
