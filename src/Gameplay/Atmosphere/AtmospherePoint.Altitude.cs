namespace Gameplay.Atmosphere
{
	public partial class AtmospherePoint
	{
		/// <summary>
		/// How high the point stands: its world height.
		/// </summary>
		public float _altitude => transform.position.y;
	}
}
