namespace ResourceAssets
{
    public static partial class ResourceAssetRegistry
    {
        /// <summary>The def of the object the reference points at; null if none.</summary>
        public static CloneStarObjectDef GetReferenceObjectDef(CloneStarObjectRef reference) => reference?.Def;
    }
}
