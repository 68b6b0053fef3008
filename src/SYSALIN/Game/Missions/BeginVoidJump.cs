/*
 * Defines a serializable mission step whose objective is a void jump. Its objective text comes
 * from a localization key, and its HUD icon is loaded from Unity Resources. It keeps references to
 * a void drive module and a jump system, and its marker query yields no targets.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Gameplay.Ship.VoidJump;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public class BeginVoidJump : MissionBehaviour
    {
        /// <summary>
        /// This value is the key passed to Localize, not text shown to the player, so renaming it
        /// breaks the lookup.
        /// </summary>
        public const string BEGIN_VOID_JUMP_KEYNAME = "behaviour_begin_void_jump_objectivetext";

        public const string ICON_FILENAME = "icon_hand_toggle_switch";

        public VoidDriveModule voidDriveModule;
        public VoidJumpSystem voidJumpSystem;

        public override string ObjectiveText => BEGIN_VOID_JUMP_KEYNAME.Localize();

        /// <summary>
        /// Each read calls Resources.Load on the path
        /// UI/EquipmentIconsHudson/icon_hand_toggle_switch, which must sit under a Resources
        /// folder. Unity returns null when no sprite exists at that path.
        /// </summary>
        public override Sprite ObjectiveIcon => Resources.Load<Sprite>($"UI/EquipmentIconsHudson/{ICON_FILENAME}");

        public override void Run()
        {
        }

        public override void End(MissionResult result)
        {
        }

        public void OnJumpChargeChanged()
        {
        }

        public void OnPlayerShipVoidJumpStateChanged(PlayerControlledShip playerShip, VoidJumpState voidJumpState, VoidJumpState previousState)
        {
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            // A bare yield break produces an empty sequence, not null, so callers can enumerate it
            // safely.
            yield break;
        }

        public override void CheckCompletionState()
        {
        }
    }
}
