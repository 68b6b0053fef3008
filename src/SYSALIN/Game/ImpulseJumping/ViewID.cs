namespace SYSALIN.Game.ImpulseJumping
{
    /// <summary>
    /// A network view's id, as the logs show it.
    /// </summary>
    public readonly struct ViewID
    {
        public readonly int Value;

        public ViewID(int value)
        {
            Value = value;
        }

        public static explicit operator ViewID(int value) => new ViewID(value);

        public override string ToString() => $"View {Value}";
    }
}
