/*
 * Sorts raycast hits in place with a recursive quicksort, ordered by the squared distance of each
 * hit point from the world origin, and returns the same array.
 */
using System;
using System.Linq;
using Gameplay;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public static class ShootingUtils
    {
        public static RaycastHit[] SortArray(RaycastHit[] array, int leftIndex, int rightIndex)
        {
            // Distances are rebuilt from the whole array on every call, so they match the current
            // order after earlier swaps. Points (3,0,0) and (1,0,0) give 9 and 1, so (1,0,0) sorts
            // first.
            float[] distances = array.Select(f => f.point.sqrMagnitude).ToArray();
            int i = leftIndex;
            int j = rightIndex;
            // leftIndex and rightIndex must be valid indices; an empty array throws here.
            float pivot = distances[leftIndex];

            while (i <= j)
            {
                while (distances[i] < pivot)
                {
                    i++;
                }

                while (distances[j] > pivot)
                {
                    j--;
                }

                // Once the scans have crossed, continue goes back to the loop condition, which
                // ends the partition.
                if (i > j)
                {
                    continue;
                }
                
                // Swapping
                RaycastHit temp = array[i];
                array[i] = array[j];
                array[j] = temp;
                    
                float tempDist = distances[i];
                distances[i] = distances[j];
                distances[j] = tempDist;
                
                i++;
                j--;
            }
            
            if (leftIndex < j)
            {
                SortArray(array, leftIndex, j);
            }
            if (i < rightIndex)
            {
                SortArray(array, i, rightIndex);
            }

            return array;
        }
    }
}
