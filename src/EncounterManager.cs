using System;
using System.Collections.Generic;
using Photon.Pun;

/// <summary>
/// The encounter's goals on every client: objects spawned as new goals are added to its list
/// through a buffered RPC, so late joiners get them too.
/// </summary>
public partial class EncounterManager : MonoBehaviourPun
{
    public static EncounterManager Instance { get; private set; }

    public readonly List<PhotonView> NewGoals = new List<PhotonView>();

    /// <summary>
    /// Raised with each goal added.
    /// </summary>
    public event Action<PhotonView> GoalAdded;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Adds the object of the given network view to the new goals; an unknown view is ignored.
    /// </summary>
    [PunRPC]
    public void AddToNewGoals(int viewId)
    {
        PhotonView goal = PhotonView.Find(viewId);
        if (goal == null || NewGoals.Contains(goal))
        {
            return;
        }
        NewGoals.Add(goal);
        GoalAdded?.Invoke(goal);
    }
}
