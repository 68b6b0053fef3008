/*
 * Exposes interaction info and an event that hands over the provider itself.
 */
using System;
using UnityEngine;

namespace Client.Player.Interactions
{
	public interface IInteractionInfoProvider
	{
		InteractionInfo InteractionInfo { get; }
		event Action<IInteractionInfoProvider> InteractionInfoUpdated;
	}
}
