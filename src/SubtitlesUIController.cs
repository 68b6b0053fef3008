/*
 * Shows voice-line subtitles with an optional speaker portrait in a HUD panel. Setup finds the
 * panel, label and portrait by class name and subscribes to the voice start and interrupt events.
 * Start separately listens for the cursor event, so that disabling the cursor interrupts the
 * subtitle. A started voice brings the panel to the front with localised text, and an interruption
 * sends it to the back and clears the text. OnDestroy removes all three subscriptions.
 */
using FMODUnity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.UIElements;
using SYSALIN;
using SYSALIN.Network;
using FMOD.Studio;
using DG.Tweening;

public partial class SubtitlesUIController : HUDElement
{
    #region Variables

    public VisualElement _subtitleRoot;
    public VisualElement _portrait;
    public UnityEngine.UIElements.Label _subtitleLabel;

    /// <summary>
    /// Holds registrations made through Register, which DestroyAndRemove removes all at once.
    /// </summary>
    public readonly AutoUnsubscribeCollection _listeners = new();

    /// <summary>
    /// The first placeholder takes the speaker and the second takes the spoken line.
    /// </summary>
    public readonly string speakFormat = "[[{0}]] says: {1}";
    #endregion

    #region Initialization

    public void Start()
    {
        _listeners.Register<bool>(SYSALIN.UI.EventConstants.SHIP_UI_ENABLE_CURSOR, OnUIToggle);
    }

    /// <summary>
    /// Only disabling acts; enabling leaves the subtitle as it is.
    /// </summary>
    public void OnUIToggle(bool enable)
    {
        if(enable == false)
        {
            OnSpeakerInterrupted();
        }
    }

    /// <summary>
    /// Declared with new, so this method runs only when called through this type, not through a
    /// HUDElement reference.
    /// </summary>
    public new void Setup()
    {
        _subtitleRoot = ui.rootVisualElement.Q<VisualElement>(className: "subtitle-root");
        _subtitleLabel = _subtitleRoot.Q<UnityEngine.UIElements.Label>(className: "subtitle-label");

        _portrait = _subtitleRoot.Q<VisualElement>(className: "subtitle-portrait");

        VoiceEvents.OnVoiceStarted += OnSpeakerEvent;
        VoiceEvents.OnVoiceInterrupted += OnSpeakerInterrupted;
    }
    #endregion

    #region Event Handles
    public void OnSpeakerEvent(string voiceKey, short characterPortraitIndex)
    {
        {
            _subtitleRoot.SendToFront();

            if(_subtitleLabel == null)
            {
                Debug.LogError("a");
            }
            // The voice key is localised through the tooltips table, and the result is the
            // displayed text.
            _subtitleLabel.text = voiceKey.Localise(UILocalisationKeys.UITooltipsTxt);

            
            // The portrait index selects a crew sprite key. On failure the class and image are
            // cleared, so a previous speaker's portrait does not linger.
            bool validPortrait = UISprites.Instance.TryGetSprite(UILocalisationKeys.CrewSprite(characterPortraitIndex), out Sprite characterPortrait);
            if(validPortrait)
            {
                _subtitleRoot.AddToClassList("validPortrait");
                _portrait.style.backgroundImage = new StyleBackground(characterPortrait.texture);
                

            }
            else
            {
                _subtitleRoot.RemoveFromClassList("validPortrait");
                _portrait.style.backgroundImage = null;

            }
        }
    }

    /// <summary>
    /// The panel stays in the hierarchy; only its draw order and text change.
    /// </summary>
    public void OnSpeakerInterrupted()
    {
        {
            _subtitleRoot.SendToBack();
            _subtitleLabel.text = "";
        }
    }

    public void OnCompleted()
    {
    }

    public void OnDestroy()
    {
        _listeners.DestroyAndRemove();
        VoiceEvents.OnVoiceStarted -= OnSpeakerEvent;
        VoiceEvents.OnVoiceInterrupted -= OnSpeakerInterrupted;
    }
    #endregion
}
