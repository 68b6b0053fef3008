/*
 * Asset holding a spawner's setup: its identifier, its intensity settings, its decision trees and
 * its unit entries. Spawner.InitSpawner reads these.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering;


namespace Gameplay.NPC.AI {
  [CreateAssetMenu(
    menuName = "ScriptableObjects/Quests/Spawner Profile",
    fileName = "SpawnerProfile"
  )]
  public partial class SpawnerProfile
      : ScriptableObject, ISelfReferencingResourceAsset
  {
    public SpawnerProfileData ProfileData;

    [SerializeField]
    public GUIDUnion assetGuid;
    /// <summary>
    /// Returns the stored asset GUID; assignments are ignored.
    /// </summary>
    public GUIDUnion ContainerGuid {
      get => this.assetGuid;
      set { }
    }
  }

  [Serializable]
  public class SpawnerProfileData {

    [CsTagRef]
    public ScriptableObjectRef Identifier;
    /// <summary>
    /// Copied into the spawner's targetIntensity by the identifier overload of InitSpawner.
    /// </summary>
    public int InitialTargetIntensity;
    public int MaxTargetIntensity;
    public int TargetIntensityIncreasePerInterval;
    public float IntensityIncreaseInterval;
    [SerializeReference]
    public List<SpawnerProfileTree> PriorityUnitsTrees;
    public List<SpawnerUnitEntry> PossibleUnitsToSpawn;

    /// <summary>
    /// Appends a new empty tree and returns it; PriorityUnitsTrees must already exist.
    /// </summary>
    public SpawnerProfileTree AddTree() {
      SpawnerProfileTree newTree = new();
      PriorityUnitsTrees.Add(newTree);

      return newTree;
    }

    public string ActionText() {
      return $"{Identifier.GetAssetName()}";
    }
  }
}
