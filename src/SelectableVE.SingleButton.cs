using UnityEngine.UIElements;

public partial class SelectableVE
{
    /// <summary>
    /// Makes the element a button of its own: it is its own selectable and carries the given
    /// space-separated USS classes.
    /// </summary>
    public void Init_SingleButton(string classNames)
    {
        UseFirstChildAsSelectable = false;

        if (string.IsNullOrEmpty(classNames))
            return;

        foreach (var className in classNames.Split(' '))
        {
            if (className.Length > 0)
                AddToClassList(className);
        }
    }

    /// <summary>
    /// Sets the padding in pixels, in CSS order: top, right, bottom, left.
    /// </summary>
    public void SetPadding(float top, float right, float bottom, float left)
    {
        style.paddingTop = top;
        style.paddingRight = right;
        style.paddingBottom = bottom;
        style.paddingLeft = left;
    }
}
