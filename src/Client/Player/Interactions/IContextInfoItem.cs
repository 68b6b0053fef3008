using System;
using SYSALIN.Client.Player.Interactions;
namespace Client.Player.Interactions
{
	public interface IContextInfoItem
	{
		/// <summary>
		/// Context info view model exposed by the item.
		/// </summary>
		ContextInfoViewModel ContextInfo { get; }

		/// <summary>
		/// The object the context info describes; the item itself unless it says otherwise.
		/// </summary>
		object ContextInfoSource => this;

		/// <summary>
		/// Raised when the item's context info changes. Items whose info never changes keep the
		/// default, which raises nothing.
		/// </summary>
		event Action OnUpdated
		{
			add { }
			remove { }
		}
	}
}
