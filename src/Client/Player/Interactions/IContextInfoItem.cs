using SYSALIN.Client.Player.Interactions;
namespace Client.Player.Interactions
{
	public interface IContextInfoItem
	{
		/// <summary>
		/// Context info view model exposed by the item.
		/// </summary>
		ContextInfoViewModel ContextInfo { get; }
	}
}
