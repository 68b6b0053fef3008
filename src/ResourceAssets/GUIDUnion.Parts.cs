public partial struct GUIDUnion
{
    /// <summary>
    /// The id as four 16-bit parts, lowest first, as older saves store it: each takes the low
    /// 16 bits of the value set.
    /// </summary>
    public int d0 { get => GetPart(0); set => SetPart(0, value); }
    public int d1 { get => GetPart(1); set => SetPart(1, value); }
    public int d2 { get => GetPart(2); set => SetPart(2, value); }
    public int d3 { get => GetPart(3); set => SetPart(3, value); }

    private int GetPart(int index) => (int)((Int1Union >> (16 * index)) & 0xFFFF);

    private void SetPart(int index, int value)
    {
        long mask = 0xFFFFL << (16 * index);
        Int1Union = (Int1Union & ~mask) | (((long)value & 0xFFFF) << (16 * index));
    }
}
