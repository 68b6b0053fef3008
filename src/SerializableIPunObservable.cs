using Photon.Pun;

/// <summary>
/// A synced object whose state is a fixed list of variables, streamed through Photon in order
/// ahead of its own data.
/// </summary>
public interface SerializableIPunObservable
{
    /// <summary>
    /// The variables to stream; the writer and every reader must agree on their number and order.
    /// </summary>
    object[] SerializableVars { get; set; }

    /// <summary>
    /// Writes the count and then each variable.
    /// </summary>
    public static void SerializeVar(PhotonStream stream, SerializableIPunObservable observable)
    {
        var vars = observable.SerializableVars ?? new object[0];
        stream.SendNext(vars.Length);
        foreach (var value in vars)
        {
            stream.SendNext(value);
        }
    }

    /// <summary>
    /// Reads back what SerializeVar wrote and hands the variables to the object.
    /// </summary>
    public static void DeserializeVar(PhotonStream stream, SerializableIPunObservable observable)
    {
        var count = (int)stream.ReceiveNext();
        var vars = new object[count];
        for (var i = 0; i < count; i++)
        {
            vars[i] = stream.ReceiveNext();
        }
        observable.SerializableVars = vars;
    }
}
