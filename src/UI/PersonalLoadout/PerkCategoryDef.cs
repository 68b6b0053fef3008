using System;
using Client.Player.Interactions;
using ResourceAssets;
using UnityEngine;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// A perk category as a loadout slot: its context info, its unlock rules and the perk a player has in it without unlocking any.
  /// </summary>
  [Serializable]
  public class PerkCategoryDef : ResourceAssetDef<ScriptableObject>, ILockableDataContainer
  {
    [SerializeField] public ContextInfo contextInfo;
    [SerializeField] public LockableData lockable = new LockableData();

    /// <summary>
    /// The perk the category holds until the player picks another.
    /// </summary>
    [SerializeField] public ResourceAssetRef freeDefault = new ResourceAssetRef();

    public bool DisplayAsFirstItem => false;

    public IResourceAssetContextInfo ContextInfo
    {
      get => contextInfo;
      set => contextInfo = (ContextInfo)value;
    }

    public LockableData Lockable
    {
      get
      {
        lockable ??= new LockableData();
        lockable.Guid = GUID;
        return lockable;
      }
    }

    public IPresentableResourceAsset FreeDefault => freeDefault?.GetAsset() as IPresentableResourceAsset;
  }
}
