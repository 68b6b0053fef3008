using FMOD.Studio;
using FMODUnity;

namespace SYSALIN.UI
{
    /// <summary>
    /// The looping pulse heard while the dock works: started once, stopped on demand.
    /// </summary>
    public class DockPulse
    {
        private readonly EventReference _sound;
        private EventInstance _instance;
        private bool _playing;

        public DockPulse(EventReference sound)
        {
            _sound = sound;
        }

        public bool IsPlaying => _playing;

        /// <summary>
        /// Starts the pulse; while it plays, a second call restarts it only when
        /// <paramref name="onlyIfStopped"/> is false.
        /// </summary>
        public void Play(bool onlyIfStopped)
        {
            if (_playing && onlyIfStopped) return;
            Stop();
            _instance = RuntimeManager.CreateInstance(_sound);
            _instance.start();
            _playing = true;
        }

        public void Stop()
        {
            if (!_playing) return;
            _instance.stop(STOP_MODE.ALLOWFADEOUT);
            _instance.release();
            _playing = false;
        }
    }
}
