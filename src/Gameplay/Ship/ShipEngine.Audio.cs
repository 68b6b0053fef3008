namespace Gameplay.Ship
{
    public partial class ShipEngine
    {
        /// <summary>
        /// The helm movement sound's speed per axis (0 to 1, 0.5 at rest), eased by the ship's
        /// movement audio each frame and kept here between frames.
        /// </summary>
        [System.NonSerialized]
        public float CurrentHelmVerticleAudioSpeed = 0.5f;
        [System.NonSerialized]
        public float CurrentHelmTurnAudioSpeed = 0.5f;
        [System.NonSerialized]
        public float CurrentHelmHorizontalAudioSpeed = 0.5f;
    }
}
