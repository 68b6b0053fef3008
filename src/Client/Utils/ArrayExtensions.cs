/*
 * Collects list and array helpers. They cover copying a list into a reused array, a seeded pick
 * from a list, and element-by-element iteration over one-dimensional and multi-dimensional arrays.
 * Multi-dimensional iteration is driven by the ArrayTraverse index counter.
 */
namespace Client.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public static partial class ArrayExtensions
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ToArray<T>(this List<T> list, ref T[] array)
		{  
			var length = list.Count;
			// The array is replaced only when it is missing or the wrong size. A caller that
			// copies lists of equal length every frame keeps reusing the same array.
			if(array == null || array.Length != length)
				Array.Resize(ref array, length);

			for (var i = 0; i < length; i++)
			   array[i] = list[i];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Pick<T>(this List<T> list, int seed)
		{
			var randomElements = new List<T>(list);
			var random = new System.Random(seed);
			// The element returned is the one removed on draw number steps + 1, so the same seed
			// and list always give the same result. If the list has no more than steps elements,
			// for example 5 elements with steps 7, the loop runs out and default(T) is returned.
			var steps = random.Next(0, 30);

			while (randomElements.Count > 0)
			{
				var position = random.Next(0, randomElements.Count - 1);
				var element = randomElements[position];
				randomElements.RemoveAt(position);
				
				if (steps-- == 0)
					return element;
			} 
			return default(T);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Runs the action on every element in order.
        /// </summary>
        public static void ForEach<T>(this T[] array, Action<T> action)
        {
            for (int i = 0; i < array.Length; i++)
            {
                action(array[i]);
            }
        }

        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            if (array.LongLength == 0) return ; // No items to iterate
            
            var traverse = new ArrayTraverse(array);
            // The action always receives the same Position array, which each Step changes in
            // place. A caller that keeps a position must copy it.
            do action(array, traverse.Position); 
            while (traverse.Step());
        }

        public partial class ArrayTraverse
        {
            public int[] Position;
            public int[] maxLengths;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Step()
            {
                // Counts like an odometer with the first index changing fastest. It bumps the
                // lowest index still below its maximum and zeroes every index below that one. For
                // lengths {2, 3} the positions run [0,0], [1,0], [0,1], [1,1], [0,2], [1,2], and
                // then Step returns false.
                for (int i = 0; i < this.Position.Length; ++i)
                {
                    if (this.Position[i] < this.maxLengths[i] - 1)
                    {
                        this.Position[i]++;
                        for (int j = 0; j < i; j++)
                        {
                            this.Position[j] = 0;
                        }

                        return true;
                    }
                }

                return false;
            }
        }
    }
}
