using System;
using System.Reflection;

namespace Gameplay.Terminals
{
    /// <summary>
    /// Sends a named command to the object a terminal screen serves; the command runs on that
    /// object, as the room's owner would run it.
    /// </summary>
    public class TerminalNetworkIdentity
    {
        private readonly Func<object> _target;

        public TerminalNetworkIdentity(Func<object> target)
        {
            _target = target;
        }

        public void SendCommand<T>(string command, params object[] args) where T : class
        {
            if (!(_target() is T target))
            {
                return;
            }

            MethodInfo method = typeof(T).GetMethod(command, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, args);
        }
    }
}
