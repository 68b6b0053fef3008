/*
 * Typed reads from a PhotonStream, plus sending registered objects as PhotonView IDs so the
 * receiver can look them up in ObjectRegistry.
 */
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Utils {
	[PublicAPI]
	public static class PhotonStreamExtensions {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T ReceiveNext<T>(this PhotonStream stream) {
			return (T) stream.ReceiveNext();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T ReceiveNextCloneStarObject<T>(this PhotonStream stream) where T : AbstractCloneStarObject {
			// Reads the int written by SendNextCloneStarObject; gives null when that ID is not
			// registered.
			var viewId = (int) stream.ReceiveNext();
			return ObjectRegistry.FindByPhotonView<T>(viewId);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SendNextCloneStarObject(this PhotonStream stream, AbstractCloneStarObject view) {
			stream.SendNext(view.photonView.ViewID);
		}
	}
}
