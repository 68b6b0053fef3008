/*
 * Initialize is a coroutine enumerator; Tick takes elapsed time; Shutdown ends the service.
 */
using System.Collections;

namespace SYSALIN
{
    public interface IService
    {
        IEnumerator Initialize();
        void Tick(float dt);
        void Shutdown();
    }
}
