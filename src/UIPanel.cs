using UnityEngine;

/// <summary>
/// A panel of the main menu, known by the kind of play it leads to.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public enum PanelType
    {
        None = 0,
        Play,
        Quest,
    }

    public PanelType Type;
}
