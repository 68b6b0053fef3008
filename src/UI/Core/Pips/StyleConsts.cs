namespace UI.Core
{
    /// <summary>
    /// Style classes shared by the UI's elements.
    /// </summary>
    public static class StyleConsts
    {
        /// <summary>
        /// Hides an element while keeping it in the tree.
        /// </summary>
        public const string HiddenMarker = "hidden";
    }
}
