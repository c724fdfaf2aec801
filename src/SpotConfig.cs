using UnityEngine;

public static class SpotConfig
{
	/// <summary>
	/// The spot's main camera object, found by its name.
	/// </summary>
	public static GameObject getMainCamera()
	{
		return GameObject.Find( "MainCamera");
	}
}
