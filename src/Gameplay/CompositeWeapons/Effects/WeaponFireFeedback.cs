using System;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The camera feedback of one weapon's shots: how hard each shot pushes the view, and the
    /// radial field-of-view and blur effects it leaves until they are taken off.
    /// </summary>
    public class WeaponFireFeedback : MonoBehaviour
    {
        public float Force = 1f;

        [NonSerialized]
        public float RadialFov;
        [NonSerialized]
        public float Blur;
        [NonSerialized]
        public bool Overloaded;

        public Action OnOverloaded;

        public void RemoveRadialFov()
        {
            RadialFov = 0f;
        }

        public void RemoveBlur()
        {
            Blur = 0f;
        }

        public void OnOverload()
        {
            Overloaded = true;
            OnOverloaded?.Invoke();
        }
    }
}
