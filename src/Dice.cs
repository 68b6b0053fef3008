using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random choices for gameplay, drawn from the engine's random numbers.
/// </summary>
public class Dice
{
    /// <summary>
    /// Picks an index with odds in proportion to its weight; the excluded index and weights of
    /// zero or less are never picked. -1 when nothing can be picked.
    /// </summary>
    public int RandomWeightedSelect(IList<float> weights, int exclude = -1)
    {
        if (weights == null)
        {
            return -1;
        }

        float total = 0f;
        for (int i = 0; i < weights.Count; i++)
        {
            if (i != exclude && weights[i] > 0f)
            {
                total += weights[i];
            }
        }

        if (total <= 0f)
        {
            return -1;
        }

        float roll = Random.Range(0f, total);
        int last = -1;
        for (int i = 0; i < weights.Count; i++)
        {
            if (i == exclude || weights[i] <= 0f)
            {
                continue;
            }

            last = i;
            roll -= weights[i];
            if (roll < 0f)
            {
                return i;
            }
        }

        return last;
    }
}
