/*
 * Tracks used slots in a bool array: FindFreeIndexWithoutAllocating returns the lowest free index
 * or -1 when all are taken, and the caller then marks it with Allocate.
 */
using UnityEngine;

namespace SYSALIN
{
	public class IndexAllocations
	{
		public bool[] m_allocs;

		public int FindFreeIndexWithoutAllocating()
		{
			for (int i = 0; i < m_allocs.Length; ++i)
			{
				if (!m_allocs[i])
				{
					return i;
				}
			}

			return -1;
		}

		public void Allocate(int index)
		{
			m_allocs[index] = true;
		}

		public void Free(int index)
		{
			m_allocs[index] = false;
		}
	}
}
