/*
 * A ScriptableObject holding named sets of aim-assist tuning, the selected set and behavior, and
 * static aim state shared by its readers. ProcessVector bends a stick vector toward the target
 * when the assist is active and the set's type is BallBounce, and returns it unchanged otherwise.
 * Instance loads and caches the first asset found under the resources path.
 */
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Opsive.UltimateCharacterController.Input;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Utility;

namespace UI.Settings
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Input/SettingsAimAssistConfig")]
    public class SettingsAimAssistConfig : ScriptableObject
    {
        public static bool AimAssistActive;
        public static int AimAssistTargetInstanceID;

        public static Vector2 AimAssistTarget;
        public static Vector3 AimAssistTargetWorldPos;
        public static Vector3 AimAssistVelocity;
        public static Vector2 _screenCenter;

        [Serializable]
        public class AimAssistData
        {
            public AssistType AssistType;

            // BallBounceAssistBehavior
            [Range(0, 1)] public float MaxDistance;
            [Range(0, 1)] public float InverseDeadzone;
            [Range(0, 2)] public float PowerOfDistanceFactor;

            // Polar Coordinates
            [Range(0, 1)] public float TargetGravity;
            [Range(0, 1)] public float InputSlowdown;
            [Range(0, 5)] public float SlowdownAlignmentPower;

            [Range(0, 1)] public float AngularCorrection;
            [Range(0, 1)] public float DirectPull;

            /// <summary>
            /// Only the BallBounce type with the assist active changes the vector; the stick
            /// argument is not read.
            /// </summary>
            public Vector2 ProcessVector(Vector2 vector, PlayerSettingsStickCompoundProcessor.Sticks stick = PlayerSettingsStickCompoundProcessor.Sticks.Right)
            {
                if (SettingsAimAssistConfig.AimAssistActive && AssistType == AssistType.BallBounce)
                {
                    // 1. Calculate ball velocity
                    Vector3 velocity = AimAssistVelocity;
                    // Turns the world velocity into camera-local axes before flattening it to 2D.
                    velocity = Camera.main.transform.InverseTransformVector(velocity);
                    Vector2 aimAssistVelocity = Globals.ToVector2(velocity);

                    var aimAssistScreenDir = (AimAssistTarget - _screenCenter);
                    var dir = vector.normalized;
                    // Weight that grows as the target nears the center: with MaxDistance 0.5 and
                    // an offset of 0.2, t is 0.3; at or beyond MaxDistance it is 0 and both blends
                    // below leave the vector unchanged.
                    float t = Mathf.Clamp01(MaxDistance - aimAssistScreenDir.magnitude);
                    // The dot is floored at zero before the power, so input pointing away from
                    // the target gets no alignment factor.
                    var a = Mathf.Pow(Mathf.Max(0f, Vector2.Dot(dir, aimAssistScreenDir.normalized)), SlowdownAlignmentPower);
                    // Scales input length by the target vector's own length, not its offset from
                    // the screen center, divided by 8.
                    var aimVelocity = vector.magnitude * AimAssistTarget.magnitude / 8;
                    // Blends toward the slowed, aligned input by InputSlowdown times t, so no
                    // slowdown happens when either is zero.
                    var slowInput = Vector2.Lerp(vector, aimVelocity * dir * a, InputSlowdown * t);
                    float currentInputMagnitude = slowInput.magnitude;
                    // The base TargetGravity * t lies between 0 and 1, so a larger exponent
                    // weakens the pull; with base 0.2, full stick keeps exponent 1 and gives 0.2,
                    // while no stick with PowerOfDistanceFactor 2 gives exponent 3 and 0.008.
                    var ballBounce = Vector2.Lerp(slowInput, aimAssistVelocity + vector * currentInputMagnitude, MathF.Pow(TargetGravity * t, 1 + PowerOfDistanceFactor * Mathf.Clamp01(1 - vector.magnitude)));
                    return ballBounce;
                }

                return vector;
            }
        }

        public int ActiveConfigIndex;
        public AimAssistBehaviors AimAssistBehavior;

        /// <summary>
        /// Starts empty, so GetCurrentConfig throws until the asset holds at least one set.
        /// </summary>
        [SerializeField] public List<AimAssistData> aimAssistConfigs = new List<AimAssistData>(new AimAssistData[0]);

        public static SettingsAimAssistConfig Instance
        {
            get
            {
                // When no asset is found, _instance stays null and each access searches again;
                // ScopeChanged treats null as allowed.
                if (_instance == null)
                {
                    var settings = Resources.LoadAll<SettingsAimAssistConfig>("ScriptableObjects/Input/");
                    // When several assets are found, the first one returned is used.
                    if (settings.Length > 0)
                        _instance = settings[0];
                }

                return _instance;
            }
        }

        public AimAssistData GetCurrentConfig()
        {
            // ActiveConfigIndex must lie within the list, or the indexer throws.
            return aimAssistConfigs[ActiveConfigIndex];
        }

        public static SettingsAimAssistConfig _instance;
    }
}
