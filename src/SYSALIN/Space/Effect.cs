/*
 * Base for effects that run against an orbit object. Activate stores the start time and target,
 * sets the active flag and calls OnActivated. Update forwards to OnUpdate only while the target
 * still exists, and Deactivate clears the flag, calls OnDeactivated with the old target, then
 * drops it. Subclasses override the three empty hooks; TimerExpired is a flag for the caller to
 * set.
 */
using UnityEngine;

namespace SYSALIN.Space
{
    public abstract class Effect
    {
        public bool _effectActivated;
        public int startTime;
        public OrbitObject _target;
        public Material debugMaterial;
        public int Duration;
        public Vector3 CurrentOffset;
        public Color Color = Color.white;

        public bool TimerExpired { get; set; } = false;

        //Called ONCE when it is first activated
        public virtual void OnActivated(OrbitObject o)
        {
            
        }

        //Called ONCE when it is deactivated
        public virtual void OnDeactivated(OrbitObject o)
        {
            
        }
        
        //Called every frame (IF only the EffectDistributor is subbed) 
        public virtual void OnUpdate(OrbitObject o, float deltaTime)
        {
            
        }

        public void Update(float deltaTime)
        {
            if (_target)
            {
                OnUpdate(_target, deltaTime);
            }
        }

        public void Activate(OrbitObject src, OrbitObject target, int initTime)
        {
            startTime = initTime;
            _target = target;
            _effectActivated = true;
            OnActivated(target);
        }

        public void Deactivate()
        {
            _effectActivated = false;
            OnDeactivated(_target);
            _target = null;
        }
    }
}
