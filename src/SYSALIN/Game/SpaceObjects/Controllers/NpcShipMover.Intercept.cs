using System;
using Gameplay.NPC.AI;
using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// How a ship moves between the spheres of a solar system: the sphere it leaves by.
    /// </summary>
    [Serializable]
    public class SolarSystemMovement
    {
        public int SphereToExit;
    }

    public partial class NpcShipMover
    {
        /// <summary>
        /// How the ship moves through the solar system.
        /// </summary>
        public SolarSystemMovement SolarSystemMovement = new SolarSystemMovement();

        /// <summary>
        /// Whether the ship is inside an asteroid field or a planet's field; set by what places it there.
        /// </summary>
        [NonSerialized]
        public bool IsInAsteroidField;

        [NonSerialized]
        public bool IsInPlanetField;

        /// <summary>
        /// The last scripted moment the mover resumed at; null until one is.
        /// </summary>
        public ScriptBehaviourEvents? LastResumedBehaviourEvent { get; private set; }

        /// <summary>
        /// Raised when the mover resumes its scripted behaviour at a moment.
        /// </summary>
        public event Action<ScriptBehaviourEvents> BehaviourResumed;

        /// <summary>
        /// Resumes the mover's scripted behaviour at the given moment.
        /// </summary>
        public void ResumeBehaviour(ScriptBehaviourEvents behaviourEvent)
        {
            LastResumedBehaviourEvent = behaviourEvent;
            BehaviourResumed?.Invoke(behaviourEvent);
        }

        /// <summary>
        /// The factor on the ship's speed while it turns around.
        /// </summary>
        public float turnAroundSpeedMultiplier = 0.5f;

        /// <summary>
        /// The factor on the ship's speed now: 1 normally, turnAroundSpeedMultiplier while turning.
        /// </summary>
        [NonSerialized]
        public float speedMultiplier = 1f;

        /// <summary>
        /// The object whose speed multiplier was last changed.
        /// </summary>
        [NonSerialized]
        public OrbitObject multiplierObject;

        /// <summary>
        /// Sets the speed multiplier of the object: back to 1 when reset (the default), else the
        /// turn-around multiplier.
        /// </summary>
        public void ChangeMultiplierValue(OrbitObject spaceObject, bool reset = true)
        {
            multiplierObject = spaceObject;
            speedMultiplier = reset ? 1f : turnAroundSpeedMultiplier;
        }
    }
}
