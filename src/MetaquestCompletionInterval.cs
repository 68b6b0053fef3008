/// <summary>
/// The interval of a metaquest: daily or weekly.
/// </summary>
public enum MetaquestCompletionInterval
{
    Daily,
    Weekly
}
