/*
 * At Start, after the base setup, the player object disables parts meant for the other side. When
 * IsMine, it uses the remote lists, and otherwise the local lists. The listed components
 * themselves stay enabled. Instead, every ScenarioClassifierComponent on each listed component's
 * GameObject is disabled, and each listed GameObject is deactivated. Null component entries are
 * logged and skipped.
 */
using ResourceAssets;

using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Player {
	public class CloneStarPlayerPrimer : SYSALIN.Network.CloneStarObjectPrimer {
		[SerializeField] public Component[] localComponents;
		[SerializeField] public GameObject[] localGameObjects;
		[SerializeField] public Component[] remoteComponents;
		[SerializeField] public GameObject[] remoteGameObjects;

		public override void Start() {
			base.Start();
			if(IsMine) {
				foreach(Component localComponent in remoteComponents) {
					if(localComponent == null) {
						Debug.LogError($"Remote component is null: {remoteComponents.ElementWhere(x => x == null)}", this);
						continue;
					}
					var arr = localComponent.GetComponents<App.Game.Scenarios.ScenarioClassifierComponent>();
					foreach(var localClassifier in arr)
						localClassifier.enabled = false;
				}

				foreach(GameObject localGameObject in remoteGameObjects)
					localGameObject.SetActive(false);
			}
			else {
				foreach(Component localComponent in localComponents) {
					if(localComponent == null) {
						Debug.LogError($"Local component is null: {localComponents.ElementWhere(x => x == null)}", this);
						continue;
					}

					var arr = localComponent.GetComponents<App.Game.Scenarios.ScenarioClassifierComponent>();
					foreach(var localClassifier in arr) localClassifier.enabled = false;
				}

				foreach(GameObject localGameObject in localGameObjects)
					localGameObject.SetActive(false);
			}
		}
	}
}
