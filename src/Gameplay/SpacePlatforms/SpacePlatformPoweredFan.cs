/*
 * Spins a fan blade every frame while powered.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformPoweredFan : SpacePlatformPoweredObject
    {
        [Header("Fan Blade")]
        [SerializeField] public Transform bladeTransform;

        [Header("Movement")]
        [SerializeField] public float rotationSpeed = 5;
        [SerializeField] public Vector3 direction = Vector3.zero;
        public void Awake()
        {
            
        }

        public void Update()
        {
            if (powered)
            {
                // Each frame scales rotationSpeed by a random 0.9 to 1.1. A speed of 5 thus gives
                // 4.5 to 5.5 degrees per second per unit of direction.
                bladeTransform.Rotate(direction * (rotationSpeed * Random.Range(0.9f, 1.1f) * Time.deltaTime));
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}";
        }
    }
}
