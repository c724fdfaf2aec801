using UnityEngine;

public enum eSceneSetter
{
	Title,
	DataSelect,
	Shop,
	MysterySelect,
	Main,
}

public static class Scene
{
	/// <summary>
	/// A scene is registered under its setter's name.
	/// </summary>
	public static string getSceneName( eSceneSetter scene)
	{
		return scene.ToString();
	}
}
