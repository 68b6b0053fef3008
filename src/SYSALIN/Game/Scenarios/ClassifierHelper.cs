/*
 * Resolves objects and positions for scenario classifiers. GetFirstOrbitObject picks the first
 * sector object for a reference. GetTriggerPosition turns a positioning mode, a context and an
 * offset into a world position, using the player ship when it is valid and the main camera
 * otherwise.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Client.Utils;
using Gameplay.Tags;
using UnityEngine;
using TMPro;
using SYSALIN.Game.Scenarios.Actions;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios.Conditions;

namespace SYSALIN.Game.Scenarios
{
    public static class ClassifierHelper
    {
        /// <summary>
        /// Determines if readable names are valid for any uniquely named objects, i.e. FindTerminalByName
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsOverrideNameRequirementsMet(IOrbitObject orbitObject, string displayName)
        {
            // Returns false for every input.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OrbitObject GetFirstOrbitObject(GameSessionSector sessionSector, CsObjectReference objectRef, bool ignoreException = false)
        {
            // A failed lookup, a null list and an empty list are treated alike. With
            // ignoreException the caller gets null instead of the exception, and when several
            // objects match the first in the list is returned.
            if (!sessionSector.GetObjectReferences(objectRef, out List<OrbitObject> list) || list == null || list.Count == 0)
            {
                if (ignoreException)
                    return null;

                throw new Exception($"Cannot find any objects with objectRef: {objectRef} ({sessionSector})");
            }

            return list[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 GetTriggerPosition(Classifier.ClassifierContext context, PositioningMode mode, Vector3 additivePos)
        {
            switch (mode)
            {
                case PositioningMode.Trigger:
                {
                    // Reads the position the context constructor stored for the orbit object; a
                    // context built without one makes Get throw.
                    return context.Get<Vector3>(Classifier.ClassifierContextParameter.TriggeringOrbitObjectObjectPosition);
                }
                case PositioningMode.Absolute:
                {
                    return additivePos;
                }
                case PositioningMode.PlayerShip:
                {
                    if (SessionProvider.IsPlayerShipValid())
                    {
                        // additivePos is a world-space offset here and is not rotated.
                        return (SessionProvider.PlayerShip.ObjData.transform.position + additivePos);
                    }
                    return (Camera.main.transform.position + additivePos);
                }
                case PositioningMode.PlayerShipHeading:
                {
                    if (SessionProvider.IsPlayerShipValid())
                    {
                        // The offset is rotated into the ship's frame. With the ship turned 90
                        // degrees about Y, additivePos (0,0,10) becomes (10,0,0) before being
                        // added to the ship position.
                        return (SessionProvider.PlayerShip.ObjData.transform.position + (SessionProvider.PlayerShip.ObjData.transform.rotation * additivePos));
                    }
                    // Without a ship the camera is used, and the context must hold a Quaternion
                    // under ImpulseState, or Get throws.
                    return (Camera.main.transform.position + (Camera.main.transform.rotation * context.Get<Quaternion>(Classifier.ClassifierContextParameter.ImpulseState) * additivePos));
                }
                case PositioningMode.PointInFrontOfPlayerShipConstantDistance:
                {
                    if (SessionProvider.IsPlayerShipValid())
                    {
                        // additivePos is ignored; the point lies NEXT_SECTOR_POINT_DISTANCE along
                        // the ship's forward axis.
                        return (SessionProvider.PlayerShip.ObjData.transform.position + ((SessionProvider.PlayerShip.ObjData.transform.rotation * Vector3.forward) * ShipConstants.NEXT_SECTOR_POINT_DISTANCE));
                    }
                    return (Camera.main.transform.position + ((Camera.main.transform.rotation * context.Get<Quaternion>(Classifier.ClassifierContextParameter.ImpulseState) * Vector3.forward) * ShipConstants.NEXT_SECTOR_POINT_DISTANCE));
                }
                default:
                {
                    // Unhandled modes give the world origin.
                    return Vector3.zero;
                }
            }
        }
    }
}
