namespace Client.Player.Interactions {
	public partial class OnlineNewsListing
	{
		/// <summary>
		/// Whether the news slots show each entry's published date.
		/// </summary>
		public bool DateEnabled;

		/// <summary>
		/// Starts handing out the news from the first slot again.
		/// </summary>
		public void ResetQueue()
		{
			this._nextNewsIndex = 0;
		}
	}
}
