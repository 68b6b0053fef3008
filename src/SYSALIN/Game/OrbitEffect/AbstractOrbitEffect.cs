/*
 * While enabled, the effect adds an OrbitEffectHandler to the player's active ship and hands it
 * effectType and message. On disable, it destroys the handler found on that ship.
 */
using SYSALIN.Game.Player;

using UnityEngine;

namespace SYSALIN.Game.OrbitEffect
{
	public abstract class AbstractOrbitEffect : MonoBehaviour
	{
		[SerializeField] public OrbitEffectFlag effectType;
		[SerializeField] public string message;
		
		public virtual void OnEnable()
		{
			if (ClientGame.Current.GameSession.Player.ActiveShip != null)
				ClientGame.Current.GameSession.Player.ActiveShip.gameObject.AddComponent<OrbitEffectHandler>().TakeEffect(effectType, message);
		}

		public virtual void OnDisable()
		{
			var handler = ClientGame.Current.GameSession.Player.ActiveShip.GetComponent<OrbitEffectHandler>();
			if (handler != null)
			{
				Destroy(handler);
			}
		}
	}
}
