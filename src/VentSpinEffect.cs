/*
 * Unity component holding spin speed, direction, limits, and a frame-skip count with its counter.
 */
using UnityEngine;
using SYSALIN.Game.Player;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Objects;

public class VentSpinEffect : MonoBehaviour
{

    public float currentSpeed;
    [SerializeField]
    public Vector3 direction;
    [SerializeField]
    public float maxValue;
    [SerializeField]
    public float spinUpSpeed;
    [SerializeField]
    public int framesToSkip;
    /// <summary>
    /// Zero here equals the int default.
    /// </summary>
    public int frameCounter = 0;
    public bool isActive;
}
