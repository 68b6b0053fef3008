// Stand-in for the PlayFab SDK (PlayFab): the error a call hands to its error callback.
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
    /// <summary>
    /// Why a call failed. Only the codes the local account answers with; no numbers are claimed.
    /// </summary>
    public enum PlayFabErrorCode
    {
        Success,
        Unknown,
        ConnectionError,
        InvalidParams,
        NotAuthenticated,
        AccountNotFound,
        NotAuthorized,
        CloudScriptNotFound
    }

    /// <summary>
    /// A failed call: the endpoint, the HTTP answer, the code and the message.
    /// </summary>
    public class PlayFabError
    {
        public string ApiEndpoint;
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;
        public object CustomData;

        public override string ToString()
        {
            return GenerateErrorReport();
        }

        public string GenerateErrorReport()
        {
            var report = new StringBuilder();
            if (!string.IsNullOrEmpty(ApiEndpoint))
            {
                report.Append(ApiEndpoint).Append(": ");
            }
            report.Append(ErrorMessage);
            if (ErrorDetails != null)
            {
                foreach (var pair in ErrorDetails)
                {
                    foreach (var message in pair.Value)
                    {
                        report.Append('\n').Append(pair.Key).Append(": ").Append(message);
                    }
                }
            }
            return report.ToString();
        }
    }
}
