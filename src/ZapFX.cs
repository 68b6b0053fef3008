/*
 * An effect with a child target transform, an enable duration and a deactivation timestamp.
 */
using UnityEngine;
using FMODUnity;

public class ZapFX : MonoBehaviour
{
	[SerializeField]
	public Transform childTarget;
	[SerializeField]
	public float enableDuration;
	public float _deactivateTimeStamp;
}
