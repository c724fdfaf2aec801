using UnityEngine;

public static class MainSetting
{
	/// <summary>
	/// The scene's title icon, or null when it has none.
	/// </summary>
	public static EventTitleButton getTitleIcon()
	{
		return Object.FindObjectOfType( typeof( EventTitleButton)) as EventTitleButton;
	}
}
