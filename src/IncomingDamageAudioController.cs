/*
 * Plays FMOD damage sounds for one character. OnDamageTaken matches the incoming damage type
 * against the configured types. Asphyxiation, physical, electrocution and radioactivity fire a
 * one-shot emitter. Fire, freezing and void start a looping emitter and register a
 * RepeatEventScheduler event that calls SetLoopingDamageEnded after loopingDamageInterval. Each
 * hit also nudges the player HP trigger when the tracked health belongs to the local player, and
 * Update pushes the HP parameter every frame. The Disable methods, PlayLowOxygenSound and
 * OnDestroy are the outside entry points that stop sounds or release scheduled events.
 */
using SYSALIN.Ship.Modules;
using FMODUnity;
using Gameplay.Damage;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using Gameplay;
using UnityEngine;
using BufferedEvents.Impacts;

public partial class IncomingDamageAudioController : MonoBehaviour
{
	/// <summary>
	/// Compared with the local player's own CustomCharacterHealth; only when both are the same
	/// component does a hit refresh the HP trigger, and null skips that step.
	/// </summary>
	public CustomCharacterHealth _customCharacterHealth;
    /// <summary>
    /// Types are matched with == in the order of the if-else chain, so if two fields hold the same
    /// type only the earlier branch plays, and a type matching none plays nothing.
    /// </summary>
    [SerializeField]
    public DamageType _asphyxiationDamageType;
    [SerializeField]
    public DamageType _physicalDamageType;
    [SerializeField]
    public DamageType _fireDamageType;
    [SerializeField]
    public DamageType _freezingDamageType;
    [SerializeField]
    public DamageType _electrocutionDamageType;
    [SerializeField]
    public DamageType _radioactivityDamageType;
    [SerializeField]
    public DamageType _rockDamageType;
    [SerializeField]
    public DamageType _voidDamageType;

    [SerializeField]
    public StudioEventEmitter asphyxiationSound;
    [SerializeField]
    public StudioEventEmitter lowOxygenSound;
    [SerializeField]
    public StudioEventEmitter physicalSound;
    [SerializeField]
    public StudioEventEmitter fireSound;
    [SerializeField]
    public StudioEventEmitter freezingSound;
    [SerializeField]
    public StudioEventEmitter electrocutionSound;
    [SerializeField]
    public StudioEventEmitter radioactivitySound;
    [SerializeField]
    public StudioEventEmitter resistedVoidSound;
    [SerializeField]
    public StudioEventEmitter rawVoidSound;
    /// <summary>
    /// The looping emitters run while their damage keeps arriving; the related one-shot, resisted
    /// or raw emitters are handed to SetLoopingDamageEnded instead of being played here.
    /// </summary>
    [SerializeField]
    public StudioEventEmitter loopingFireSound;
    [SerializeField]
    public StudioEventEmitter loopingFreezingSound;
    [SerializeField]
    public StudioEventEmitter loopingVoidSound;
    [SerializeField]
    public StudioGlobalParameterTrigger playerHpTrigger;

    /// <summary>
    /// Interval given to each end-check repeat event.
    /// </summary>
    [SerializeField]
    public float loopingDamageInterval;

    /// <summary>
    /// Records whether lowOxygenSound was started here, so repeated calls with the same flag
    /// neither restart nor stop it twice.
    /// </summary>
    [System.NonSerialized]
    public bool PlayingLowOxygenSound;

    /// <summary>
    /// One handle per looping damage type; each is replaced when its loop starts and removed in
    /// OnDestroy.
    /// </summary>
    public RepeatEventScheduler.RepeatEventHandle fireDamageLoopCheckHandle;
    public RepeatEventScheduler.RepeatEventHandle freezingDamageLoopCheckHandle;
    public RepeatEventScheduler.RepeatEventHandle voidDamageLoopCheckHandle;

	public void Awake()
	{
	}

