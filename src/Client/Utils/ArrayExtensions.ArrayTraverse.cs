namespace Client.Utils
{
    using System;

    public static partial class ArrayExtensions
    {
        /// <summary>
        /// Walks every index of an array of any rank, starting at all zeros.
        /// </summary>
        public partial class ArrayTraverse
        {
            public ArrayTraverse(Array array)
            {
                maxLengths = new int[array.Rank];
                for (int i = 0; i < array.Rank; ++i)
                {
                    maxLengths[i] = array.GetLength(i);
                }
                Position = new int[array.Rank];
            }
        }
    }
}
