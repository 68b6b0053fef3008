using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class CoroutineHelper
{
    /// <summary>
    /// What a finished download brought: the body as text and as bytes.
    /// </summary>
    public class DownloadHandle
    {
        public readonly string url;
        public readonly string text;
        public readonly byte[] data;

        public DownloadHandle(string url, string text, byte[] data)
        {
            this.url = url;
            this.text = text;
            this.data = data;
        }
    }

    /// <summary>
    /// Gets the url on the runner and hands the body to onCompleted once a request succeeds. A request
    /// is sent only while shouldEmitRequest (when given) answers true; a failed one is sent again after
    /// retryInterval when one is given, otherwise the download gives up.
    /// </summary>
    public static void Download(string url, Action<DownloadHandle> onCompleted, TimeSpan? retryInterval = null, Func<bool> shouldEmitRequest = null)
    {
        Current.RunCoroutine(DownloadCo(url, onCompleted, retryInterval, shouldEmitRequest));
    }

    public static IEnumerator DownloadCo(string url, Action<DownloadHandle> onCompleted, TimeSpan? retryInterval, Func<bool> shouldEmitRequest)
    {
        while (true)
        {
            while (shouldEmitRequest != null && !shouldEmitRequest())
            {
                yield return null;
            }

            using (var request = UnityWebRequest.Get(url))
            {
                yield return request.SendWebRequest();

                if (request.result == UnityWebRequest.Result.Success)
                {
                    onCompleted?.Invoke(new DownloadHandle(url, request.downloadHandler?.text, request.downloadHandler?.data));
                    yield break;
                }

                Debug.LogWarning($"Download of {url} failed: {request.error}");
            }

            if (retryInterval == null)
            {
                yield break;
            }

            yield return new WaitForSeconds((float)retryInterval.Value.TotalSeconds);
        }
    }
}
