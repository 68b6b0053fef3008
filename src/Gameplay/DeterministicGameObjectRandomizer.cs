/*
 * Chooses which objects in a list stay active, reproducibly. Randomize seeds System.Random from
 * overrideSeed, or from the object's position when that is 0, then shuffles the list, draws a
 * spawn count between the min and max, and activates only that many of the shuffled objects. It
 * runs on Awake and on Reset, and ToString dumps the settings and the list.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay
{
    public class DeterministicGameObjectRandomizer : MonoBehaviour
    {
        [SerializeField] public int minNumberOfSpawns;
        [SerializeField] public int maxNumberOfSpawns;
        [SerializeField] public List<GameObject> objectsToRandomizeBetween;
        [SerializeField] public int overrideSeed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            Randomize();
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so the choice is
        /// re-applied there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            Randomize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Randomize()
        {
            // With overrideSeed 0, the seed is floor(100 * squared length of RealUnityPosition). A
            // position of (3, 4, 0) gives 25 and seed 2500, so objects at the same place repeat
            // the same choice.
            System.Random random = new System.Random(overrideSeed != 0
                ? overrideSeed
                : Mathf.FloorToInt(gameObject.RealUnityPosition().sqrMagnitude * 100));

            // The shuffle draws from random before the count does, so swapping these two lines
            // changes what a given seed picks.
            var shuffledItems = objectsToRandomizeBetween.ShuffleWithRandomFromGameObject(random);
            // The upper bound of Next is exclusive, hence the +1: min 2 and max 4 yields 2, 3 or
            // 4. A min above max + 1 makes Next throw.
            var numberOfSpawns = random.Next(minNumberOfSpawns, maxNumberOfSpawns + 1);

            for (int i = 0; i < shuffledItems.Count; i++)
            {
                var candidate = shuffledItems[i];
                var toSpawn = i < numberOfSpawns;
                // Objects past the count are deactivated and left out of scene saves. A count at
                // or above the list size activates every object.
                candidate.hideFlags = toSpawn ? HideFlags.None : HideFlags.HideAndDontSave;
                candidate.SetActive(toSpawn);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            var representation = "";

            representation += "Min Spawned: " + minNumberOfSpawns + "\n";
            representation += "Max Spawned: " + maxNumberOfSpawns + "\n";
            representation += "Objects To Randomize Between: " + "\n";
            if (objectsToRandomizeBetween == null)
            {
                representation += "None" + "\n";
            }
            else
            {
                representation += "Count: " + objectsToRandomizeBetween.Count + "\n";
                representation += "Objects: " + "\n";
                for (int i = 0; i < objectsToRandomizeBetween.Count; i++)
                {
                    representation += i+ ": " + objectsToRandomizeBetween[i].ToString();
                }
            }
            
            return representation;
        }
        
            
    }
    
}
