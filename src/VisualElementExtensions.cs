/*
 * Plays a delayed audio cue through the element's scheduler, and does nothing when the cue has no
 * FMOD reference or the reference is null.
 */
using TMPro;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

//might add some extensions around here
public static partial class VisualElementExtensions
{
    public static void PlayAudio(this VisualElement ve, DelayedAudio audio)
    {
        if (audio.fmod is {} reference && !reference.IsNull)
        {
            ve.schedule.Execute(() => AudioSystem.PlayAtPoint(audio));
        }
    }
}
