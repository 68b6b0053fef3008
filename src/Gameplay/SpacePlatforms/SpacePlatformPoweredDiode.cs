/*
 * Sets this object's diode to one fixed raw state pair on power-on and another on power-off. These
 * overrides skip the base versions, so powered and the power events stay untouched.
 */
using Code.Utilities;
using SYSALIN.Client.Ship.Views;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformPoweredDiode : SpacePlatformPoweredObject
    {
        public Diode _diode;
        
        public void Awake()
        {
            _diode = GetComponent<Diode>();
        }

        public override void PowerOn()
        {
            _diode.SetState(3, 4);
        }

        public override void PowerOff()
        {
            _diode.SetState(1, 14);
        }

        public override string ToString()
        {
            return $"{base.ToString()}";
        }
    }
}
