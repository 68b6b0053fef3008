/*
 * Implementers advance an effect by the elapsed time given as deltaTime.
 */
namespace SYSALIN.Client
{
    public interface IEffectUpdate
    {
        void UpdateEffect(float deltaTime);
    }
}
