// Stand-in for the PlayFab SDK (PlayFab.SharedModels): the common bases of every request and result.
namespace PlayFab.SharedModels
{
    /// <summary>
    /// Base of every request model.
    /// </summary>
    public class PlayFabRequestCommon
    {
    }

    /// <summary>
    /// Base of every result model: the request it answers and the caller's custom data.
    /// </summary>
    public class PlayFabResultCommon
    {
        public PlayFabRequestCommon Request;
        public object CustomData;
    }
}
