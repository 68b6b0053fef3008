/*
 * Shows the spare ammo held in a bullet magazine's reservoir on a label and slider, and plays the
 * refill sound. OnEnable and OnReservoirChanged pass magazine values to UpdateVisuals.
 * OnReloadCompleted and SliderAnimationCompleted write the reservoir amount into the label
 * directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;
using SYSALIN.Client.Audio;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
  public partial class AmmoReservoirGizmo : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public Image         reservoirAmountSlider;
    [SerializeField] public TMP_Text      reservoirAmountLabel;
    [SerializeField] public GameObject    rootGizmo;
    [SerializeField] public GameObject    reloadingIcon;

    // Refs
    public BulletMagazine _magazine;

    // Cache
    public float _lastBulletCount;
    public Color _origColor;

    //--------------
    // Unity Funcs
    //--------------

    public void Awake()
    {
      if (reservoirAmountLabel != null)
      {
        // Cached only when a label is assigned.
        _origColor = reservoirAmountLabel.color;
      }
    }

    public void OnDisable()
    {
    }

    public void OnEnable()
    {
      rootGizmo.SetActive(true);

      // Safety
      if (this._magazine != null)
      {
        // The reservoir amount is passed for both arguments here.
        UpdateVisuals(this._magazine.reservoirAmount, this._magazine.reservoirAmount);
      }
    }

    public void OnReloadCompleted(bool isPerfect)
    {
      // The isPerfect flag does not change what is shown.
      if (_magazine == null)
      {
        return;
      }

      // Update visuals
      reservoirAmountLabel!.text = $"{_magazine.reservoirAmount}";
    }

    public void OnReservoirChanged()
    {
      // No magazine at all :O
      if (_magazine == null
      || (reservoirAmountSlider == null && reservoirAmountLabel == null))
      {
        return;
      }

      // Recorded before the visuals update, as the last known reservoir amount.
      _lastBulletCount = _magazine.reservoirAmount;

      // Unlike OnEnable, the first argument here is the container's spare bullet count.
      UpdateVisuals(_magazine.ammoContainer.spareBulletCount, _magazine.reservoirAmount);
    }

    public void SliderAnimationCompleted()
    {
      // Update visuals
      reservoirAmountLabel!.text = $"{_magazine.reservoirAmount}";
    }

    //-----------------
    // Audio functions
    //-----------------

    public void PlayTransferSound()
    {
      RuntimeManager.PlayOneShot(ModuleLibrary.Instance._aud_Gat_Refill);
    }
  }
}
