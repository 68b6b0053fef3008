/*
 * Keeps one beam effect for each ResourceContainer, reusing effects from FXsReserve before
 * instantiating new ones. TargetAdded and TargetRemoved are the entry points. Removal starts the
 * beam's fade-out, and the beam returns itself to the reserve when it is disabled.
 */
using System.Collections.Generic;
using SYSALIN.Utils;
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using UnityEngine;
  [RequireComponent(typeof(RepairInstinctFX))]
public class ChannelRepairInstinctBeamFXController : MonoBehaviour
{
  public RepairInstinctFX RepairInstinctFX;
  public ChannelRepairInstinctBeamFX BeamFXPrefab;
  public Dictionary<ResourceContainer, ChannelRepairInstinctBeamFX> InstantiatedFXs = new ();
  public List<ChannelRepairInstinctBeamFX> FXsReserve = new ();

  public void Awake()
  {
    // Detaching from the parent at Awake keeps the beams, which are instantiated as its children,
    // in world space, independent of the former parent's movement.
    transform.SetParent(null);
  }

  public void OnDestroy()
  {
    foreach (ChannelRepairInstinctBeamFX fx in InstantiatedFXs.Values)
    {
      if(fx != null && fx.gameObject != null)
      {
        Destroy(fx.gameObject);
      }
    }
  }

  public void TargetAdded(ResourceContainer target)
  {
    // A target that already has a beam is ignored, so a duplicate add does not spawn a second
    // effect.
    if (InstantiatedFXs.ContainsKey(target))
    {
      return;
    }

    // Entries whose effect was destroyed are dropped first, so they no longer count as live beams.
    SanitizeDictionary();

    ChannelRepairInstinctBeamFX FX;
    if (FXsReserve.Count > 0)
    {
      FX = FXsReserve.PopLast();
      FX.transform.position = target.transform.position;
    }
    else
    {
      FX = Instantiate(BeamFXPrefab,target.transform.position,Quaternion.identity,transform);
    }

    FX.gameObject.SetActive(true);
    FX.Initialize(this,target);

    InstantiatedFXs.Add(target,FX);
  }

  public void TargetRemoved(ResourceContainer target)
  {
    if (!InstantiatedFXs.ContainsKey(target))
    {
      return;
    }

    SanitizeDictionary();

    if (!InstantiatedFXs.TryGetValue(target, out ChannelRepairInstinctBeamFX FX))
    {
      return;
    }

    FX.DelayedAddToReserves();
    // The entry is removed at once while the beam keeps fading, so re-adding the same target
    // during the fade gets a different effect.
    InstantiatedFXs.Remove(target);
  }

  public void SanitizeDictionary()
  {
    List<ResourceContainer> keysToRemove = new List<ResourceContainer>();
    foreach (KeyValuePair<ResourceContainer, ChannelRepairInstinctBeamFX> pair in InstantiatedFXs)
    {
      if (pair.Value == null || pair.Value.gameObject == null)
      {
        keysToRemove.Add(pair.Key);
      }
    }
    foreach (ResourceContainer key in keysToRemove)
    {
      InstantiatedFXs.Remove(key);
    }
  }

  public void AddFXToReserves(ChannelRepairInstinctBeamFX fx)
  {
    if (!FXsReserve.Contains(fx))
    {
      FXsReserve.Add(fx);
    }
  }
}
