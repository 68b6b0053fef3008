using SYSALIN.Ship.Modules;
using UnityEngine.UIElements;

namespace UI.HUD
{
	/// <summary>
	/// The module description panel of the overseer view: the element that says which module the
	/// context popups describe, and so provides their stat modifiers.
	/// </summary>
	public class OverseerModuleDescription : VisualElement
	{
		public CellModule Module;

		public OverseerModuleDescription()
		{
		}

		public OverseerModuleDescription(CellModule module)
		{
			Module = module;
		}
	}
}
