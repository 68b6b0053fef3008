/*
 * Keeps one AmmoSocketEntry for each socket of the controller's socketed magazine. OnEnable
 * fetches the magazine, subscribes to its update, insert and remove events and clones the template
 * once per socket. OnDisable undoes both steps, so each enable rebuilds the list from scratch.
 * Events go to the entry whose SocketReference matches the socket.
 */
using Gameplay.CompositeWeapons;
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
namespace SYSALIN.Client.Player.HUD
{
  public class MagazineSocketDisplayer : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;

    // Socket entries
    [SerializeField] public AmmoSocketEntry socketTemplate;
    /// <summary>
    /// Filled by CreateGizmo and emptied by ClearSocketGizmos.
    /// </summary>
    public List<AmmoSocketEntry> _ammoSocketGizmoInstances;

    // Gizmo series
    public ISocketedWeaponMagazine _magazine;

    //------------
    // Unity Funcs
    //------------
    public void OnEnable()
    {
      // Null means no socketed magazine. Nothing subscribes then, and OnDisable returns early as
      // well.
      _magazine = controller.GetSocketMagazine();
      if (_magazine == null)
      {
        return;
      }

      _magazine.OnMagazineUpdate        += OnMagazineUpdate;
      _magazine.OnSocketPayloadInserted += OnSocketPayloadInserted;
      _magazine.OnSocketPayloadRemoved  += OnSocketPayloadRemoved;
      CreateSocketGizmos();
    }

    public void OnDisable()
    {
      if (_magazine == null)
      {
        return;
      }

      _magazine.OnMagazineUpdate        -= OnMagazineUpdate;
      _magazine.OnSocketPayloadInserted -= OnSocketPayloadInserted;
      _magazine.OnSocketPayloadRemoved  -= OnSocketPayloadRemoved;
      ClearSocketGizmos();
    }
    //-----------------
    // Panel Visibility
    //-----------------

    public void OnMagazineUpdate()
    {
      // Magazine updated, update the child gizmos
      for (int i = 0; i < _ammoSocketGizmoInstances.Count; i++)
      {
        // Each entry redraws from its own socket.
        _ammoSocketGizmoInstances[i].UpdateSocketInfo();
      }
    }

    //---------
    // Gizmos
    //---------

    // Operations
    public void OnSocketPayloadRemoved(CarryablesSocket socket)
    {
      // A socket with no entry yields null and is ignored.
      AmmoSocketEntry entry = GetSocketGizmoReference(socket);

      if (entry != null)
      {
        entry.AnimateSocketRemoved();
      }
    }

    /// <summary>
    /// ammoContainer is not read here.
    /// </summary>
    public void OnSocketPayloadInserted(CarryablesSocket socket, ResourceContainer ammoContainer)
    {
      AmmoSocketEntry entry = GetSocketGizmoReference(socket);

      if (entry != null)
      {
        entry.AnimateSocketInserted();
      }
    }

    public AmmoSocketEntry GetSocketGizmoReference(CarryablesSocket socket)
    {
      for (int i = 0; i < _ammoSocketGizmoInstances.Count; i++)
      {
        // Compares by reference; the first match wins.
        if (_ammoSocketGizmoInstances[i].SocketReference == socket)
        {
          return _ammoSocketGizmoInstances[i];
        }
      }

      return null;
    }

    /// <summary>
    /// Removes all socket entries.
    /// </summary>
    public void ClearSocketGizmos()
    {
      // Destroy gizmo instances
      for (int i = _ammoSocketGizmoInstances.Count - 1; i >= 0; i--)
      {
        // Walking backward lets RemoveAt run without skipping entries. AnimateSocketRemoved resets
        // the payload's scale before the entry is destroyed, so each socket needs a payload here.
        _ammoSocketGizmoInstances[i].AnimateSocketRemoved();
        Destroy(_ammoSocketGizmoInstances[i].gameObject);
        _ammoSocketGizmoInstances.RemoveAt(i);
      }
    }

    public void CreateSocketGizmos()
    {
      // One entry per socket, in array order.
      SocketCallbackProxy[] sockets = _magazine.sockets;
      int length = sockets.Length;
      // Generate instances based off that info
      for (int i = 0; i < length; i++)
      {
        CreateGizmo(sockets[i]);
      }
    }

    public void CreateGizmo(SocketCallbackProxy socketProxy)
    {
      // The clone is parented beside the template without keeping its world position, so it keeps
      // the template's local layout, and it is placed last.
      AmmoSocketEntry entryPrefab = Instantiate(socketTemplate.gameObject).GetComponent<AmmoSocketEntry>();
      entryPrefab.transform.SetParent(socketTemplate.transform.parent, false);
      entryPrefab.transform.SetAsLastSibling();

      // Entries for bullet sockets start inactive; all others start active.
      entryPrefab.gameObject.SetActive(socketProxy.socketReference.type != CarryablesSocket.TYPE.BULLET);

      // Give reference
      entryPrefab.SocketReference = socketProxy.socketReference;
      // Runs after the reference is set, and records the resting position that the insert
      // animation uses.
      entryPrefab.Initialize(socketProxy.socketReference);

      _ammoSocketGizmoInstances.Add(entryPrefab);
    }
  }
}
