using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of voice clips that hands out shuffled copies of itself.
/// </summary>
public class EmoteVoiceClips
{
    public List<AudioClip> Clips = new List<AudioClip>();

    /// <summary>
    /// A copy of the clips in random order; the list itself keeps its order.
    /// </summary>
    public AudioClip[] Shuffle()
    {
        var copy = Clips.ToArray();
        for (int i = copy.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            var clip = copy[i];
            copy[i] = copy[j];
            copy[j] = clip;
        }
        return copy;
    }
}
