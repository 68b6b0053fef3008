/*
 * Extension method that turns a SectorSelectionMode into a concrete session sector for a
 * classifier context. Specific uses the dynamic sector's value. Executor uses the sector of the
 * trigger cause's SectorInhabitant component. Random draws from existing sectors, and any other
 * mode uses the trigger cause's sector when the context has an environment.
 */
using SYSALIN.Galaxy;
using SYSALIN.Space;
using SYSALIN.Utils;

namespace SYSALIN.Game.Scenarios.Actions
{
    public static class SectorSelectionModeExtensions
    {
        public static GameSessionSector SelectSector(this SectorSelectionMode mode, Classifier.ClassifierContext context, DynamicSector dynamicSector)
        {
            switch (mode)
            {
                case SectorSelectionMode.Specific:
                    return dynamicSector.sector;
                case SectorSelectionMode.Executor:
                    // The null-conditional operator means a missing trigger cause gives null here
                    // and then returns null below.
                    var triggerCause = context.TriggerCause?.gameObject;
                    if (triggerCause != null && triggerCause.TryGetComponent(out SectorInhabitant sectorInhabitant))
                    {
                        return sectorInhabitant.CurrentSector;
                    }

                    // A trigger cause without a SectorInhabitant has no sector.
                    return null;
                case SectorSelectionMode.Random:
                    return GalaxyController.Instance.GetRandomSectorFromExistingSectorsInUniverse();
                default:
                    // Unlisted modes return null when the context has no environment.
                    return context.Environment == null ? null : context.TriggerCause.m_gameSessionSector;
            }
        }
    }
}
