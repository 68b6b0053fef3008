using PlatformAbstractionLayer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend in the menu's player list: a join button, their avatar, and the status lines
/// (ping, host, ready, game status) the platform code writes.
/// </summary>
public class PlayerWidget : MonoBehaviour
{
    public User user;

    public Button Join;

    public Image ProfileAvatar;

    public string pingDescription;

    public bool isGameHost;

    public bool isReady;

    public int playerNumber = -1;

    public string textStatus;

    public void UpdatePingDescription(string description)
    {
        pingDescription = description;
    }

    public void UpdateAsGameHost(bool host, int number)
    {
        isGameHost = host;
        playerNumber = number;
    }

    public void UpdateActionStatus(bool ready, int number)
    {
        isReady = ready;
        playerNumber = number;
    }

    public void UpdateTextStatus(string status)
    {
        textStatus = status;
    }
}
