public partial class CustomCharacterHealth
{
    /// <summary>
    /// The current value of the Health attribute; 0 before the attribute is found.
    /// </summary>
    public float HP => CharacterAttribute != null ? CharacterAttribute.Value : 0f;
}
