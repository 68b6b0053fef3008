/*
 * Gives logic a classifier id string that can be read and set.
 */
namespace SYSALIN.Game.Scenarios
{
    public interface IClassifierLogic
    {
        string ClassifierId { get; set; }
    }
}
