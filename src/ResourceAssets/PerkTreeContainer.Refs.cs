using System;

namespace ResourceAssets
{
    public partial class PerkTreeContainer
    {
        /// <summary>
        /// Visits every def of Assets in list order, each with a fresh PerkTreeRef pointing at it.
        /// </summary>
        private void ForEachByRefRead(Action<ResourceAssetRef, PerkTreeDef> visit)
        {
            for (int i = 0; i < Assets.Count; i++)
            {
                var vDef = Assets[i];
                var vRef = new PerkTreeRef { guid = vDef.GUID };
                visit(vRef, vDef);
            }
        }
    }
}
