namespace SYSALIN.Client.Audio
{
	public partial class ParameterAudioEmitter
	{
		private float _volume = 1f;

		/// <summary>
		/// The emitter's volume (0 silent, 1 full); setting it applies it to the playing instance.
		/// </summary>
		public float volume
		{
			get => _volume;
			set => SetVolume(value);
		}

		public void SetVolume(float value)
		{
			_volume = value;
			if (emitter != null)
			{
				emitter.EventInstance.setVolume(value);
			}
		}

		/// <summary>
		/// Sets a parameter of the emitter's instance by its name.
		/// </summary>
		public void SetParameter(string name, float value)
		{
			if (emitter != null)
			{
				emitter.EventInstance.setParameterByName(name, value);
			}
		}
	}
}
