using UnityEngine;

/// <summary>
/// The player's multi-function display; main is the local player's.
/// </summary>
public class PlayerMFDUI : MonoBehaviour
{
    public static PlayerMFDUI main;

    public void Awake()
    {
        main = this;
    }

    /// <summary>
    /// Turns the display off.
    /// </summary>
    public void HideMFD()
    {
        MFDUI.ActiveMFDContent = MFDUI.MFDContent.Off;
    }
}
