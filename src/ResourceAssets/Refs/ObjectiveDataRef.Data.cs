using SYSALIN.Game.Scenarios;

namespace ResourceAssets
{
    public partial class ObjectiveDataRef
    {
        /// <summary>
        /// Hands back the referenced objective data; false when the reference doesn't resolve.
        /// </summary>
        public bool TryGetData(out ObjectiveData data)
        {
            data = Asset;
            return data != null;
        }
    }
}
