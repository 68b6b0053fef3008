namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The terminal and factory the fabricator works with, looked up once.
    /// </summary>
    public partial class FabricatorModule
    {
        private FabricatorBoundContext _boundContext;

        /// <summary>
        /// The fabricator's terminal (the fabricator itself) and its factory logic; built on the
        /// first call and kept.
        /// </summary>
        public FabricatorBoundContext CachedBoundContext()
        {
            if (_boundContext == null)
            {
                _boundContext = new FabricatorBoundContext
                {
                    Terminal = this,
                    Factory = FactoryLogic != null ? FactoryLogic : GetComponent<Gameplay.Factory.CarryableFactoryLogic>()
                };
            }
            return _boundContext;
        }
    }
}
