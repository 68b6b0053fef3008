/*
 * Editor asset that holds a speaker's portrait sprite, noise amount, localized name, voice match
 * name and speaker sound style. Reset sets UseCustomSpeakerStyle from whether the legacy
 * SpeakerStyle path string is non-empty. When it is set, Reset copies that path into
 * SpeakerStyleReference, which the EventRef attribute names as its migration target.
 */
using FMODUnity;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Reference object for a CharacterPortrait object
/// </summary>
[CreateAssetMenu(fileName = "CharacterPortrait", menuName = "ScriptableObjects/CharacterPortrait")]
public class CharacterPortrait : ScriptableObject
{
    public const short DEFAULT = -1;

    [PreviewField(50, ObjectFieldAlignment.Right)]
    public Sprite Portrait;

    [Range(0, 1)]
    public float PortraitNoiseAmount = 0f;

    public DefaultableLocalizedString Name;

    [Tooltip("Used for checking portraits in ShowMessage Actions ")]
    public string MatchingVoiceName;

    public bool UseCustomSpeakerStyle;

    [EventRef(MigrateTo = nameof(SpeakerStyleReference))]
    public string SpeakerStyle;

    public EventReference SpeakerStyleReference;

    public void Reset()
    {
        UseCustomSpeakerStyle = !string.IsNullOrEmpty(SpeakerStyle);

        if (UseCustomSpeakerStyle)
            SpeakerStyleReference = new EventReference { Path = SpeakerStyle };
    }
}
