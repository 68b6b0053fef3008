namespace UI.Popup
{
	/// <summary>
	/// Showing the link popup: it comes up above the other documents and goes on top of its
	/// navigator's stack, whose pop deactivates it again.
	/// </summary>
	public partial class LinkPopupController
	{
		public void Open()
		{
			gameObject.SetActive(true);
			doc.sortingOrder = 255;
			doc.rootVisualElement.visible = true;
			popupNav.PushLast(this);
		}
	}
}
