/*
 * Pairs a ship object reference with a VFX mesh object reference.
 */
using ResourceAssets;
using System;
using UnityEngine;

[Serializable]
public class ShipVfxPair
{
    public CloneStarObjectRef Ship;
    public GameObjectRef VfxMesh;
}
