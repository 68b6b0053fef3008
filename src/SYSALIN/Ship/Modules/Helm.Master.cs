namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Which helm of the ship is in charge: the one being piloted, else the asking one; and the
    /// modules it commands.
    /// </summary>
    public partial class Helm
    {
        /// <summary>
        /// The modules a master helm commands; it has a context while that helm stands on a ship.
        /// </summary>
        public class ModuleNetwork
        {
            public readonly Helm MasterHelm;

            public ModuleNetwork(Helm masterHelm)
            {
                MasterHelm = masterHelm;
            }

            public bool HasContext => MasterHelm != null && MasterHelm.Ship != null;
        }

        public Helm GetCurrentMasterHelm(out ModuleNetwork network)
        {
            Helm master = this;
            foreach (var other in FindObjectsOfType<Helm>())
            {
                if (other.IsPiloting && other.Ship == Ship)
                {
                    master = other;
                    break;
                }
            }

            network = new ModuleNetwork(master);
            return master;
        }

        public ModuleNetwork GetMasterModuleNetwork()
        {
            GetCurrentMasterHelm(out var network);
            return network;
        }
    }
}
