using System;
using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// One ping placed on a pingable item: what was pinged, where (an offset from the item's ping
    /// location), how it looks, and when it runs out. Disposing it clears the ping, which the ping
    /// elements showing it hear through OnPingCleared.
    /// </summary>
    public partial class PingMarkerData : MonoBehaviour, IDisposable
    {
        public PingDefinition Definition;
        public PingableItem Container;
        public Transform Target;
        public Vector3 LocalPosition;
        public string Text;
        public Color Color = Color.white;
        public Sprite Icon;
        public float ExpireTime;

        public event Action OnPingCleared;

        public Action _onDisabling;

        /// <summary>The ping lasts PingComponent.PING_TIMEOUT_SECONDS from now.</summary>
        public void Initialize(PingMarkerData marker, PingDefinition definition, PingComponent.PingTargetInfo info)
        {
            marker.Definition = definition;
            marker.Container = info.Item;
            marker.Target = info.Item != null ? info.Item.FollowTransform : null;
            marker.LocalPosition = info.Position;
            marker.Text = definition != null ? definition.name : null;
            marker.ExpireTime = Time.time + PingComponent.PING_TIMEOUT_SECONDS;
        }

        /// <summary>The pinged point in the world, following the item's ping location.</summary>
        public Vector3 GetAnchor()
        {
            return Target != null ? Target.TransformPoint(LocalPosition) : LocalPosition;
        }

        /// <summary>The callback runs when the pinged item is disabled, such as when it breaks.</summary>
        public void AddHealthUpdate(Action<PingMarkerData> onUpdate)
        {
            Action callback = () => onUpdate(this);
            _onDisabling += callback;
            if (Container != null)
                Container.OnDisabling += callback;
        }

        public void Dispose()
        {
            if (Container != null && _onDisabling != null)
            {
                foreach (Delegate callback in _onDisabling.GetInvocationList())
                    Container.OnDisabling -= (Action)callback;
            }
            _onDisabling = null;
            OnPingCleared?.Invoke();
        }
    }
}
