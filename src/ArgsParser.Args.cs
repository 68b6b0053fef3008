using Newtonsoft.Json;

public partial class ArgsParser
{
    /// <summary>
    /// Sets this component's fields from the scene's launch arguments (a JSON object).
    /// </summary>
    private void __InitializeWithArgs(string launchArgs)
    {
        JsonConvert.PopulateObject(launchArgs, this);
    }
}
