namespace UI.HUD
{
	/// <summary>
	/// Names of the custom USS properties that the HUD's elements read from their resolved style.
	/// </summary>
	public static class StylePropertyNames
	{
		/// <summary>
		/// True asks a context popup to check its size constraints once.
		/// </summary>
		public const string CHECK_CONSTRAINTS = "--check-constraints";
	}
}
