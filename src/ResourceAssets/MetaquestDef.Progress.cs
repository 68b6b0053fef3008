namespace ResourceAssets
{
    public partial class MetaquestDef
    {
        /// <summary>
        /// The key the quest's progress is kept under: the quest's id.
        /// </summary>
        public string ProgressKey => GUID.ToString();
    }
}
