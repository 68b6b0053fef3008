using System;
using SYSALIN.Client.UserData;
using Client;
using Code.Gameplay;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
   /// <summary>
   /// Passes when the current system shares at least one flag with solarSystem, or, with isEqual
   /// off, shares none.
   /// </summary>
   [Serializable]
   public class SolarSystemCriteria : ScenarioCriteria
   {
      [BoolToggleButtons("Is", "Is Not")]
      [SerializeField]
      public bool isEqual;
      [SerializeField]
      public SolarSystem solarSystem;

      public override string ActionText()
      {
         return "SolarSystem";
      }

      public override bool IsCriteriaMet()
      {
         // Checking == alone is side-stepped as the enum is flags, and the current system might have multiple flags set
         int result = ((int) InGameManager.CurrentSystem & (int) solarSystem);

         // A solarSystem of 0 gives result 0, so it never matches under Is and always matches
         // under Is Not.
         return isEqual ? result != 0 : result == 0;
      }
   }
}
