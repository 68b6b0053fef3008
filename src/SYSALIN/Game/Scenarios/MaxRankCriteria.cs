/*
 * Scenario criterion comparing the highest rank among the room's players, the local player
 * included, with a configured value using the chosen operator. It reports false outside a room or
 * while the operator is Undefined, and the helper itself returns 0 in that state.
 */
using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   [Serializable]
   public class MaxRankCriteria : ScenarioCriteria
   {
      [SerializeField]
      public MeasurementType measurementType;
      [SerializeField]
      public int value;

      public override string ActionText()
      {
         return "NumberOfPlayers";
      }

      public override bool IsCriteriaMet()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom || measurementType == MeasurementType.Undefined) return false;

         // Each case calls FindHighestPlayerRank once, so only one scan of the ranks runs per
         // check.
         switch (measurementType)
         {
            case MeasurementType.IsEqual:
               return ScenarioCriteriaHelper.FindHighestPlayerRank() == value;
            case MeasurementType.GreaterThan:
               return ScenarioCriteriaHelper.FindHighestPlayerRank() > value;
            case MeasurementType.LessThan:
               return ScenarioCriteriaHelper.FindHighestPlayerRank() < value;
            case MeasurementType.GreaterThanOrEqual:
               return ScenarioCriteriaHelper.FindHighestPlayerRank() >= value;
            case MeasurementType.LessThanOrEqual:
               return ScenarioCriteriaHelper.FindHighestPlayerRank() <= value;
            default:
               return false;
         }
      }
   }
}
