using System.Collections.Generic;

namespace UI.Core
{
    public partial class MutatorsElementListVE
    {
        /// <summary>
        /// Lists the mutator of each picked entry that is not listed yet.
        /// </summary>
        public void Init(IEnumerable<SelectableVE> selected)
        {
            foreach (SelectableVE entry in new List<SelectableVE>(selected))
            {
                if (entry != null && !entry.bindingPath.IsUnassigned() && !ListedMutators.ContainsKey(entry.bindingPath))
                    AddMutator(entry.bindingPath);
            }
        }

        /// <summary>
        /// Picks the entry (by the mutator it is bound to); listed shows its icon here too.
        /// </summary>
        public void SelectElement(SelectableVE entry, bool listed)
        {
            if (entry == null || entry.bindingPath.IsUnassigned())
                return;

            GUIDUnion guid = entry.bindingPath;

            _selectable[guid] = entry;
            if (listed && !ListedMutators.ContainsKey(guid))
                AddMutator(guid);
        }
    }
}
