/*
 * Shows a timed warning banner for the local main player. A WARNING_MESSAGE change plays the
 * sound, shows the text and hides the banner after duration seconds.
 */
using SYSALIN.Game.Player;
using SYSALIN.Network;
using FMODUnity;
using TMPro;
using UnityEngine;

public class HUD_QuickWarning : MonoBehaviour
{
    [SerializeField] public GameObject warningRoot;
    [SerializeField] public TextMeshProUGUI warningText;
    [SerializeField] public float duration = 4;
    [SerializeField] public StudioEventEmitter quickWarning;

    public readonly AutoUnsubscribeCollection _listeners = new();
    
    public void Awake()
    {
        warningRoot.SetActive(false);
        // The subscription is stored so OnDestroy can remove it. LocalPlayer.MainPlayer must exist
        // when Awake runs.
        _listeners.Add(LocalPlayer.MainPlayer.ListenForLocal(PropertyNames.WARNING_MESSAGE, (string t) => OnShowQuickWarning(t)));
    }

    public void OnDestroy()
    {
        _listeners.Unsubscribe();
    }
    
    public void OnShowQuickWarning(string message)
    {
        quickWarning.EventInstance.start();
        warningRoot.SetActive(true);
        warningText.text = message;
        // The hide is scheduled only while this object is alive and active in the hierarchy;
        // otherwise the banner stays shown.
        if (this && this.gameObject.activeInHierarchy)
        {
            this.Invoke(nameof(HideWarning), duration);
        }
    }

    public void HideWarning()
    {
        warningRoot.SetActive(false);
    }
}
