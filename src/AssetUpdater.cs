/*
 * Offers a static, argument-free AssetsChanged event that any code can subscribe to.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class AssetUpdater
{
    public static event Action AssetsChanged;
}
