using System.Collections.Generic;

namespace SYSALIN.Space
{
	[System.Serializable]
	public class TargetCollection
	{
		/// <summary>
		/// Serialized list of orbit object targets.
		/// </summary>
		public List<OrbitObject> targets;
	}
}
