/*
 * Base class for per-track music triggers. Music.Initialize first hands it the owning track, then
 * calls the parameterless Initialize. After that, MusicController calls UpdateTrigger every frame.
 */
using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Audio
{
	public abstract class AbstractIngameMusicTrigger
	{
		public Music musicInstance;
		public readonly SYSALIN.Network.AutoUnsubscribeCollection listener = new SYSALIN.Network.AutoUnsubscribeCollection();

		public void Initialize(Music instance)
		{
			musicInstance = instance;
		}

		public virtual void Initialize()
		{
		}

		public virtual void UpdateTrigger()
		{
		}
	}
}
