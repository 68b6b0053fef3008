/*
 * Abstract base for Photon-networked components. Subclasses implement WriteData and ReadData to
 * put their state on a PhotonStream and read it back. The class implements IPunObservable through
 * OnPhotonSerializeView and IPunInstantiateMagicCallback through OnPhotonInstantiate.
 * RequestInitData and SendInitData are PunRPC methods that peers can call remotely. WriteInitData,
 * ReadInitData and ConfirmSend are virtual hooks for subclasses.
 */
using System.Runtime.CompilerServices;
using Photon.Pun;

public abstract class MonoBehaviourPunSync : MonoBehaviourPun, IPunObservable, IPunInstantiateMagicCallback {
	public abstract void WriteData(PhotonStream stream, bool requestFullSync = false);

	public abstract void ReadData(PhotonStream stream, double sendTime);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void OnPhotonInstantiate(PhotonMessageInfo info) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	[PunRPC]
	public void RequestInitData(PhotonMessageInfo info) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	[PunRPC]
	public void SendInitData(object[] data, PhotonMessageInfo info) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool ConfirmSend() { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void WriteInitData(PhotonStream stream) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void ReadInitData(PhotonStream stream, double sendTime) { }
}
