using System.Collections.Generic;
using UnityEngine;
using UnityEngine.VFX;

namespace SYSALIN.Client.Ship.Objects
{
    /// <summary>
    /// A visual effect in the ship known by an id, so that whoever started it (a build box's
    /// construction effects) finds it again and stops it. It is listed while enabled.
    /// </summary>
    public class VisualEffectBehaviour : MonoBehaviour
    {
        [SerializeField] public int id;
        [SerializeField] public VisualEffect vfx;

        public int Id => id;

        public VisualEffect VFX => vfx;

        /// <summary>
        /// Whether the effect still runs; StopEffect ends it.
        /// </summary>
        public bool IsPlaying { get; private set; } = true;

        public void OnEnable()
        {
            VisualEffectRegistry.Register(this);
        }

        public void OnDisable()
        {
            VisualEffectRegistry.Unregister(this);
        }

        public void StopEffect()
        {
            IsPlaying = false;
        }
    }

    /// <summary>
    /// The enabled visual effect behaviours by id.
    /// </summary>
    public class VisualEffectRegistry
    {
        private static readonly Dictionary<int, VisualEffectBehaviour> _behaviours = new Dictionary<int, VisualEffectBehaviour>();

        public static VisualEffectRegistry Shared { get; } = new VisualEffectRegistry();

        public static void Register(VisualEffectBehaviour behaviour)
        {
            _behaviours[behaviour.Id] = behaviour;
        }

        public static void Unregister(VisualEffectBehaviour behaviour)
        {
            if (_behaviours.TryGetValue(behaviour.Id, out var listed) && listed == behaviour)
            {
                _behaviours.Remove(behaviour.Id);
            }
        }

        public bool TryGetBehaviour(int id, out VisualEffectBehaviour behaviour)
        {
            return _behaviours.TryGetValue(id, out behaviour) && behaviour != null;
        }
    }
}
