namespace Client.Ship.Actor
{
    /// <summary>
    /// Shader keywords the ship's actors switch on their materials.
    /// </summary>
    public static class MaterialKeywordNames
    {
        /// <summary>
        /// The wormhole look of an object that is pulled away.
        /// </summary>
        public const string WORMHOLE = "WORMHOLE";
    }
}
