using System.Collections.Generic;
using PlatformAbstractionLayer;
using UnityEngine;

/// <summary>
/// The menu's list of platform friends, one PlayerWidget each.
/// </summary>
public class UIPlayerList : MonoBehaviour
{
    public List<PlayerWidget> widgets = new List<PlayerWidget>();

    /// <summary>
    /// The widget showing the given user, or null.
    /// </summary>
    public PlayerWidget FindWidgetForPlayer(User user)
    {
        if (user == null)
        {
            return null;
        }

        return widgets.Find(widget => widget != null && widget.user != null && widget.user.UserID == user.UserID);
    }
}
