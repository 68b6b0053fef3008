using FMODUnity;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
	[CreateAssetMenu(menuName = "ScriptableObjects/ShipStatusEvents/ShipStatusEventCollection", fileName = "ShipStatusEventCollection", order = -1)]
	public class ShipStatusEventCollection : ScriptableObject
	{
		/// <summary>
		/// Event definitions are assigned on the asset.
		/// </summary>
		public AbstractShipStatusEvent[] EventDefinitions;

		/// <summary>
		/// The sound played with every system message.
		/// </summary>
		public EventReference onSystemMessageEvent;
	}
}
