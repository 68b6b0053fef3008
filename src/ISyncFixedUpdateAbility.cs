using Photon.Pun;

/// <summary>
/// Remote rotation and position updates for an ability, split into two calls.
/// </summary>
public interface ISyncFixedUpdateAbility
{
    public void RemoteUpdateRotation();

    public void RemoteUpdatePosition();
}
