using SYSALIN.Ship;
using SYSALIN.Ship.Status;
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	// Make sure when copying to note that on the child FMOD AudioEvents there is a condition on the audioTrack parameters "ShipPowerOff != 1"
	// Making sure it that way with a value of 1 means the unPowered track should have -80DB to be getting absolutely no volume and
	// the volume track should be playing on 100% As the "Powered" tracks being silent is the "natural" value
	public class ShipAmbienceController : MonoBehaviour
	{
		/// <summary>
		/// Emitters started and stopped as a group by EnablePoweredAmbienceEmitters; only the first
		/// entry's playing state decides whether the group needs starting.
		/// </summary>
		[SerializeField] public StudioEventEmitter[] poweredAmbienceEmitters;
		/// <summary>
		/// Not touched by the shown code; power loss stops these only through the child emitter
		/// sweep.
		/// </summary>
		[SerializeField] public StudioEventEmitter[] unPoweredAmbienceEmitters;
		public StudioEventEmitter[] _allChildEmitters;

		/// <summary>
		/// Removing before adding keeps exactly one subscription on the static event even if Awake
		/// runs again for this instance.
		/// </summary>
		public void Awake()
		{
			// OnPowerStateChange is a "static" unsubscription event, meaning once Unity has loaded into memory once and the
			// controller get's subscribed to the event, the event info doesn't go away (Since the event is in memory) which
			// results in many listings of the same event get's called every time the event is called. So unsubscribe at the start
			ShipNetworkAuthorityController.OnPowerStateChange -= OnPowerStateChange;
			ShipNetworkAuthorityController.OnPowerStateChange += OnPowerStateChange;

			// Collected once here, so emitters added as children later are never stopped on power
			// loss.
			_allChildEmitters = GetComponentsInChildren<StudioEventEmitter>();
		}

		public void OnDestroy()
		{
			ShipNetworkAuthorityController.OnPowerStateChange -= OnPowerStateChange;
		}

		public void OnPowerStateChange(bool isOn)
		{
			// If the ship has lost power no more ambience events should be playing on the ship FMOD bus
			if (!isOn)
			{
				// Power loss stops every child emitter, powered or not; null entries are skipped
				// because children can be destroyed after Awake.
				foreach (StudioEventEmitter child in _allChildEmitters)
				{
					if(child != null && child.IsPlaying())
						child.Stop();
				}
			}

			// Runs for both states; on power loss the powered group was already stopped above, so
			// the Stop calls there repeat harmlessly.
			EnablePoweredAmbienceEmitters(isOn);
		}

		public void EnablePoweredAmbienceEmitters(bool hasPower)
		{
			// Get child emitters that are part of the power calculation (These are the ones requiring power)
			if (poweredAmbienceEmitters != null && poweredAmbienceEmitters.Length > 0)
			{
				// Enable properly powered ambience emitters if they aren't already and the Ship that this controller belongs to should have power
				if (!poweredAmbienceEmitters[0].IsPlaying() && hasPower)
				{
					foreach (StudioEventEmitter child in poweredAmbienceEmitters)
						if (child != null)
							child.Play();
				}
				// Disable powered ambience emitters if the ship shouldn't have power
				else if (!hasPower)
				{
					foreach (StudioEventEmitter child in poweredAmbienceEmitters)
						if (child != null)
							child.Stop();
				}
			}
		}
	}
}
