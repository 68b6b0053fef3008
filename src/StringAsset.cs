/// <summary>
/// A name written in the inspector, such as a state or reaction name.
/// </summary>
[System.Serializable]
public class StringAsset
{
    public string Value;

    public static explicit operator StringAsset(string value) => new StringAsset { Value = value };

    public override string ToString() => Value;
}
