namespace SYSALIN.Space
{
    /// <summary>
    /// Who asks for something on the network: the object that asks, and the sector it is seen from.
    /// </summary>
    public class ObserverIdentity
    {
        public readonly OrbitObject Observer;

        public ObserverIdentity(OrbitObject observer)
        {
            Observer = observer;
        }

        public GameSessionSector Sector => Observer != null ? Observer.Sector : null;
    }
}
