namespace SYSALIN.Client.PlayerData
{
    public partial class ProjectionCosmetic
    {
        /// <summary>
        /// The texture property under which the cosmetic's texture is found in its material; the
        /// fallback rig keeps the texture there when the material takes another shader.
        /// </summary>
        public string projectionFind = "_MainTex";
    }
}
