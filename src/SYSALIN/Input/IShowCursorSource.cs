namespace SYSALIN.Input
{
    /// <summary>
    /// Something that can ask for the mouse cursor to be shown; CursorUtility counts the requests
    /// of each source and shows the cursor while any source asks for it.
    /// </summary>
    public interface IShowCursorSource
    {
    }
}
