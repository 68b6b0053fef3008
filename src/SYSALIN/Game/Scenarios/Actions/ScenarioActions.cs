using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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

using SYSALIN.Space.Worlds;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public abstract class AbstractOrbitAction : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [UnityEngine.Serialization.FormerlySerializedAs("sectorMode")] [UnityEngine.Serialization.FormerlySerializedAs("OrbitMode")][SerializeField] public SectorSelectionMode SectorMode = SectorSelectionMode.CurrentSector;
        public DynamicSector dynamicSector;

        public GameSessionSector SelectSector(Classifier.ClassifierContext context)
        {
            OrbitManager wm = OrbitManager.Instance;
            switch (SectorMode)
            {
                case SectorSelectionMode.CurrentSector:
                    return context.CurrentSector;

                case SectorSelectionMode.Specific:
                    if (wm.Sectors.ContainsKey(dynamicSector.GetSectorType()))
                        return wm.Sectors[dynamicSector.GetSectorType()];
                    else
                        return wm.GetPrimeSector();

                case SectorSelectionMode.Random:
                    return wm.GetRandomSector();

                case SectorSelectionMode.Prime:
                    return wm.GetPrimeSector();
            }

            return null;
        }

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            if (dynamicSector != null)
            {
                dynamicSector.Load((BaseScenario)scenario);
            }
        }
    }
    
    [Serializable]
    public abstract class AbstractPositionedOrbitAction : AbstractOrbitAction
    {
        public PositioningConfig positioningConfig;

        public Vector3 GetPosition(Classifier.ClassifierContext context)
        {
            var sector = SelectSector(context);
            OrbitObject orbitObject = context.RelevantObject as OrbitObject;

            return positioningConfig.GetObjectPosition(sector, orbitObject);
        }
    }

    [System.Serializable]
    public abstract partial class AbstractSpaceCraftAction : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [SerializeField]
        public SpaceCraftSelection TargetSelection = new SpaceCraftSelection();

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            scenario.LoadDynamicContent(TargetSelection);
        }
    }
    
    [Serializable]
    public class DamageOrbitObject : AbstractOrbitAction
    {
        [SerializeField] public CsObjectReference objectRequired;
        [SerializeField] public float damageAmount = 100;
        [SerializeField] public DamageType damageType = DamageType.Explosive;

        public void Awake()
        {
            this.objectRequired.FilterMethod = this.IsDamageableObject;
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Judge which sector to damage
            var sector = SelectSector(context);

            foreach (OrbitObject o in sector.objects)
            {
                if (o.IsAsteroid)
                {
                    if (o.IsInvulnerable)
                    {
                        continue;
                    }

                    Asteroid asteroid = (Asteroid)o;
                    asteroid.TakeDamage(parameters =>
                    {
                        parameters.Amount = damageAmount;
                        parameters.DamageType = damageType;
                    });
                }
            }
        }

        public bool IsDamageableObject(OrbitObject o)
        {
            if (o.IsAsteroid)
            {
                if (o.IsInvulnerable)
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }

    [System.Serializable]
    public class DestroySpaceCrafts : AbstractSpaceCraftAction
    {
        public override void Invoke(Classifier.ClassifierContext context)
        {
            var selection = TargetSelection.GetSelection(this.Owner, context);

            foreach (var craft in selection)
            {
                Debug.LogError($"[SHIP SELECTED]; {craft}");
                craft.Destroy();
            }
        }
    }

    [System.Serializable]
    public class SpaceCraftSelection
    {
        [SerializeField] public SectorSelectionMode sectorCriteria;
        [SerializeField] public DynamicSector dynamicSector;
        [System.Serializable]
        public enum SpaceCraftSelectionMode
        {
            TriggeringObject,
            ByObjectType,
            ByFilters,
            SearchNPCName
        }
        [SerializeField] public SpaceCraftSelectionMode shipCriteria;
        [SerializeField] public CsObjectReference objectRequiredFilter;
        [SerializeField] public CsObjectReference objectRequired;

        public SectorSelectionMode SectorCriteria => this.sectorCriteria;
        public SpaceCraftSelectionMode ShipCriteria => this.shipCriteria;
        public DynamicSector DynamicSector => dynamicSector;

        public IEnumerable<SpaceCraft> GetSelection(ClassifierData owner, Classifier.ClassifierContext context)
        {
            var sector = GetSector(context);

            switch (shipCriteria)
            {
                case SpaceCraftSelectionMode.TriggeringObject:
                    if (context.RelevantObject is SpaceCraft spaceCraft)
                        yield return spaceCraft;
                    break;
                
                case SpaceCraftSelectionMode.ByObjectType:
                    foreach (var o in GetSpaceCraftsInSectorFromObjectRegistry(sector))
                    {
                        yield return o;
                    }
                    break;
            }
        }

        public List<SpaceCraft> GetSpaceCraftsInSectorFromObjectRegistry(GameSessionSector sector)
        {
            var observers = new List<SpaceCraft>();

            observers.AddRange(sector.spaceCraft);
            return observers;
        }

        public GameSessionSector GetSector(Classifier.ClassifierContext context)
        {
            OrbitManager wm = OrbitManager.Instance;

            switch (sectorCriteria)
            {
                case SectorSelectionMode.CurrentSector:
                    return context.CurrentSector;

                case SectorSelectionMode.Specific:
                    if(dynamicSector != null)
                        return wm.Sectors[dynamicSector.GetSectorType()];

                    break;

                case SectorSelectionMode.Random:
                    return wm.GetRandomSector();

                case SectorSelectionMode.Prime:
                    return wm.GetPrimeSector();
            }

            return null;
        }
        
        public override string ToString()
        {
            switch (ShipCriteria)
            {
                case SpaceCraftSelectionMode.TriggeringObject:
                    return $"Target Ship: Context";

                case SpaceCraftSelectionMode.ByObjectType:
                    return $"";
            }


            return "";
        }
    }

    [Serializable]
    public partial class SpawnSetup
    {
        [Serializable]
        public enum SpawnType
        {
            Prefab = 0,
            Group,
            Respawn
        }
        public SpawnType           spawnType = SpawnType.Prefab;
        [CloneStarObjectPicker]
        public CloneStarObjectRef  objectRef = null;
        [CsObjectGroupRef]
        public ScriptableObjectRef group     = null;

        public override string ToString()
        {
            if (spawnType == SpawnType.Prefab && objectRef != null)
                return objectRef.Name;
            if (spawnType == SpawnType.Group && group != null)
                return group.Name;
            if (spawnType == SpawnType.Respawn)
                return "Respawn Object";

            return "None";
        }
    }

    [Serializable]
    public class Spawn : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        public SpawnSetup spawn;

        public TagSetup tags;

        public bool                  overrideDistributionSettings = false;
        public DistributionSettings distribution;
        [BoolToggleButtons("Jumps in", "Spawns in")]
        [SerializeField]
        public bool                  jumpIn = false;

        [SerializeField]
        public bool                  jumpBeginsCharged = false;

        public SectorSelectionMode   sectorMode  = SectorSelectionMode.CurrentSector;
        public DynamicSector         sector;

        public PositioningConfig positioningConfig;
        public OrientationConfig orientationConfig;

        public string ActionText()
        {
            if (spawn != null && sector != null)
                return "[" + spawn.objectRef.Name + "] in " + sector.GetSectorType() + "";
            else if (spawn == null)
                return "Spawn Undefined 'Action'";
            else if (sector == null)
                return "Sector Undefined 'Action'";
            else
                return "Undefined 'Action'";
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var wm = OrbitManager.Instance;


            // Judge which sector to spawn in
            var sector = this.sector.IsDependent() switch
            {
                false => wm.Sectors[this.sector.GetSectorType()],
                true  => context.CurrentSector
            };
            var world = sector.world;

            if (!this.overrideDistributionSettings)
                this.distribution = new DistributionSettings(false,
                                                         DistributionStyle.Uniform, 500
                                                     );
            var distributionSettings = this.overrideDistributionSettings ? this.distribution : null;

            void DoSpawn(AbstractCloneStarObject instantiatedObject)
            {
                #if USE_SHADER_FIELDS
                // Make sure currentSector has shaderfields
                if (world.ShaderFields == null)
                    world.ShaderFields = RT.Get<CustomShaderFields>(world.Rendering.gameSessionScene);
                #endif
            }

            switch (this.spawn.spawnType)
            {
                case SpawnSetup.SpawnType.Prefab:
                    AbstractCloneStarObject asset = this.spawn.objectRef.GetValue<AbstractCloneStarObject>();

                    this.positioningConfig.GetObjectPosition(sector, context.RelevantObject as OrbitObject, out var spawnPosition, out var parent);
                    parent.TryAddChildWithAnimation((orbitObject) =>
                    {
                        DoSpawn(orbitObject);

                        OrbitObject newOrbitObject = orbitObject as OrbitObject;

                        if (newOrbitObject != null)
                        {
                            orientationConfig.ApplyObjectOrientation(this, sector, context.RelevantObject as OrbitObject, newOrbitObject);

                            if (newOrbitObject.TryGetComponent<HumanoidCloneTube>(out var tube))
                            {
                                tube.locked = true;
                            }
                        }
                    }, spawnPosition, Vector3.zero, asset.name, this.spawn.objectRef.GameObject, jumpIn, this);

                    break;
                case SpawnSetup.SpawnType.Group:

                    this.positioningConfig.GetObjectPosition(sector, context.RelevantObject as OrbitObject, out var groupSpawnPosition, out var parentObject);

                    var group = this.spawn.group.GetValue<CsObjectGroup>();
                    var scenarioObjectReferences = (context.RelevantObject as OrbitObject)?.Registration.GetScenarioObjectReferences();
                    group.NestInWorld(sector.GetMainRoot(), groupSpawnPosition, 0, jumpIn, 1e9, jumpBeginsCharged,
                                      orbit =>
                                      {
                                          orientationConfig.ApplyObjectOrientation(this, sector,
                                                                                   context.RelevantObject as OrbitObject, orbit);
                                          if (parentObject != null)
                                              orbit.transform.parent = parentObject.transform;
                                      },
                                      scenarioObjectReferences
                                     );

                    break;
                case SpawnSetup.SpawnType.Respawn:
                    var objectToRespawn = context.RelevantObject as OrbitObject;

                    if (objectToRespawn == null)
                    {
                        break;
                    }

                    this.positioningConfig.GetObjectPosition(sector, context.RelevantObject as OrbitObject, out var respawnPosition, out var respawnParent);
                    var config = objectToRespawn.Config as ShipSpawnConfig;
                    var registration = objectToRespawn.Registration;
                    var scenarioRef = registration.GetScenarioObjectReferences();

                    var newObject = config.hierarchy.TraceNestInWorld(sector.GetMainRoot(), respawnPosition, 0, jumpIn, jumpBeginsCharged,
                                                                      orbit =>
                                                                      {
                                                                          orbit.TryGetComponent<Registration>(out var newRegistration);
                                                                          newRegistration.SetScenarioObjectReferences(scenarioRef);

                                                                          orbit.transform.parent = respawnParent.transform;

                                                                          orientationConfig.ApplyObjectOrientation(this, sector,
                                                                              context.RelevantObject as OrbitObject, orbit);

                                                                          if (distributionSettings != null)
                                                                              ShipUtilities.SetTrailRendererSettings(orbit.gameObject,
                                                                                  distribution);
                                                                      }, null,
                                                                      activeObjects: ShipSlot.SlotType.LassoGun | ShipSlot.SlotType.LongGun | ShipSlot.SlotType.Launcher | ShipSlot.SlotType.Booster);

                    UnityEngine.Object.Destroy(objectToRespawn.gameObject);


                    break;
            }
        }

        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            switch (spawn.spawnType)
            {
                case SpawnSetup.SpawnType.Prefab:
                    break;
                case SpawnSetup.SpawnType.Group:
                    scenario.LoadDynamicContent(spawn.group);
                    break;
            }
        }

        public override string GetDescription()
        {

            if (spawn != null && sector != null)
                return "'" + spawn.objectRef.Name + "' in " + sector.GetSectorType();
            else if (spawn == null)
                return "Spawn Undefined!";
            else if (sector == null)
                return "Sector Undefined!";
            else
                return "Undefined!";
        }
    }

    [Serializable]
    public class SpawnCompositeBuildBox : AbstractOrbitAction
    {
        [Header("Spawn")]
        public CompositeWeaponDataRef weaponComposition;

        public PositioningConfig positioningConfig;
        public OrientationConfig orientationConfig;


        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Spawn the defined prefab object
            (context.RelevantObject as OrbitObject).TryAddChildWithAnimation(
                                                                             spawnCompositeBuildBox,
                                                                             this.positioningConfig.position,
                                                                             this.orientationConfig.orientation, 
                                                                             this.weaponComposition.GetObject().name +  "($)", weaponComposition.GameObject, true, this
                                                                            );



            void spawnCompositeBuildBox(AbstractCloneStarObject co)
            {

                if (co is not OrbitObject)
                    return;

                Debug.Log(this.weaponComposition.GetObject().name + " has been spawned!", context.RelevantObject);
            }
        }
    }

    public class ModifyNpcLevel : AbstractScenarioClassifierAction
    {
        public enum ModifyType : byte
        {
            Set,
            Add
        }

        [SerializeField]
        public ModifyType type;

        [SerializeField]
        public int2 value;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            if (type == ModifyType.Set)
                NPC.npcLevel = value;
            else if (type == ModifyType.Add)
                NPC.npcLevel += value;
        }
    }

    public class ModifyWaveCount : AbstractScenarioClassifierAction
    {
        public enum ModifyType : byte
        {
            Set,
            Add
        }

        [SerializeField]
        public ModifyType type;

        [SerializeField]
        public int value;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var count = type == ModifyType.Set ? value : value + NPC.waveCount;
            if (count < 0)
                count =0;
            NPC.waveCount = count;
        }
    }

    [System.Serializable]
    public class WaveCountBasedAction : AbstractScenarioClassifierAction, IClassifierActionPropagator
    {
        [System.Serializable]
        public class ActionEntry
        {
            [UnityEngine.SerializeReference]
            public AbstractScenarioClassifierAction action;
        }
        
        [UnityEngine.SerializeField]
        public List<ActionEntry> actions = new();

        public override void Deactivate(bool gracefulShutdown)
        {
            base.Deactivate(gracefulShutdown);
            for (var i = 0; i < actions.Count; i++)
                if (actions[i].action != null)
                    actions[i].action.Deactivate(gracefulShutdown);
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var playerProgression = context.RelevantObject as PlayerProgression;
            if (playerProgression == null)
            {
                Debug.LogWarning("No Player Progression Info Found");
                return;
            }
            
            var waveCount = NPC.waveCount;
            
            var desiredAction = actions[^1];
            for (var i = 0; i < actions.Count-1; i++)
            {
                if (actions.Count <= i+1)
                {
                    Debug.LogError("WaveCountBasedAction(" + Owner.ToString() + ") has not enough actions to select, defaulting to last entry, which is: " + desiredAction.action);
                    break;
                }
                if (actions[i+1].action != null && actions[i+1].action.Owner.Conditions.All(predicate => predicate(context) == true))
                {
                    if (waveCount < i)
                    {
                        desiredAction = actions[i];
                        break;
                    }
                }
            }
            
            desiredAction.action.Invoke(context);
        }

        public override void Validate()
        {
            base.Validate();

            for (var i = 0; i < actions.Count; i++)
                if (actions[i].action != null)
                    actions[i].action.Validate();
        }

        public IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren()
        {
            yield return this;
            foreach (var entry in actions)
                if (entry.action != null)
                    foreach (var act in (entry.action as IClassifierActionPropagator).GetAllActionsInChildren())
                        yield return act;
        }
    }
    [System.Serializable]
    public class WaveCountBasedActions : AbstractScenarioClassifierAction, IClassifierActionPropagator
    {
        [System.Serializable]
        public class ActionsEntry
        {
            [UnityEngine.SerializeReference]
            public AbstractScenarioClassifierAction[] actions;

            public string ActionsText
            {
                get
                {
                    return "[" + actions.Count() + "] Actions";
                    
                }
            }
            
            public AbstractScenarioClassifierAction AddAction()
            {
                return new NullAction();
            }
        }
        
        [UnityEngine.SerializeField]
        public List<ActionsEntry> actionsEntries = new();
        

        public override void Deactivate(bool gracefulShutdown)
        {
            base.Deactivate(gracefulShutdown);

            for (var i = 0; i < actionsEntries.Count; i++)
                if (actionsEntries[i].actions != null)
                    foreach (var action in actionsEntries[i].actions)
                    {
                        if(action != null)
                            action.Deactivate(gracefulShutdown);
                    }
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            BaseScenario scenario = (BaseScenario)context.CurrentSector.currentScenario;

            var playerProgression = context.RelevantObject as PlayerProgression;
            if (playerProgression == null)
            {
                return;
            }

            var waveCount = NPC.waveCount;
            Debug.LogError("WAVE COUNT: " + waveCount);
            var desiredEntry = actionsEntries[^1];
            for (var i = 0; i < actionsEntries.Count; i++)
            {
                if (actionsEntries.Count <= i+1)
                {
                    Debug.LogError("WaveCountBasedActions(" + Owner.ToString() + ") has not enough actions to select, defaulting to last entry, which is: " + desiredEntry.actions + " | ");
                    break;
                }
                if (actionsEntries[i+1].actions[0] != null && actionsEntries[i+1].actions[0].Owner.Conditions.All(predicate => predicate(context) == true))
                {
                    if (waveCount <= i)
                    {
                        desiredEntry = actionsEntries[i];
                        break;
                    }
                }
            }

            foreach (var action in desiredEntry.actions.OrderBy(x => x.Priority))
            {
                action.Invoke(context);
            }
        }

        public override void Validate()
        {
            base.Validate();

            for (var i = 0; i < actionsEntries.Count; i++)
                if (actionsEntries[i].actions != null)
                    foreach (var act in actionsEntries[i].actions)
                        if (act != null)
                            act.Validate();
        }

        public IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren()
        {
            yield return this;
            foreach (var entry in actionsEntries)
                if (entry.actions != null)
                    foreach (var actionsEntry in entry.actions)
                        if (actionsEntry != null)
                            foreach (var act in (actionsEntry as IClassifierActionPropagator).GetAllActionsInChildren())
                                yield return act;
        }
        
    }

}
