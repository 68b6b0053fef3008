using UnityEngine;

/// <summary>
/// Lives once per game (made from the UTkManagerPrefab resource) and counts the UI Toolkit
/// documents that are alive.
/// </summary>
public class UTKManager : MonoBehaviour
{
    public static UTKManager Instance { get; private set; }

    public int DocumentCount { get; private set; }

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void IncreaseDocumentCount()
    {
        DocumentCount++;
    }

    /// <summary>
    /// Never goes below zero.
    /// </summary>
    public void DecreaseDocumentCount()
    {
        if (DocumentCount > 0)
        {
            DocumentCount--;
        }
    }
}
