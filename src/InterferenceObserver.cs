/*
 * Screen-effect applier that listens to one Interference and rebuilds its effect profiles through
 * Init when a different sector twist activates.
 */
using SYSALIN.Client.Quests.SectorTwists;
using Presentation.PlayerDamageEffects;
using UnityEngine;

public class InterferenceObserver : ScreenEffectApplier
{
    public Interference _interference;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TrackNewInterference(Interference interference)
    {
        _interference = interference;
        // Adds a listener on the new interference without removing the one on a previously tracked
        // interference.
        _interference.OnInterferenceActive.AddListener(OnInterferenceActivated);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnInterferenceActivated(SectorTwist t)
    {
        // An activation from any twist other than the tracked one unsubscribes, forgets the
        // tracked one and rebuilds the profiles; an activation of the tracked one does nothing
        // here.
        if (t != _interference)
        {
            _interference.OnInterferenceActive.RemoveListener(OnInterferenceActivated);
            _interference = null;
            Init();
        }
    }
}
