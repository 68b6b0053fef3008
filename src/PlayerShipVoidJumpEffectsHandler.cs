/*
 * Unity component whose only state is one public prefab reference.
 */
using UnityEngine;
using SYSALIN.Space;

public class PlayerShipVoidJumpEffectsHandler : MonoBehaviour
{

    public GameObject VoidJumpEffectsPrefab;

}
