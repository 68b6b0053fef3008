using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class RollingScrollViewVE : StateVE
    {
        /// <summary>
        /// The view's identifier: the element's name.
        /// </summary>
        public string ID
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// How fast a scroll slows down; the view sets it while it scrolls on its own and puts the
        /// previous value back afterwards.
        /// </summary>
        public readonly FloatField scrollDecelerationRate = new FloatField { value = 0.135f };
    }
}
