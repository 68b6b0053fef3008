/*
 * Opens clicked TextMeshPro link IDs in the system browser by subscribing to TMP_ClickableText.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(TMP_ClickableText))]
public class TMP_OpenExternalBrowser : MonoBehaviour
{
    public TMP_ClickableText _tmp_ClickableText;

    public void Awake()
    {
        _tmp_ClickableText = _tmp_ClickableText != null
            ? _tmp_ClickableText
            : GetComponent<TMP_ClickableText>();
        _tmp_ClickableText.OnClickedLink += OnClickedLink;
    }

    public void OnClickedLink(string link)
    {
        if (!link.StartsWith("http:") && !link.StartsWith("https:"))
            link = $"http://{link}";

        Application.OpenURL(link);
    }
}
