using System;
using SYSALIN.Client.UserData;
using Client;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   /// <summary>
   /// Passes when the quest result shares at least one flag with result, or, with isEqual off,
   /// shares none.
   /// </summary>
   [Serializable]
   public class VictoryTypeCriteria : ScenarioCriteria
   {
      [BoolToggleButtons("Is", "Is Not")]
      [SerializeField]
      public bool isEqual;
      [SerializeField]
      public QuestResult result;

      public override string ActionText()
      {
         return "Victory";
      }

      public override bool IsCriteriaMet()
      {
         QuestResult questResult = ScenarioCriteriaHelper.GetQuestResult();

         // Checking == alone is side-stepped as the enum is flags, and the questResult might have multiple flags set
         int r = ((int) questResult & (int) result);

         // Outside a room the helper returns 0, so Is fails and Is Not passes.
         return isEqual ? r != 0 : r == 0;
      }
   }
}
