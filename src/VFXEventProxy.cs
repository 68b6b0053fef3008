/*
 * Unity component holding one serialized VisualEffect reference.
 */
using SYSALIN.Game.Player;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.VFX;

public class VFXEventProxy : MonoBehaviour
{
    [SerializeField]
    public VisualEffect visualEffect;
}
