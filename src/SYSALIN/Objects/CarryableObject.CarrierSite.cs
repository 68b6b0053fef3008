using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// Where a carrier of the item was: the carrier as a space object.
        /// </summary>
        public readonly struct CarrierSite
        {
            public CarrierSite(IOrbitObject spObj)
            {
                SpObj = spObj;
            }

            public IOrbitObject SpObj { get; }
        }

        private CarrierSite _lastKnownCarrierSite;

        /// <summary>
        /// The power the item draws each second from whoever carries it.
        /// </summary>
        [SerializeField] public float ConsumePowerPerSecond;

        /// <summary>
        /// The site of the item's carrier: the carrier's own while it is carried, else that of the
        /// last carrier seen.
        /// </summary>
        public CarrierSite LastKnownCarrierSite
        {
            get
            {
                if (carrier != null)
                {
                    _lastKnownCarrierSite = new CarrierSite(carrier);
                }
                return _lastKnownCarrierSite;
            }
        }
    }
}
