public partial class NavigatorVE
{
    /// <summary>
    /// A navigator set up like the given one, over the same elements; an empty navigator when none
    /// is given.
    /// </summary>
    public NavigatorVE(NavigatorVE source) : this()
    {
        if (source == null)
            return;

        NavigatorConfig.From(source).ApplyTo(this);
        Elements.AddRange(source.Elements);
    }
}
