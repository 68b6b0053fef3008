/*
 * Syncs a composite weapon module's aim over Photon and lets firing input be driven through this
 * component while a takeover is active. WriteData sends yaw and then pitch, and ReadData reads
 * them in the same order, so the two must change together. Takeover and Release set TakeoverActive
 * and the module's IsPlayerMultiplayerControlled together.
 */
using Gameplay.CompositeWeapons;
using SYSALIN.Ship.Modules;
using Photon.Pun;
using Photon.Realtime;
using Sirenix.Utilities;
using UnityEngine;
using System.Runtime.CompilerServices;

public class WeaponModulePun : MonoBehaviourPunSync
{
    public CompositeWeaponModule WeaponModule;
    public bool TakeoverActive;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Takeover()
    {
        TakeoverActive = true;
        WeaponModule.IsPlayerMultiplayerControlled = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Release()
    {
        TakeoverActive = false;
        WeaponModule.IsPlayerMultiplayerControlled = false;
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void WriteData(PhotonStream stream, bool requestFullSync = false)
    {
        if (WeaponModule == null) return;
        
        // The write order, yaw then pitch, must match the read order in ReadData, because Photon
        // streams are read back in sequence.
        stream.SendNext(WeaponModule.AimYaw);
        stream.SendNext(WeaponModule.AimPitch);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void ReadData(PhotonStream stream, double sendTime)
    {
        if (WeaponModule == null) return;
        
        WeaponModule.AimYaw = (float)stream.ReceiveNext();
        WeaponModule.AimPitch = (float)stream.ReceiveNext();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StartFire()
    {
        // Fire input is ignored unless Takeover has been called and Release has not since.
        if (TakeoverActive == false)
            return;
        
        WeaponModule.InputState.Fire1Pressed = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void StopFire()
    {
        if (TakeoverActive == false)
            return;
        
        WeaponModule.InputState.Fire1Pressed = false;
    }
}
