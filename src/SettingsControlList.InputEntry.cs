public partial class SettingsControlList
{
    public partial class InputEntry
    {
        /// <summary>
        /// An entry without bindings only divides the list.
        /// </summary>
        public bool isDivider => InputActionBindingReferences == null || InputActionBindingReferences.Count == 0;
    }
}
