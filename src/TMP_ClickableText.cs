/*
 * Turns clicks on a TextMeshPro text into callbacks that carry the ID of the link under the
 * pointer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UI;
using Unity.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(TMP_Text))]
public class TMP_ClickableText : MonoBehaviour, IPointerClickHandler
{
    public TMP_Text _text;

    public Canvas _canvas;
    public Camera _camera;

    public Action<string> OnClickedLink;
    
    public void Awake()
    {
        // Fields set in the inspector take priority; otherwise the text comes from this object and
        // the canvas from a parent.
        _text = _text != null ? _text : GetComponent<TMP_Text>();
        _canvas = _canvas != null ? _canvas : GetComponentInParent<Canvas>();

        if (_canvas)
        {
            // On a screen-space overlay canvas TMP's hit test takes a null camera; other render
            // modes use the canvas world camera.
            if (_canvas.renderMode == RenderMode.ScreenSpaceOverlay)
                _camera = null;
            else
                _camera = _canvas.worldCamera;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(_text, eventData.position, _camera);
        // -1 means no link lies under the click.
        if (linkIndex == -1)
            return;

        var linkInfo = _text.textInfo.linkInfo[linkIndex];
        OnClickedLink?.Invoke(linkInfo.GetLinkID());
    }
}
