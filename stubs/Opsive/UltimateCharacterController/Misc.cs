// Stand-in for the smaller Opsive character controller namespaces (networking, zones, physics, input, UI, AI, state system, demo add-ons): plain components that keep their values.
namespace Opsive.UltimateCharacterController
{
    /// <summary>
    /// The version of the character controller that the stand-in follows.
    /// </summary>
    public static class AssetInfo
    {
        public const string Version = "stand-in";
    }
}

namespace Opsive.UltimateCharacterController.Networking
{
    using UnityEngine;

    /// <summary>
    /// The network identity of a character (on this machine: the local, authoritative player).
    /// </summary>
    public class NetworkInfo : MonoBehaviour, Opsive.Shared.Networking.INetworkInfo
    {
        /// <summary>
        /// While true, positions and rotations received from the network are not applied.
        /// </summary>
        public bool IgnorePosRotUpdates { get; set; }

        public bool IsServer() { return true; }
        public bool IsLocalPlayer() { return true; }
        public bool HasAuthority() { return true; }
    }
}

namespace Opsive.UltimateCharacterController.Networking.Character
{
    /// <summary>
    /// Sends the character's actions to the other players.
    /// </summary>
    public interface INetworkCharacter
    {
        void LoadDefaultLoadout();
    }
}

namespace Opsive.UltimateCharacterController.Networking.Game
{
    /// <summary>
    /// Pools networked objects.
    /// </summary>
    public interface INetworkObjectPool
    {
        bool SpawnedWithPool(UnityEngine.GameObject spawnedObject);
    }
}

namespace Opsive.UltimateCharacterController.Events
{
    using UnityEngine;

    /// <summary>
    /// Data that an animation event hands to the character code.
    /// </summary>
    public class AnimationEventData
    {
        public AnimationEventData(float floatValue, Object objectValue)
        {
            FloatValue = floatValue;
            ObjectValue = objectValue;
        }

        public float FloatValue { get; }
        public Object ObjectValue { get; }
    }
}

namespace Opsive.UltimateCharacterController.Character.Effectors
{
    using UnityEngine;

    /// <summary>
    /// Moves a part of the character for an effect (plain: keeps its amount).
    /// </summary>
    public class Effector : MonoBehaviour
    {
        public float Amount { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.Zones
{
    using UnityEngine;

    /// <summary>
    /// A zone that changes the character when it enters (plain: keeps who is inside).
    /// </summary>
    public class StateTrigger : MonoBehaviour
    {
        [SerializeField] protected string m_StateName;

        public string StateName { get => m_StateName; set => m_StateName = value; }
    }
}

namespace Opsive.UltimateCharacterController.Physics
{
    using UnityEngine;

    /// <summary>
    /// Collision helpers of the character code.
    /// </summary>
    public static class PhysicsUtility
    {
        public static bool InLayerMask(int layer, int layerMask)
        {
            return ((1 << layer) & layerMask) != 0;
        }
    }
}

namespace Opsive.UltimateCharacterController.Movement
{
    /// <summary>
    /// How an object moves between two states.
    /// </summary>
    public enum MovementDirection
    {
        Forward,
        Backward,
    }
}

namespace Opsive.UltimateCharacterController.Input
{
    using UnityEngine;

    /// <summary>
    /// The input settings of the character controller.
    /// </summary>
    public class InputSettings : ScriptableObject
    {
        public float LookSensitivity = 1f;
    }
}

namespace Opsive.UltimateCharacterController.Audio
{
    using UnityEngine;

    /// <summary>
    /// A sound effect played by the character code.
    /// </summary>
    public class AudioEffect : MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.UI
{
    using UnityEngine;

    /// <summary>
    /// A piece of the character's UI that follows a character.
    /// </summary>
    public class CharacterMonitor : MonoBehaviour
    {
        public GameObject Character { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.Crosshairs
{
    using UnityEngine;

    /// <summary>
    /// The crosshairs of the local player: the one instance and the player it follows.
    /// </summary>
    public class CrosshairsManager : MonoBehaviour
    {
        public static CrosshairsManager I { get; private set; }

        public Transform Player { get; set; }

        public virtual void Awake()
        {
            I = this;
        }

        public virtual void OnDestroy()
        {
            if (I == this)
            {
                I = null;
            }
        }
    }
}

namespace Opsive.UltimateCharacterController.AI
{
    using UnityEngine;

    /// <summary>
    /// Moves an AI agent to a destination (plain: keeps the destination).
    /// </summary>
    public class AIAgent : MonoBehaviour
    {
        public Vector3 Destination { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.StateSystem
{
    /// <summary>
    /// Links a state to the character's abilities.
    /// </summary>
    public class StateLink
    {
        public string StateName { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.AddOns.StateSystem
{
    /// <summary>
    /// A state set by the add-ons.
    /// </summary>
    public class AddOnState
    {
        public string Name { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.AddOns.Multiplayer.Game
{
    using UnityEngine;

    /// <summary>
    /// The multiplayer demo's game state.
    /// </summary>
    public class MultiplayerGame : MonoBehaviour
    {
    }
}

namespace Opsive.UltimateCharacterController.AddOns.Multiplayer.Demo
{
    using UnityEngine;

    /// <summary>
    /// The multiplayer demo's door that opens for characters.
    /// </summary>
    public class DemoDoor : MonoBehaviour
    {
        public bool IsOpen { get; set; }
    }
}

namespace Opsive.UltimateCharacterController.Examples.CameraSystem.PerspectivePresets
{
    using UnityEngine;

    /// <summary>
    /// A camera perspective preset of the examples.
    /// </summary>
    public class PerspectivePreset : ScriptableObject
    {
    }
}

namespace Opsive.UltimateCharacterController.Integrations.InputSystem
{
    using UnityEngine;

    /// <summary>
    /// The input component that reads the engine's input system.
    /// </summary>
    public class UnityInputSystem : Opsive.Shared.Input.PlayerInput
    {
    }
}

namespace Opsive.UltimateCharacterController.Inventory.Items
{
}

namespace Opsive.BehaviorDesigner.Runtime.Tasks.Actions.Overrides
{
    /// <summary>
    /// A behavior tree action that the character controller overrides.
    /// </summary>
    public abstract class ActionOverride
    {
    }
}
