namespace SYSALIN.Ship.Modules
{
    public partial class Helm
    {
        private HelmIKTarget _characterIKTarget;

        /// <summary>
        /// Where the pilot's hands hold this helm.
        /// </summary>
        public HelmIKTarget CharacterIKTarget => _characterIKTarget ??= new HelmIKTarget(this);
    }
}
