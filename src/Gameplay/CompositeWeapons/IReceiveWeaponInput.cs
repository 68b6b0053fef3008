/*
 * Implemented by anything that takes weapon actions, each carrying an untyped data payload.
 */
using SYSALIN.Input;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	public interface IReceiveWeaponInput
	{
		void OnWeaponInput(WeaponActionType type, object data);
	}
}
