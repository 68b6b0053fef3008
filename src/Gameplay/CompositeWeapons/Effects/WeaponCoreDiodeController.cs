/*
 * Drives a Diode from a composite weapon's fire events. Both the start and the stop event flip one
 * firing flag and stamp the time, and each frame Update passes the flag, the module's target and
 * that stamp to the diode.
 */
using SYSALIN.Client.Ship.Views;
using UnityEngine;

namespace Gameplay.CompositeWeapons.Effects
{
    public class WeaponCoreDiodeController
        : MonoBehaviour
    {
        [SerializeField]
        public CompositeWeaponModule module;

        [SerializeField]
        public Diode diode;

        public float _timeStamp;
        public bool _isFiring;

        public void Reset()
        {
            // Editor reset hook that fills in the module from the nearest parent that has one.
            if (module == null && transform.parent != null)
            {
                module = transform.parent.GetComponentInParent<CompositeWeaponModule>();
            }
        }

        public void Start()
        {
            // The stamp starts shifted by the diode's own offset, so diodes with different offsets
            // begin out of step.
            _timeStamp = Time.timeSinceLevelLoad + diode.timeOffset;

            if (Application.isPlaying)
            {
                module.CWPrefab.OnFireStartedEvent += OnFire;
                module.CWPrefab.OnFireStoppedEvent += OnFire;
            }
        }

        public void OnDestroy()
        {
            module.CWPrefab.OnFireStartedEvent -= OnFire;
            module.CWPrefab.OnFireStoppedEvent -= OnFire;
        }

        public void OnFire()
        {
            _timeStamp = Time.timeSinceLevelLoad;
            // Start and stop share this handler, so the flag only matches the weapon while the two
            // events alternate.
            _isFiring = !_isFiring;
        }

        public void Update()
        {
            diode.SetFiring(_isFiring);
            diode.Sync(module.Target, _timeStamp);
        }
    }
}
