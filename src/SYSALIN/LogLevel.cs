/*
 * Severity order by value: Trace 0, Info 1, Debug 2, Warn 3, Error 4.
 */
namespace SYSALIN
{
    public enum LogLevel
    {
        Trace,
        Info,
        Debug,
        Warn,
        Error
    }
}
