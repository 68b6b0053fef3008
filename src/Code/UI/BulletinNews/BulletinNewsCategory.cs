/*
 * The categories a bulletin news item can be filed under.
 */
using SYSALIN.Ship.Modules;
using ResourceAssets;
using UnityEngine;

namespace Code.UI.BulletinNews
{
	public enum BulletinNewsCategory
	{
		Report,
		BreakingNews,
		JustIn,
		Direct,
		FromHQ,
		LiveEvent
	}
}
