namespace SYSALIN.Space
{
    /// <summary>
    /// An orbit object that can be surveyed; it gets a marker on the sector map.
    /// </summary>
    public class SurveyableOrbitObject : OrbitObject
    {
    }
}
