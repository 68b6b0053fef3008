/*
 * Draws a CrypticPingPong session on a slider, with one gizmo per obstacle and a cursor rect.
 * Their pixel positions and widths are the game's 0..1 values multiplied by the slider width read
 * in Awake. Activate subscribes RefreshUI to the game's end-of-update and hit events, so the HUD
 * redraws on every frame the game has a cursor and after each successful hit. RefreshUI rebinds
 * the cursor or rebuilds the obstacle gizmos when the game has replaced them, then updates each
 * gizmo in place. Deactivate unsubscribes, destroys the gizmos and hides the HUD.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticPingPong : MonoBehaviour, IHUDCrypticCore
    {
        public CrypticPingPong _pingPong;
        [SerializeField] public Slider minigameField;
        /// <summary>
        /// The slider width in pixels, read once in Awake; every later position uses the width from
        /// that time.
        /// </summary>
        public float _sliderWidth;
        public Color SliderColor;
        [SerializeField] public HUD_CrypticPingPongObstacle obstacleGizmo;
        [SerializeField] public RectTransform sliderRect;
        /// <summary>
        /// This offset is added to each obstacle gizmo's anchored position; only x and y survive
        /// the cast to Vector2.
        /// </summary>
        public Vector3 _obstacleVerticalOffset = new Vector3(0, 0.5f, 0);
        public List<ObstacleHUD> _obstaclesHUD = new List<ObstacleHUD>();
        public Color ObstacleColor;
        public Color WeakObstacleColor;
        [SerializeField] public RectTransform cursorRect;
        public CursorHUD _cursorHUD;
        public Color CursorColor;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            _sliderWidth = sliderRect.rect.width;
        }

        /// <summary>
        /// A core of another kind hides the HUD; the gizmos follow the game after each of its
        /// updates and hits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core)
        {
            _pingPong = core as CrypticPingPong;
            if (_pingPong == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            ApplyCrypticInfo();
            _pingPong.EndOfUpdate += EndOfUpdate;
            _pingPong.OnObstacleHit += OnObstacleHit;
            // RefreshUI reads the cursor without a null check, so with no cursor yet the first
            // draw waits for EndOfUpdate, which the game only raises while it has a cursor.
            if (_pingPong.Cursor != null)
                RefreshUI();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo()
        {
            _crypticInfo.ApplyCrypticInfo(null);
            _activityInfo.text = _crypticInfo.ActivityInfo.String;
            _interactingInfo.text = _crypticInfo.InteractingInfo.String;
            _quittingInfo.text = _crypticInfo.QuittingInfo.String;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddObstaclesToUI()
        {
            foreach (var obstacle in _pingPong.Obstacles)
            {
                AddSingleObstacleToUI(obstacle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSingleObstacleToUI(CrypticPingPongObstacle obstacle)
        {
            var gizmo = Instantiate(obstacleGizmo, sliderRect);
            gizmo.gameObject.SetActive(true);
            _obstaclesHUD.Add(new ObstacleHUD(obstacle, gizmo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveObstaclesFromUI()
        {
            foreach (var obstacleHUD in _obstaclesHUD)
            {
                obstacleHUD.ObstacleGizmo.SelfDestroy();
            }
            _obstaclesHUD.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCursorToUI()
        {
            // CursorHUD is a struct, so the field is replaced as a whole rather than edited.
            _cursorHUD = new CursorHUD { Cursor = _pingPong.Cursor, CursorRectTransform = cursorRect };
            // The width is in pixels. For example, a cursor width of 0.1 on a 500-pixel slider
            // gives 50.
            cursorRect.sizeDelta = new Vector2(_pingPong.Cursor.CursorWidth * _sliderWidth, cursorRect.sizeDelta.y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            if (_pingPong != null)
            {
                _pingPong.EndOfUpdate -= EndOfUpdate;
                _pingPong.OnObstacleHit -= OnObstacleHit;
                _pingPong = null;
            }
            RemoveObstaclesFromUI();
            _crypticInfo.Deactivate();
            gameObject.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndOfUpdate()
        {
            RefreshUI();
        }

        /// <summary>
        /// Lays the gizmos over the game's obstacles (new ones after a restart), coloured by their
        /// type, weak when one hit is left, and highlighted under the cursor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshUI()
        {
            // A default CursorHUD holds a null cursor, so the first refresh binds the cursor here;
            // a cursor created after the game stops and starts is bound the same way.
            if (_pingPong.Cursor != _cursorHUD.Cursor)
                AddCursorToUI();
            // The gizmos are rebuilt when the counts differ or when any gizmo points at an
            // obstacle no longer in the game's list. A restart with the same count still rebuilds,
            // because GenerateObstacles creates new objects.
            if (_obstaclesHUD.Count != _pingPong.Obstacles.Count || !_obstaclesHUD.TrueForAll(o => _pingPong.Obstacles.Contains(o.SourceObstacle)))
            {
                RemoveObstaclesFromUI();
                AddObstaclesToUI();
            }

            foreach (var obstacleHUD in _obstaclesHUD)
            {
                var obstacle = obstacleHUD.SourceObstacle;
                var gizmo = obstacleHUD.ObstacleGizmo;
                // Example: position 0.3 on a 500-pixel slider with offset (0, 0.5) gives (150,
                // 0.5).
                gizmo.ObstacleRect.anchoredPosition = new Vector2(obstacle.Position * _sliderWidth, 0) + (Vector2)_obstacleVerticalOffset;
                gizmo.ObstacleRect.sizeDelta = new Vector2(obstacle.Width * _sliderWidth, gizmo.ObstacleRect.sizeDelta.y);
                // Cleared obstacles are hidden; live ones show one key gizmo per remaining hit
                // point.
                gizmo.Activate(!obstacle.IsDeactivated, obstacle.HP);
                gizmo.SetColor(obstacle.HP == 1 ? WeakObstacleColor : ObstacleColor);
                // W points up; every other type is turned 180 degrees.
                gizmo.ObstacleRect.localRotation = Quaternion.Euler(0, 0, obstacle.Type == ObstacleType.W ? 0 : 180);
                gizmo.Highlight(_pingPong.Cursor.IsCollidingObstacle(obstacle));
            }
            UpdateCursorPosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCursorPosition()
        {
            // Only x follows the cursor; the rect keeps its current y.
            _cursorHUD.CursorRectTransform.anchoredPosition = new Vector2(_cursorHUD.Cursor.CursorPosition * _sliderWidth, _cursorHUD.CursorRectTransform.anchoredPosition.y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObstacleHit()
        {
            RefreshUI();
        }

        /// <summary>
        /// Pairs a game obstacle with its gizmo, so RefreshUI can check each pair against the
        /// game's current list.
        /// </summary>
        public struct ObstacleHUD
        {
            public HUD_CrypticPingPongObstacle ObstacleGizmo;
            public CrypticPingPongObstacle SourceObstacle;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ObstacleHUD(CrypticPingPongObstacle sourceObstacle, HUD_CrypticPingPongObstacle obstacleGizmo) : this()
            {
                SourceObstacle = sourceObstacle;
                ObstacleGizmo = obstacleGizmo;
            }
        }

        public struct CursorHUD
        {
            public CrypticPingPongCursor Cursor;
            public RectTransform CursorRectTransform;
        }
    }
}
