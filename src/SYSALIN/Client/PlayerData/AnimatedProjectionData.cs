using SYSALIN.Math;
using DG.DemiLib;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// Sets the shader's per-axis scroll speeds, so the scrolling itself happens in the shader and
    /// this only needs applying again when scrollSpeed changes.
    /// </summary>
    [System.Serializable]
    public class TileScrollAnimationModifier : AnimationModifier
    {
        [SerializeField] public Vector2 scrollSpeed;

        public override void Apply(ref Material material)
        {
            material.SetFloat("_XMoveSpeed", scrollSpeed.x);
            material.SetFloat("_YMoveSpeed", scrollSpeed.y);
        }
    }

    /// <summary>
    /// Adds rotationSpeed degrees on every Apply call, so the turn rate depends on how often Apply
    /// is called rather than on elapsed time.
    /// </summary>
    [System.Serializable]
    public class RotationAnimationModifier : AnimationModifier
    {
        [SerializeField] public float rotationSpeed;
        // total rotation to handle wrapping
        public float _totalRotation;

        public override void Apply(ref Material material)
        {
            // increment total rotation
            _totalRotation += rotationSpeed;

            // wrap around when full rotation done
            if (_totalRotation >= 360)
                _totalRotation -= 360;

            material.SetFloat("_Rotation", _totalRotation);
        }
    }

    [System.Serializable]
    public class SineAnimationModifier : AnimationModifier
    {
        [SerializeField] public PlayerData.SineAnimationModifier.Axis affectedAxis;
        [SerializeField] public float amplitude; // how far to shake
        [SerializeField] public float frequency; // how fast
        public float _accumulatedTime = 0;
        public float _previousSineValue = 0;
        public bool _initialized = false;

        public enum Axis
        {
            X,
            Y,
            Both
        }

        /// <summary>
        /// Puts the offset at amplitude divided by tiling on each affected axis, so the offset is
        /// in UV units scaled by the tiling. With amplitude 0.5 and tiling.x 2 the offset is 0.25.
        /// </summary>
        public override void Initialize(ref Material material)
        {
            // Get the current values of the tiling and offset properties
            var tiling = material.GetVector("_TilingTileScrollAnim");
            var offset = material.GetVector("_OffsetTileScrollAnim");
            // Add scaled values of sine wave to affected axes
            if (affectedAxis == Axis.X || affectedAxis == Axis.Both)
            {
                var offsetMOdifier = amplitude * 1f / tiling.x;
                // With Axis.Both the Y branch overwrites this, so _previousSineValue holds the
                // Y-axis value.
                offset.x = _previousSineValue = offsetMOdifier; // start at value of sine wave at t=0
                _initialized = true;
            }

            if (affectedAxis == Axis.Y || affectedAxis == Axis.Both)
            {
                var offsetMOdifier = amplitude * 1f / tiling.y;
                offset.y = _previousSineValue = offsetMOdifier; // start at value of sine wave at t=0
                _initialized = true;
            }


            // Set the custom properties on the material
            material.SetVector("_OffsetTileScrollAnim", offset);
        }

        /// <summary>
        /// Adds only the change in the wave since the last call, which keeps any offset set
        /// elsewhere.
        /// </summary>
        public override void Apply(ref Material material)
        {
            // don't start until initialized
            if (_initialized != true) return;


            // Update total time
            _accumulatedTime += Time.deltaTime;

            // Get the current values of the tiling and offset properties
            var tiling = material.GetVector("_TilingTileScrollAnim");
            var offset = material.GetVector("_OffsetTileScrollAnim");

            // Uses accumulated scaled time, so the motion stops when Time.timeScale is zero.
            var sineValue = Mathf.Sin(2 * Mathf.PI * frequency * _accumulatedTime); // float between -1 and 1

            // Add scaled values of sine wave to affected axes
            if (affectedAxis == Axis.X || affectedAxis == Axis.Both)
            {
                var offsetMOdifier = amplitude * sineValue * 1f / tiling.x;
                offset.x += (offsetMOdifier - _previousSineValue);
            }

            if (affectedAxis == Axis.Y || affectedAxis == Axis.Both)
            {
                var offsetMOdifier = amplitude * sineValue * 1f / tiling.y;
                offset.y += (offsetMOdifier - _previousSineValue);
            }

            // Stores the scaled value, as Initialize does; with Axis.Both it holds the Y-axis value.
            _previousSineValue = amplitude * sineValue * 1f / (affectedAxis == Axis.X ? tiling.x : tiling.y);
            // Set the custom properties on the material
            material.SetVector("_OffsetTileScrollAnim", offset);
        }
    }

    [System.Serializable]
    public class ScaleAnimationModifier : AnimationModifier
    {
        [SerializeField] public float scaleFactor;
        [SerializeField] public Easings.Functions easingFunction;
        [SerializeField] public float speed;
        public float _cycleTime = 0;
        [System.NonSerialized] private bool _hasBaseTiling;
        [System.NonSerialized] private Vector2 _baseTiling;

        /// <summary>
        /// Moves between tiling times scaleFactor and tiling divided by scaleFactor, using the
        /// tiling read on the first call, so the result does not build up over calls. A scaleFactor
        /// of 0 divides by zero.
        /// </summary>
        public override void Apply(ref Material material)
        {
            // get easing value between 0 and 1
            _cycleTime = Mathf.Repeat(_cycleTime + Time.deltaTime * speed, 1);
            // convert between 0 to 1 range to -1 to 1 range
            float cycleValue = (_cycleTime - 0.5f) * 2;
            // get easing value between 0 and 1
            float easedLifeTime = cycleValue.SimpleAveaging(easingFunction);

            if (!_hasBaseTiling)
            {
                _baseTiling = material.GetVector("_TilingTileScrollAnim");
                _hasBaseTiling = true;
            }
            Vector2 tiling = _baseTiling;

            // With eased value e and tiling t this is t*f + e*(t/f - t*f). For t=1, f=2 and e=0.5
            // it gives 2 + 0.5*(0.5-2) = 1.25.
            float scaleValue = ((tiling.x / scaleFactor) - (tiling.x * scaleFactor)) * easedLifeTime + (tiling.x * scaleFactor);

            // Set the custom properties on the material
            material.SetVector("_TilingTileScrollAnim", new Vector2(scaleValue, scaleValue));
        }
    }


    /// <summary>
    /// Steps one frame per Apply call through a grid of rowImages by columnImages frames, holding
    /// on lingerFrameIndex for lingerDuration calls.
    /// </summary>
    [System.Serializable]
    public class TextureSheetAnimationModifier : AnimationModifier
    {
        [SerializeField] public int rowImages;
        [SerializeField] public int columnImages;
        [SerializeField] public int lingerFrameIndex;
        [SerializeField] public int lingerDuration;

        public int _currentIndex = 0;
        public int _lingerCounter = 0;

        public int RowImages => rowImages;
        public int ColumnImages => columnImages;
        


        /// <summary>
        /// Integer division, so this is always 0. Callers that divide by FPS as a float get
        /// infinity.
        /// </summary>
        public int FPS => 1 / 5;
        
        public int LingerFrameIndex => lingerFrameIndex;
        
        public int LingerDuration => lingerDuration;

        public override void Initialize(ref Material material)
        {
            SetFrame(ref material, 0);
        }

        public override void Apply(ref Material material)
        {
            // Draws the current frame before advancing, so a new index shows on the next call.
            SetFrame(ref material, _currentIndex);

            if (Time.timeScale > 0) // don't play if game paused
            {
                if (_currentIndex + 1 == lingerFrameIndex)
                {
                    if (_lingerCounter == 0)
                    {
                        _currentIndex++;
                        _lingerCounter++;
                    }
                    else if (_lingerCounter >= lingerDuration - 1)
                    {
                        _lingerCounter = 0;
                    }
                    else
                    {
                        _lingerCounter++;
                    }
                }
                else
                {
                    _currentIndex++;
                }

                // Uses a strict greater-than, so the index rowImages*columnImages is drawn once
                // before the reset to 0.
                if (_currentIndex > (rowImages * columnImages))
                {
                    _currentIndex = 0;
                }
            }
        }

        /// <summary>
        /// The column is frameIndex modulo RowImages and the row is frameIndex divided by
        /// RowImages. With RowImages 4, frame 6 is column 2, row 1, giving an offset of (-0.5,
        /// 1/ColumnImages). RowImages must not be zero.
        /// </summary>
        public void SetFrame(ref Material material, int frameIndex)
        {
            var mat_x = -(float)(frameIndex % RowImages);
            var mat_y = (float)(frameIndex / RowImages);

            Vector4 uv = new Vector4(1.0f / RowImages, 1.0f / ColumnImages, mat_x / RowImages, mat_y / ColumnImages);
            material.SetVector("_Offset_Tiling_LitOffsetTileScrollAnim", uv);
        }
    }

    [System.Serializable]
    public class RandomizerAnimationModifier : AnimationModifier
    {
        [SerializeField] public int randomizeEveryXFrames;

        [Space(5)]
        [SerializeField] public bool randomizeRotation;
        [SerializeField] public Range rotationRange;

        [Space(5)]
        [SerializeField] public bool randomizeOffset;
        [SerializeField] public Vector2 offsetRange;

        [Space(5)]
        [SerializeField] public bool randomizeScale;
        [SerializeField] public Range tilingRange;

        public int _currentFrameCount = 0;

        public override void Apply(ref Material material)
        {
            _currentFrameCount++;
            // A randomizeEveryXFrames of 0 or 1 randomizes on every call.
            if (_currentFrameCount >= randomizeEveryXFrames)
                _currentFrameCount = 0;
            else
                return;

            if (randomizeRotation)
            {
                // rotationRange.GetRandom() is multiplied by 360 to give degrees.
                material.SetFloat("_Rotation", rotationRange.GetRandom() * 360);
            }

            if (randomizeOffset)
            {
                // Get the current values of the tiling and offset properties
                var tiling = material.GetVector("_TilingTileScrollAnim");
                float x = Random.Range(-offsetRange.x, offsetRange.x),
                    y = Random.Range(-offsetRange.y, offsetRange.y);
                // Divides by the current tiling so the offset is kept in tiled units, the same way
                // SineAnimationModifier scales it.
                material.SetVector("_OffsetTileScrollAnim", new Vector4(x / tiling.x, y / tiling.y, 0, 0));
            }

            if (randomizeScale)
            {
                // The random tiling is multiplied by 10 and used for both axes.
                var scale = tilingRange.GetRandom() * 10;
                material.SetVector("_TilingTileScrollAnim",
                    new Vector4(scale, scale, 0, 0)
                );
            }
        }
    }
}
