/*
 * Serializable settings for a sun: its color and position, a scene prefab and a galaxy prefab, a
 * scale range, and sun-flare intensity and disc size at near and far distance.
 */
using System;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using FMODUnity;
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace Code.Gameplay
{
	[Serializable]
	public class SunDescription
	{
		public Color color;
		public Vector3 position;
		public GameObject prefab;
		public GameObject galaxyPrefab;
		public float minScale;
		public float maxScale;

		[Header("SunFlare settings")]
		public float nearIntensity;

		public float farIntensity;
		public float nearDiscSize;
		public float farDiscSize;
	}
}
