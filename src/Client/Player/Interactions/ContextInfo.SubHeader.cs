namespace Client.Player.Interactions
{
    using UnityEngine;

    public partial class ContextInfo
    {
        /// <summary>
        /// A line shown under the header (hints show it when it is not empty).
        /// </summary>
        [SerializeField] public string subHeaderText;

        public string SubHeader => subHeaderText;
    }
}
