/*
 * Follow target for particle effects, whose lifetime, and so the delay before destruction, is
 * estimated from the particle systems' settings.
 */
using UnityEngine;

public class ParticleFollowTarget : AbstractFollowTarget
{
    [SerializeField]
    public ParticleSystem[] particles;

    public override void SetSimulationTarget(Transform simulationTarget)
    {
        FollowTarget = simulationTarget;
    }

    public override float GetLifeTime()
    {
        float lifeTime = 0.0f;

        for (int i = 0; i < particles.Length; i++)
        {
            float particleLifeTime = 0.0f;

            // Each system's estimate starts from its start lifetime curve evaluated at 1. When
            // stopAction is None, it adds start lifetime times 4 if looping or times 1 if not. It
            // then adds the same estimate for each sub-emitter, and the longest system wins.
            // Example: start lifetime 2, looping, with stopAction None and one non-looping
            // sub-emitter of lifetime 1 with stopAction None, gives 2 + 8 + (1 + 1) = 12.
            float startingLifeTime = particles[i].main.startLifetime.Evaluate(1.0f);

            float loopCount = particles[i].main.loop ? 4 : 1;

            particleLifeTime = startingLifeTime;

            if (particles[i].main.stopAction == ParticleSystemStopAction.None)
            {
                particleLifeTime += startingLifeTime * loopCount;
            }

            var subEmittersCount = particles[i].subEmitters.subEmittersCount;

            for (int j = 0; j < subEmittersCount; j++)
            {
                ParticleSystem subParticleSystem = particles[i].subEmitters.GetSubEmitterSystem(j);

                float subLifeTime = 0.0f;

                var subStartingLifeTime = subParticleSystem.main.startLifetime.Evaluate(1.0f);
                var subLoopCount = subParticleSystem.main.loop ? 4 : 1;

                subLifeTime = subStartingLifeTime;

                if (subParticleSystem.main.stopAction == ParticleSystemStopAction.None)
                {
                    subLifeTime += subStartingLifeTime * subLoopCount;
                }

                particleLifeTime += subLifeTime;
            }

            if (particleLifeTime > lifeTime)
            {
                lifeTime = particleLifeTime;
            }
        }
        
        return lifeTime;
    }

    public void ToggleParticles(bool isPlaying)
    {
        if (isPlaying)
        {
            foreach (var p in particles)
            {
                var main = p.main;
                // Setting the simulation speed as well means stopping freezes live particles in
                // place, and playing resumes them at normal speed.
                main.simulationSpeed = 1f;
                p.Play();
            }
        }
        else
        {
            foreach (var p in particles)
            {
                var main = p.main;
                main.simulationSpeed = 0f;
                p.Stop();
            }
        }
    }
}
