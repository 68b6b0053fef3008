/*
 * Unity component whose only state is a serialized list of GameObject references.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine;
using SYSALIN.Client.Utils;

public class PropagateDestroy : MonoBehaviour
{
    [SerializeField]
    public List<GameObject> objectsToDestroy;
}
