namespace ResourceAssets
{
    /// <summary>
    /// An id as a typed reference to the asset it names.
    /// </summary>
    public static class GUIDUnionRefExtensions
    {
        public static PlayerShipRef GetAsShipRef(this GUIDUnion guid)
        {
            return new PlayerShipRef { GUID = guid };
        }

        public static QuestAssetRef GetAsQuestRef(this GUIDUnion guid)
        {
            return new QuestAssetRef { GUID = guid };
        }
    }
}
