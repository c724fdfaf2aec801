using UnityEngine;
using System.Collections;

/// <summary>
/// The screen flash: its colour at a strength that fades in and out.
/// </summary>
public static class Flash
{
	static Color color_ = new Color( 1.0f, 1.0f, 1.0f, 1.0f);
	static ScreenColor plane_ = new ScreenColor();
	
	public static void setColor( Color color)
	{
		color_ = color;
	}
	
	/// <summary>
	/// The colour on screen: the set colour at the flash's present strength.
	/// </summary>
	public static Color getColor()
	{
		return new Color( color_.r, color_.g, color_.b, color_.a * plane_.color.a);
	}
	
	/// <summary>
	/// Fades in (bIn) or out to the strength alpha over time.
	/// </summary>
	public static IEnumerator flash( bool bIn, float alpha, float time)
	{
		return plane_.fadeTo( alpha, time);
	}
}
