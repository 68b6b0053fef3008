/// <summary>
/// Names written the way the capitalizer writes its labels.
/// </summary>
public partial class LabelCapitalizer
{
    /// <summary>
    /// The name in capitals, as the labels below the capitalizer show it; null stays null.
    /// </summary>
    public string ProcessName(string name)
    {
        return name?.ToUpper();
    }
}
