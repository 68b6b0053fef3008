/// <summary>
/// The names of the prompts the interactable manager keeps.
/// </summary>
public static class InteractablePromptNames
{
    public const string DlcNewText = "DlcNewText";
}
