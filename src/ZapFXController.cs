/*
 * Holds a ZapFX prefab and a list of ZapFX instances.
 */
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;

public class ZapFXController : MonoBehaviour
{
	[SerializeField]
	public ZapFX fxPrefab;
	public List<ZapFX> _instances;
}
