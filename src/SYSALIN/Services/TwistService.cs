using System;
using ResourceAssets;

namespace SYSALIN
{
    /// <summary>
    /// The twist (a quest) staged for the next game; listeners hear when one is started.
    /// </summary>
    public class TwistService
    {
        public static TwistService Get { get; } = new TwistService();

        public MonoBehaviourDef CurrentTwist { get; private set; }

        public event Action<MonoBehaviourDef> TwistStarted;

        public void StartNewTwist(MonoBehaviourDef twist)
        {
            CurrentTwist = twist;
            TwistStarted?.Invoke(twist);
        }
    }
}
