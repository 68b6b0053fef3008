namespace SYSALIN.Space.SpaceObjects
{
    public partial interface ISpaceCraft
    {
        /// <summary>
        /// The craft as its spacecraft component, with its hull and crew.
        /// </summary>
        SYSALIN.Space.SpaceCraft SpaceCraft => this as SYSALIN.Space.SpaceCraft;
    }
}
