using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using Xunit;

// The stand-in engine's frame loop and object registry are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a coroutine and the routines it yields to the end, without the frame loop.
/// </summary>
static class Routines
{
    public static void RunToEnd(IEnumerator routine)
    {
        var stack = new Stack<IEnumerator>();
        stack.Push(routine);
        while (stack.Count > 0)
        {
            var top = stack.Peek();
            if (!top.MoveNext())
            {
                stack.Pop();
            }
            else if (top.Current is IEnumerator inner)
            {
                stack.Push(inner);
            }
        }
    }
}

/// <summary>
/// Connects to the Photon stand-in and creates a room on this machine, running frames until it is
/// entered (as PUN, the stand-in enters no room by itself).
/// </summary>
static class Rooms
{
    public static void JoinOfflineRoom()
    {
        PhotonNetwork.ConnectUsingSettings();
        for (int i = 0; i < 10 && !PhotonNetwork.InRoom; i++)
        {
            Engine.RunFrame();
            if (PhotonNetwork.NetworkClientState == Photon.Realtime.ClientState.ConnectedToMasterServer)
            {
                PhotonNetwork.CreateRoom(null);
            }
        }
    }
}
