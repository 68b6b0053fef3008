using UnityEngine;
using UnityEngine.UIElements;

namespace BufferedEvents.Impacts
{
    /// <summary>
    /// A PoolableDamageVE made for one hit: it is built, put on the settings' document at the hit's
    /// screen position and driven each frame by ManualUpdate (following the hit on screen, scaling by
    /// distance and moving once its movement began) until its time is up and it turns OUT.
    /// </summary>
    public partial class PoolableDamageVE
    {
        /// <summary>
        /// How long a number stays IN before its outro starts, in seconds.
        /// </summary>
        public const float DISPLAY_DURATION = 1.5f;

        public DamageGizmoSettings _settings;
        public float _shownTimestamp;
        public bool _movementStarted;

        public PoolableDamageVE()
        {
        }

        public PoolableDamageVE(DamageTakenWithPosition damageTaken, DamageGizmoSettings settings)
        {
            _settings = settings;
            Setup();
            Initialize(settings.Pool, settings.MaxVerticalAnimationMovement, settings.MaxHorizontalAnimationMovement,
                settings.MinVerticalAnimationMovement, settings.MinDistanceScale, settings.MinMaxDistance);

            if (!string.IsNullOrEmpty(settings.DamageTypeClass))
            {
                AddToClassList(settings.DamageTypeClass);
            }

            // Hits closer together than the threshold drift sideways as well as up.
            float now = Time.time;
            AnimateHorizontally = now - settings._timeLastShot < settings.ShotsHorizontalMovementThreshold;
            settings._timeLastShot = now;

            VisualElement root = settings.Document != null ? settings.Document.rootVisualElement : null;
            root?.Add(this);

            SetDamage(damageTaken.Damage);
            SetInitialWorldSpacePosition(damageTaken.Position, root != null ? root.layout.size : new Vector2(Screen.width, Screen.height));
            PlayDamageAnimation(_numbersEasingFunction ?? AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));

            SwitchState(IN_STATE);
            _shownTimestamp = now;
        }

        /// <summary>
        /// Called every frame by the impacts processor.
        /// </summary>
        public void ManualUpdate()
        {
            if (!Initialized)
            {
                return;
            }

            if (_settings != null && _settings.Camera != null)
            {
                ScaleByDistance(Vector3.Distance(_settings.Camera.transform.position, DamageWorldSpacePosition));
            }

            if (_movementStarted)
            {
                MovementAnimation();
                return;
            }

            Vector2 layoutSize = parent != null ? parent.layout.size : new Vector2(Screen.width, Screen.height);
            UpdateScreenPosition(layoutSize);

            if (Time.time - _shownTimestamp >= DISPLAY_DURATION && !IsOut())
            {
                SwitchState(OUT_STATE);
                _beginMovementTimestamp = Time.time;
                _movementStarted = true;
            }
        }
    }
}
