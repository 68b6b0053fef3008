/*
 * Tuning for the ping-pong cryptic, in which a cursor runs along a slider and hits obstacles.
 * CrypticPingPongProfileData wraps the serializable profile so that each tuning is its own asset.
 * Widths are fractions of the slider width: with CursorWidth 0.1 and ObstacleSizePercent 0.2, the
 * cursor covers a tenth of the slider and each obstacle a fifth.
 */
using System;
using UnityEngine;

namespace Code.Gameplay.Cryptics
{
	[Serializable]
	public class CrypticPingPongProfile
	{
		[Tooltip("Initial cursor velocity. If positive, cursor will begin moving right, else left")]
		public float CursorVelocity;
		[Tooltip("Cursor width in relation to the width of the slider")]
		[Range(0.01f, 0.5f)] public float CursorWidth;
		[Tooltip("Whether the cursor accelerates on every successful obstacle hit or not")]
		public bool CursorAccelerates;
		/// <summary>
		/// Read as a fraction of the base speed: at 0.5, a base speed of 2 gains 1 on each
		/// accelerating hit.
		/// </summary>
		[Tooltip("Percentage of base speed that we add")]
		[Range(0, 2)] public float CursorAcceleration;
		[Tooltip("Initial position of the cursor. This does NOT change the initial cursor moving direction - customize cursorVelocity for that")]
		public CrypticPingPong.CursorStartPosition CursorStartPosition;
		[Tooltip("Whether the cursor falls off the edges of the slider once it reaches them, triggering the fail state")]
		public bool FallOffEdges;
		
		[Tooltip("Obstacles width in relation to the width of the slider")]
		[Range(0.01f,0.5f)]public float ObstacleSizePercent = 0.2f;
		[Tooltip("Minimum number of obstacles.")]
		public int MinNumberObstacles;
		[Tooltip("Maximum number of obstacles.")]
		public int MaxNumberObstacles;
		[Tooltip("Whether obstacles at 2HP or above flip (up->down, down->up) when they are hit")]
		public bool ObstaclesFlip;
		[Tooltip("Whether obstacles at 2HP or above teleport to a random position ahead of the cursor when they are hit")]
		public bool ObstaclesTeleport;
		/// <summary>
		/// Defaults to 0.5, so on average half the obstacles start at 1 HP, and those neither flip
		/// nor teleport when hit.
		/// </summary>
		[Tooltip("Chance for obstacles to be 1HP when they are created")]
		[Range(0,1)] public float ObstacleChanceToBe1Hp = 0.5f;
	}

	[CreateAssetMenu(menuName = "SYSALIN/Cryptics/Cryptic Ping Pong Profile")]
	public class CrypticPingPongProfileData : ScriptableObject
	{
		public CrypticPingPongProfile Profile;
	}
}
