using ResourceAssets;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// Shows the player's choice on the category buttons: one button per single-slot category, one
  /// per slot for multi-slot ones.
  /// </summary>
  public partial class PlayerLookup
  {
    public void Update(IUnlockableDataContainer container, IPresentableResourceAsset presentable)
    {
      if (lookupButtons != null && lookupButtons.TryGetValue(container, out LoadoutItemVE button))
      {
        button.SetIconFromDef(presentable);
      }
    }

    /// <summary>
    /// A slot beyond the category's buttons changes nothing.
    /// </summary>
    public void UpdateSlot(IUnlockableDataContainer container, IPresentableResourceAsset presentable, int slot)
    {
      if (lookupButtonsSlotted != null && lookupButtonsSlotted.TryGetValue(container, out var buttons) && slot >= 0 && slot < buttons.Count)
      {
        buttons[slot].SetIconFromDef(presentable);
      }
      else
      {
        Update(container, presentable);
      }
    }

    public void Dispose()
    {
      if (lookupButtons != null)
      {
        foreach (LoadoutItemVE button in lookupButtons.Values)
        {
          button.Dispose();
        }
        lookupButtons.Clear();
      }
      if (lookupButtonsSlotted != null)
      {
        foreach (var buttons in lookupButtonsSlotted.Values)
        {
          foreach (LoadoutItemVE button in buttons)
          {
            button.Dispose();
          }
        }
        lookupButtonsSlotted.Clear();
      }
      CategorySelected = null;
    }
  }
}
