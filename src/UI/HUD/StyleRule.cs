using UnityEngine.UIElements;

namespace UI.HUD
{
	/// <summary>
	/// An invisible element that carries one custom style property value into the panel's tree, so
	/// a flag can be set or reset by adding the rule.
	/// </summary>
	public class StyleRule : VisualElement
	{
		public readonly string PropertyName;

		public readonly object Value;

		public StyleRule(string propertyName, object value)
		{
			PropertyName = propertyName;
			Value = value;
			name = "style-rule" + propertyName;
			pickingMode = PickingMode.Ignore;
			style.display = DisplayStyle.None;
		}
	}
}
