/*
 * Holds a UIDocument and two VisualElement references; no behavior is defined here.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class SteamDeckCursorPositioner : MonoBehaviour
{
    [SerializeField]
    public UIDocument document;

    public VisualElement steamDeckCursor;
    public VisualElement container;
}
