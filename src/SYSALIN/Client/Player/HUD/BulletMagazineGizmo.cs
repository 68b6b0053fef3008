/*
 * Shows a bullet magazine's ammo with a label, a tweened fill slider, low-ammo and depleted groups
 * and an infinite-ammo display. It also plays throttled out-of-ammo sounds. OnEnable fetches the
 * magazine and subscribes to the controller's screen state, and OnScreenActive then wires the
 * magazine events, so updates arrive only while the screen is active. It holds the AmmoReloadGizmo
 * and defines ReloadState, which that gizmo's Reset reads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
  public class BulletMagazineGizmo : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public MagazineSocketDisplayer socketDisplayer;

    // Ammo count
    [Space(15.0f)]
    [SerializeField] public GameObject ammoWarningGroup;
    [SerializeField] public GameObject ammoDepletedGroup;
    [SerializeField] public TMP_Text   ammoAmountLabel;
    [SerializeField] public GameObject ammoAmountSliderParent;
    [SerializeField] public Image      ammoAmountSlider;
    [SerializeField] public Color      ammoInfiniteColor;
    [SerializeField] public Color      ammoWarningColor;
    [SerializeField] public float      maxDepletedUISoundInterval;
    public bool  _hasInfiniteAmmo;
    public Color _ammoNormalColor;
    /// <summary>
    /// Time the last warning or out-of-ammo sound played. CanPlayAudio compares against it.
    /// </summary>
    public float _depletedTimeStamp;

    // Active reloading
    [Space(15.0f)]
    [SerializeField] public AmmoReloadGizmo ammoReloadGizmo;

    public BulletMagazine _magazine;

    /// <summary>
    /// Read by AmmoReloadGizmo.Reset: QuickReloading ends the animation as perfect, NormalReloading
    /// and SlowReloading end it as not perfect.
    /// </summary>
    public enum ReloadState
    {
      Loaded,
      NormalReloading,
      SlowReloading,
      QuickReloading,
    }

    public ReloadState _reloadState;

    //-----------
    // Unity Functions
    //-----------

    public void Awake()
    {
      // Set default color
      _ammoNormalColor = ammoAmountLabel.color;

      ammoDepletedGroup.SetActive(false);

    }

    public void OnDestroy()
    {
      // In C#, removing a handler that is not subscribed has no effect, so this and OnDisable can
      // both run.
      controller.OnScreenActive -= OnScreenActive;
    }

    public void OnEnable()
    {
      // Fetched on every enable, before subscribing.
      _magazine = controller.GetBulletMagazine();
      controller.OnScreenActive += OnScreenActive;
    }

    public void OnDisable()
    {
      controller.OnScreenActive -= OnScreenActive;

      // Disabling ends any reload animation and hides the reload status.
      ammoReloadGizmo.Reset();
    }

    /// <summary>
    /// Adds or removes the same five magazine handlers. If the magazine was null at enable, nothing
    /// is wired. Activation also refreshes the HUD once instead of waiting for the next event.
    /// </summary>
    public void OnScreenActive(bool active)
    {
      if (_magazine == null)
      {
        return;
      }

      if (active == false)
      {
        _magazine.OnStartReload   -= OnReloadStarted;
        _magazine.onReloadUpdated -= OnUpdateHUD;
        _magazine.OnReloadExit    -= OnReloadCompleted;

        _magazine.onTriggerOutOfAmmo -= OnTryFireWithoutAmmo;
        _magazine.onActiveReload     -= OnActiveReloadAttempt;
        return;
      }

      _magazine.OnStartReload   += OnReloadStarted;
      _magazine.onReloadUpdated += OnUpdateHUD;
      _magazine.OnReloadExit    += OnReloadCompleted;

      _magazine.onTriggerOutOfAmmo += OnTryFireWithoutAmmo;
      _magazine.onActiveReload     += OnActiveReloadAttempt;

      OnUpdateHUD();
    }

    public void OnUpdateHUD()
    {
      // Ammo
      if (_magazine.infiniteBullets == true)
      {
        // Hide all values
        ammoAmountSlider.fillAmount = 0;
        // Infinite ammo hides the slider and warnings and shows only the symbol.
        ammoAmountLabel.text        = "∞";
        ammoAmountLabel.color       = ammoInfiniteColor;
        ammoAmountSliderParent.SetActive(false);
        ammoWarningGroup.SetActive(false);
        return;
      }

      // Make sure to enable the parent hud before UI operations
      if (ammoAmountSliderParent.activeSelf == false)
      {
        ammoAmountSliderParent.SetActive(true);
      }

      // Update state
      if (_ammoNormalColor != ammoAmountLabel.color)
      {
        // The label keeps the warning color set by OnTryFireWithoutAmmo until at least one round
        // is loaded.
        if (_magazine.AmmoAsInt >= 1)
        {
          // Restore color
          ammoAmountLabel.color = _ammoNormalColor;
        }
      }

      float bullets               = _magazine.AmmoAsInt;
      ammoAmountLabel.text        = GetAmmoLabel(bullets);

      // Animate the slider
      LeanTween.cancel(ammoAmountSlider.gameObject);
      // Cancelling first keeps two tweens from fighting. The fill eases from its current value to
      // bullets over capacity in 0.2 seconds; 15 of 60 targets 0.25.
      LeanTween.value(ammoAmountSlider.gameObject, ammoAmountSlider.fillAmount,
                      bullets / (float) _magazine.capacity,
                      0.2f)
               .setOnUpdate((float val) => { ammoAmountSlider.fillAmount = val; });

      // The depleted and warning groups never show together. The warning appears at 5 or fewer
      // rounds only while the magazine is not out of ammo.
      ammoDepletedGroup.SetActive(_magazine.IsOutOfAmmo() == true);
      ammoWarningGroup.SetActive(false);

      // warning states
      if (ammoDepletedGroup.activeSelf == false && _magazine.AmmoAsInt <= 5)
      {
        ammoWarningGroup.SetActive(true);
      }
    }

    public void OnTryStartReload()
    {
    }

    /// <summary>
    /// Examples: 12345 gives "12k", 4567 gives "4500", 99 gives "99".
    /// </summary>
    public string GetAmmoLabel(float bullets)
    {
      if (bullets >= 10000.0f)
      {
        return $"{(int) (bullets * 0.001f)}k";
      }

      if (bullets >= 100.0f)
      {
        // Values from 100 to 9999 are rounded down to whole hundreds.
        return $"{(int) (bullets * 0.01f) * 100}"; // :)
      }

      return $"{(int) bullets}";
    }

    public void OnTryFireWithoutAmmo()
    {
      // Play sound
      ammoReloadGizmo.TryFireWithoutAmmo();

      // Flash screen
      ammoAmountLabel.color = ammoWarningColor;

      // Play warning sound that they're out of ammo.
      if (CanPlayAudio() == true)
      {
        // Plays at most once per maxDepletedUISoundInterval. The reload gizmo's dry click has its
        // own throttle.
        PlayOutOfAmmo();
      }
    }
    /// DO NOT USE!!
    public void OnReloadStarted()
    {
    }

    public void OnReloadCompleted(bool perfectReload)
    {
    }

    public void OnActiveReloadAttempt(bool perfectReload)
    {
    }
    //-----------
    // AUDIO FUNC
    //-----------

    public void PlayWarningSound()
    {
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Ammolow_warn);
      // Shares the timestamp with PlayOutOfAmmo, so either sound holds back the other.
      _depletedTimeStamp = Time.time;
    }

    public void PlayOutOfAmmo()
    {
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_Gat_Ammoout_warn);
      _depletedTimeStamp = Time.time;
    }

    public void PlayReloadCompleted()
    {
    }

    public bool CanPlayAudio()
    {
      // With an interval of 2 and a last sound at 5.0, this is true from 7.0 onward.
      if (Time.time >= _depletedTimeStamp + maxDepletedUISoundInterval)
      {
        return true;
      }

      return false;
    }
  }
}
