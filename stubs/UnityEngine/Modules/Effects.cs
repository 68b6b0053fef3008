// Stand-in for the Unity engine's particle, line and trail renderers (UnityEngine.ParticleSystemModule and CoreModule): play state, module settings and positions are kept; no particles are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps particle systems, lines, trails and sprite renderers as plain settings holders. Each
    /// ParticleSystem owns one State, and every module struct reads and writes that State through
    /// its parent system. Play, Stop, Pause, Clear and Simulate only flip flags on the system and,
    /// when asked, on its child systems. Emit appends particles to a list that nothing ages or
    /// moves; they leave it only through Stop, Clear or SetParticles.
    /// </summary>
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemStopAction { None = 0, Disable = 1, Destroy = 2, Callback = 3 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, ConeVolume = 7, Circle = 10, SingleSidedEdge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14, BoxShell = 15, BoxEdge = 16, Donut = 17, Rectangle = 18, Sprite = 19, SpriteRenderer = 20 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
    public enum ParticleSystemCullingMode { Automatic, PauseAndCatchup, Pause, AlwaysSimulate }
    public enum ParticleSystemRingBufferMode { Disabled, PauseUntilReplaced, LoopUntilReplaced }

    /// <summary>A value given as a constant, a range or curves; converts from a float.</summary>
    [Serializable]
    public struct MinMaxCurve
    {
        public MinMaxCurve(float constant) : this()
        {
            mode = ParticleSystemCurveMode.Constant;
            constantMin = constant;
            constantMax = constant;
            curveMultiplier = 1f;
        }

        public MinMaxCurve(float min, float max) : this()
        {
            mode = ParticleSystemCurveMode.TwoConstants;
            constantMin = min;
            constantMax = max;
            curveMultiplier = 1f;
        }

        public MinMaxCurve(float multiplier, AnimationCurve curve) : this()
        {
            mode = ParticleSystemCurveMode.Curve;
            curveMultiplier = multiplier;
            curveMax = curve;
        }

        public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this()
        {
            mode = ParticleSystemCurveMode.TwoCurves;
            curveMultiplier = multiplier;
            curveMin = min;
            curveMax = max;
        }

        public ParticleSystemCurveMode mode { get; set; }
        public float constantMin { get; set; }
        public float constantMax { get; set; }
        public float constant { get => constantMax; set { constantMax = value; constantMin = value; } }
        public float curveMultiplier { get; set; }
        public AnimationCurve curveMin { get; set; }
        public AnimationCurve curveMax { get; set; }
        public AnimationCurve curve { get => curveMax; set => curveMax = value; }

        public float Evaluate(float time) => Evaluate(time, 1f);

        public float Evaluate(float time, float lerpFactor)
        {
            switch (mode)
            {
                case ParticleSystemCurveMode.Constant: return constantMax;
                case ParticleSystemCurveMode.TwoConstants: return constantMin + (constantMax - constantMin) * lerpFactor;
                case ParticleSystemCurveMode.Curve: return (curveMax?.Evaluate(time) ?? 0f) * curveMultiplier;
                default:
                    float a = curveMin?.Evaluate(time) ?? 0f, b = curveMax?.Evaluate(time) ?? 0f;
                    return (a + (b - a) * lerpFactor) * curveMultiplier;
            }
        }

        public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
    }

    /// <summary>A colour given as a colour, two colours or gradients; converts from a Color.</summary>
    [Serializable]
    public struct MinMaxGradient
    {
        public MinMaxGradient(Color color) : this()
        {
            mode = ParticleSystemGradientMode.Color;
            colorMin = color;
            colorMax = color;
        }

        public MinMaxGradient(Color min, Color max) : this()
        {
            mode = ParticleSystemGradientMode.TwoColors;
            colorMin = min;
            colorMax = max;
        }

        public MinMaxGradient(Gradient gradient) : this()
        {
            mode = ParticleSystemGradientMode.Gradient;
            gradientMax = gradient;
        }

        public MinMaxGradient(Gradient min, Gradient max) : this()
        {
            mode = ParticleSystemGradientMode.TwoGradients;
            gradientMin = min;
            gradientMax = max;
        }

        public ParticleSystemGradientMode mode { get; set; }
        public Color colorMin { get; set; }
        public Color colorMax { get; set; }
        public Color color { get => colorMax; set { colorMin = value; colorMax = value; } }
        public Gradient gradientMin { get; set; }
        public Gradient gradientMax { get; set; }
        public Gradient gradient { get => gradientMax; set => gradientMax = value; }

        public Color Evaluate(float time) => Evaluate(time, 1f);

        public Color Evaluate(float time, float lerpFactor)
        {
            switch (mode)
            {
                case ParticleSystemGradientMode.Color: return colorMax;
                case ParticleSystemGradientMode.TwoColors: return Color.Lerp(colorMin, colorMax, lerpFactor);
                case ParticleSystemGradientMode.Gradient: return gradientMax?.Evaluate(time) ?? Color.white;
                default: return Color.Lerp(gradientMin?.Evaluate(time) ?? Color.white, gradientMax?.Evaluate(time) ?? Color.white, lerpFactor);
            }
        }

        public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
    }

    /// <summary>A particle system: play state and module settings kept; Emit counts particles, nothing moves them.</summary>
    public sealed class ParticleSystem : Component
    {
        internal sealed class State
        {
            public float Duration = 5f;
            public bool Loop = true;
            public bool Prewarm;
            public MinMaxCurve StartDelay;
            public MinMaxCurve StartLifetime = 5f;
            public MinMaxCurve StartSpeed = 5f;
            public MinMaxCurve StartSize = 1f;
            public MinMaxCurve StartRotation;
            public MinMaxGradient StartColor = Color.white;
            public MinMaxCurve GravityModifier;
            public float SimulationSpeed = 1f;
            public ParticleSystemSimulationSpace SimulationSpace;
            public Transform CustomSimulationSpace;
            public ParticleSystemScalingMode ScalingMode = ParticleSystemScalingMode.Local;
            public bool PlayOnAwake = true;
            public int MaxParticles = 1000;
            public ParticleSystemStopAction StopAction;
            public ParticleSystemCullingMode CullingMode;
            public ParticleSystemRingBufferMode RingBufferMode;
            public bool UseUnscaledTime;
            public bool EmissionEnabled = true;
            public MinMaxCurve RateOverTime = 10f;
            public MinMaxCurve RateOverDistance;
            public List<Burst> Bursts = new List<Burst>();
            public bool ShapeEnabled = true;
            public ParticleSystemShapeType ShapeType = ParticleSystemShapeType.Cone;
            public float Radius = 1f;
            public float RadiusThickness = 1f;
            public float Angle = 25f;
            public float Arc = 360f;
            public Vector3 Position;
            public Vector3 Rotation;
            public Vector3 Scale = Vector3.one;
            public Mesh Mesh;
            public MeshRenderer MeshRenderer;
            public SkinnedMeshRenderer SkinnedMeshRenderer;
            public bool ColorOverLifetimeEnabled;
            public MinMaxGradient ColorOverLifetime = Color.white;
            public bool SizeOverLifetimeEnabled;
            public MinMaxCurve SizeOverLifetime = 1f;
            public bool VelocityOverLifetimeEnabled;
            public MinMaxCurve VelocityX, VelocityY, VelocityZ;
            public MinMaxCurve SpeedModifier = 1f;
            public bool NoiseEnabled;
            public MinMaxCurve NoiseStrength = 1f;
            public float NoiseFrequency = 0.5f;
            public bool TrailsEnabled;
            public bool CollisionEnabled;
            public List<ParticleSystem> SubEmitters = new List<ParticleSystem>();
        }

        internal readonly State S = new State();
        private bool _playing;
        private bool _paused;
        private bool _emitting;
        private readonly List<Particle> _particles = new List<Particle>();

        public bool isPlaying => _playing && !_paused;
        public bool isEmitting => _emitting && !_paused;
        public bool isStopped => !_playing && !_paused;
        public bool isPaused => _paused;
        public int particleCount => _particles.Count;
        public float time { get; set; }
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;
        public bool proceduralSimulationSupported => true;

        public float emissionRate
        {
            get => S.RateOverTime.constantMax;
            set => S.RateOverTime = value;
        }

        public bool enableEmission
        {
            get => S.EmissionEnabled;
            set => S.EmissionEnabled = value;
        }

        public float startLifetime { get => S.StartLifetime.constant; set => S.StartLifetime = value; }
        public float startSpeed { get => S.StartSpeed.constant; set => S.StartSpeed = value; }
        public float startSize { get => S.StartSize.constant; set => S.StartSize = value; }
        public Color startColor { get => S.StartColor.color; set => S.StartColor = value; }
        public float playbackSpeed { get => S.SimulationSpeed; set => S.SimulationSpeed = value; }
        public bool loop { get => S.Loop; set => S.Loop = value; }
        public float duration => S.Duration;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);
        public NoiseModule noise => new NoiseModule(this);
        public TrailModule trails => new TrailModule(this);
        public CollisionModule collision => new CollisionModule(this);
        public SubEmittersModule subEmitters => new SubEmittersModule(this);

        private IEnumerable<ParticleSystem> WithChildren(bool withChildren)
        {
            yield return this;
            if (withChildren && gameObject != null)
            {
                foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>())
                {
                    if (ps != this) yield return ps;
                }
            }
        }

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                ps._playing = true;
                ps._paused = false;
                ps._emitting = true;
            }
        }

        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                ps._emitting = false;
                ps._paused = false;
                // Particles in this stub never age or die. So a plain Stop on a system that still
                // holds particles leaves it playing and alive until Clear or a clearing stop,
                // unlike Unity, where the remaining particles expire over their lifetimes and the
                // system then stops.
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear || ps._particles.Count == 0)
                {
                    ps._particles.Clear();
                    ps._playing = false;
                    ps.time = 0f;
                }
            }
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            foreach (var ps in WithChildren(withChildren)) ps._paused = true;
        }

        public void Clear() => Clear(true);

        public void Clear(bool withChildren)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                ps._particles.Clear();
                if (!ps._emitting) ps._playing = false;
            }
        }

        public bool IsAlive() => IsAlive(true);

        public bool IsAlive(bool withChildren)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                if (ps._emitting || ps._particles.Count > 0) return true;
            }
            return false;
        }

        public void Emit(int count)
        {
            // Each new particle takes the maximum of each start setting, sits at the transform
            // position and has zero velocity. Unity instead samples start values from their
            // curves, places particles with the shape module and gives them the start speed.
            for (int i = 0; i < count && _particles.Count < S.MaxParticles; i++)
            {
                _particles.Add(new Particle
                {
                    position = transform != null ? transform.position : Vector3.zero,
                    startLifetime = S.StartLifetime.constantMax,
                    remainingLifetime = S.StartLifetime.constantMax,
                    startColor = S.StartColor.colorMax,
                    startSize = S.StartSize.constantMax,
                });
            }
            _playing = true;
        }

        public void Emit(EmitParams emitParams, int count)
        {
            int start = _particles.Count;
            Emit(count);
            for (int i = start; i < _particles.Count; i++)
            {
                var p = _particles[i];
                if (emitParams.positionSet) p.position = emitParams.position;
                if (emitParams.velocitySet) p.velocity = emitParams.velocity;
                if (emitParams.startColorSet) p.startColor = emitParams.startColor;
                if (emitParams.startSizeSet) p.startSize = emitParams.startSize;
                if (emitParams.startLifetimeSet) p.startLifetime = p.remainingLifetime = emitParams.startLifetime;
                _particles[i] = p;
            }
        }

        /// <summary>
        /// Only the time and the play flags change here, and no particles are spawned, moved or
        /// expired. Unity instead runs the simulation forward by t seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                ps.time = restart ? t : ps.time + t;
                ps._playing = true;
                ps._paused = true;
            }
        }

        public int GetParticles(Particle[] particles) => GetParticles(particles, particles.Length, 0);

        public int GetParticles(Particle[] particles, int size, int offset = 0)
        {
            int n = Math.Max(0, Math.Min(Math.Min(size, particles.Length), _particles.Count - offset));
            for (int i = 0; i < n; i++) particles[i] = _particles[offset + i];
            return n;
        }

        public void SetParticles(Particle[] particles) => SetParticles(particles, particles.Length, 0);

        public void SetParticles(Particle[] particles, int size, int offset = 0)
        {
            _particles.RemoveRange(Math.Min(offset, _particles.Count), Math.Max(0, _particles.Count - offset));
            for (int i = 0; i < size && i < particles.Length; i++) _particles.Add(particles[i]);
        }

        /// <summary>
        /// Empty in this stub, so nothing is emitted, unlike Unity, which fires the chosen
        /// sub-emitter.
        /// </summary>
        public void TriggerSubEmitter(int subEmitterIndex) { }

        /// <summary>One particle's data.</summary>
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            /// <summary>
            /// Always zero and never affected by the velocity-over-lifetime settings, unlike Unity,
            /// where animated velocity comes from the modules.
            /// </summary>
            public Vector3 animatedVelocity => Vector3.zero;
            public Vector3 totalVelocity => velocity;
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
            public Vector3 startSize3D { get; set; }
            public float rotation { get; set; }
            public Vector3 rotation3D { get; set; }
            public float angularVelocity { get; set; }
            public uint randomSeed { get; set; }
            /// <summary>
            /// Colour and size here are always the start values, unlike Unity, which applies the
            /// colour and size over-lifetime modules.
            /// </summary>
            public Color32 GetCurrentColor(ParticleSystem system) => startColor;
            public float GetCurrentSize(ParticleSystem system) => startSize;
        }

        public struct EmitParams
        {
            internal bool positionSet, velocitySet, startColorSet, startSizeSet, startLifetimeSet;
            private Vector3 _position, _velocity;
            private Color32 _startColor;
            private float _startSize, _startLifetime;
            public Vector3 position { get => _position; set { _position = value; positionSet = true; } }
            public Vector3 velocity { get => _velocity; set { _velocity = value; velocitySet = true; } }
            public Color32 startColor { get => _startColor; set { _startColor = value; startColorSet = true; } }
            public float startSize { get => _startSize; set { _startSize = value; startSizeSet = true; } }
            public float startLifetime { get => _startLifetime; set { _startLifetime = value; startLifetimeSet = true; } }
            /// <summary>
            /// Stored but never read by Emit, so the shape module never offsets emitted particles
            /// here, unlike Unity.
            /// </summary>
            public bool applyShapeToPosition { get; set; }
            public void ResetPosition() => positionSet = false;
        }

        public struct Burst
        {
            public Burst(float time, short count) : this(time, new MinMaxCurve(count)) { }
            public Burst(float time, short minCount, short maxCount) : this(time, new MinMaxCurve(minCount, maxCount)) { }
            public Burst(float time, short minCount, short maxCount, int cycleCount, float repeatInterval) : this(time, new MinMaxCurve(minCount, maxCount), cycleCount, repeatInterval) { }
            public Burst(float time, MinMaxCurve count) : this(time, count, 1, 0.01f) { }

            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval)
            {
                this.time = time;
                this.count = count;
                this.cycleCount = cycleCount;
                this.repeatInterval = repeatInterval;
                probability = 1f;
            }

            public float time { get; set; }
            public MinMaxCurve count { get; set; }
            public short minCount { get => (short)count.constantMin; set => count = new MinMaxCurve(value, count.constantMax); }
            public short maxCount { get => (short)count.constantMax; set => count = new MinMaxCurve(count.constantMin, value); }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
            public float probability { get; set; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
            private State S => _ps.S;
            public float duration { get => S.Duration; set => S.Duration = value; }
            public bool loop { get => S.Loop; set => S.Loop = value; }
            public bool prewarm { get => S.Prewarm; set => S.Prewarm = value; }
            public MinMaxCurve startDelay { get => S.StartDelay; set => S.StartDelay = value; }
            public MinMaxCurve startLifetime { get => S.StartLifetime; set => S.StartLifetime = value; }
            public float startLifetimeMultiplier { get => S.StartLifetime.constantMax; set => S.StartLifetime = value; }
            public MinMaxCurve startSpeed { get => S.StartSpeed; set => S.StartSpeed = value; }
            public float startSpeedMultiplier { get => S.StartSpeed.constantMax; set => S.StartSpeed = value; }
            public MinMaxCurve startSize { get => S.StartSize; set => S.StartSize = value; }
            public float startSizeMultiplier { get => S.StartSize.constantMax; set => S.StartSize = value; }
            public MinMaxCurve startRotation { get => S.StartRotation; set => S.StartRotation = value; }
            public MinMaxGradient startColor { get => S.StartColor; set => S.StartColor = value; }
            public MinMaxCurve gravityModifier { get => S.GravityModifier; set => S.GravityModifier = value; }
            public float gravityModifierMultiplier { get => S.GravityModifier.constantMax; set => S.GravityModifier = value; }
            public float simulationSpeed { get => S.SimulationSpeed; set => S.SimulationSpeed = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => S.SimulationSpace; set => S.SimulationSpace = value; }
            public Transform customSimulationSpace { get => S.CustomSimulationSpace; set => S.CustomSimulationSpace = value; }
            public ParticleSystemScalingMode scalingMode { get => S.ScalingMode; set => S.ScalingMode = value; }
            public bool playOnAwake { get => S.PlayOnAwake; set => S.PlayOnAwake = value; }
            public int maxParticles { get => S.MaxParticles; set => S.MaxParticles = value; }
            public ParticleSystemStopAction stopAction { get => S.StopAction; set => S.StopAction = value; }
            public ParticleSystemCullingMode cullingMode { get => S.CullingMode; set => S.CullingMode = value; }
            public ParticleSystemRingBufferMode ringBufferMode { get => S.RingBufferMode; set => S.RingBufferMode = value; }
            public bool useUnscaledTime { get => S.UseUnscaledTime; set => S.UseUnscaledTime = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _ps;
            internal EmissionModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.EmissionEnabled; set => _ps.S.EmissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => _ps.S.RateOverTime; set => _ps.S.RateOverTime = value; }
            public float rateOverTimeMultiplier { get => _ps.S.RateOverTime.constantMax; set => _ps.S.RateOverTime = value; }
            public MinMaxCurve rateOverDistance { get => _ps.S.RateOverDistance; set => _ps.S.RateOverDistance = value; }
            public float rateOverDistanceMultiplier { get => _ps.S.RateOverDistance.constantMax; set => _ps.S.RateOverDistance = value; }
            public int burstCount { get => _ps.S.Bursts.Count; set { while (_ps.S.Bursts.Count < value) _ps.S.Bursts.Add(new Burst(0f, 30)); if (_ps.S.Bursts.Count > value) _ps.S.Bursts.RemoveRange(value, _ps.S.Bursts.Count - value); } }
            public Burst GetBurst(int index) => _ps.S.Bursts[index];

            public void SetBurst(int index, Burst burst)
            {
                while (_ps.S.Bursts.Count <= index) _ps.S.Bursts.Add(default);
                _ps.S.Bursts[index] = burst;
            }

            public int GetBursts(Burst[] bursts)
            {
                int n = Math.Min(bursts.Length, _ps.S.Bursts.Count);
                _ps.S.Bursts.CopyTo(0, bursts, 0, n);
                return n;
            }

            public void SetBursts(Burst[] bursts) => SetBursts(bursts, bursts.Length);

            public void SetBursts(Burst[] bursts, int size)
            {
                _ps.S.Bursts.Clear();
                for (int i = 0; i < size; i++) _ps.S.Bursts.Add(bursts[i]);
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem _ps;
            internal ShapeModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.ShapeEnabled; set => _ps.S.ShapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => _ps.S.ShapeType; set => _ps.S.ShapeType = value; }
            public float radius { get => _ps.S.Radius; set => _ps.S.Radius = value; }
            public float radiusThickness { get => _ps.S.RadiusThickness; set => _ps.S.RadiusThickness = value; }
            public float angle { get => _ps.S.Angle; set => _ps.S.Angle = value; }
            public float arc { get => _ps.S.Arc; set => _ps.S.Arc = value; }
            public Vector3 position { get => _ps.S.Position; set => _ps.S.Position = value; }
            public Vector3 rotation { get => _ps.S.Rotation; set => _ps.S.Rotation = value; }
            public Vector3 scale { get => _ps.S.Scale; set => _ps.S.Scale = value; }
            public Mesh mesh { get => _ps.S.Mesh; set => _ps.S.Mesh = value; }
            public MeshRenderer meshRenderer { get => _ps.S.MeshRenderer; set => _ps.S.MeshRenderer = value; }
            public SkinnedMeshRenderer skinnedMeshRenderer { get => _ps.S.SkinnedMeshRenderer; set => _ps.S.SkinnedMeshRenderer = value; }
        }

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem _ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.ColorOverLifetimeEnabled; set => _ps.S.ColorOverLifetimeEnabled = value; }
            public MinMaxGradient color { get => _ps.S.ColorOverLifetime; set => _ps.S.ColorOverLifetime = value; }
        }

        public struct SizeOverLifetimeModule
        {
            private readonly ParticleSystem _ps;
            internal SizeOverLifetimeModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.SizeOverLifetimeEnabled; set => _ps.S.SizeOverLifetimeEnabled = value; }
            public MinMaxCurve size { get => _ps.S.SizeOverLifetime; set => _ps.S.SizeOverLifetime = value; }
            public float sizeMultiplier { get => _ps.S.SizeOverLifetime.constantMax; set => _ps.S.SizeOverLifetime = value; }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem _ps;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.VelocityOverLifetimeEnabled; set => _ps.S.VelocityOverLifetimeEnabled = value; }
            public MinMaxCurve x { get => _ps.S.VelocityX; set => _ps.S.VelocityX = value; }
            public MinMaxCurve y { get => _ps.S.VelocityY; set => _ps.S.VelocityY = value; }
            public MinMaxCurve z { get => _ps.S.VelocityZ; set => _ps.S.VelocityZ = value; }
            public MinMaxCurve speedModifier { get => _ps.S.SpeedModifier; set => _ps.S.SpeedModifier = value; }
        }

        public struct NoiseModule
        {
            private readonly ParticleSystem _ps;
            internal NoiseModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.NoiseEnabled; set => _ps.S.NoiseEnabled = value; }
            public MinMaxCurve strength { get => _ps.S.NoiseStrength; set => _ps.S.NoiseStrength = value; }
            public float frequency { get => _ps.S.NoiseFrequency; set => _ps.S.NoiseFrequency = value; }
        }

        public struct TrailModule
        {
            private readonly ParticleSystem _ps;
            internal TrailModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.TrailsEnabled; set => _ps.S.TrailsEnabled = value; }
        }

        public struct CollisionModule
        {
            private readonly ParticleSystem _ps;
            internal CollisionModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps.S.CollisionEnabled; set => _ps.S.CollisionEnabled = value; }
        }

        public struct SubEmittersModule
        {
            private readonly ParticleSystem _ps;
            internal SubEmittersModule(ParticleSystem ps) { _ps = ps; }
            /// <summary>
            /// The setter ignores its value, and enabled only reports whether any sub-emitter was
            /// added. In Unity the module has its own on/off switch.
            /// </summary>
            public bool enabled { get => _ps.S.SubEmitters.Count > 0; set { } }
            public int subEmittersCount => _ps.S.SubEmitters.Count;
            public ParticleSystem GetSubEmitterSystem(int index) => _ps.S.SubEmitters[index];
            /// <summary>
            /// The type and properties arguments are dropped and only the system is kept, unlike
            /// Unity, which stores both with each sub-emitter.
            /// </summary>
            public void AddSubEmitter(ParticleSystem subEmitter, ParticleSystemSubEmitterType type, ParticleSystemSubEmitterProperties properties) => _ps.S.SubEmitters.Add(subEmitter);
            public void RemoveSubEmitter(int index) => _ps.S.SubEmitters.RemoveAt(index);
        }
    }

    public enum ParticleSystemSubEmitterType { Birth = 0, Collision = 1, Death = 2, Trigger = 3, Manual = 4 }
    [Flags]
    public enum ParticleSystemSubEmitterProperties { InheritNothing = 0, InheritEverything = 31, InheritColor = 1, InheritSize = 2, InheritRotation = 4, InheritLifetime = 8, InheritDuration = 16 }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
        public Material trailMaterial { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public Vector3 pivot { get; set; }
    }

    public enum LineAlignment { View = 0, TransformZ = 1 }
    public enum LineTextureMode { Stretch = 0, Tile = 1, DistributePerSegment = 2, RepeatPerSegment = 3 }

    /// <summary>A line: positions, widths and colours kept.</summary>
    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];
        private float _startWidth = 1f;
        private float _endWidth = 1f;

        public int positionCount
        {
            get => _positions.Length;
            set => Array.Resize(ref _positions, Math.Max(0, value));
        }

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get => _startWidth * widthMultiplier; set => _startWidth = widthMultiplier != 0f ? value / widthMultiplier : value; }
        public float endWidth { get => _endWidth * widthMultiplier; set => _endWidth = widthMultiplier != 0f ? value / widthMultiplier : value; }
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Constant(0f, 1f, 1f);
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }
        public Vector2 textureScale { get; set; } = Vector2.one;
        public float shadowBias { get; set; }
        public bool generateLightingData { get; set; }

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
        public void SetPositions(Vector3[] positions) => _positions = (Vector3[])positions.Clone();

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, _positions.Length);
            Array.Copy(_positions, positions, n);
            return n;
        }

        /// <summary>
        /// Empty in this stub, so the positions stay as they are, unlike Unity, which removes
        /// points that lie within the tolerance.
        /// </summary>
        public void Simplify(float tolerance) { }
        public void BakeMesh(Mesh mesh, bool useTransform = false) => BakeMesh(mesh, null, useTransform);
        /// <summary>
        /// Only copies the points into the mesh vertices, ignoring camera and useTransform, and
        /// builds no triangles, width or camera facing. Unity instead bakes the full line geometry.
        /// </summary>
        public void BakeMesh(Mesh mesh, Camera camera, bool useTransform = false) => mesh.vertices = (Vector3[])_positions.Clone();
    }

    /// <summary>A trail: settings and positions kept; it records nothing by itself.</summary>
    public class TrailRenderer : Renderer
    {
        private readonly List<Vector3> _positions = new List<Vector3>();
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; } = AnimationCurve.Constant(0f, 1f, 1f);
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; } = new Gradient();
        public bool emitting { get; set; } = true;
        public bool autodestruct { get; set; }
        public float minVertexDistance { get; set; } = 0.1f;
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public LineAlignment alignment { get; set; }
        public LineTextureMode textureMode { get; set; }
        public int positionCount => _positions.Count;
        public void Clear() => _positions.Clear();
        public void AddPosition(Vector3 position) => _positions.Add(position);
        public void AddPositions(Vector3[] positions) => _positions.AddRange(positions);
        public Vector3 GetPosition(int index) => _positions[index];
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public void SetPositions(Vector3[] positions)
        {
            _positions.Clear();
            _positions.AddRange(positions);
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, _positions.Count);
            _positions.CopyTo(0, positions, 0, n);
            return n;
        }
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }

    /// <summary>A sprite renderer: sprite, colour and flips kept.</summary>
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteMaskInteraction maskInteraction { get; set; }
    }
}
