namespace UI
{
    /// <summary>
    /// The class a flag puts on an element, named after the element part it styles (here the
    /// perk connector); stands in a StyleFlagDictionary as that class name.
    /// </summary>
    public class StyleFlagState
    {
        public readonly string ClassName;

        public StyleFlagState(string CONNECTOR)
        {
            ClassName = CONNECTOR;
        }

        public static implicit operator string(StyleFlagState state) => state?.ClassName;

        public override string ToString() => ClassName;
    }
}
