using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The textures the UI has at hand, by instance id, and puts them on UI Toolkit elements.
/// </summary>
public class ImageCache
{
    public static ImageCache Instance { get; } = new ImageCache();

    /// <summary>
    /// The textures held, by instance id.
    /// </summary>
    public readonly Dictionary<int, Texture2D> Textures = new Dictionary<int, Texture2D>();

    /// <summary>
    /// Sets the texture of the given id as the background of the element with the given class
    /// under root (or root itself when it has that class). False when no texture of that id is
    /// held; throws NullReferenceException when no such element is there.
    /// </summary>
    public bool SetUITextureFromInstanceId(int instanceId, VisualElement root, string className)
    {
        VisualElement target = root.ClassListContains(className) ? root : root.Q<VisualElement>(className: className);
        if (target == null)
        {
            throw new System.NullReferenceException("No element of class " + className + " to put image " + instanceId + " on.");
        }

        if (!Textures.TryGetValue(instanceId, out Texture2D texture) || texture == null)
        {
            return false;
        }

        target.style.backgroundImage = texture;
        return true;
    }
}
