using System;
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// A vanity category of the loadout screen (head, chest, jetpack ...): how it shows, when, the items it offers and its default item.
  /// </summary>
  [Serializable]
  public class VanityCategoryDef : ResourceAssetDef<ScriptableObject>
  {
    public VanityPresentable Presentable = new VanityPresentable();

    /// <summary>
    /// The category shows only while these hold.
    /// </summary>
    public ConditionGroup ConditionGroup = new ConditionGroup();

    /// <summary>
    /// Whether the loadout screen gives the category's default its own button.
    /// </summary>
    public bool SpawnInLoadoutUI;

    public List<ILockableDataContainer> UnlockablePresentables = new List<ILockableDataContainer>();

    /// <summary>
    /// The item worn while the player picks none.
    /// </summary>
    public ILockableDataContainer DefaultContainer;

    /// <summary>
    /// The slot the category's items go in, the key its buttons are looked up by.
    /// </summary>
    public IUnlockableDataContainer Container;
  }
}
