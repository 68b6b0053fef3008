using System.Collections.Generic;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// The ammunition sockets of the weapon, as the magazines below it hold them.
    /// </summary>
    public partial class CompositeWeaponModule
    {
        /// <summary>
        /// Finds the sockets of every socketed magazine below a weapon.
        /// </summary>
        public class SocketContainer
        {
            private readonly CompositeWeaponModule _module;

            public SocketContainer(CompositeWeaponModule module)
            {
                _module = module;
            }

            public SocketList ResolveSockets(bool includeInactive)
            {
                var sockets = new SocketList();
                foreach (var magazine in _module.GetComponentsInChildren<ISocketedWeaponMagazine>(includeInactive))
                {
                    if (magazine?.Sockets == null)
                    {
                        continue;
                    }

                    foreach (var socket in magazine.Sockets)
                    {
                        sockets.Add(socket);
                    }
                }
                return sockets;
            }
        }

        private SocketContainer _socketContainer;

        public SocketContainer socketContainer => _socketContainer ??= new SocketContainer(this);
    }
}
