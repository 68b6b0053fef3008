using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public abstract partial class ClassAbility
{
    /// <summary>
    /// The photon view that syncs the ability's state.
    /// </summary>
    public PhotonView synchronization;

    /// <summary>
    /// How far off the line of sight the ability still reaches its targets.
    /// </summary>
    public float lineOfSightAssitance;

    /// <summary>
    /// Time the ability last started; for a short grace period after it the ability keeps its
    /// targets.
    /// </summary>
    public float graceTimeStart;
    public bool IsInGracePeriod;

    /// <summary>
    /// The audio states switched on by the ability (such as its capstone state).
    /// </summary>
    public readonly HashSet<string> ActiveAudioStates = new HashSet<string>();

    /// <summary>
    /// The class-ability manager of the character that has this ability.
    /// </summary>
    public ClassAbilityManager controller => m_GameObject != null ? m_GameObject.GetComponentInChildren<ClassAbilityManager>() : null;

    /// <summary>
    /// The ability itself when it is a <typeparamref name="T"/> (such as its own ClassAbility), else
    /// the component on its character.
    /// </summary>
    protected new T GetComponent<T>()
    {
        return this is T self ? self : base.GetComponent<T>();
    }

    /// <summary>
    /// Switches the named audio state of the ability on or off.
    /// </summary>
    public void ApplyStateAudio(string state, bool on)
    {
        if (on)
            ActiveAudioStates.Add(state);
        else
            ActiveAudioStates.Remove(state);
    }
}
