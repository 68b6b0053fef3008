using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Files fetched over HTTP, such as players' avatar images.
/// </summary>
public static class HttpFile
{
    /// <summary>
    /// Downloads the image at the URL into the texture, which takes the image's size once it
    /// arrives; a failed download leaves the texture as it was and is logged.
    /// </summary>
    public static Coroutine GetImageTexture(string url, Texture2D texture)
    {
        if (string.IsNullOrEmpty(url) || texture == null)
            return null;

        return CoroutineHelper.Current.RunCoroutine(Download(url, texture));
    }

    private static IEnumerator Download(string url, Texture2D texture)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();

            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogWarning($"Image download failed ({url}): {request.error}");
                yield break;
            }

            byte[] data = request.downloadHandler?.data;
            if (data != null && data.Length > 0)
                texture.LoadImage(data);
        }
    }
}
