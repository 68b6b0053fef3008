/*
 * Shows the voice chat status text in a label. It subscribes to the voice service's visual state
 * event on Start and unsubscribes on destroy.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.UIElements;

public class VoipStatusDisplay : MonoBehaviour
{
    public bool HideOnConnected = true;
    
    public VisualElement vivoxIcon;
    public VisualElement vivoxDisplay;
    public Label vivoxLabel;
    
    public void Start()
    {
        Init();
    }

    public void Init()
    {
        // Without an existing service no handler is attached, so the label keeps its initial text.
        if (VoipService.Exists)
        {
            VoipService.OnVoipVisualStateUpdated += UpdateVisual;
        }
    }

    public void UpdateVisual(IVoipService.VoiceChatConnectionState state)
    {
        vivoxLabel.text = VoipService.StatusText;
    }

    public void OnDestroy()
    {
        if (VoipService.Exists)
        {
            VoipService.OnVoipVisualStateUpdated -= UpdateVisual;
        }
    }

}
