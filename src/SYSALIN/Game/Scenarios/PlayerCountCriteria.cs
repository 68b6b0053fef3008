/*
 * Scenario criterion that compares the number of players in the current room with a configured
 * value. Both this guard and GetPlayerCount check for a room, so the count is never read outside
 * one; an Undefined operator also yields false.
 */
using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   [Serializable]
   public class PlayerCountCriteria : ScenarioCriteria
   {
      [SerializeField]
      public MeasurementType type;
      [SerializeField]
      public int value;

      public override string ActionText()
      {
         return "NumberOfPlayers";
      }

      public override bool IsCriteriaMet()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom || type == MeasurementType.Undefined) return false;

         // For example, with four room players, GreaterThanOrEqual with 3 returns true while
         // IsEqual with 3 returns false.
         switch (type)
         {
            case MeasurementType.IsEqual:
               return ScenarioCriteriaHelper.GetPlayerCount() == value;
            case MeasurementType.GreaterThan:
               return ScenarioCriteriaHelper.GetPlayerCount() > value;
            case MeasurementType.LessThan:
               return ScenarioCriteriaHelper.GetPlayerCount() < value;
            case MeasurementType.GreaterThanOrEqual:
               return ScenarioCriteriaHelper.GetPlayerCount() >= value;
            case MeasurementType.LessThanOrEqual:
               return ScenarioCriteriaHelper.GetPlayerCount() <= value;
            default:
               return false;
         }
      }
   }
}
