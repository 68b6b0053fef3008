namespace SYSALIN.Client.Ship.Views
{
    /// <summary>
    /// The look a diode is asked to show: steady green, steady red, or blinking red.
    /// </summary>
    public enum ColorView
    {
        Green,
        Red,
        Blink_Red
    }
}
