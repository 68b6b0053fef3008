/*
 * Destroys a ship's full set of critical components when the ship itself is destroyed or when
 * every tracked critical component has been killed. Start copies the inspector list into
 * runtimeTrackedDestroyables, drops null entries and hooks each component's OnKilled. Each kill
 * shrinks that copy, and the last kill applies lethal raw damage to every component in the
 * original list. The ship's OnDestroyed handler applies the same damage directly.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

public class CriticalDestroyableComponentController : MonoBehaviour
{
    public OrbitObject Ship = null;
    public List<DestroyableComponent> CriticalDestroyableComponents = new List<DestroyableComponent>();
    public List<DestroyableComponent> runtimeTrackedDestroyables = new List<DestroyableComponent>();
    
    public void Start()
    {
		//Make a copy of the destroyables so that it can be edited at a later time
		runtimeTrackedDestroyables = new List<DestroyableComponent>(CriticalDestroyableComponents);

        //Clear null references from the list
        for (int i = runtimeTrackedDestroyables.Count - 1; i >= 0; i--)
        {
            if (runtimeTrackedDestroyables[i] == null)
            {
                // The loop walks backwards so RemoveAt can drop an entry without skipping the one
                // that shifts into its slot.
                runtimeTrackedDestroyables.RemoveAt(i);

                continue;
            }            


            //Subscribe to the destroyable's OnDestroyed event
            DestroyableComponent trackedDestroyable = runtimeTrackedDestroyables[i];
            // trackedDestroyable is a new variable on each iteration, so each handler reports its
            // own component.
            trackedDestroyable.OnKilled += _ => OnTrackedDestroyableDestroyed(trackedDestroyable);
        }

        //Register to Ship Killed event
        if (Ship != null)
        {
            //Subscribe to the ship destroyable's OnDestroyed event
            Ship.OnDestroyed += _ => {
                foreach (DestroyableComponent destroyable in CriticalDestroyableComponents)
                {
                    // This runs over the inspector list, not the runtime copy, so components
                    // already killed are damaged as well.
                    destroyable.ApplyRawDamage(float.MaxValue, null);
                }

                Debug.Log("HOST: Critical Destroyable Components destroyed by main ship destruction");
            };
        }
        else
            Debug.LogError("HOST: Critical Destroyable Components missing reference to the main ship", gameObject);

    }

    public void OnDestroy()
    {
        // Assigning null removes every handler on Ship.OnDestroyed, including the one added in
        // Start.
        if (Ship != null) Ship.OnDestroyed = null;
    }

	public void OnTrackedDestroyableDestroyed(DestroyableComponent destroyedDestroyable)
    {
        //Remove them from my list of runtime destroyables to track
        runtimeTrackedDestroyables.Remove(destroyedDestroyable);

        // With three tracked components, the third kill empties the list and triggers the loop
        // below.
        if (runtimeTrackedDestroyables.Count == 0 )
        {
            //This last destroyable will destroy the whole ship
            foreach(DestroyableComponent destroyable in CriticalDestroyableComponents)
            {
                destroyable.ApplyRawDamage(float.MaxValue, null);
            }

            Debug.Log("HOST: Critical Destroyable Components destroyed by individual destroyable destruction");
        }
    }
}
