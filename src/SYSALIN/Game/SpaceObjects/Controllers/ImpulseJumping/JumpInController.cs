using System;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// Flies its object from the jump-in start to the arrival point over the jump's duration,
    /// then tells who asked that the jump has finished.
    /// </summary>
    public class JumpInController : MonoBehaviour
    {
        public JumpInConfig Config;
        public float _elapsed;
        public bool Finished;
        public event Action<JumpInController> JumpFinished;

        /// <summary>
        /// Starts the jump with the config: the object is put at the start point.
        /// </summary>
        public void Begin(JumpInConfig config)
        {
            Config = config;
            _elapsed = 0f;
            Finished = false;
            transform.SetPositionAndRotation(config.GetStartPosition(), config.TargetRotation);
        }

        /// <summary>
        /// Calls the listener when the jump finishes, or at once when it already has.
        /// </summary>
        public void OnJumpFinished(Action<JumpInController> listener)
        {
            if (Finished)
            {
                listener?.Invoke(this);
                return;
            }
            JumpFinished += listener;
        }

        public void Update()
        {
            if (Config == null || Finished)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            float t = Config.Duration > 0f ? Mathf.Clamp01(_elapsed / Config.Duration) : 1f;
            transform.position = Vector3.Lerp(Config.GetStartPosition(), Config.TargetPosition, t);
            if (t >= 1f)
            {
                Finished = true;
                JumpFinished?.Invoke(this);
                JumpFinished = null;
            }
        }
    }
}
