public partial class VolumeSettings
{
    /// <summary>
    /// The audio settings as the settings panel starts them.
    /// </summary>
    public VolumeSettings audioSettings => this;

    /// <summary>
    /// Loads every audio setting.
    /// </summary>
    public void Init() => Initialize();
}
