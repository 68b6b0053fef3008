using System;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    /// <summary>
    /// Cursor bounces along a bar, and obstacles on it must be hit with the matching key.
    /// </summary>
    public class CrypticPingPong : CrypticCore
    {
        [Tooltip("ScriptableObject that contains the settings of the cryptic")]
        public CrypticPingPongProfileData PingPongProfileData;
        public CrypticPingPongProfile _profile;

        /// <summary>
        /// Raised after each Update so the HUD redraws from the state of that frame.
        /// </summary>
        public Action EndOfUpdate;

        public Action OnObstacleHit;

        public int _numberOfObstacles;

        /// <summary>
        /// Minimum distance an obstacle must move when it teleports.
        /// </summary>
        public float _minimumTeleportDistance;

        /// <summary>
        /// Template object that new obstacles are created from.
        /// </summary>
        public CrypticPingPongObstacle ReferenceObstacle;

        /// <summary>
        /// ReferenceCursor is the template, and _cursor is the live instance exposed as Cursor.
        /// </summary>
        public CrypticPingPongCursor ReferenceCursor, _cursor;

        public CrypticPingPongCursor Cursor => _cursor;

        public List<CrypticPingPongObstacle> _obstacles = new List<CrypticPingPongObstacle>();
        /// <summary>
        /// Obstacle positions, kept apart from _obstacles so new positions can be tested for
        /// overlap.
        /// </summary>
        public List<float> _obstaclePositions = new List<float>();

        public List<CrypticPingPongObstacle> Obstacles => _obstacles;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData) {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ObstacleHit(CrypticPingPongObstacle obstacle, AbilityInputAction hitAction) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback) {}


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateObstacles() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GenerateObstaclePositionNoOverlap() => default;

        /// <summary>
        /// Both defaults are 0, so a call without arguments treats the cursor as stationary at
        /// position 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetUniqueObstaclePosition(float currentCursorPosition = 0, float currentCursorVelocity = 0) => default;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateObstaclePositions() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateCursor() {}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update() {}

        /// <summary>
        /// Static, so it relies on no instance state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObstacleType GenerateTypeOfObstacle() => default;

        /// <summary>
        /// Where the cursor may begin on the bar.
        /// </summary>
        public enum CursorStartPosition
        {
            leftEdge,
            middle,
            rightEdge,
        }
    }
}
