/*
 * Progress for each tracked metric, keyed by GUID, with submit, read, save and reset.
 */
using ResourceAssets;
using System.Collections.Generic;

namespace SYSALIN.Profile
{
	public interface IPlayerTrackedMetrics
	{
		void SubmitProgress(GUIDUnion id, int progress);
		int GetProgress(GUIDUnion id);
		void Save();
		Dictionary<GUIDUnion, int> TrackedMetricProgress { get; }
		void Reset();
	}
}
