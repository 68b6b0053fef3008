using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

/// <summary>
/// Image element that fades through the images named in its "paths" attribute (separated by ';').
/// InitPaths reads the attribute into the list of image paths once the tree is attached.
/// </summary>
public class FadingImage : VisualElement
{
    public new class UxmlFactory : UxmlFactory<FadingImage, UxmlTraits> { }

    public new class UxmlTraits : VisualElement.UxmlTraits
    {
        public UxmlStringAttributeDescription m_Paths = new UxmlStringAttributeDescription { name = "paths" };

        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);
            ((FadingImage)ve).Paths = m_Paths.GetValueFromBag(bag, cc);
        }
    }

    public string Paths { get; set; }

    public readonly List<string> ImagePaths = new List<string>();

    public void InitPaths()
    {
        ImagePaths.Clear();
        if (string.IsNullOrEmpty(Paths))
        {
            return;
        }

        foreach (var path in Paths.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            ImagePaths.Add(path.Trim());
        }
    }
}
