using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// HUD for the ping-pong game, mapping obstacles and the cursor from bar units onto the slider.
    /// </summary>
    public class HUD_CrypticPingPong : MonoBehaviour, IHUDCrypticCore
    {
        public CrypticPingPong _pingPong;
        [SerializeField] public Slider minigameField;
        public float _sliderWidth;
        public Color SliderColor;
        [SerializeField] public HUD_CrypticPingPongObstacle obstacleGizmo;
        [SerializeField] public RectTransform sliderRect;
        /// <summary>
        /// Moves obstacle gizmos up by half a unit so they sit above the slider line.
        /// </summary>
        public Vector3 _obstacleVerticalOffset = new Vector3(0, 0.5f, 0);
        /// <summary>
        /// Each entry pairs a gizmo with its source obstacle so gizmos can be refreshed from the
        /// game state.
        /// </summary>
        public List<ObstacleHUD> _obstaclesHUD = new List<ObstacleHUD>();
        public Color ObstacleColor;
        /// <summary>
        /// Colour for obstacles marked as weak.
        /// </summary>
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
        public void Awake() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddObstaclesToUI() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSingleObstacleToUI(CrypticPingPongObstacle obstacle) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveObstaclesFromUI() 
        { 
            

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCursorToUI() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate() {}

        /// <summary>
        /// Subscribed to CrypticPingPong.EndOfUpdate, so the HUD reads state after the game's
        /// Update has run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndOfUpdate() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshUI() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCursorPosition() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObstacleHit() {}

        /// <summary>
        /// Links one game obstacle to its on-screen gizmo.
        /// </summary>
        public struct ObstacleHUD
        {
            public HUD_CrypticPingPongObstacle ObstacleGizmo;
            public CrypticPingPongObstacle SourceObstacle;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ObstacleHUD(CrypticPingPongObstacle sourceObstacle, HUD_CrypticPingPongObstacle obstacleGizmo) : this() {}
        }

        /// <summary>
        /// Links the game cursor to its RectTransform.
        /// </summary>
        public struct CursorHUD
        {
            public CrypticPingPongCursor Cursor;
            public RectTransform CursorRectTransform;
        }
    }
}
