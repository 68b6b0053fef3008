/*
 * Drives the reload part of a bullet weapon's HUD. It follows reload progress on a slider and
 * marks the active-reload window on two radial images. It colors that window by the result of an
 * attempt, shows status labels for a full magazine or an empty reservoir, and plays reload and
 * dry-fire sounds through FMOD. SetGizmoForReload is the entry point: it stores the magazine that
 * Update, the checks and the coroutine all read, then starts the animation.
 * _isReloadingAnimationPlaying is shared state: StartReloadAnimation sets it, StopReloadAnimation
 * and Reset clear it, and Update follows progress only while it is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
  public class AmmoReloadGizmo : MonoBehaviour
  {
    [Header("Default")]
    [SerializeField] public GameObject     reloadStatusVisuals;
    [SerializeField] public TMPro.TMP_Text[] reloadStatusLabels;

    // Sliders
    [SerializeField] public Slider reloadSlider;
    [SerializeField] public Image  reloadSliderBackground;
    /// <summary>
    /// Fill color captured in Awake. Each start or stop of the animation repaints the slider fill
    /// and background with it.
    /// </summary>
    public Color _sliderDefaultColor;
    /// <summary>
    /// Color the first active-reload image has at Awake. SetupActiveReload restores it before each
    /// new window.
    /// </summary>
    public Color _thresholdDefaultColor;

    // Animation
    public bool            _isReloadingAnimationPlaying;
    [Header("Feedback")]
    [SerializeField] public CanvasGroup perfectFlash;

    // Ref
    public BulletMagazine           _magazine;
    public FMOD.Studio.EventInstance _reloadStartSound;
    public FMOD.Studio.EventInstance _reloadLoopSound;
    public FMOD.Studio.EventInstance _reloadSuccessStartSound;
    public FMOD.Studio.EventInstance _reloadSuccessLoopSound;
    public FMOD.Studio.EventInstance _reloadFailStartSound;
    public FMOD.Studio.EventInstance _reloadFailLoopSound;

    // Cache
    [SerializeField] public float   dryFireMinimumInterval;
    /// <summary>
    /// Time of the last dry-fire click. Together with dryFireMinimumInterval it throttles
    /// TryFireWithoutAmmo.
    /// </summary>
    public float   _dryFireTimeStamp;

    /// <summary>
    /// Seconds FullMagazineReload waits after each unit of ammo it moves.
    /// </summary>
    public const float SECONDS_FULL_WARNING = 3;
    /// <summary>
    /// Handle of the running FullMagazineReload coroutine, or null. StopFullReloadEffect stops it
    /// and clears it.
    /// </summary>
    public Coroutine _fullMagazineReloadCoroutine;

    // State
    public bool FullEffectActive;

    [Header("Active reload")]
    [SerializeField] public Color successReloadColor;
    [SerializeField] public Color failedReloadColor;
    [SerializeField] public Color thresholdFailedReloadColor;
    [SerializeField] public Image activeReloadFirst;
    [SerializeField] public Image activeReloadThreshold;
    [SerializeField] public GameObject   perfectLabel;

    //----------------
    // Unity Functions
    //----------------
    public void Awake()
    {
      // This has to run before anything recolors the slider, because later resets restore this
      // value.
      _sliderDefaultColor    = reloadSlider.fillRect.gameObject.GetComponent<Image>().color;
      _thresholdDefaultColor = activeReloadFirst.color;
      perfectFlash.alpha     = 0;
      // Reset also calls StopFullReloadEffect unless FullEffectActive is set. That call returns at
      // once here because no coroutine handle exists yet.
      Reset();
    }

    public void Update()
    {
      // Progress is read from the magazine each frame, but only while an animation runs and a
      // magazine is assigned.
      if (_isReloadingAnimationPlaying && _magazine != null)
      {
        // Safety
        if (_magazine.IsLoaded())
        {
          // Clearing the flag here makes a later StopReloadAnimation return early, so the window
          // colors and the final slider value are left as they are.
          _isReloadingAnimationPlaying = false;

          // Just exit
          // Another function will tidy things up
          return;
        }

        // The GetReload value goes straight into normalizedValue, so it is read as a fraction of
        // the slider's range.
        reloadSlider.normalizedValue = _magazine.GetReload();
      }
    }

    /// <summary>
    /// Returns true for a perfect hit and for a partial one. It returns false only when the
    /// magazine's reloadThreshold equals its reloadStart. Each outcome repaints the first image;
    /// the perfect and failed cases also hide the threshold image, and the perfect case shows the
    /// label.
    /// </summary>
    public bool OnActiveReloadAttempt(bool perfectReload)
    {
      // NOTE: "Perfectly hit the right reload point."
      if (perfectReload == true)
      {
        activeReloadFirst.color = successReloadColor;
        activeReloadThreshold.enabled = false;

        perfectLabel.SetActive(true);

        return true;
      }
      // NOTE: "You failed this shit real bad."
      else if (_magazine.reloadThreshold == _magazine.reloadStart)
      {
        activeReloadFirst.color = failedReloadColor;
        activeReloadThreshold.enabled = false;

        return false;
      }

      // NOTE: "Stepped outside of the perfect reload part. You get a 'Medium' something."
      activeReloadFirst.color = thresholdFailedReloadColor;

      // In this partial case the threshold image stays visible.
      return true;
    }

    public void HideActiveReload()
    {
      activeReloadFirst.enabled = false;
      activeReloadThreshold.enabled = false;
    }

    /// <summary>
    /// Lays out the window on two radial images. Each one fills a fraction and is rotated clockwise
    /// by that fraction of a full turn.
    /// </summary>
    public void SetupActiveReload(float start, float threshold)
    {
      activeReloadFirst.enabled = true;
      activeReloadThreshold.enabled = true;

      activeReloadFirst.color = _thresholdDefaultColor;

      // Example with start 0.6 and threshold 0.2: this fill is 0.4 and the image turns -216
      // degrees, while the threshold image below fills 0.2 and turns -72 degrees.
      activeReloadFirst.fillAmount     = start - threshold;
      activeReloadFirst.transform.localEulerAngles = new (0, 0, -360 * start);

      activeReloadThreshold.fillAmount = threshold;
      activeReloadThreshold.transform.localEulerAngles = new (0, 0, -360 * threshold);
    }

    public void StartReloadAnimation()
    {
      // The guard stops a second call from resetting progress or colors while an animation already
      // runs. Without a magazine there is nothing to read.
      if (_isReloadingAnimationPlaying == true || _magazine == null)
      {
        return;
      }

      // Markers from an earlier reload are hidden, and stay hidden until SetupActiveReload is
      // called again.
      HideActiveReload();

      _isReloadingAnimationPlaying = true;
      reloadSlider.normalizedValue  = _magazine.GetReload();
      reloadSlider.fillRect.gameObject.GetComponent<Image>().color = _sliderDefaultColor;
      reloadSliderBackground.color = _sliderDefaultColor;

      // Check reloading
      reloadStatusVisuals.SetActive(false);
    }

    public void OnDestroy()
    {
      Reset();
    }

    /// <summary>
    /// Maps the bullet gizmo's reload state to how the animation ends: quick reloads end as
    /// perfect, normal and slow ones as not perfect, and Loaded changes nothing. Nothing happens
    /// without a magazine.
    /// </summary>
    public void Reset(BulletMagazineGizmo.ReloadState reloadState)
    {
      if (_magazine != null)
      {
        // Update visuals
        switch (reloadState)
        {
          case BulletMagazineGizmo.ReloadState.Loaded:
            break;
          case BulletMagazineGizmo.ReloadState.NormalReloading:
            StopReloadAnimation(false);
            break;
          case BulletMagazineGizmo.ReloadState.SlowReloading:
            StopReloadAnimation(false);
            break;
          case BulletMagazineGizmo.ReloadState.QuickReloading:
            StopReloadAnimation(true);
            break;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Stops the full-magazine coroutine and every reload sound. With no stored coroutine it
    /// returns without touching the sounds.
    /// </summary>
    public void StopFullReloadEffect()
    {
      if (_fullMagazineReloadCoroutine == null)
      {
        return;
      }

      StopLoopedSounds();
      StopCoroutine(_fullMagazineReloadCoroutine);
      _fullMagazineReloadCoroutine = null;
    }

    /// <summary>
    /// Acts only while an animation runs, so repeated calls color the window once.
    /// </summary>
    public void StopReloadAnimation(bool perfectReload)
    {
      if (_isReloadingAnimationPlaying == false)
      {
        return;
      }

      _isReloadingAnimationPlaying = false;

      // NOTE: We call this function early, we still need the threshold

      // Set to sucess
      OnActiveReloadAttempt(perfectReload);

      // Complete the UI Ammo Bar as well
      if (_magazine != null)
      {
        // Example: 30 rounds in a 40-round magazine sets 0.75. The float cast keeps the division
        // from truncating to 0.
        reloadSlider.normalizedValue = _magazine.AmmoAsInt / (float) _magazine.capacity;
        reloadSlider.fillRect.gameObject.GetComponent<Image>().color = _sliderDefaultColor;
        reloadSliderBackground.color = _sliderDefaultColor;
      }
    }

    /// <summary>
    /// Clears the animation flag and hides the status visuals. The full-magazine coroutine and its
    /// sounds are stopped only while FullEffectActive is false.
    /// </summary>
    public void Reset()
    {
      if (FullEffectActive == false)
      {
        StopFullReloadEffect();
      }

      // Reset animation state
      _isReloadingAnimationPlaying = false;

      // Remove reloadstatus
      reloadStatusVisuals.SetActive(false);
    }


    //-------------
    // Check values
    //-------------

    public bool IsAlreadyFull()
    {
      // Needs a magazine. Returns true only when the round count exactly equals capacity.
      if (_magazine.AmmoAsInt == _magazine.capacity)
      {
        return true;
      }

      return false;
    }

    public bool IsReservoirEmpty()
    {
      // A zero or negative spare count both count as empty.
      if (_magazine.ammoContainer.spareBulletCount <= 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Shows exactly one label by index: 1 when full, 2 when the reservoir is empty, 0 otherwise.
    /// Full wins when both flags are set.
    /// </summary>
    public void SetReloadLabel(bool isFull, bool reservoirEmpty)
    {
      for (int i = 0; i < reloadStatusLabels.Length; i++)
      {
        if (isFull)
        {
          reloadStatusLabels[i].gameObject.SetActive(i == 1);
          continue;
        }
        if (reservoirEmpty)
        {
          reloadStatusLabels[i].gameObject.SetActive(i == 2);
          continue;
        }

        reloadStatusLabels[i].gameObject.SetActive(i == 0);
      }

    }

    //-----------
    // AUDIO FUNC
    //-----------

    public void PlayReloadStarted()
    {
      // An earlier loop instance is cut off at once so it does not overlap the new start sound.
      if(_reloadLoopSound.isValid())
      {
        _reloadLoopSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }

      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Reloadbegin);
      // The stored handle is what StopReloadSound later stops.
      _reloadStartSound = Audio.ModuleLibrary.Instance.GetSound("weap.reload.gat.normal.start");
      _reloadStartSound.start();
    }

    public void PlayReloadQuickSuccess()
    {
      // Any running reload, fail or success sound is cut before the success cue starts.
      StopLoopedSounds();

      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Reloadperfect);
      _reloadSuccessStartSound = Audio.ModuleLibrary.Instance.GetSound("weap.reload.gat.perfect.start");
      _reloadSuccessStartSound.start();
    }

    /// <summary>
    /// Stops the start and loop instance of each of the three reload sound pairs.
    /// </summary>
    public void StopLoopedSounds()
    {
      StopReloadSound();
      StopReloadFailSound();
      StopReloadSuccessSound();
    }

    public void PlayReloadQuickFail()
    {
      StopLoopedSounds();

      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Reloadslow);
      _reloadFailStartSound = Audio.ModuleLibrary.Instance.GetSound("weap.reload.gat.slow.start");
      _reloadFailStartSound.start();
    }

    /// <summary>
    /// isValid skips handles that were never assigned or were released, so these stops do nothing
    /// when no sound played.
    /// </summary>
    public void StopReloadSound()
    {
      if (_reloadStartSound.isValid() == true)
      {
        _reloadStartSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }

      if (_reloadLoopSound.isValid() == true)
      {
        _reloadLoopSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }
    }

    public void StopReloadFailSound()
    {
      if (_reloadFailStartSound.isValid() == true)
      {
        _reloadFailStartSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }

      if (_reloadFailLoopSound.isValid() == true)
      {
        _reloadFailLoopSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }
    }

    public void StopReloadSuccessSound()
    {
      if (_reloadSuccessStartSound.isValid() == true)
      {
        _reloadSuccessStartSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }

      if (_reloadSuccessLoopSound.isValid() == true)
      {
        _reloadSuccessLoopSound.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
      }
    }


    /// <summary>
    /// Clicks only when the magazine reports no ammo and the interval has passed. With an interval
    /// of 0.5 and a last click at 10.0, calls before 10.5 stay silent.
    /// </summary>
    public void TryFireWithoutAmmo()
    {
      if (_magazine.IsOutOfAmmo() == false)
      {
        return;
      }

      if (Time.time >= _dryFireTimeStamp + dryFireMinimumInterval)
      {
        FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Shoot_NoAmmo);
        _dryFireTimeStamp = Time.time;
      }
    }


    //-----------------------
    // Other Helper Functions
    //-----------------------

    public void SetGizmoForReload(BulletMagazine magazine)
    {
      // Stored before StartReloadAnimation, which returns early without a magazine.
      this._magazine = magazine;

      // Setup based off that info.
      StartReloadAnimation();

      // Animate the UI so the player knows what's up
      if (IsAlreadyFull() == true)
      {
        // Completed the reload
        StopReloadAnimation(false);

        // Update visuals
        reloadStatusVisuals.SetActive(true);

        // We're full
        SetReloadLabel(true, false);
        // Any earlier run is stopped first, so only one coroutine handle is held.
        StopFullReloadEffect();
        _fullMagazineReloadCoroutine = StartCoroutine(FullMagazineReload());
      }
      else if (IsReservoirEmpty() == true)
      {
        // Completed the reload
        // Still play animation of trying to load.
        StopReloadAnimation(false);

        // Update visuals
        reloadStatusVisuals.SetActive(true);
          
        // Reservoir is empty
        SetReloadLabel(false, true);
        // Ends a full-magazine run started by an earlier call. No new run starts for an empty
        // reservoir.
        StopFullReloadEffect();
      }
    }

    /// <summary>
    /// Moves ammo from the magazine's container into the magazine one unit at a time until it
    /// reaches capacity. It waits SECONDS_FULL_WARNING after each unit and shows the full or empty
    /// label when either state is reached.
    /// </summary>
    public IEnumerator FullMagazineReload()
    {
      if (_magazine != null)
      {
        // Each pass takes one unit and adds what came back. It lowers reserve by one when reserve
        // is at least that amount, and otherwise sets it to 0; for example, reserve 0 with 1 taken
        // stays 0.
        int ammo = 0;
        // The condition is checked before each transfer, so a magazine already at capacity skips
        // the loop.
        while (_magazine.AmmoAsInt < _magazine.capacity)
        {
          // Take from container
          ammo = (int) _magazine.ammoContainer.TakeAmmo(1);

          // Set the ammo
          _magazine.AddAmmo(ammo);

          // Remove ammo
          if (_magazine.reserve >= ammo)
          {
            // 1 bullet gone
            _magazine.reserve--;
          }
          else
          {
            // Zero to negative
            _magazine.reserve = 0;
          }

          // Animate the UI so the player knows what's up
          if (IsAlreadyFull() == true)
          {
            // Completed the reload
            StopReloadAnimation(false);

            // Update visuals
            reloadStatusVisuals.SetActive(true);

            // Complete the UI Ammo Bar as well
            reloadSlider.normalizedValue = _magazine.AmmoAsInt / (float) _magazine.capacity;
            reloadSlider.fillRect.gameObject.GetComponent<Image>().color = _sliderDefaultColor;
            reloadSliderBackground.color = _sliderDefaultColor;

            // We're full
            SetReloadLabel(true, false);
          }
          else if (IsReservoirEmpty() == true)
          {
            // Completed the reload
            // Still play animation of trying to load.
            StopReloadAnimation(false);

            // Update visuals
            reloadStatusVisuals.SetActive(true);

            // We're at zero
            SetReloadLabel(false, true);
          }

          // With the constant at 3, moving ten units takes about 30 seconds.
          yield return new WaitForSeconds(SECONDS_FULL_WARNING);
        }

        yield return null;
      }
    }
  }
}
