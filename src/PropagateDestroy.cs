using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;
using SYSALIN.Client.Config;
using SYSALIN.Client.Core;
using SYSALIN.Client.Utils;
using SYSALIN.Client.Voice;

public class PropagateDestroy : MonoBehaviour
{
    /// <summary>
    /// Objects meant to be destroyed along with this one.
    /// </summary>
    [SerializeField]
    public List<GameObject> objectsToDestroy;
}
