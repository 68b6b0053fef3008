using UnityEngine.UIElements;

public partial class RegionDropdown
{
    /// <summary>
    /// Selects the listed region that the player chose before (RegionKey), without raising a
    /// change.
    /// </summary>
    public void SelectLastSelectedIndex()
    {
        string key = RegionKey;
        if (string.IsNullOrEmpty(key) || dropdown.choices == null)
            return;

        string code = key.ToUpper();
        string choice = dropdown.choices.Find(c => c == code || c.StartsWith(code + " "));
        if (choice != null)
            dropdown.SetValueWithoutNotify(choice);
    }

    /// <summary>
    /// Finds the entry of the open list that shows the selected region; false when none does.
    /// </summary>
    public bool ApplyPreviouslySelectedRegion(VisualElement dropdownElement, out VisualElement control)
    {
        control = null;
        if (dropdownElement == null || string.IsNullOrEmpty(dropdown.value))
            return false;

        foreach (Label label in dropdownElement.Query<Label>().ToList())
        {
            if (label.text == dropdown.value)
            {
                control = label;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Ends the open region list; with preventMainMenu the dropdown also gives up focus.
    /// </summary>
    public void HidePopup(bool preventMainMenu)
    {
        ToggleDropdown(false);
        if (preventMainMenu)
            dropdown.Blur();
    }
}
