/*
 * Chooses the tactical map category for a space object by matching its runtime type. The first
 * switch tests types in order, and the first match wins. Most cases return at once, and any
 * unlisted type returns Unknown. Only a GameplayObject with an unlisted ObjectType, or an enemy
 * without a blip-target type, breaks out to the second switch. That switch tries some broader
 * fallback types and ends in Unknown.
 */
using SYSALIN.Client.UI.Terminals.TacticalMap;
using SYSALIN.Space;
using SYSALIN.Utils;
using System;
using Gameplay.Mutators;
using ResourceAssets;
using UI.Core;
using Gameplay.Helm;
using UnityEngine;

namespace SYSALIN.Client.UI.Terminals.TacticalMap
{
    public static class SpaceObjectUtils
    {
        public static OrbitObjectCategory GetCategory(IBaseObject baseObject)
        {

            switch (baseObject)
            {
                case GameplayObject gameplayObject:
                {
                    // An ObjectType with no case here reaches the break and goes on to the
                    // fallback switch.
                    switch (gameplayObject.ObjectType)
                    {
                        
                        // Pickup and PickupSimple share one category, just as the two cargo crate
                        // types do.
                        case GameplayObject.Type.Pickup:
                        case GameplayObject.Type.PickupSimple:
                        {
                            return OrbitObjectCategory.Pickup;
                        }
                        case GameplayObject.Type.Platform:
                        {
                            return OrbitObjectCategory.Platform;
                        }
                        case GameplayObject.Type.ImpactArea:
                        {
                            return OrbitObjectCategory.ImpactArea;
                        }
                        case GameplayObject.Type.StarterBeacon:
                        {
                            return OrbitObjectCategory.StarterBeacon;
                        }
                        case GameplayObject.Type.SalvageBeacon:
                        {
                            return OrbitObjectCategory.SalvageBeacon;
                        }
                        case GameplayObject.Type.PuzzleComponent:
                        {
                            return OrbitObjectCategory.PuzzleComponent;
                        }
                    
                        // literally just hiding these icons in the map, not relevant and takes up a lot of screen space
                        case GameplayObject.Type.Default:
                        case GameplayObject.Type.GravityEntity:
                        {
                            return OrbitObjectCategory.Unknown;
                        }
                        case GameplayObject.Type.CargoCrate:
                        case GameplayObject.Type.CargoCrateSimple:
                        {
                            return OrbitObjectCategory.CargoCrate;
                        }
                        case GameplayObject.Type.SalvageTarget:
                        {
                            return OrbitObjectCategory.SalvageTarget;
                        }
                        case GameplayObject.Type.Core:
                        {
                            return OrbitObjectCategory.Core;
                        }
                    }
                    // Leaves the first switch for the fallback checks below.
                    break;
                }
                case GizmoSphere gizmoSphere:
                {
                    return OrbitObjectCategory.Gizmo;
                }
                case SpacePartyBeacon spacePartyBeacon:
                {
                    return OrbitObjectCategory.SpacePartyBeacon;
                }
                case Station station:
                {
                    return OrbitObjectCategory.Station;
                }
                // A Salvageable caught here is shown as Collectable. Only objects that reach the
                // second switch can get the Salvageable category.
                case Salvageable salvageable:
                {
                    return OrbitObjectCategory.Collectable;
                }
                case Object.NamedObject namedObject:
                {
                    return OrbitObjectCategory.Named;
                }
                case JumpPoint jumpPoint:
                {
                    // A jump point that forbids backwards entry is shown as an accelerator ring;
                    // one that allows it is shown as a wormhole.
                    return jumpPoint.AllowBackwardsEntry == false ? OrbitObjectCategory.AcceleratorRing : OrbitObjectCategory.WormHole;
                }
                case SensorDevice sensorDevice:
                {
                    return OrbitObjectCategory.SensorDevice;
                }
                // Because cases match in order, an object that is both an Asteroid and a
                // GravityObject gets Asteroid.
                case Asteroid asteroid:
                {
                    return OrbitObjectCategory.Asteroid;
                }
                case GravityObject gravityObject:
                {
                    // Both sleek asteroid sizes are hidden as Unknown, and FieldAccelerator is
                    // drawn as an accelerator ring.
                    switch (gravityObject.Type)
                    {
                        case GravityObject.EType.SleekAsteroidLarge:
                        case GravityObject.EType.SleekAsteroidSmall:
                        {
                            return OrbitObjectCategory.Unknown;
                        }
                        case GravityObject.EType.FieldAccelerator:
                        {
                            return OrbitObjectCategory.AcceleratorRing;
                        }
                    }

                    // Every other gravity object type gets OutOfSector.
                    return OrbitObjectCategory.OutOfSector;
                }
                case CheckPoint checkPoint:
                {
                    return OrbitObjectCategory.CheckPoint;
                }
                case PingAssistDevice pingAssistDevice:
                {
                    return OrbitObjectCategory.PingAssist;
                }
                case ObjectPoolManager objectPoolManager:
                {
                    return OrbitObjectCategory.ObjectPoolManager;
                }
                case VirtualWall virtualWall:
                {
                    return OrbitObjectCategory.VirtualWall;
                }
                case SteeringTarget steeringTarget:
                {
                    // Steering targets are hidden in the same way as the other Unknown cases.
                    return OrbitObjectCategory.Unknown;
                }
                case Boundary boundary:
                {
                    // Boundaries are drawn with the rally point icon.
                    return OrbitObjectCategory.RallyPoint;
                }
                case Mutator mutator:
                {
                    // Every Mutator gets the same hazard category, whatever its state.
                    return OrbitObjectCategory.ShipHazardbreakerVague;
                }
                case EnemyAbstract enemy:
                {

                    var metaquestManger = MetaquestManager.Instance;

                    // While this metaquest is active, the captain's blip type takes precedence
                    // over the enemy type's.
                    if (metaquestManger.IsMetaquestActive(Metaquest.ItGajhJat))
                    {
                        // The type pattern already fails on null, so the null check only makes
                        // that explicit.
                        if (enemy.Captain != null && enemy.Captain is ITravisBlipTarget itravis)
                        {
                            return itravis.BlipTargetType;
                        }
                    }

                    // this is a little bit hacky, we're taking advantage of the parent class
                    // but there is decent way to get a reference to ITravis except from EnemyDef
                    var enemyType = enemy.EnemyType;

                    // This path is used when the metaquest is inactive or the captain gives no
                    // blip type.
                    if (enemyType != null && enemyType is ITravisBlipTarget travis)
                    {
                        // Contains is case-sensitive, so only type names holding this exact
                        // substring map to ErrantCrew.
                        if (enemyType.name.Contains("FeeljAoud"))
                        {
                            return OrbitObjectCategory.ErrantCrew;
                        }

                        return travis.BlipTargetType;
                    }
                    // An enemy whose type is null or not a blip target falls through to the
                    // fallback switch, where the Boss case may match.
                    break;
                }
                default:
                {
                    // Unlisted types stop here and never reach the fallback switch.
                    return OrbitObjectCategory.Unknown;
                }
            }

            // Only objects that broke out of the GameplayObject or EnemyAbstract cases get here,
            // so these cases only apply to objects of those types.
            switch (baseObject)
            {
                case Collectable.Collectable collectable:
                {
                        return OrbitObjectCategory.Collectable;
                }
                case Salvageable salvageable:
                {
                        return OrbitObjectCategory.Salvageable;
                }
                case DamageableObject @object:
                {
                        return OrbitObjectCategory.DamageableObject;
                }
                case SensorDevice sensorDevice:
                {
                        return OrbitObjectCategory.SensorDevice;
                }
                case Station station:
                {
                        return OrbitObjectCategory.Station;
                }
                case Object.NamedObject namedObject:
                {
                        return OrbitObjectCategory.Named;
                }
                case Boss boss:
                {
                        return OrbitObjectCategory.Boss;
                }
            }

            // Reached when no fallback type matches.
            return OrbitObjectCategory.Unknown;

        }

    }
}
