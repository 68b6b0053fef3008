namespace SYSALIN.Client.Audio
{
    public partial class CalamityAudioConfig
    {
        /// <summary>
        /// The world effect of the sector's encounter that this config answers to.
        /// </summary>
        public EventWorldEffectType calamityType;

        /// <summary>
        /// The FMOD parameter that carries the calamity's intensity.
        /// </summary>
        public string calamityParamName;

        /// <summary>
        /// True to set the parameter globally in FMOD; false to set it on each child emitter.
        /// </summary>
        public bool isUsingFmodGlobalParameter;
    }
}
