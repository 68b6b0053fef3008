using System.Collections.Generic;
using Client.Player.Interactions;
using ResourceAssets;

/// <summary>
/// What a loadout is built from: the context infos of the payloads in its sockets.
/// </summary>
public partial class ShipLoadout
{
	/// <summary>
	/// The context info of each payload placed in the module and core system sockets, in socket
	/// order; payloads without a context info are left out.
	/// </summary>
	public List<ContextInfo> GetRequiredResourcesToCraft()
	{
		var resources = new List<ContextInfo>();
		AddPayloadContextInfos(Sockets, resources);
		AddPayloadContextInfos(CoreSystemSockets, resources);
		return resources;
	}

	private static void AddPayloadContextInfos(List<ShipSocketEntry> entries, List<ContextInfo> resources)
	{
		if (entries == null)
			return;

		foreach (var entry in entries)
		{
			if (entry?.Payload?.SourceObject == null)
				continue;

			if (entry.Payload.SourceObject.GetContextInfo() is ContextInfo info)
				resources.Add(info);
		}
	}
}
