namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// Where one of a theme's extra prefabs is found among the resources.
    /// </summary>
    [System.Serializable]
    public class ExtraData_String
    {
        public string filepath;
    }
}