    public void OnDamageTaken(Gameplay.Damage.DamageType damageType, ImpactSize impactSize)
    {
		// Play player hurt sound.

		// Asphyxiation
		if (damageType == _asphyxiationDamageType)
		{
			asphyxiationSound.Play();
		}

		// Physical
		else if (damageType == _physicalDamageType)
		{
			physicalSound.Play();
		}

		// Fire
		else if (damageType == _fireDamageType)
		{
			// Only a hit that arrives while the loop is silent starts it; hits during the loop
			// take the else branch.
			if (loopingFireSound.IsPlaying() == false)
            {
				loopingFireSound.Play();

                // SetLoopingDamageEnded runs once right away, then the old handle is removed
                // before the new one is stored, so the field holds at most one end-check per type.
                SetLoopingDamageEnded(null, fireSound);
                RepeatEventScheduler.Instance.RemoveEvent(fireDamageLoopCheckHandle);
                fireDamageLoopCheckHandle =  RepeatEventScheduler.Instance.AddRepeatEvent("DamageTaken", loopingDamageInterval, 1, () => { SetLoopingDamageEnded(null, fireSound); }, 0);
            }
            else if (loopingFireSound.IsPlaying() == true)
            {
                // A hit during the loop sets the existing handle's currentRepeat back to 0 instead
                // of scheduling another event.
                fireDamageLoopCheckHandle.currentRepeat = 0;
            }
		}
        // Freezing
        else if (damageType == _freezingDamageType)
        {
			if (loopingFreezingSound.IsPlaying() == false)
            {                
				loopingFreezingSound.Play();

                SetLoopingDamageEnded(null, freezingSound);
                RepeatEventScheduler.Instance.RemoveEvent(freezingDamageLoopCheckHandle);
                freezingDamageLoopCheckHandle = RepeatEventScheduler.Instance.AddRepeatEvent("DamageTaken", loopingDamageInterval, 1, () => { SetLoopingDamageEnded(null, freezingSound); }, 0);
			}
			else if(loopingFreezingSound.IsPlaying() == true)
            {
                freezingDamageLoopCheckHandle.currentRepeat = 0;
            }
        }

		// Electrocution
		else if (damageType == _electrocutionDamageType)
		{
			electrocutionSound.Play();
		}

        // Radioactivity
        else if (damageType == _radioactivityDamageType)
        {
			radioactivitySound.Play();
		}

        // Void
        else if (damageType == _voidDamageType)
        {
			if (loopingVoidSound.IsPlaying() == false)
            {				
                loopingVoidSound.Play();

                // At the end of interval, Assuming the sound is still playing, then the damage ended.
                SetLoopingDamageEnded(resistedVoidSound, rawVoidSound);
                RepeatEventScheduler.Instance.RemoveEvent(voidDamageLoopCheckHandle);
                voidDamageLoopCheckHandle = RepeatEventScheduler.Instance.AddRepeatEvent("DamageTaken", loopingDamageInterval, 1, () => { SetLoopingDamageEnded(resistedVoidSound, rawVoidSound); }, 0);
            }
            else if (loopingVoidSound.IsPlaying() == true)
            {
                voidDamageLoopCheckHandle.currentRepeat = 0;
            }
        }

        // The null-conditional guards against having no local player; GetComponent then fetches
        // that player's health for the identity check.
        if (this._customCharacterHealth != null && LocalPlayer.Instance?.GameObject != null && LocalPlayer.Instance.GameObject.GetComponent<CustomCharacterHealth>() == this._customCharacterHealth)
        {
            playerHpTrigger.ensurePlayOnNextInterval();
        }

    }

    /// <summary>
    /// Stops only the looping emitter; the end-check handle for this type stays with the scheduler
    /// until it is replaced or OnDestroy removes it.
    /// </summary>
    public void DisableVoidDamageLoop()
    {
        loopingVoidSound.Stop();
    }

    public void DisableFreezingDamageLoop()
    {
        loopingFreezingSound.Stop();
    }

    public void DisableFireDamageLoop()
    {
        loopingFireSound.Stop();
    }

	public void Update()
	{
		// Runs every frame, whether or not damage arrived.
		playerHpTrigger.setPlayerHpParam();
	}

    public void PlayLowOxygenSound(bool enable)
    {
        if(enable == true)
        {
            if(PlayingLowOxygenSound == false)
            {
                lowOxygenSound.Play();
                PlayingLowOxygenSound = true;
            }
        }
        else
        {
            if (PlayingLowOxygenSound == true)
            {
                lowOxygenSound.Stop();
                PlayingLowOxygenSound = false;
            }
        }
    }

    public void OnDestroy()
    {
        // If the scheduler is already gone during teardown, the handles are left as they are.
        if (RepeatEventScheduler.Instance != null)
        {
            RepeatEventScheduler.Instance.RemoveEvent(fireDamageLoopCheckHandle);
            RepeatEventScheduler.Instance.RemoveEvent(freezingDamageLoopCheckHandle);
            RepeatEventScheduler.Instance.RemoveEvent(voidDamageLoopCheckHandle);
        }
    }
}
