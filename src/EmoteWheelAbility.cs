/*
 * Wheel ability that starts the ExpressEmote ability with the emote picked on the wheel, or with
 * DefaultEmote when UseDefault is called.
 */
using System.Runtime.CompilerServices;
using Gameplay;
using UnityEngine;

public class EmoteWheelAbility : WheelAbility
{
    public ExpressEmote emote;
    public Emote DefaultEmote;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Awake()
    {
        base.Awake();

        //This is necessary to ensure ui canvas don't interact with the cloned ability
        CanvasGroup cg = SpawnedWheel.GetComponent<CanvasGroup>();
        // Only a wheel that has a CanvasGroup is hidden this way; without one, nothing changes.
        if (cg != null)
            cg.alpha = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ItemSelected(object obj)
    {
        // Closing the wheel with nothing picked starts no emote.
        if (obj == null)
            return;

        // A non-Emote object only logs a warning, and the ability still starts with whatever emote
        // was set before.
        if (obj is Emote)
            emote.emote = (Emote)obj;
        else
            Debug.LogWarning("Non-Emote object returned in EmoteWheelAbility");

        // Meat of the ability
        emote.StartAbility();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UseDefault()
    {
        emote.emote = DefaultEmote;
        emote.StartAbility();
    }
}
