using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Marks a prefab as an attachable loadout item and names the hardpoint function it fills.
	/// </summary>
	public class AttachItem : MonoBehaviour
	{
		public string function;
	}
}
