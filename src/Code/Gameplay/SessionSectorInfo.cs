/*
 * Ties a sector's context info asset to its session sector and spawn time; the fields stay fixed
 * once constructed.
 */
using Client.Player.Interactions;
using UnityEngine;

namespace Code.Gameplay
{
	public partial class SessionSectorInfo
	{
		public readonly ContextInfo SectorInfoAsset;
		public readonly GameSessionSector GameSessionSector;
		public readonly float SpawnTime;
	}
}
