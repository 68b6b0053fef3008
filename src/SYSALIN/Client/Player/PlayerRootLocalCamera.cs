/*
 * Holds HUD prefabs handed over by SetAsLocalPlayer, plus a list for spawned HUD objects.
 */
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    public class PlayerRootLocalCamera : MonoBehaviour
    {
        [SerializeField]
        public GameObject[] hudPrefabs;
        public readonly List<GameObject> _huds = new();
    }
}
