/*
 * Shows a platform icon as this element's Background, taken from
 * PlatformManager.Instance.platformIcons and indexed by the PlatformIcons value. On attach, the
 * icon comes from the element's platform-icon prefixed class, parsed case-insensitively. SetIcon
 * chooses the icon explicitly and drops the platform-icon class.
 */
using PlatformSystem;
using System;
using UnityEngine;
using UnityEngine.UIElements;

public partial class PlatformIcon : StateVE
{
	public const string PLATFORM_ICON_STYLE = "platform-icon";

	public PlatformIcon() : base()
	{
		this.RegisterCallback<AttachToPanelEvent>(Setup);
		schedule.Execute(() =>
		{
			Log(this.GetClasses(), true);
		}).StartingIn(1000);
	}

	public void Setup(AttachToPanelEvent evt)
	{
		string type = this.GetClassNameWithoutPrefix("platform-icon");
		if (Enum.TryParse(type, true, out PlatformIcons icon))
		{
			Log($"Setting icon to {type} ({icon})");
			// The array must follow the PlatformIcons enum order, because the enum's integer value
			// is the index.
			Background = PlatformManager.Instance.platformIcons[(int)icon];
		}
	}

	public void SetIcon(PlatformIcons icon)
	{
		Log($"Setting icon to {icon}");
		RemoveFromClassList(PLATFORM_ICON_STYLE);
		Background = PlatformManager.Instance.platformIcons[(int)icon];
	}

	public void SetIcon(PlatformAbstractionLayer.Platform platform)
	{
		// Win, PS and Xbox map to their own icons; any other platform falls back to PC.
		PlatformIcons icon = platform switch
		{
			PlatformAbstractionLayer.Platform.Win => PlatformIcons.PC,
			PlatformAbstractionLayer.Platform.PS => PlatformIcons.Playstation,
			PlatformAbstractionLayer.Platform.Xbox => PlatformIcons.Xbox,
			_ => PlatformIcons.PC
		};
		Log($"Setting icon to {icon}");
		RemoveFromClassList(PLATFORM_ICON_STYLE);
		Background = PlatformManager.Instance.platformIcons[(int)icon];
	}
}
