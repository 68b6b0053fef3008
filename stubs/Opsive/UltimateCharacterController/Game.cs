// Stand-in for the Opsive game and utility helpers (Opsive.UltimateCharacterController.Game, .Utility, .Objects, .SurfaceSystem): registries and plain components that keep their values.
namespace Opsive.UltimateCharacterController.Game
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// An object that the kinematic object manager moves each frame.
    /// </summary>
    public interface IKinematicObject
    {
        void Move();
    }

    /// <summary>
    /// Keeps the characters, cameras and kinematic objects that move each frame, and moves the kinematic objects
    /// when <see cref="MoveKinematicObjects"/> runs.
    /// </summary>
    public class KinematicObjectManager : MonoBehaviour
    {
        private static readonly List<IKinematicObject> s_KinematicObjects = new List<IKinematicObject>();
        private static readonly List<GameObject> s_Characters = new List<GameObject>();
        private static readonly List<GameObject> s_Cameras = new List<GameObject>();

        public static IReadOnlyList<GameObject> Characters => s_Characters;
        public static IReadOnlyList<GameObject> Cameras => s_Cameras;

        public static int RegisterKinematicObject(IKinematicObject kinematicObject)
        {
            if (!s_KinematicObjects.Contains(kinematicObject))
            {
                s_KinematicObjects.Add(kinematicObject);
            }
            return s_KinematicObjects.IndexOf(kinematicObject);
        }

        public static void UnregisterKinematicObject(IKinematicObject kinematicObject)
        {
            s_KinematicObjects.Remove(kinematicObject);
        }

        public static int RegisterCharacter(GameObject character)
        {
            if (!s_Characters.Contains(character))
            {
                s_Characters.Add(character);
            }
            return s_Characters.IndexOf(character);
        }

        public static void UnregisterCharacter(GameObject character)
        {
            s_Characters.Remove(character);
        }

        public static int RegisterCamera(GameObject camera)
        {
            if (!s_Cameras.Contains(camera))
            {
                s_Cameras.Add(camera);
            }
            return s_Cameras.IndexOf(camera);
        }

        public static void UnregisterCamera(GameObject camera)
        {
            s_Cameras.Remove(camera);
        }

        public static void MoveKinematicObjects()
        {
            foreach (var kinematicObject in s_KinematicObjects.ToArray())
            {
                kinematicObject.Move();
            }
        }

        public virtual void FixedUpdate()
        {
            MoveKinematicObjects();
        }
    }

    /// <summary>
    /// Spawn points by grouping; a character asks for one to respawn at.
    /// </summary>
    public class SpawnPointManager : MonoBehaviour
    {
        private static readonly List<Transform> s_SpawnPoints = new List<Transform>();

        public static void AddSpawnPoint(Transform spawnPoint)
        {
            if (spawnPoint != null && !s_SpawnPoints.Contains(spawnPoint))
            {
                s_SpawnPoints.Add(spawnPoint);
            }
        }

        public static void RemoveSpawnPoint(Transform spawnPoint)
        {
            s_SpawnPoints.Remove(spawnPoint);
        }

        public static bool GetPlacement(GameObject character, int grouping, ref Vector3 position, ref Quaternion rotation)
        {
            if (s_SpawnPoints.Count == 0)
            {
                return false;
            }
            var index = (int)Opsive.Shared.Utility.MathUtility.RandomFloat(0f, s_SpawnPoints.Count);
            var point = s_SpawnPoints[System.Math.Min(index, s_SpawnPoints.Count - 1)];
            position = point.position;
            rotation = point.rotation;
            return true;
        }
    }
}

namespace Opsive.UltimateCharacterController.Utility
{
    using UnityEngine;

    /// <summary>
    /// The physics layers the character code uses.
    /// </summary>
    public static class LayerManager
    {
        public const int Default = 0;
        public const int TransparentFX = 1;
        public const int IgnoreRaycast = 2;
        public const int Water = 4;
        public const int UI = 5;
        public const int SoundBlock = 20;
        public const int LocalPlayerInteraction = 21;
        public const int VisualOnly = 22;
        public const int Enemy = 26;
        public const int MovingPlatform = 27;
        public const int VisualEffect = 28;
        public const int Overlay = 29;
        public const int SubCharacter = 30;
        public const int Character = 31;
    }

    /// <summary>
    /// Animator helpers of the character code.
    /// </summary>
    public static class AnimatorExtensions
    {
        /// <summary>
        /// Sets the float parameter with the id.
        /// </summary>
        public static void SetFloatIDValue(this Animator animator, int id, float value)
        {
            if (animator != null)
            {
                animator.SetFloat(id, value);
            }
        }
    }
}

namespace Opsive.UltimateCharacterController.Utility.Builders
{
    using Opsive.UltimateCharacterController.Character;
    using Opsive.UltimateCharacterController.Character.Abilities;

