/*
 * Rains environmental asteroids on the owner's ship from one direction. Each burst picks a new
 * random direction around the ship. It then spawns a random number of asteroids 300 units out
 * along that direction, with horizontal jitter, spaced by a random interval divided by the
 * intensity curve. RunEffect starts one burst. UpdateConstantTwist plays a sound and starts a
 * burst each time the next spawn time passes, then schedules the next one. The direction is shared
 * state, and it is also returned for volumetric noise.
 */
using System;
using System.Collections;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects.Controllers;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public class AsteroidRain : SectorTwist
    {
        [SerializeField] public NpcShooter npcShooter;

        [SerializeField] public int asteroidCountMin = 5;
        [SerializeField] public int asteroidCountMax = 15;

        [SerializeField] public AnimationCurve intensityCurve;
        [Tooltip("The higher, the longer time between each asteroid spawning")]
        [SerializeField] public float constSpawnIntervalMin = 10; 
        [Tooltip("The lower, the faster asteroids will spawn")]
        [SerializeField] public float constSpawnIntervalMax = 5;
        [SerializeField] public float intensityDuration = 30;
        
        
        /// <summary>
        /// Radius of the horizontal scatter around each spawn point.
        /// </summary>
        [SerializeField] public float spawnJitter = 10;
        [SerializeField] public float areaXzDistanceFromShip = 100;
        [SerializeField] public float areaXzDistanceFromShipJitter = 20;
        [SerializeField] public float areaYDistanceJitter = 100;
        
        [SerializeField] public float positionJitter = 25;

        public float _nextSpawnTime = 0;
        public Vector3 _asteroidSpawnDirection;
        public float _constantTimer;
        /// <summary>
        /// Input to intensityCurve. It stays at 0 until UpdateIntensity has run past
        /// intensityDuration.
        /// </summary>
        public float _constantIntensityTimer;
        public Vector3 _offset;

        public void Awake()
        {
            // Sets a direction right away, so GetVolumetricNoiseDirection has a value before the
            // first burst.
            SetRandomSpawnDirection();
        }

        public override void RunEffect()
        {
            StartCoroutine(RunIntervalAsteroidSpawn());
        }

        public IEnumerator RunIntervalAsteroidSpawn()
        {
            // The burst overwrites the shared direction. Bursts started earlier that are still
            // running switch to this direction for their remaining asteroids.
            SetRandomSpawnDirection();
            // The integer Random.Range excludes its maximum, so the defaults give 5 to 14
            // asteroids.
            int randomIncrement = UnityEngine.Random.Range(asteroidCountMin, asteroidCountMax);
            int increments = 0;
            // Worked once per burst, so every asteroid in the burst has the same spacing. If the
            // curve evaluates to 2, a base interval of 8 s becomes 4 s.
            float rndInterval = UnityEngine.Random.Range(constSpawnIntervalMin, constSpawnIntervalMax) / intensityCurve.Evaluate(_constantIntensityTimer);
            while (increments < randomIncrement)
            {
                SpawnAsteroid();
                yield return new WaitForSeconds(rndInterval);
                increments++;
            }
        }

        public override void UpdateConstantTwist() 
        {
            if (Time.time > _nextSpawnTime)
            {
                _ = AudioKit.PlayOneShotSoundEffect("event:/SFX/Shooting/Asteroid/AsteroidFieldSpawn", OrbitGameEvent.Owner.transform.position);
                StartCoroutine(RunIntervalAsteroidSpawn());
                // This is a separate roll from the spacing inside the burst. A burst of several
                // asteroids usually lasts longer than this gap, so bursts overlap.
                float rndInterval = UnityEngine.Random.Range(constSpawnIntervalMin, constSpawnIntervalMax) / intensityCurve.Evaluate(_constantIntensityTimer);
                _nextSpawnTime = Time.time + rndInterval;
            }
        }

        public void UpdateIntensity() 
        {
            _constantTimer += Time.deltaTime;
            
            // After intensityDuration seconds, the curve input climbs from 0 to 1 and then wraps
            // back to 0, so the curve is swept again every second.
            if (_constantTimer > intensityDuration)
            {
                _constantIntensityTimer += Time.deltaTime;
                if (_constantIntensityTimer > 1)
                    _constantIntensityTimer = 0;
            }
        }

        public void SetRandomSpawnDirection()
        {
            // x and z fall within plus or minus (distance + jitter), 120 with the defaults, and y
            // within plus or minus 100. Only the normalized direction is kept, so the distances
            // set the spread of angles, not how far away asteroids appear.
            _offset.x = UnityEngine.Random.Range(-areaXzDistanceFromShip - areaXzDistanceFromShipJitter, areaXzDistanceFromShip + areaXzDistanceFromShipJitter);
            _offset.z = UnityEngine.Random.Range(-areaXzDistanceFromShip - areaXzDistanceFromShipJitter, areaXzDistanceFromShip + areaXzDistanceFromShipJitter);
            _offset.y = UnityEngine.Random.Range(-areaYDistanceJitter, areaYDistanceJitter);
            _asteroidSpawnDirection =
                _offset.normalized;
        }

        public void SpawnAsteroid()
        {
            var pos = OrbitGameEvent.Owner.transform.position;
            var jitter = UnityEngine.Random.insideUnitSphere;
            // The sphere sample is flattened to the horizontal plane before scaling, so the
            // scatter stays level within spawnJitter.
            jitter.y = 0;
            jitter *= spawnJitter;
            
            // Spawn distance is fixed at 300 units from the owner's position along the burst
            // direction.
            npcShooter.SpawnEnvironmentalAsteroid(pos + _asteroidSpawnDirection * 300 + jitter, 1);
        }

        public override Vector3 GetVolumetricNoiseDirection()
        {
            return _asteroidSpawnDirection;
        }
    }
}
