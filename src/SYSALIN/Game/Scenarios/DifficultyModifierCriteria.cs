/*
 * Scenario criterion met when the room's current difficulty modifiers include the configured one,
 * checked with Contains; outside a room, or with no modifier configured, it is false.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   [Serializable]
   public class DifficultyModifierCriteria : ScenarioCriteria
   {
      public DifficultyModifier DifficultyModifier;

      public override string ActionText()
      {
         return "CurrentDifficultyModifier";
      }

      public override bool IsCriteriaMet()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom || DifficultyModifier == null) return false;

         return MultiplayerManager.Instance.CurrentDifficultyModifiers.Contains(DifficultyModifier);
      }
   }
}
