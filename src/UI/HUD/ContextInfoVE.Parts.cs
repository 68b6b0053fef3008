using UnityEngine.UIElements;

namespace UI.HUD
{
	public partial class ContextInfoVE
	{
		public new class UxmlFactory : UxmlFactory<ContextInfoVE, UxmlTraits> { }

		public ContextInfoVE()
		{
			RegisterCallback<AttachToPanelEvent>(OnAttachToPanel);
		}

		/// <summary>
		/// Takes the parts its layout gives it (header, body, subtitle, icon, tags, modifiers,
		/// recyclability) once it is on a panel, then sets up; one made without a layout keeps none.
		/// </summary>
		public void OnAttachToPanel(AttachToPanelEvent evt)
		{
			header ??= this.Q<Label>("header");
			body ??= this.Q<Label>("body");
			subTitle ??= this.Q<Label>("subtitle");
			icon ??= this.Q("icon");
			tagsContainer ??= this.Q("tags");
			modifierContainer ??= this.Q("modifiers");
			RecyclabilityState ??= this.Q<StateVE>("recyclability");
			if (tagsContainer != null && modifierContainer != null)
			{
				Setup(evt);
			}
		}
	}
}
