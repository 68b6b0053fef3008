/*
 * Two trigger modes: enable/disable events, or trigger enter/exit events.
 */
namespace SYSALIN.Client.Audio
{
    public enum TriggerCondition
    {
        EnableDisable,
        TriggerEnterExit
    }
}
