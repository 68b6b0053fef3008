/*
 * The kinds of ship log event: information, ping, death or destruction.
 */
using UnityEngine;

namespace SYSALIN.Ship.LogEvents
{
	public enum LogEventType
	{
		Information,
		Ping,
		Death,
		Destruction
	}
}
