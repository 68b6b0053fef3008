/*
 * Relays a ChannelRepairInstinct's start and stop of container recharging to the OnTargetAdded and
 * OnTargetRemoved UnityEvents, one call per container. Subscription follows the ClassAbilityFX
 * binding hooks.
 */
using SYSALIN.Objects;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.Events;

public class RepairInstinctFX : ClassAbilityFX<ChannelRepairInstinct>
{
  public UnityEvent<ResourceContainer> OnTargetAdded;
  public UnityEvent<ResourceContainer> OnTargetRemoved;

  public override void SubscribeToAbility()
  {
    boundTo.OnResourceContainerStartedRecharge += ResourceContainerRecharged;
    boundTo.OnResourceContainerStoppedRecharge += ResourceContainerStoppedRecharge;
  }

  public override void UnsubscribeToAbility()
  {
    boundTo.OnResourceContainerStartedRecharge -= ResourceContainerRecharged;
    boundTo.OnResourceContainerStoppedRecharge -= ResourceContainerStoppedRecharge;
  }

  public void ResourceContainerRecharged(ResourceContainer target)
  {
    OnTargetAdded?.Invoke(target);
  }
  public void ResourceContainerStoppedRecharge(ResourceContainer target)
  {
    OnTargetRemoved?.Invoke(target);
  }
}
