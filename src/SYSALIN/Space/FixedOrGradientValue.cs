/*
 * Either a fixed value or a gradient value, chosen by valueType.
 */
namespace SYSALIN.Space
{
	[System.Serializable]
	public struct FixedOrGradientValue
	{
		public enum Type
		{
			Fixed,
			Gradient
		}

		public Type valueType;
		public float fixedValue;
		public float gradientValue;
	}
}
