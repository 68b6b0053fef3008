namespace SYSALIN.Game
{
    /// <summary>
    /// The jetpack's visual effect, which looks different in space.
    /// </summary>
    public class JetpackEffect
    {
        public static JetpackEffect I = new JetpackEffect();

        public bool InSpace;

        public void SetInSpace(bool inSpace)
        {
            InSpace = inSpace;
        }
    }
}
