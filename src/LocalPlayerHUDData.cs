/*
 * Extends the shared HUD data with the local player's own values: oxygen exposure, temperature,
 * jetpack fuel and presence, and self-mute. It also adds mute request events that the HUD buttons
 * fire through the Try methods.
 */
using System;
using System.Numerics;
using UnityEngine.Assertions;
using UnityEngine.Events;
using Gameplay.Damage;

[Serializable]
public partial class LocalPlayerHUDData : SharedPlayerHUDData
{
    public EventVariable<float> AtmosphericOxygen = new EventVariable<float>();
    public EventVariable<int> Temperature = new EventVariable<int>();
    public EventVariable<float> JetpackTank = new EventVariable<float>();
    public EventVariable<bool> HasJetpack = new EventVariable<bool>();
    public EventVariable<bool> IsSelfMuted = new EventVariable<bool>();

    Action muteSelf, unmuteSelf, muteAll, unmuteAll;
    /// <summary>
    /// Each add removes the handler before adding it, so subscribing the same delegate twice keeps
    /// one copy. The remove accessors are empty, so handlers cannot be taken off through these
    /// events.
    /// </summary>
    public event Action MuteSelf { add { muteSelf -= value; muteSelf += value; } remove { } }
    public event Action UnmuteSelf { add { unmuteSelf -= value; unmuteSelf += value; } remove { } }
    public event Action MuteAll { add { muteAll -= value; muteAll += value; } remove { } }
    public event Action UnmuteAll { add { unmuteAll -= value; unmuteAll += value; } remove { } }
    /// <summary>
    /// Each Try method invokes whatever handlers are subscribed, and does nothing when there are
    /// none.
    /// </summary>
    public void TryMuteSelf() => muteSelf?.Invoke();
    public void TryUnmuteSelf() => unmuteSelf?.Invoke();
    public void TryMuteAll() => muteAll?.Invoke();
    public void TryUnmuteAll() => unmuteAll?.Invoke();

    public Action<DamageType> OnDamaged;
}
