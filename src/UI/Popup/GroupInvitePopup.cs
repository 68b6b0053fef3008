/*
 * A confirm popup type with no behavior beyond that of ConfirmPopup.
 */
using UI.Core;

namespace UI.Popup
{
	public class GroupInvitePopup : ConfirmPopup
	{
	}
}
