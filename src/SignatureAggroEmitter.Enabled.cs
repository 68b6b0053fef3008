public partial class SignatureAggroEmitter
{
    /// <summary>
    /// Turns the emitter component on or off.
    /// </summary>
    public void SetEnabled(bool isOn)
    {
        enabled = isOn;
    }
}
