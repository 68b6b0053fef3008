namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        private NpcShip _npcShip;

        /// <summary>
        /// The NPC's ship: the NpcShip on this object or on its orbit object; one is added to the
        /// orbit object (else to this object) the first time it is asked for.
        /// </summary>
        public NpcShip npcShip
        {
            get
            {
                if (_npcShip == null)
                {
                    _npcShip = GetComponent<NpcShip>();
                    if (_npcShip == null && OrbitObject != null)
                    {
                        _npcShip = OrbitObject.GetComponent<NpcShip>();
                    }
                    if (_npcShip == null)
                    {
                        _npcShip = (OrbitObject != null ? OrbitObject.gameObject : gameObject).AddComponent<NpcShip>();
                    }
                    _npcShip.npcAI = this;
                }
                return _npcShip;
            }
        }
    }
}
