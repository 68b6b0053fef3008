namespace UI.Settings
{
    public enum AssistType
    {
        /// <summary>
        /// Explicit values 0 to 7; Default is zero.
        /// </summary>
        Default = 0, Gravity = 1, Slowdown = 2, Strong = 3, Subtle = 4, AngleCorrection = 5, Full = 6, BallBounce = 7,
    }
}
