/*
 * Holds the inspector references for equipping a jetpack (clicker, item, slot, mount point,
 * visuals and equip events) and has no behaviour of its own.
 */
using SYSALIN.Client.Ship.Interactions;
using Opsive.UltimateCharacterController.Items;
using UnityEngine;
using UnityEngine.Events;

public class JetpackEquipper : MonoBehaviour
{
    public ClickerInteractable InteractClicker;
    public CharacterItem itemInstance;
    public int EquipSlotID;
    public UnityEvent OnEquipped;
    public UnityEvent OnUnequipped;
    public Transform JetpackMountPoint;
    public JetpackVisualsController jetpackInstance;
}
