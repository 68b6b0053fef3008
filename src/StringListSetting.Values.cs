public partial class StringListSetting
{
    /// <summary>
    /// The selected choice's index (-1 when the value is not among the choices).
    /// </summary>
    public int ReadValue()
    {
        return SelectedIndex;
    }

    /// <summary>
    /// Makes the choice at the index the default; an index outside the choices is ignored.
    /// </summary>
    public void SetDefault(int index)
    {
        if (choices == null || index < 0 || index >= choices.Count)
        {
            return;
        }
        DefaultIndex = index;
        defaultValue = choices[index];
    }

    /// <summary>
    /// Selects the choice at the index; an index outside the choices (such as -1) is ignored.
    /// </summary>
    public void WriteValue(int index)
    {
        if (choices == null || index < 0 || index >= choices.Count)
        {
            return;
        }
        SetValue(index);
    }
}
