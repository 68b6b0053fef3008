/*
 * Plays a charged sound for a battery magazine's charged shot. Awake hides the controller's
 * ammoGizmo, fetches the magazine and subscribes to the controller's screen state. OnScreenActive
 * then adds or removes the charged-fire handler, so the sound can only play while the screen is
 * active.
 */
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
  public class BatteryMagazineGizmo : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;
    [SerializeField] public MagazineSocketDisplayer socketDisplayer;

    public BatteryMagazine _magazine;

    //--------------
    // Unity Funcs
    //--------------
    public void Awake()
    {
      // Share a single immlementation
      controller.ammoGizmo.SetActive(false);
      // Fetched once in Awake. If this is null, OnScreenActive never subscribes.
      _magazine = controller.GetBatteryMagazine();

      controller.OnScreenActive += OnScreenActive;
    }

    public void OnScreenActive(bool active)
    {
      if (_magazine == null)
      {
        return;
      }

      if (active == false)
      {
        _magazine.onTriggerChargedFire -= OnTriggerChargedFire;
        return;
      }
      
      _magazine.onTriggerChargedFire += OnTriggerChargedFire;
    }

    public void OnTriggerChargedFire()
    {
      // Plays only after charging for at least half the main trigger's hold time; a 2 second hold
      // time needs a chargeup of 1 or more.
      if (_magazine.chargeup < _magazine.CompositeWeapon.triggerInfo.mainTrigger.WeaponHoldTime / 2.0f)
      {
        return;
      }

      PlayChargedSound();
    }

    public void PlayChargedSound()
    {
      FMODUnity.RuntimeManager.PlayOneShot(Audio.ModuleLibrary.Instance._aud_BC_Charged);
    }
  }
}
