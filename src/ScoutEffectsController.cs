/*
 * Unity component holding a BoolEvent, a spacecraft reference and a listener collection created
 * once at construction.
 */
using UnityEngine;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Space.SpaceObjects;

public class ScoutEffectsController : MonoBehaviour
{
    [SerializeField]
    public BoolEvent OnLookingChanged;

    public readonly AutoUnsubscribeCollection listeners = new();
    public ISpaceCraft thiSpaceCraft;
}
