using System.Collections.Generic;

namespace UI.PowerTerminal
{
    /// <summary>
    /// A kind of terminal slot: the style categories (USS classes) its slots are shown with.
    /// </summary>
    public class SlotType
    {
        public readonly List<string> Categories = new List<string>();

        public List<string> GetCategories()
        {
            return Categories;
        }
    }
}
