/*
 * Specialises the lever objective for the void drive levers. It supplies a localized objective
 * text key and an icon loaded from Resources. Run first lets the base class register lever
 * callbacks. It then caches the local VoidJumpSystem and its VoidDriveModule, and copies
 * ShowMarkers onto every lever. Completion is unchanged from the base class: the objective is met
 * only while every lever is toggled.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Ship.VoidJump;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [System.Serializable]
    public sealed class PullEngineLevers : PullLevers
    {
        public const string PULL_VOID_DRIVE_LEVERS_KEYNAME = "behaviour_pull_drive_levers_objectivetext";

        public const string ICON_FILENAME = "icon_hand_toggle_switch";

        public VoidJumpSystem _voidJumpSystem;

        public SYSALIN.Ship.Modules.VoidDriveModule _voidDrive;

        #region MissionBehaviour

        public override string ObjectiveText
        {
            // The key is localized again on every read, so a change of language shows up the next
            // time the text is read.
            get => PULL_VOID_DRIVE_LEVERS_KEYNAME.Localize();
        }

        public override Sprite ObjectiveIcon
        {
            // Resources.Load is called on every access. The sprite must sit under a Resources
            // folder with this name.
            get => Resources.Load<Sprite>(ICON_FILENAME);
        }

        #endregion

        #region MissionBehaviour

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            foreach (var lever in _levers)
            {
                yield return lever.transform;
            }
        }

        #endregion

        public PullEngineLevers() : base()
        {

        }

        /// <summary>
        /// Sets ShowMarkers at construction. Run later copies it onto each lever.
        /// </summary>
        public PullEngineLevers(bool showMarkers) : base()
        {
            ShowMarkers = showMarkers;
        }

        public override void Run()
        {
            // The base Run must come first. It asserts that _levers is set and registers
            // OnLeverChanged on each lever.
            base.Run();

            // VoidJumpSystem.LocalInstance must exist when Run is called, or the next line
            // dereferences null.
            _voidJumpSystem = VoidJumpSystem.LocalInstance;
            _voidDrive = _voidJumpSystem.VoidDriveModule;

            foreach (var lever in _levers)
            {
                lever.ShowMarkers = ShowMarkers;
            }
        }

        public override void CheckCompletionState()
        {
            bool isCurrentStateFulfilled = AreAllLeversPulled();

            if (IsMet && !isCurrentStateFulfilled)
            {
                Reset();
            }

            if (isCurrentStateFulfilled)
            {
                Evaluate();
            }
        }
    }
}
