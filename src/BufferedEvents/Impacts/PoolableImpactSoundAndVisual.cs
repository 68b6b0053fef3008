/*
 * Two pooled impact effects built on PoolableImpactFX. Each leaves the release decision to the
 * base class and, when the base agrees, halts its own output: the sound stops its FMOD event
 * immediately, and the visual stops every listed VisualEffect.
 */
using UnityEngine.VFX;
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;

namespace BufferedEvents.Impacts
{
	public class PoolableImpactSound : PoolableImpactFX
	{
		[SerializeField] public StudioEventEmitter sfx;


		public void Awake()
		{
			OnDisable();
		}
		
		public override bool EvaluateReleasingFromPool()
		{
			if(base.EvaluateReleasingFromPool())
			{
				sfx.EventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
				return true;
			}

			return false;
		}
	}
	
	public class PoolableImpactVisual : PoolableImpactFX
	{
		[SerializeField] public List<VisualEffect> vfxList;


		public void Awake()
		{
			OnDisable();
		}
		
		public override bool EvaluateReleasingFromPool()
		{
			if(base.EvaluateReleasingFromPool())
			{
				foreach (var vfx in vfxList)
					vfx.Stop();

				return true;
			}
			
			return false;
		}
	}
}
