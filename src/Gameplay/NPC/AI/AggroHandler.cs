using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

using SYSALIN;
using SYSALIN.Space;
using SYSALIN.Client.Utils;

namespace Gameplay.NPC.AI {
  /// <summary>
  /// Tracks accumulated aggro per enemy and keeps a cached highest-aggro enemy.
  /// </summary>
  [Serializable]
  public class AggroHandler {
    public const float STARTING_AGGRO_AMOUNT = 0.1f;

    /*! A reference to the asset of the archetype that is the target of
     * this aggro handler.
    */
    [FormerlySerializedAs("targetArchetype")]
    [SerializeField]
    public CsObjectReference TargetArchetype;

    /*! The enemy with the highest aggro, null if there is none.
     */
    [NonSerialized]
    public OrbitObject HighestAggroEnemy;

    public Dictionary<OrbitObject, float> AggroEntries;
    public float highestAggroAmount;
    public NpcAI ai;

    /*! What the aggro is kept for: in general, or for one kind of source.
     */
    public enum InfoType {
      General,
      Damage,
      Proximity
    }

    public InfoType Info = InfoType.General;

    public AggroHandler() {
    }

    public AggroHandler(InfoType info) {
      Info = info;
    }

    public void Initialize(NpcAI ai) {
      AggroEntries = new Dictionary<OrbitObject, float>();
      this.ai = ai;
    }

    /*! Give an enemy (OrbitObject) aggro.
     * The total aggro amount of the key of the enemy is incremented
     * by the aggro amount new.
     * If the aggro of the enemy is more than the maximum aggro, the enemy
     * is added as the highest aggro enemy.
    */
    public void IncreaseAggroToEnemy(OrbitObject enemy, float aggroAmount) {
      // A new enemy starts at 0.1 before the increase, so a first hit of 1 leaves it at 1.1.
      if (!AggroEntries.ContainsKey(enemy)) {
        AggroEntries.Add(enemy, STARTING_AGGRO_AMOUNT);
      }
      AggroEntries[enemy] += aggroAmount;

      UpdateHighestAggroEnemy(enemy, AggroEntries[enemy]);
    }

    /*! Check whether the ai that this aggro handler corresponds with
     * can aggro another given ship
     */
    public bool CanAggro(OrbitObject enemy) {
      return this.ai.activeStateData.CompatibleArchetypes.Contains(
        enemy.ArchetypeName
      );
    }

    /*! Called when an OrbitObject is destroyed, iterates over the
     * aggro entries of this handler and removes the entry for this
     * orbit object
     * @param destroyedObject the orbit object that is destroyed
    */
    public void OrbitObjectDestroyed(OrbitObject destroyedObject) {
      // Only the entry is removed. HighestAggroEnemy and highestAggroAmount may still refer to the
      // destroyed object.
      this.RemoveAggroTowards(destroyedObject);
    }

    public void RemoveAggroTowards(OrbitObject enemy) {
      if (AggroEntries.ContainsKey(enemy)) {
        AggroEntries.Remove(enemy);
      }
    }

    /// <summary>
    /// The current leader is replaced only when the new aggro is strictly higher and the SSAI/ssai
    /// condition holds. Once HighestAggroEnemy is null, the passed enemy always takes its place.
    /// </summary>
    public void UpdateHighestAggroEnemy(OrbitObject enemy, float aggro) {
      if (HighestAggroEnemy != null) {
        if (
          aggro > highestAggroAmount
          && (
            HighestAggroEnemy.SSAI != null
            || HighestAggroEnemy.ssai == null
          )
        ) {
          HighestAggroEnemy = null;
        }
      }
      if (HighestAggroEnemy == null) {
        HighestAggroEnemy = enemy;
        highestAggroAmount = aggro;
      }
    }
  }
}
