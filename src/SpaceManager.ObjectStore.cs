using System;
using System.Collections;
using System.Collections.Generic;
using Client.Player.Interactions;
using Gameplay.NPC.AI;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class SpaceManager
{
    /// <summary>
    /// The live objects of space, walked and searched by their keys.
    /// </summary>
    public SpaceObjectStore ObjectStore { get; } = new SpaceObjectStore();

    /// <summary>
    /// Summons the unit the context info names (its receiver) at the context's AI place and
    /// rotation, tags it with the context key, starts its summon event and calls
    /// <paramref name="onSummoned"/> with the outcome. The unit's death ends the summon event and
    /// the commands it is given reach the instance's callbacks.
    /// </summary>
    public SummonSuccessNotifierExtended SummonUnit(ContextInfo contextInfo, Action<SummonSuccessNotifierExtended> onSummoned)
    {
        var result = new SummonSuccessNotifierExtended();
        if (contextInfo == null || contextInfo.receiver == null)
        {
            return result;
        }

        result.arrivalSpot = contextInfo.AITransformPosition;
        result.spawnRotation = contextInfo.AITransformRotation;

        GameObject instance = Object.Instantiate(contextInfo.receiver, result.arrivalSpot, result.spawnRotation);
        OrbitObject controller = instance != null ? instance.GetComponentInChildren<OrbitObject>(true) : null;
        if (controller == null)
        {
            return result;
        }

        if (!string.IsNullOrEmpty(contextInfo.key))
        {
            controller.objectResourceKeys.Add(ScriptableObjectRef.GetReferenceImmediate(contextInfo.key));
        }

        var summoned = new SummonInstance
        {
            instantiatedController = controller,
            Instancer = contextInfo
        };
        result.Success = true;
        result.Instance = summoned;

        controller.OnDestroyed += _ => summoned.End();
        if (controller is AIOrbitObject aiObject && aiObject.ai != null)
        {
            aiObject.ai.OnCommandExecuted += summoned.NotifyCommand;
        }

        summoned.Start();
        onSummoned?.Invoke(result);
        return result;
    }
}

/// <summary>
/// The live orbit objects of space: walked as a list, searched by their resource keys.
/// </summary>
public class SpaceObjectStore : IEnumerable<OrbitObject>
{
    /// <summary>
    /// The live object nearest <paramref name="position"/> carrying the key; null when none does.
    /// </summary>
    public OrbitObject GetClosestMatchingKeywords(Vector3 position, string key)
    {
        OrbitObject closest = null;
        float closestDistance = float.PositiveInfinity;
        foreach (OrbitObject candidate in this)
        {
            if (candidate == null || candidate.IsDead || !HasKey(candidate, key))
            {
                continue;
            }

            float distance = (candidate.transform.position - position).sqrMagnitude;
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = candidate;
            }
        }
        return closest;
    }

    /// <summary>
    /// Whether the object carries the resource key (as its runtime key).
    /// </summary>
    public static bool HasKey(OrbitObject orbitObject, string key)
    {
        if (orbitObject == null || orbitObject.objectResourceKeys == null || string.IsNullOrEmpty(key))
        {
            return false;
        }

        foreach (ScriptableObjectRef resourceKey in orbitObject.objectResourceKeys)
        {
            if (resourceKey != null && resourceKey.ToRuntimeKey() == key)
            {
                return true;
            }
        }
        return false;
    }

    public IEnumerator<OrbitObject> GetEnumerator()
    {
        foreach (OrbitObject orbitObject in SpaceManager.GetOrbitObjects())
        {
            yield return orbitObject;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
