using System.Text;

/// <summary>
/// A string built in place from parts: Create reserves the room, Append adds, ToString gives the
/// result.
/// </summary>
public sealed class InlineString
{
    private readonly StringBuilder _builder;

    private InlineString(int capacity)
    {
        _builder = new StringBuilder(capacity);
    }

    public static InlineString Create(int capacity)
    {
        return new InlineString(capacity);
    }

    public InlineString Append(string part)
    {
        _builder.Append(part);
        return this;
    }

    public override string ToString()
    {
        return _builder.ToString();
    }
}
