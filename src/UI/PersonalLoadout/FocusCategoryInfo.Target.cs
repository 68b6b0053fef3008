namespace UI.PersonalLoadout
{
    public partial struct FocusCategoryInfo
    {
        /// <summary>
        /// What the close-up is for.
        /// </summary>
        public FocusCategory TargetCategory;
    }
}
