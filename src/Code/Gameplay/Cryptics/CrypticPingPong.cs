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

        /// <summary>
        /// A press of Up or Down hits the obstacle under the cursor; the key of another obstacle
        /// type, or a press with no obstacle under the cursor, fails. Clearing every obstacle
        /// solves the console.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAbilityInput(AbilityInputData inputData)
        {
            if (_cursor == null || inputData.inputActionType != AbilityInputActionType.Down)
                return;
            if (inputData.inputAction != AbilityInputAction.Up && inputData.inputAction != AbilityInputAction.Down)
                return;

            var obstacle = _obstacles.Find(o => !o.IsDeactivated && _cursor.IsCollidingObstacle(o));
            if (obstacle == null || !ObstacleHit(obstacle, inputData.inputAction))
            {
                FailAndRestart();
                return;
            }

            if (_obstacles.TrueForAll(o => o.IsDeactivated))
                Success();
        }

        /// <summary>
        /// Returns whether the key matched the obstacle; a matching hit takes a hit point, moves a
        /// teleporting survivor ahead of the cursor and speeds up the cursor when the profile says so.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ObstacleHit(CrypticPingPongObstacle obstacle, AbilityInputAction hitAction)
        {
            if (!obstacle.CorrectInput(hitAction))
                return false;

            PlayCorrectInputSound();
            if (!obstacle.ObstacleHit() && obstacle.IsTeleporting)
            {
                _obstaclePositions.Remove(obstacle.Position);
                float newPosition = GetUniqueObstaclePosition(_cursor.CursorPosition, _cursor.CursorVelocity);
                _obstaclePositions.Add(newPosition);
                obstacle.ChangePosition(newPosition);
            }

            if (_profile.CursorAccelerates)
                _cursor.Accelerate(1 + _profile.CursorAcceleration);
            OnObstacleHit?.Invoke();
            return true;
        }

        /// <summary>
        /// Starts with the profile's cursor and a fresh set of obstacles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartCrypticGameplay(Action callback)
        {
            base.StartCrypticGameplay(callback);
            _profile = PingPongProfileData.Profile;
            _completionSuccess = false;
            GenerateCursor();
            GenerateObstacles();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopCrypticGameplay()
        {
            if (_cursor != null)
                Destroy(_cursor.gameObject);
            _cursor = null;
            ClearObstacles();
            base.StopCrypticGameplay();
        }

        /// <summary>
        /// A failed attempt; when the play goes on, it starts over with a new cursor and obstacles.
        /// </summary>
        private void FailAndRestart()
        {
            Fail();
            if (_cursor == null)
                return;

            GenerateCursor();
            GenerateObstacles();
        }

        private void ClearObstacles()
        {
            foreach (var obstacle in _obstacles)
            {
                if (obstacle != null)
                    Destroy(obstacle.gameObject);
            }
            _obstacles.Clear();
            _obstaclePositions.Clear();
        }

        /// <summary>
        /// Between the profile's least and most obstacles, each of a random type, with one hit point
        /// by the profile's chance and two otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateObstacles()
        {
            ClearObstacles();
            _numberOfObstacles = Random.Range(_profile.MinNumberObstacles, _profile.MaxNumberObstacles + 1);
            GenerateObstaclePositions();
            foreach (float position in _obstaclePositions)
            {
                var obstacle = Instantiate(ReferenceObstacle, transform);
                obstacle.gameObject.SetActive(true);
                int hitPoints = Random.value < _profile.ObstacleChanceToBe1Hp ? 1 : 2;
                obstacle.Initialize(GenerateTypeOfObstacle(), position, _profile.ObstacleSizePercent, hitPoints, _profile.ObstaclesFlip, _profile.ObstaclesTeleport);
                _obstacles.Add(obstacle);
            }
        }

        /// <summary>
        /// A random position on the bar that overlaps no obstacle placed so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GenerateObstaclePositionNoOverlap()
        {
            return GetFreePosition(0, 1 - _profile.ObstacleSizePercent);
        }

        /// <summary>
        /// Both defaults are 0, so a call without arguments treats the cursor as stationary at
        /// position 0. The position is ahead of the cursor in its direction of travel, at least the
        /// minimum teleport distance away, and overlaps no other obstacle; the whole bar when there
        /// is no room ahead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetUniqueObstaclePosition(float currentCursorPosition = 0, float currentCursorVelocity = 0)
        {
            float width = _profile.ObstacleSizePercent;
            float lower = currentCursorVelocity >= 0 ? currentCursorPosition + _minimumTeleportDistance : 0;
            float upper = currentCursorVelocity >= 0 ? 1 - width : currentCursorPosition - _minimumTeleportDistance - width;
            if (lower > upper)
            {
                lower = 0;
                upper = 1 - width;
            }
            return GetFreePosition(lower, upper);
        }

        /// <summary>
        /// A random position between the bounds overlapping no position in _obstaclePositions, or the
        /// last one tried when none is free.
        /// </summary>
        private float GetFreePosition(float lower, float upper)
        {
            float width = _profile.ObstacleSizePercent;
            float position = lower;
            for (int attempt = 0; attempt < 100; attempt++)
            {
                position = Random.Range(lower, upper);
                if (_obstaclePositions.TrueForAll(p => Mathf.Abs(p - position) >= width))
                    break;
            }
            return position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateObstaclePositions()
        {
            _obstaclePositions.Clear();
            for (int i = 0; i < _numberOfObstacles; i++)
            {
                _obstaclePositions.Add(GenerateObstaclePositionNoOverlap());
            }
        }

        /// <summary>
        /// The live cursor at the profile's start position, width and velocity; falling off an edge
        /// fails the attempt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateCursor()
        {
            if (_cursor == null)
            {
                _cursor = Instantiate(ReferenceCursor, transform);
                _cursor.gameObject.SetActive(true);
                _cursor.CursorFellOff = FailAndRestart;
            }

            float width = _profile.CursorWidth;
            float position = _profile.CursorStartPosition switch
            {
                CursorStartPosition.leftEdge => 0,
                CursorStartPosition.middle => (1 - width) / 2,
                _ => 1 - width,
            };
            _cursor.Initialize(position, width, _profile.CursorVelocity, _profile.FallOffEdges);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (_cursor == null)
                return;

            EndOfUpdate?.Invoke();
        }

        /// <summary>
        /// Static, so it relies on no instance state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ObstacleType GenerateTypeOfObstacle()
        {
            return Random.value < 0.5f ? ObstacleType.W : ObstacleType.S;
        }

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
