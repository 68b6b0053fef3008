/*
 * A Unity component that declares no members of its own.
 */
using SYSALIN.Space;
using UnityEngine;

public class DestroyableComponentsRepairsProxy : MonoBehaviour
{
}
