namespace ResourceAssets
{
    /// <summary>
    /// An asset that carries the id its container lists it under.
    /// </summary>
    public interface ISelfReferencingResourceAsset
    {
        GUIDUnion ContainerGuid { get; set; }

        /// <summary>The same id as ContainerGuid.</summary>
        GUIDUnion Guid => ContainerGuid;
    }
}
