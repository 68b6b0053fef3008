using SYSALIN.Ship.Hull;

namespace SYSALIN.Space
{
    /// <summary>
    /// A spacecraft's description as the UI and analytics read it: its hull points and the
    /// dynamic hull that carries its visual hull.
    /// </summary>
    public class SpaceCraftInfo
    {
        private readonly SpaceCraft _craft;

        public SpaceCraftInfo(SpaceCraft craft)
        {
            _craft = craft;
            Hull = new SpaceCraftHullInfo(craft);
        }

        public SpaceCraftHullInfo Hull { get; }

        public DynamicHull DynamicHull => _craft != null ? _craft.GetComponentInChildren<DynamicHull>() : null;

        /// <summary>
        /// The craft's registered system of type <typeparamref name="T"/>, or null.
        /// </summary>
        public T GetSystem<T>() where T : class, ISpacecraftSystem
        {
            return _craft != null ? _craft.GetSystem<T>() : null;
        }

        /// <summary>
        /// True for an info that exists and belongs to a craft.
        /// </summary>
        public static implicit operator bool(SpaceCraftInfo info)
        {
            return info != null && info._craft != null;
        }
    }
}
