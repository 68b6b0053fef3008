namespace SYSALIN.Client.Ship.Interactions
{
	public partial class ClickerInteractable
	{
		/// <summary>
		/// The player holding the clicker down, from StartInteract until EndInteract.
		/// </summary>
		public SYSALIN.Game.Player.Player interactPlayer;

		/// <summary>
		/// Presses the clicker on behalf of <paramref name="player"/>.
		/// </summary>
		public void StartInteract(SYSALIN.Game.Player.Player player)
		{
			interactPlayer = player;
			StartClick();
		}

		/// <summary>
		/// Releases the clicker if someone is holding it.
		/// </summary>
		public void EndInteract()
		{
			if (interactPlayer == null)
			{
				return;
			}
			interactPlayer = null;
			EndClick();
		}
	}
}
