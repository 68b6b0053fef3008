using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An area of the scene that is streamed in as one piece.
/// </summary>
public class StreamingArea
{
    public string Name;
}

/// <summary>
/// Streams the scene's areas: which one is loaded, and swapping it for another behind a screen.
/// </summary>
public class SceneStreaming_Logic
{
    public static SceneStreaming_Logic Instance { get; } = new SceneStreaming_Logic();

    /// <summary>
    /// The areas by index.
    /// </summary>
    public readonly List<StreamingArea> StreamingAreas = new List<StreamingArea>();

    /// <summary>
    /// The screen shown while areas are swapped.
    /// </summary>
    public GameObject black;

    private StreamingArea loadedArea;

    public StreamingArea GetLoadedSector() => loadedArea;

    /// <summary>
    /// The area at the index; null when there is none.
    /// </summary>
    public StreamingArea GetStreamingAreaByIndex(int index)
    {
        return index >= 0 && index < StreamingAreas.Count ? StreamingAreas[index] : null;
    }

    /// <summary>
    /// Shows <paramref name="screen"/> (when <paramref name="useScreen"/> is set), unloads
    /// <paramref name="from"/>, loads <paramref name="to"/> and hides the screen again.
    /// </summary>
    public IEnumerator SwapStreaming(StreamingArea from, StreamingArea to, GameObject screen, bool useScreen)
    {
        if (useScreen && screen != null)
            screen.SetActive(true);

        yield return null;
        if (loadedArea == from)
            loadedArea = null;
        loadedArea = to;
        yield return null;

        if (useScreen && screen != null)
            screen.SetActive(false);
    }
}
