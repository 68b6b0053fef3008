/*
 * Each frame, the active ship's height relative to this object is compared with the band from
 * verticalLowerLimit to verticalUpperLimit. Above the band it queues a one-time interaction
 * prompt. At or below zero it damages every ship module.
 */
using System;

using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Opsive.UltimateCharacterController.Traits;

using UnityEngine;

namespace SYSALIN.Game.OrbitEffect
{
    public class LimitedVerticalMovementOrbitEffect : AbstractOrbitEffect
    {
        [SerializeField] public float verticalUpperLimit;
        [SerializeField] public string verticalUpperInteractionEvent;
        [SerializeField] public float verticalLowerLimit;
        [SerializeField] public float verticalLowerDamage;
		public bool _hasTriggeredUpperLimit = false;

		public void Update()
		{
			Vector3 distanceVector = ClientGame.Current.GameSession.Player.ActiveShip.gameObject.transform.position - gameObject.transform.position;
			// Any out-of-band height above zero takes the upper branch. For example, with upper
			// 200, a height of 250 is within the 100-unit margin and is ignored, while 350 queues
			// the prompt.
			if ((distanceVector.y >= verticalLowerLimit && distanceVector.y <= verticalUpperLimit) == false)
			{
				if (distanceVector.y > 0)
				{
					if (System.Math.Abs(distanceVector.y - verticalUpperLimit) < 100)
						return;
					if (!_hasTriggeredUpperLimit)
						TriggerInteractionEvent();
					return;
				}
				// Runs on every frame the ship stays at or below zero outside the band, so damage
				// repeats per frame.
				TriggerLowerLimitDamage();
			}
		}

		public void TriggerLowerLimitDamage()
		{
			foreach (CellModule module in ClientGame.Current.GameSession.Player.ActiveShip.ShipModules)
			{
				module.Trait<Health>().Damage(verticalLowerDamage, module.transform.position, new Vector3(0, -1, 0), 0f, ClientGame.Current.GameSession.Player.ActiveShip.gameObject);
			}
		}
		
		public void TriggerInteractionEvent()
		{
			string txt = "";

			// Off mobile, the prompt text stays empty.
			if (Configure.PlatformMobile)
				txt = "Complete \"Stay in the Zone!\" by pressing DEPT in the lower right corner of your screen (Exit the collapsed view by pressing TAB).";
				
			ClientGame.Current.GameSession.QueueInteractAbovePanel(txt,false);
			// Nothing here resets the flag, so each instance queues the prompt at most once.
			_hasTriggeredUpperLimit = true;
		}
	}
}
