/*
 * Data table of upgrade steps, where each UpgradableAsset pairs an asset with its upgraded asset.
 * GetUpgradedAsset follows one step up, and GetAllAssociatedAssetGuids collects the neighbours one
 * step away in both directions. The tier and buildbox queries are built from these two lookups.
 * GetUpgradedAsset takes the first matching entry, so a later duplicate for the same asset is
 * never returned.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

[CreateAssetMenu(fileName = "UpgradableAssetDataTable", menuName = "CG/Data Tables/UpgradableAssetDataTable")]
public class UpgradableAssetDataTable : DataTable<UpgradableAssetDataTable>
{
	public UpgradableAsset[] UpgradableAssets;

	[MethodImpl(MethodImplOptions.NoInlining)]
    public ResourceAssetRef GetUpgradedAsset(GUIDUnion assetGuid)
	{

        foreach (UpgradableAsset carryableItem in UpgradableAssets)
        {
            // Entries with no asset set are skipped, and null means the asset has no upgrade in
            // the table.
            if (carryableItem.asset == null || carryableItem.asset.Guid != assetGuid)
                continue;

            return carryableItem.upgradedAsset;
        }

        return null;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    public GUIDUnion[] GetAllAssociatedAssetGuids(GUIDUnion assetGuid)
	{

        for (int i = 0; i < UpgradableAssets.Length; i++)
        {
            UpgradableAsset carryableItem = UpgradableAssets[i];

            // Only an asset that is the source of some entry gets neighbours; a top-tier asset
            // that only ever appears as an upgrade target returns an empty array.
            if (carryableItem.asset == null || carryableItem.asset.Guid != assetGuid)
                continue;

            List<GUIDUnion> assets = new List<GUIDUnion>();

            // With entries A->B and B->C, asking for B adds A (from A->B) and C (from B->C),
            // giving [A, C].
            foreach (UpgradableAsset upgradableAsset in UpgradableAssets)
            {

                if (upgradableAsset.asset.Guid == carryableItem.asset.Guid)
                    assets.Add(upgradableAsset.upgradedAsset.Guid);

                if (upgradableAsset.upgradedAsset.Guid == carryableItem.asset.Guid)
                    assets.Add(upgradableAsset.asset.Guid);

            }

            return assets.ToArray();
        }

        return new GUIDUnion[0];
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public GUIDUnion[] GetSmallerTierUnlocks(GUIDUnion carryableGuid)
	{
		List<GUIDUnion> guids = new List<GUIDUnion>();
		// Keeps each neighbour whose own neighbours include the asset. With A->B and B->C, B's
		// neighbours are A and C. A's list is [B], so A is kept, while C has no entry of its own
		// and its list is empty, so the result is [A].
		GUIDUnion[] allAssociated = GetAllAssociatedAssetGuids(carryableGuid);
		foreach (GUIDUnion assetGuid in allAssociated)
        {
			GUIDUnion[] associatedChildrenGuids = GetAllAssociatedAssetGuids(assetGuid);
			foreach (GUIDUnion childGuid in associatedChildrenGuids)
            {
				if (childGuid == carryableGuid)
					guids.Add(assetGuid);
            }
        }
		return guids.ToArray();
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public GUIDUnion[] GetHigherTierUnlocks(GUIDUnion carryableGuid)
	{
		// The Contains test stops at the first repeated GUID, so a cycle such as A->B, B->A
		// returns [B, A] instead of looping.
		List<GUIDUnion> guids = new List<GUIDUnion>();
		// Follows the upgrade steps up from the asset: with steps A->B and B->C, A gives B and C.
		for (ResourceAssetRef upgraded = GetUpgradedAsset(carryableGuid); upgraded != null && !guids.Contains(upgraded.Guid); upgraded = GetUpgradedAsset(upgraded.Guid))
			guids.Add(upgraded.Guid);
		return guids.ToArray();
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public GUIDUnion[] GetAssociatedAssetBuildboxesGuids(GUIDUnion assetGuid)
	{
		List<GUIDUnion> guids = new List<GUIDUnion>();
		GUIDUnion[] associatedAssets;

		// These are neighbours one step away, so buildboxes that make the asset's direct upgrade
		// or downgrade are included too.
		associatedAssets = GetAllAssociatedAssetGuids(assetGuid);

		// The result follows the order of ResultBuildboxDataTable.
		for (int i = 0; i < ResultBuildboxDataTable.Instance.Buildboxes.Length; i++)
		{
			ResultBuildboxDataDef buildboxDef = ResultBuildboxDataTable.Instance.Buildboxes[i];

			// If we got this buildbox by directly crafting the asset we want, store it
			if (buildboxDef.resultCarryable.guid == assetGuid)
			{
				guids.Add(buildboxDef.guid);

				// Skipping the neighbour check, like the break below, adds each buildbox at most
				// once.
				continue;
			}

			// If we didn't get the asset from directly crafting it, find what buildbox is needed to make
			// an equal or lower tier item
			for (int j = 0; j < associatedAssets.Length; j++)
			{
				GUIDUnion assetRef = associatedAssets[j];
				if (buildboxDef.resultCarryable.guid != assetRef)
					continue;

				guids.Add(buildboxDef.guid);

				break;
			}
		}

		return guids.ToArray();
	}
}
