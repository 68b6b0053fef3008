using System;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   /// <summary>
   /// Compares stagesPassed against value using type; with onlyCountCompleted set, any recorded
   /// player death fails the criteria outright.
   /// </summary>
   [Serializable]
   [Obsolete("Doesn't work for Endless Quests currently")]
   public class MainObjectiveCountCriteria : ScenarioCriteria
   {
      [SerializeField]
      public MeasurementType type;
      [SerializeField]
      public bool onlyCountCompleted;
      [SerializeField]
      public int value;

      public override string ActionText()
      {
         return "NumberOfPlayers";
      }

      public override bool IsCriteriaMet()
      {
         // With no comparison chosen the criteria never passes.
         if (type == MeasurementType.Undefined) return false;

         // Every comparison below is made against this count: the session's main objectives
         // completed, or with onlyCountCompleted off also those failed.
         int stagesPassed = CrewGame.Instance.Session.Objectives.Count(o => ObjectiveType.Primary.IsValid(o) && (o.State.GetCompletedState() || !onlyCountCompleted && o.State.IsFail()));

         if (onlyCountCompleted)
         {
            // Currently, it's not possible to cleanly end a mission without completing all of them. Either you reach enough stages and we end, or you die.
            // That being said, we need to stop counting if a player is dead, since it's possible for the game to end with a player dead before the intended stages are reached.
            if (ScenarioSinglePlayerRecorder.PlayerDeathOccurred) return false;
         }

         // Reached only when onlyCountCompleted is off or no death was recorded.
         switch (type)
         {
            case MeasurementType.IsEqual:
               return stagesPassed == value;
            case MeasurementType.GreaterThan:
               return stagesPassed > value;
            case MeasurementType.LessThan:
               return stagesPassed < value;
            case MeasurementType.GreaterThanOrEqual:
               return stagesPassed >= value;
            case MeasurementType.LessThanOrEqual:
               return stagesPassed <= value;
            default:
               return false;
         }
      }
   }
}
