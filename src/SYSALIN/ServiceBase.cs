using System;
using System.Collections;

namespace SYSALIN
{
    /// <summary>
    /// Base class for an IService.
    /// </summary>
    public abstract class ServiceBase<T> : IService where T : IService
    {
        public static T _instance;

        /// <summary>
        /// The one instance of the service, created on first use.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (_instance == null) _instance = Activator.CreateInstance<T>();
                return _instance;
            }
        }
        
        public abstract IEnumerator Initialize();
        public abstract void Tick(float dt);
        public abstract void Shutdown();
    }
}
