/*
 * Loading window whose text shows how many network players have spawned out of the player count.
 * The text is built only in OnEnable, for example "Loading... 2/4 Loaded", and the empty Update
 * leaves it unchanged while the window stays open. The emergency button pushes an emergency-leave
 * notification.
 */
using UnityEngine;
using SYSALIN.Ship;
using TMPro;

public class LoadingScreen :AbstractMenuWindow
{
    [SerializeField] public TMP_Text   text;

    public void OnEmergencyButtonClicked()
    {
        UINotificationData data = UINotificationData.GetEmergencyLeave();
        UINotificationData.PushNotification(data);
    }

    public void OnEnable()
    {
        int numberOfLoaders = CustomExtensions.NetworkPlayerSpawned;
        // The counts are read once, at the moment the window is enabled.
        text.text = "Loading... " + numberOfLoaders + "/"+ CustomExtensions.NetworkPlayerCount +" Loaded";
    }
    
    public void Update()
    {
    }

    public void UpdateRoomInfo()
    {
    }

    public void UpdateInfoFromConstructing()
    {
    }
}
