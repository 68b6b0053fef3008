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
        /// Nothing in this base sets _instance, so Instance stays at its default until something
        /// assigns it.
        /// </summary>
        public static T Instance
        {
            get
            {
                return _instance;
            }
        }
        
        public abstract IEnumerator Initialize();
        public abstract void Tick(float dt);
        public abstract void Shutdown();
    }
}
