/*
 * Applies one picking mode to the elements returned by this controller's query, skipping any with
 * the picking-mode-setter-ignore class. Setup does the work and takes an AttachToPanelEvent,
 * though it reads nothing from it. The PickingModeTarget setter calls Setup, so a new target
 * applies at once, including when UXML Init sets the value.
 */
using FMODUnity;
using System.Runtime.CompilerServices;
using UnityEngine.UIElements;

public class PickingModeController : VisualElement
{
	public const string PICKING_MODE_SETTER_IGNORE = "picking-mode-setter-ignore";

	public PickingMode _pickingMode;
	public PickingMode PickingModeTarget { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pickingMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _pickingMode = value; Setup(null); } }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Setup(AttachToPanelEvent evt)
	{
		this.Query<VisualElement>().Where(ve => !ve.ClassListContains(PICKING_MODE_SETTER_IGNORE)).ForEach(ve => ve.pickingMode = PickingModeTarget);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CacheHitLayer()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RaiseElement(VisualElement ve)
	{
	}

	public new class UxmlTraits : VisualElement.UxmlTraits
	{
		// Initialize the property descriptions with custom default values and reasonable restrictions
		public UxmlEnumAttributeDescription<PickingMode> PickingModeTarget = new() { name = "picking-mode-target", defaultValue = PickingMode.Position };

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
		{
			base.Init(ve, bag, cc);

			// set the values of your C# object here, like this:
			var pc = ve as PickingModeController;
			// Assigning through the property rather than the field makes Setup run during Init,
			// over the elements present at that moment.
			pc.PickingModeTarget = PickingModeTarget.GetValueFromBag(bag, cc);
		}
	}
}
