/*
 * The kinds of atmosphere value: none, oxygen, temperature or pressure.
 */
namespace Gameplay.Atmosphere
{
	public enum AtmosphereType
	{
		None,
		Oxygen,
		Temperature,
		Pressure
	}
}
