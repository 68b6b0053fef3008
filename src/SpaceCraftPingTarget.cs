/*
 * Pings the most important pingable part of a spacecraft under the camera's aim. The closest
 * raycast hit must belong to a faction object that passes the serialized faction filter and must
 * sit under a SpaceCraftRoot with an actor object. Every pingable collider in the shared hit
 * buffer is then pinged with SetPing(false), and the one with the lowest priority value is
 * returned with its own local position. Any failed step returns null and a zero position.
 */
using System;
using System.Collections.Generic;
using UI.Ping;
using UnityEngine;

[Serializable]
public partial class SpaceCraftPingTarget : PingTargetFinder
{
    /// <summary>
    /// Values are powers of two, so several factions can be combined into one filter value; none
    /// means no filtering.
    /// </summary>
    [Flags]
    public enum EFactions
    {
        none = 0,
        ally = 1,
        sheperd = 2,
        hollow = 4,
        unaligned = 8,
        neutral = 16
    }

    public static RaycastHit[] _raycastHitCache = new RaycastHit[12];
    [SerializeField]
    public EFactions faction = EFactions.none;
    /// <summary>
    /// Reused across calls and cleared before each scan.
    /// </summary>
    public List<Tuple<PingableItem, RaycastHit>> hitInfo;
    
    public override PingableItem GetTarget(out Vector3 localPos)
    {
        if (!playerChecker.IsAtFollowPoseTarget)
        {
            localPos = Vector3.zero;
            return null;
        }
        
        // raycast hit cast with color of target finder
        UI.ObjectMarker.ObjectMarker.RaycastFromCamera(out var closestHit, _raycastHitCache, Color.grey);
        if (closestHit == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        if(!closestHit.TryGetComponent(out IFactionObject closestFaction))
        {
            localPos = Vector3.zero;
            return null;
        }

        if (!CheckFaction(closestFaction))
        {
            localPos = Vector3.zero;
            return null;
        }
        

        //Magic tag name to find the mech space craft
        var sc = closestHit.FindInParent<SpaceCraftRoot>(s_factionSpacecraftTagID);
        if (sc == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        var actorObject = sc.ActorObject;
        if (actorObject == null)
        {
            localPos = Vector3.zero;
            return null;
        }

        PingableItem pingTarget = null;

        if (hitInfo  == null)
        {
             hitInfo =  new List<Tuple<PingableItem, RaycastHit>>();
        }
       
        hitInfo.Clear();
        // Stops at the first empty slot, so only the leading filled entries of the buffer are
        // scanned.
        for (int i = 0; i < _raycastHitCache.Length; i++)
        {
            if (_raycastHitCache[i].collider == null)
            {
                break;
            }
            else if (_raycastHitCache[i].collider.TryGetComponent(out IPingableObject pingableObject))
            {
                if (pingableObject != null)
                {
                    pingTarget = pingableObject.SetPing(false);
                    hitInfo.Add(Tuple.Create(pingTarget, _raycastHitCache[i]));
                }
            }
        }

        if(hitInfo.Count >0)
        {
            // Ascending sort: with priorities 3 and 1, the item with priority 1 ends up first and
            // wins.
            hitInfo.Sort((a,b) =>  a.Item1.priority.CompareTo(b.Item1.priority));
            
            pingTarget = hitInfo[0].Item1;
            var hit = hitInfo[0].Item2;
            if (pingTarget != null)
            {
                // The position comes from the winning hit's collider, not from the closest hit
                // checked earlier.
                localPos = hit.collider.GetComponent<IPingableObject>().GetPingLocalPosition();
                return pingTarget;
            }
        }
    
        localPos = Vector3.zero;
        return pingTarget;

        bool CheckFaction(IFactionObject closestFaction)
        {
            // A missing faction object passes the filter.
            if (closestFaction == null)
            {
                return true;
            }

            var factionValue = faction;

            if (factionValue == EFactions.none)
            {
                return true;
            }
            
            // Passes if any flag set in the filter matches the target. For ally | hollow (value
            // 5), an ally or a hollow target passes, while a target that is only neutral fails.
            if (factionValue.HasFlag(EFactions.neutral) && closestFaction.FactionInformation.IsFactionNeutral())
            {
                return true;
            }
            
            if (factionValue.HasFlag(EFactions.ally) && closestFaction.FactionInformation.IsFactionAlly())
            {
                return true;
            }
            
            if (factionValue.HasFlag(EFactions.sheperd) && closestFaction.FactionInformation.IsFactionSheppard())
            {
                return true;
            }
     
            if (factionValue.HasFlag(EFactions.unaligned) && closestFaction.FactionInformation.IsFactionUnaligned())
            {
                return true;
            }
            
            if (factionValue.HasFlag(EFactions.hollow) && closestFaction.FactionInformation.IsFactionHollow())
            {
                return true;
            }

            return false;
        }
    }
}
