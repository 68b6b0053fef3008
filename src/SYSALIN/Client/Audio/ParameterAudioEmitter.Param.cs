namespace SYSALIN.Client.Audio
{
    public partial class ParameterAudioEmitter
    {
        private float _param;

        /// <summary>
        /// The emitter's parameter value: setting it hands the value to the playing event.
        /// </summary>
        public float Param
        {
            get => _param;
            set
            {
                _param = value;
                if (emitter != null)
                {
                    SetParameterValue(value);
                }
            }
        }
    }
}
