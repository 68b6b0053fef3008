/*
 * Turns construct results and weapon barrel states into warnings on the player's pop-up. Each
 * warning passes a localization key and the Error type to Warning.Show.
 */
namespace Client.Utils
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using SYSALIN.Ship.Hull;

    // Hilfsklasse für das Anzeigen von Warnungen bzw. Nachrichten auf dem PopUp des Spielers
    public static class WarningHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowResultWarning(ConstructResult result)
        {
            // SuccessAndShipValidates shows nothing. Any ConstructResult value not listed here
            // throws ArgumentOutOfRangeException, so a new result value needs a case before it can
            // reach this method.
            switch (result)
            {
                case ConstructResult.TargetHullDoesNotAllowModule:
                    Warning.Show("Warnings.TargetHullDoesNotAllowModule", WarningType.Error);
                    break;

                case ConstructResult.OccupationStateMismatch:
                    Warning.Show("Warnings.OccupationStateMismatch", WarningType.Error);
                    break;

                case ConstructResult.HullsNotReady:
                    Warning.Show("Warnings.HullsNotReady", WarningType.Error);
                    break;

                case ConstructResult.OccupationValidate:
                    Warning.Show("Warnings.OccupationStateMismatch", WarningType.Error);
                    break;

                case ConstructResult.SuccessAndShipValidates:
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowBarrelStateWarning(SYSALIN.Ship.Modules.Weapons.BarrelReadyState barrelState)
        {
            // Only CoolDown, NoHeat and NoEnergy show a warning. Every other barrel state returns
            // without one and, unlike ShowResultWarning, nothing is thrown.
            switch (barrelState)
            {
                case SYSALIN.Ship.Modules.Weapons.BarrelReadyState.CoolDown:
                    Warning.Show("Warnings.CooldownActive", WarningType.Error);
                    break;
                case SYSALIN.Ship.Modules.Weapons.BarrelReadyState.NoHeat:
                    Warning.Show("Warnings.NoHeat", WarningType.Error);
                    break;
                case SYSALIN.Ship.Modules.Weapons.BarrelReadyState.NoEnergy:
                    Warning.Show("Warnings.NoEnergy", WarningType.Error);
                    break;
            }
        }
    }
}
