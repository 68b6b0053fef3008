/*
 * Holds inspector data for ship interaction components, including a build socket actor that pairs
 * each build size with a mesh prefab, and a holder for the last interaction info provider.
 */
namespace SYSALIN.Client.Ship.Interactions
{
	public class InteractionInfoUpdater
	{
		public global::Client.Player.Interactions.IInteractionInfoProvider _lastInfoProvider;
	}
	public class BuildSocketActor : CarryablesSocketActor
	{
		[UnityEngine.HeaderAttribute("Components")]
		[UnityEngine.SerializeField]
		public UnityEngine.Transform meshContainer;

		[UnityEngine.HeaderAttribute("Variation Setups")]
		[UnityEngine.SerializeField]
		public System.Collections.Generic.List<SYSALIN.Client.Ship.Interactions.BuildSocketActor.SizeMeshSetup> sizeMeshes;

		public Code.Client.Ship.Actor.BuildDiodesController _buildDiodesController;

		[System.Serializable]
		public struct SizeMeshSetup
		{
			public SYSALIN.Ship.Hull.BuildSize size;

			public UnityEngine.GameObject meshPrefab;
		}
	}
}
