/*
 * Applies a material animation at a fixed rate instead of every frame. Initialize turns targetFPS
 * into an update interval and applies once. Each Update then adds the frame time and calls the
 * subclass's Apply only when the interval has passed, after which the timer restarts from zero.
 * The shader property IDs are looked up once and shared by all subclasses.
 */
using UnityEngine;

namespace SYSALIN.Client.PlayerData
{
    [System.Serializable]
    public abstract class AnimationModifier
    {
        public const string CUSTOM_MATERIAL_OFFSET = "_Offset";    
        public const string CUSTOM_MATERIAL_SCALE = "_Scale";    
        public const string CUSTOM_MATERIAL_ROTATION = "_Rotation";
        public static readonly int Offset = Shader.PropertyToID(CUSTOM_MATERIAL_OFFSET);
        public static readonly int Scale = Shader.PropertyToID(CUSTOM_MATERIAL_SCALE);
        public static readonly int Rotation = Shader.PropertyToID(CUSTOM_MATERIAL_ROTATION);
        
        
        [SerializeField] public int targetFPS;
        [System.NonSerialized] public float _updateInterval;
        [System.NonSerialized] public float _timeSinceLastUpdate;

        public abstract void Apply(ref Material material);

        public virtual void Initialize(ref Material material)
        {
            // A targetFPS of 0 makes the float interval infinite, so after this first Apply,
            // Update never applies again.
            _updateInterval = 1.0f / targetFPS;
            _timeSinceLastUpdate = 0;
            
            Apply(ref material);
        }

        public void Update(ref Material material)
        {
            // Time is added before the comparison. With targetFPS 10 the interval is 0.1 s, so at
            // 60 fps Apply runs on about every sixth frame. Any overshoot past the interval is
            // lost when the timer is reset to zero.
            if ((_timeSinceLastUpdate += Time.deltaTime) < _updateInterval)
                return;

            Apply(ref material);
            _timeSinceLastUpdate = 0;
        }
    }
}
