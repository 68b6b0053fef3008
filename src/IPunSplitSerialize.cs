using Photon.Pun;
using Photon.Realtime;

/// <summary>
/// Splits Photon stream serialization into separate write and read calls, each given the stream and
/// the message info.
/// </summary>
public interface IPunSplitSerialize
{
    public void WriteData(PhotonStream stream, PhotonMessageInfo info);
    public void ReadData(PhotonStream stream, PhotonMessageInfo info);
}
