/*
 * Holds the loadout screen's root and maps each vanity container to its single button or its list
 * of slot buttons, with a CategorySelected event that takes a container and a slot.
 */
using System;
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine.UIElements;

namespace UI.PersonalLoadout
{
  public partial class PlayerLookup : IDisposable
  {
    public VisualElement root;
    public Dictionary<IUnlockableDataContainer, LoadoutItemVE> lookupButtons;
    public Dictionary<IUnlockableDataContainer, List<LoadoutItemVE>> lookupButtonsSlotted;

    public event Action<IUnlockableDataContainer, int> CategorySelected;
  }
}
