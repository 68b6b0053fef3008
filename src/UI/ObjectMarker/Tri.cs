namespace UI.ObjectMarker
{
    /// <summary>
    /// A three-way state: yes, no, or wait (not decided yet; a marker waiting keeps its state
    /// until the wait ends).
    /// </summary>
    public enum Tri
    {
        No,
        Yes,
        Wait
    }
}
