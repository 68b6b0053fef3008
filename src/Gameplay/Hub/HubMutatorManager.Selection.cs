using System.Collections.Generic;

namespace Gameplay.Hub
{
    /// <summary>
    /// Replacing the whole mutator selection.
    /// </summary>
    public partial class HubMutatorManager
    {
        /// <summary>
        /// Puts newSelection in place of the selected mutators inside the same list object, so
        /// scripts holding the list see the change; the old selection becomes the previous one.
        /// </summary>
        public void SetSelectedMutatorsClear(List<GUIDUnion> newSelection)
        {
            _previouslySelectedMutators.Clear();
            _previouslySelectedMutators.AddRange(SelectedMutators);

            SelectedMutators.Clear();
            if (newSelection != null)
            {
                SelectedMutators.AddRange(newSelection);
            }

            OnMutatorsChanged?.Invoke();
        }
    }
}
