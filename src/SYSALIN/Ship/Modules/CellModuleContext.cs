namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The state a cell module shares with the parts that work for it: how effective it is now.
    /// </summary>
    public class CellModuleContext
    {
        public readonly ModuleEffectiveness moduleEffectiveness = new ModuleEffectiveness();
    }
}