    /// <summary>
    /// Adds and removes abilities of a character.
    /// </summary>
    public static class AbilityBuilder
    {
        public static T AddAbility<T>(UltimateCharacterLocomotion characterLocomotion) where T : Ability, new()
        {
            return characterLocomotion.AddAbility<T>();
        }
    }
}

namespace Opsive.UltimateCharacterController.Utility.ObjectPoolEditor
{
    /// <summary>
    /// Editor-side description of a pooled prefab.
    /// </summary>
    [System.Serializable]
    public class PreloadedPrefab
    {
        public UnityEngine.GameObject Prefab;
        public int Count;
    }
}

namespace Opsive.UltimateCharacterController.Objects
{
    using UnityEngine;

    /// <summary>
    /// A moving platform that moves with a rigidbody.
    /// </summary>
    public interface IRigidbodyMovingPlatform
    {
        Rigidbody Rigidbody { get; }
    }

    /// <summary>
    /// A platform that the character moves with.
    /// </summary>
    public class MovingPlatform : MonoBehaviour
    {
        public virtual Vector3 Velocity { get; set; }
        public virtual Vector3 AngularVelocity { get; set; }
    }

    /// <summary>
    /// An object that flies along a trajectory.
    /// </summary>
    public class TrajectoryObject : MonoBehaviour
    {
        [SerializeField] protected Vector3 m_Velocity;

        public Vector3 Velocity { get => m_Velocity; set => m_Velocity = value; }
        public GameObject Originator { get; protected set; }

        public virtual void Initialize(Vector3 velocity, Vector3 torque, GameObject originator)
        {
            m_Velocity = velocity;
            Originator = originator;
        }
    }

    /// <summary>
    /// A projectile.
    /// </summary>
    public class ProjectileBase : TrajectoryObject
    {
    }
}

namespace Opsive.UltimateCharacterController.Objects.CharacterAssist
{
    using UnityEngine;

    /// <summary>
    /// A point that the character's hands or feet reach for while an ability is active.
    /// </summary>
    public class AbilityIKTarget : MonoBehaviour
    {
        [SerializeField] protected int m_Goal;
        [SerializeField] protected float m_InterpolationDuration = 0.2f;
        [SerializeField] protected float m_Duration = -1f;

        public int Goal { get => m_Goal; set => m_Goal = value; }
        public float InterpolationDuration { get => m_InterpolationDuration; set => m_InterpolationDuration = value; }
        public float Duration { get => m_Duration; set => m_Duration = value; }
    }
}

namespace Opsive.UltimateCharacterController.Objects.ItemAssist
{
    using UnityEngine;

    /// <summary>
    /// A pickup that gives its items to the character.
    /// </summary>
    public class ItemPickupBase : MonoBehaviour
    {
        public bool IsDepleted { get; protected set; }
    }
}

namespace Opsive.UltimateCharacterController.Objects.ItemAssist.Aim
{
    using UnityEngine;

    /// <summary>
    /// Where an aimed item points.
    /// </summary>
    public class AimTarget : MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.Objects.ItemAbilities
{
    using UnityEngine;

    /// <summary>
    /// An object that starts an item ability when the character reaches it.
    /// </summary>
    public class AbilityStarter : MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.SurfaceSystem
{
    using Opsive.Shared.Audio;
    using UnityEngine;

    /// <summary>
    /// A value the surface impact scales its volume by.
    /// </summary>
    [System.Serializable]
    public class VolumeMultiplier
    {
        [SerializeField] protected float m_Value = 1f;

        public float Value { get => m_Value; set => m_Value = value; }

        public float GetValue()
        {
            return m_Value;
        }
    }

    /// <summary>
    /// What an impact on a surface plays.
    /// </summary>
    public class SurfaceImpact : ScriptableObject
    {
        [SerializeField] protected AudioClipSet m_AudioClipSet = new AudioClipSet();
        [SerializeField] protected VolumeMultiplier m_VolumeMultiplier;
        [SerializeField] protected float m_MinPitch = 1f;
        [SerializeField] protected float m_MaxPitch = 1f;
        [SerializeField] protected bool m_OverrideVolume;

        public AudioClipSet AudioClipSet { get => m_AudioClipSet; set => m_AudioClipSet = value; }
        public VolumeMultiplier VolumeMultiplier { get => m_VolumeMultiplier; set => m_VolumeMultiplier = value; }
        public float MinPitch { get => m_MinPitch; set => m_MinPitch = value; }
        public float MaxPitch { get => m_MaxPitch; set => m_MaxPitch = value; }
        public bool OverrideVolume { get => m_OverrideVolume; set => m_OverrideVolume = value; }
    }

    /// <summary>
    /// Finds the surface impact for a hit (plain: there are no surface types, so none is spawned).
    /// </summary>
    public class SurfaceManager : MonoBehaviour
    {
        public static bool SpawnEffect(RaycastHit hit, SurfaceImpact surfaceImpact, Vector3 gravityDirection, float timeScale, GameObject originator)
        {
            return false;
        }
    }
}
