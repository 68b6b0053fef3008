using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

public abstract partial class MenuScreen
{
    public const string FlyInClass = "fly-in";
    public const string FlyOutClass = "fly-out";
    public const string FlyInstantClass = "fly-instant";

    /// <summary>
    /// Shows or hides one element of the screen, flying it in or out from the side of the origin
    /// screen ("fly-in--welcomemenu"); instant skips the style sheet's transition.
    /// </summary>
    public void SetVisibilityFlyIn(bool visible, VisualElement element, NavType origin, bool instant = false)
    {
        if (element == null)
            return;

        element.EnableInClassList(FlyInClass + "--" + origin.ToString().ToLowerInvariant(), true);
        element.EnableInClassList(FlyInClass, visible);
        element.EnableInClassList(FlyOutClass, !visible);
        element.EnableInClassList(FlyInstantClass, instant);
        element.SetVisible(visible);
    }

    /// <summary>
    /// Renders the screen's icon cameras (those that draw into a texture, such as the rank icon)
    /// once a frame while the screen lives.
    /// </summary>
    public IEnumerator RenderIconCoroutine()
    {
        while (this != null)
        {
            foreach (Camera iconCamera in GetComponentsInChildren<Camera>(true))
            {
                if (iconCamera.targetTexture != null)
                    iconCamera.Render();
            }

            yield return null;
        }
    }
}
