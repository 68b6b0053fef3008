/*
 * Scenario criterion that is met when the rounded-down average rank of the room's players compares
 * to a configured threshold in the way the configured operator says. Outside a multiplayer room,
 * or with the operator left Undefined, it reports false before any rank is read.
 */
using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   [Serializable]
   public class AverageRankCriteria : ScenarioCriteria
   {
      [SerializeField]
      public MeasurementType measurementType;
      [SerializeField]
      public int value;

      public override string ActionText()
      {
         return "NumberOfPlayers";
      }

      /// <summary>
      /// Only the branch matching measurementType calls the helper, so the average is computed once
      /// per check.
      /// </summary>
      public override bool IsCriteriaMet()
      {
         if (MultiplayerManager.Instance == null || !MultiplayerManager.Instance.InRoom || measurementType == MeasurementType.Undefined) return false;

         switch (measurementType)
         {
            case MeasurementType.IsEqual:
               return ScenarioCriteriaHelper.GetAveragePlayerRank() == value;
            case MeasurementType.GreaterThan:
               return ScenarioCriteriaHelper.GetAveragePlayerRank() > value;
            case MeasurementType.LessThan:
               return ScenarioCriteriaHelper.GetAveragePlayerRank() < value;
            case MeasurementType.GreaterThanOrEqual:
               return ScenarioCriteriaHelper.GetAveragePlayerRank() >= value;
            case MeasurementType.LessThanOrEqual:
               return ScenarioCriteriaHelper.GetAveragePlayerRank() <= value;
            default:
               return false;
         }
      }
   }
}
