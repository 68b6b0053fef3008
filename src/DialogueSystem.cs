using System;
using UnityEngine;

/// <summary>
/// Speaks dialogue lines on the homunculus speaker, one at a time; the line's end calls back the
/// one who asked.
/// </summary>
public class DialogueSystem : MonoBehaviour
{
    public static DialogueSystem Instance { get; private set; }

    public string CurrentLineKey;
    public Action _onLineComplete;

    public void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Speaks a line of the key's set as the character of that portrait, cutting off any line
    /// still spoken.
    /// </summary>
    public void SpeakRandomLine(short characterPortraitIndex, string lineKey, Action onComplete)
    {
        if (CurrentLineKey != null)
            Homunculus.InterruptSpeakerBroadcast();
        CurrentLineKey = lineKey;
        _onLineComplete = onComplete;
        Homunculus.RequestSpeakerBroadcast(lineKey, characterPortraitIndex);
    }

    /// <summary>
    /// Ends the line spoken now and calls back its asker.
    /// </summary>
    public void CompleteLine()
    {
        var onComplete = _onLineComplete;
        CurrentLineKey = null;
        _onLineComplete = null;
        onComplete?.Invoke();
    }
}
