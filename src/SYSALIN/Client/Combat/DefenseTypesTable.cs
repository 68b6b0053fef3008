namespace SYSALIN.Client.Combat
{
    /// <summary>
    /// Table of the defense types; names the one that takes full damage when a damage type has
    /// no entry for a defense.
    /// </summary>
    public class DefenseTypesTable : DataTable<DefenseTypesTable>
    {
        public DefenseType defaultDefenseType;
    }
}
