using ResourceAssets;
using UnityEngine;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The vanity categories of the loadout screen; the terminal lists them through the registry.
  /// </summary>
  public class VanityCategoryContainer : ResourceAssetContainer<VanityCategoryContainer, ScriptableObject, VanityCategoryDef>
  {
  }
}
