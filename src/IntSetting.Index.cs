public partial class IntSetting
{
    /// <summary>
    /// The number itself, for the lists that pick an int setting by position; setting it tells the
    /// listeners.
    /// </summary>
    public int Index
    {
        get => currentValue;
        set
        {
            currentValue = value;
            OnValueChanged?.Invoke(currentValue);
        }
    }

    public void SetWithoutBroadcast(int value)
    {
        currentValue = value;
    }
}
