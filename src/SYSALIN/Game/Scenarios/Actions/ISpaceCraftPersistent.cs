using System.Collections.Generic;
using Gameplay.Defects;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// An object that keeps a set of spacecraft across saves and hands them out to scenario
    /// actions (ActivateDefects walks them).
    /// </summary>
    public interface ISpaceCraftPersistent
    {
        /// <summary>The spacecraft this holder keeps, for the given classifier context.</summary>
        IEnumerable<PersistentSpaceCraft> GetSpaceCrafts(Classifier.ClassifierContext context);
    }

    /// <summary>
    /// One spacecraft kept by an <see cref="ISpaceCraftPersistent"/>: its outfit profile.
    /// </summary>
    public class PersistentSpaceCraft
    {
        public PersistentSpaceCraft(OutfitProfile outfitProfile)
        {
            this.OutfitProfile = outfitProfile;
        }

        public OutfitProfile OutfitProfile { get; }
    }

    /// <summary>
    /// The outfit of a kept spacecraft: the defect system of the ship it outfits.
    /// </summary>
    public class OutfitProfile
    {
        public OutfitProfile(DefectSystem defectSystem)
        {
            this.DefectSystem = defectSystem;
        }

        public DefectSystem DefectSystem { get; }

        /// <summary>
        /// Activates up to <paramref name="amount"/> random defects; with
        /// <paramref name="overrideMaxDefectAmount"/> the defect system's maximum is ignored.
        /// </summary>
        public void ActivateDefects(int amount, bool overrideMaxDefectAmount)
        {
            if (this.DefectSystem == null)
            {
                return;
            }

            for (int i = 0; i < amount; i++)
            {
                this.DefectSystem.ActivateRandomDefect(overrideMaxDefectAmount);
            }
        }
    }
}
