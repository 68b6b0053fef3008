/*
 * Stores a list of sprites and calls InvokeSetup so the panel's setup runs again; OnSetup only
 * defers to the base setup.
 */
using System.Collections.Generic;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

public class ImagePanelVE : SetupableVE
{
    public List<Sprite> images = new();
    public void SetImages(List<Sprite> images)
    {
        this.images = images;
        InvokeSetup();
    }

    public override void OnSetup()
    {
        base.OnSetup();
    }
}
