/*
 * Holds a ship cell's clone tubes and a modifiable regeneration speed, and connects each tube's
 * events to game services while the module is enabled. On enable, each tube's status changes go to
 * the quest status system and its exits increment the profile service's clone birth count.
 * OnDisable removes the same handlers, so the two must stay paired or a handler would run twice. A
 * null tube list skips both steps.
 */
using System.Collections.Generic;
using SYSALIN.Profile;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Modules
{
    public partial class CloneTubeModule : CellModule
    {
        public List<CloneTube> CloneTubes;

        [FormerlySerializedAs("regenSpeed")]
        public ModifiableFloat RegenSpeed;
        
        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
        }

        public override void OnEnable()
        {
            base.OnEnable();

            if (CloneTubes!=null) 
            foreach (var tube in CloneTubes)
            {
                tube.OnTubeStatusChange += QuestStatusSystem.Instance.NotifyMedbayTubeStatusChange;
                tube.OnTubeExited += ServiceRegistry.NetworkProfileService.IncrementNumberOfCloneBirths;
            }
        }

        public override void OnDisable()
        {
            base.OnDisable();

            if (CloneTubes!=null) 
                    foreach (var tube in CloneTubes)
                    {
                        tube.OnTubeStatusChange -= QuestStatusSystem.Instance.NotifyMedbayTubeStatusChange;
                        tube.OnTubeExited -= ServiceRegistry.NetworkProfileService.IncrementNumberOfCloneBirths;
                    }
        }
    }
}
