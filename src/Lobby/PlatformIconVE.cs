using UnityEngine.UIElements;

/// <summary>
/// The label of the platform a player plays on, from their user ID.
/// </summary>
public class PlatformIconVE : VisualElement
{
    public string UserID { get; private set; }

    public void ConfigPlatformLabel(string userID)
    {
        UserID = userID;
        EnableInClassList("platform-known", !string.IsNullOrEmpty(userID));
    }

    public new class UxmlFactory : UxmlFactory<PlatformIconVE, UxmlTraits>
    {
    }
}
