/*
 * A list of items with weights, picked by walking the cumulative weight against a uniform roll.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Data
{
    public class WeightedList<T>
    {
        /// <summary>
        /// Has no initializer, so it must be assigned before Add or any other call.
        /// </summary>
        public List<KeyValuePair<T, float>> values;

        public T GetRandomItem(System.Random rnd)
        {
            // The roll lies in [0, 1), so the weights are meant to sum to 1. With weights 0.2, 0.5
            // and 0.3, a roll of 0.6 passes 0.2 and returns the second item at a cumulative 0.7.
            double randomChance = rnd.NextDouble();
            float weightCount = 0;
            
            foreach (KeyValuePair<T,float> kvp in values)
            {
                weightCount += kvp.Value;
                if (weightCount >= randomChance) return kvp.Key;
            }

            // Reached only when the weights sum to less than the roll, giving default(T).
            return default(T);
        }

        public void Add(T item, float weight)
        {
            values.Add(new KeyValuePair<T,float>(item,weight));
        }
        
        public void Add(WeightedItem<T> item)
        {
            values.Add(new KeyValuePair<T,float>(item.Item,item.Weight));
        }
        
        public bool Remove(T item)
        {
            for (var index = 0; index < values.Count; index++)
            {
                var kvp = values[index];
                // Only the first matching entry is removed.
                if (!kvp.Key.Equals(item)) continue;
                values.RemoveAt(index);
                return true;
            }
            return false;
        }

        public void Clear()
        {
            values.Clear();
        }

        public int Count => values.Count;
        
        public KeyValuePair<T,float> this [int index]
        {
            get { return values[index]; }
        }
        
        public List<KeyValuePair<T, float>> GetValues()
        {
            List<KeyValuePair<T, float>> vals = new List<KeyValuePair<T, float>>();
            foreach (KeyValuePair<T,float> kvp in values)
            {
                vals.Add(new KeyValuePair<T, float>(kvp.Key, kvp.Value));
            }
            return vals;
        }

        public void SetWeight(T item, float weight)
        {
            for (int i = 0; i < values.Count; i++)
            {
                // Every entry equal to item gets the new weight and keeps its position.
                if (values[i].Key.Equals(item)) values[i] = new KeyValuePair<T, float>(item, weight);
            }
        }
    }
}
