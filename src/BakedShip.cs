/*
 * Holds a serialized baked flag and hull name for a ship; SetShipBaked overwrites both together,
 * and the properties only read them.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class BakedShip : MonoBehaviour
{
    [SerializeField]
    public bool _isBaked;

    [SerializeField, HideInInspector]
    public string _shipHullName;

    public bool IsBaked => _isBaked;

    public string ShipHullName => _shipHullName;

    public void SetShipBaked(bool isBaked, string hullName = "")
    {
        _isBaked = isBaked;
        _shipHullName = hullName;
    }
}
