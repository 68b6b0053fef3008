using System.Collections.Generic;
using ToolClasses;

/// <summary>
/// Keeps the prompts it manages, by name.
/// </summary>
public class InteractableManager : Singleton<InteractableManager>
{
    public readonly HashSet<string> ManagedPrompts = new HashSet<string>();

    public bool AddManagedPromptToHashSet(string promptName)
    {
        return ManagedPrompts.Add(promptName);
    }
}
