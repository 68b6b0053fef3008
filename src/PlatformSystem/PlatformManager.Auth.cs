using System;
using System.Collections;
using System.Collections.Generic;

namespace PlatformSystem
{
    public partial class PlatformManager
    {
        /// <summary>
        /// The platform's sign-in: the auth methods set up for this platform, tried in order until one signs the user in.
        /// </summary>
        public class PlatformAuth
        {
            public readonly List<Func<bool>> AuthMethods = new List<Func<bool>>();

            public bool HasAnyAuthMethods => AuthMethods.Count > 0;

            public bool IsAuthenticated { get; private set; }

            public event Action<bool> AuthenticationFinished;

            public void AddAuthMethod(Func<bool> method)
            {
                if (method != null)
                {
                    AuthMethods.Add(method);
                }
            }

            public void Authenticate()
            {
                IsAuthenticated = false;
                foreach (var method in AuthMethods)
                {
                    if (method())
                    {
                        IsAuthenticated = true;
                        break;
                    }
                }
                AuthenticationFinished?.Invoke(IsAuthenticated);
            }
        }

        public readonly PlatformAuth Auth = new PlatformAuth();

        /// <summary>
        /// The platform services still starting up; Init waits until each reports done.
        /// </summary>
        public readonly List<Func<bool>> PendingServices = new List<Func<bool>>();

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Coroutine: waits a frame at a time until every pending service is up.
        /// </summary>
        public IEnumerator Init()
        {
            while (PendingServices.Exists(isDone => !isDone()))
            {
                yield return null;
            }
            IsInitialized = true;
        }
    }
}
