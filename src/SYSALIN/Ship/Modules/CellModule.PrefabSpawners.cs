namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The prefab spawners under the module, inactive ones included.
        /// </summary>
        public PrefabSpawner[] PrefabSpawners => GetComponentsInChildren<PrefabSpawner>(true);
    }
}
