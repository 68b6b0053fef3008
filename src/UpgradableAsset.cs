/*
 * Serializable struct wrapping an array of resource asset references.
 */
using System;
using ResourceAssets;

[Serializable]
public partial struct UpgradableAsset
{
    public ResourceAssetRef[] Assets;
}
