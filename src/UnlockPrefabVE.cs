using UnityEngine.UIElements;

/// <summary>
/// The frame of an unlock made from its UXML template; the unlock styles it by class.
/// </summary>
public class UnlockPrefabVE : VisualElement
{
    public new class UxmlFactory : UxmlFactory<UnlockPrefabVE, UxmlTraits>
    {
    }
}
