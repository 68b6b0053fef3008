using System;
using System.Xml.Schema;
using ResourceAssets;
using Cinemachine;
using SYSALIN.Game;
using SYSALIN.Space;
using SYSALIN.Client.Utils;
using Code.Utilities.Attributes;
using Gameplay.Damage;
using Opsive.Shared.Inventory;
using Opsive.UltimateCharacterController.Items;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.VFX;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using float3 = Unity.Mathematics.float3;
using int2 = Unity.Mathematics.int2;
using Random = UnityEngine.Random;

namespace SYSALIN.Game.Scenarios.Actions
{
    [System.Serializable]
    public partial class TargetingMode
    {
        public TargetType TargetType;
        [SerializeField] public ObjectTargetingConfig targetObjectConfig;
        [SerializeField] public PositioningConfig positioningConfig = default;

        public OrbitObject GetOrbitObject(Classifier.ClassifierContext context)
        {
            var owner = context.RelevantObject.CSO() as OrbitObject;

            if (this.TargetType == TargetType.ScenarioObject)
            {
                // Need the owner from the context to continue.
                var sector = owner.world as GameSessionSector;

                return sector.objects[0];
            }

            return null;
        }

        public Vector3 GetPosition(GameSessionSector sector, Classifier.ClassifierContext context)
        {
            if (context.RelevantObject == null)
            {
                Debug.LogError("Missing Context Target!");
                return Vector3.zero;
            }

            var co = context.RelevantObject.CSO() as OrbitObject;
            
            return positioningConfig.GetObjectPosition(sector, co);
        }

        public override string ToString()
        {
            return "";
        }
    }

    [Serializable]
    public class FlipCircuitBreakers : AbstractScenarioClassifierAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
            GameSessionSector gameSessionSector = (GameSessionSector)context.RelevantObject.CSO();

            bool powerNeeded = gameSessionSector.Atmosphere.Temperature < 253f ||
                               gameSessionSector.Atmosphere.Pressure < 10000 ||
                               gameSessionSector.Atmosphere.Gravity < 5.5f;

            gameSessionSector.environment.PowerSwitch.State = powerNeeded ? PowerSwitch.PowerState.Off : PowerSwitch.PowerState.Restore;
        }
    }
    
    [Serializable]
    public class HomunculusDispenserAction : AbstractScenarioClassifierAction
    {
        [Serializable]
        public enum DispenserAction : byte
        {
            ForceManual,
            ManuallyTrigger
        }
        
        [SerializeField]
        public DispenserAction intendedAction;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            GameSessionSector gameSessionSector = context.CurrentSector as GameSessionSector;
            gameSessionSector.environment.HomunculusDispenser.ManualOperations = intendedAction == DispenserAction.ForceManual;
            gameSessionSector.environment.HomunculusDispenser.ManuallyTriggered = intendedAction == DispenserAction.ManuallyTrigger;
        }
    }

    [Serializable]
    public class LockCloneTubes : AbstractScenarioClassifierAction
    {
        [SerializeField] public bool lockDoors;
        [SerializeField] public bool disableInteraction;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            GameSessionSector gsec = context.CurrentSector as GameSessionSector;
            var tubes = gsec.cloneTubes;

            foreach (var tube in tubes)
            {
                if (lockDoors)
                {
                    tube.Door.TestDeactivate();
                }

                if (disableInteraction)
                {
                    tube.gameObject.SetActive(false);
                }
            }
        }
    }

    [Serializable]
    public class AllowLeaveCloneTube : AbstractScenarioClassifierAction
    {
        [SerializeField, BoolToggleButtons("Player can Leave", "Player cannot Leave")]
        public bool allowLeaving;

        public CustomCharacterLocomotion characterLocomotion;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var sector = context.CurrentSector as GameSessionSector;

            foreach (var cloneTube in sector.cloneTubes)
            {
                Debug.Log($"TheAllowLeaveCloneTube: Action: controlled locked state = {allowLeaving}");

                cloneTube.locked = !allowLeaving;
            }
        }
    }

    [Serializable]
    public class DisableHints : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public bool disableHints;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var hints = HintsController.Instance;
            if (hints == null)
                return;

            hints.ForceDisableHints = disableHints;
            if (disableHints)
                hints.RequestHideHint();
        }
    }

    [Serializable]
    public class DamagePlayer : AbstractScenarioClassifierAction
    {
        [SerializeField]
        public float damageAmount = 1.0f;
        
        [SerializeField]
        public DamageType DamageType = DamageType.Environmental;
        public void Awake()
        {

        }
     
        public override void Invoke(Classifier.ClassifierContext context)
        {

            var relevant = context.RelevantObject;
  
            if (relevant is not PlayerProgression)
                return;
            
            DamageManager.Instance.PlayerDamage.TakeDamage(parameters =>
            {
                parameters.Amount = damageAmount;
                parameters.DamageType = DamageType;
            });
            
        }
    }

    [Serializable]
    public class DamageShip : AbstractScenarioClassifierAction
    {
        [SerializeField] public float damagePercentage;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var player = SYSALIN.Space.Worlds.OrbitManager.Instance.MainPlayer;

            for (var i = 0; i < player.slots.Length; i++)
            {
                var slot = player.slots[i];
                if (slot != null
                    && slot.Root != null
                    && player.IsShieldPartSlot(i) == false)
                {
                    var health = slot.Health - slot.Health * damagePercentage;
                    if (health < 1)
                        health = 0;
                
                    slot.Health = (int)health;

#if UNITY_EDITOR
                    if (slot.Root.TryGetComponent<TutorialDebugger>(out var debugger))
                        debugger.isDamaged = true;
#endif
                    
                }
            }
        }
    }

}
