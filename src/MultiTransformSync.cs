/*
 * Extends SimpleTransformSync to carry several transforms. A SyncBase flag sits beside
 * AdditionalTransforms, a list of extra Transforms. Each entry has a syncFlags byte and reads and
 * writes its own data on a PhotonStream.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using Sirenix.OdinInspector;

public partial class MultiTransformSync : SimpleTransformSync {
	[System.Serializable]
	public struct AdditionalSyncObjects {
		public Transform Transform;
		[TransformDataSyncFlag]
		public byte syncFlags;

		public static readonly byte SYNC_ALL = 0;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReadData(PhotonStream stream) { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteData(PhotonStream stream) { }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void ReadData(PhotonStream stream, double sendTime) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void WriteData(PhotonStream stream, bool requestFullSync) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Reset() { }

	public bool SyncBase = true;
	public List<AdditionalSyncObjects> AdditionalTransforms;

	/// <summary>
	/// Each axis has its own bit, so the flags combine in one byte: PosX | RotY is 1 + 16 = 17, and
	/// all six together give 63.
	/// </summary>
	public enum TransformSyncData : byte {
		PosX = 1 << 0,
		PosY = 1 << 1,
		PosZ = 1 << 2,
		RotX = 1 << 3,
		RotY = 1 << 4,
		RotZ = 1 << 5,
	}
}
