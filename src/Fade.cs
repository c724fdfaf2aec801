using UnityEngine;
using System.Collections;

/// <summary>
/// A full-screen plane of one colour whose alpha moves to a target over a time.
/// </summary>
public class ScreenColor
{
	public Color color = new Color( 0.0f, 0.0f, 0.0f, 0.0f);
	
	public IEnumerator fadeTo( float alpha, float time)
	{
		float from = color.a;
		float t = 0.0f;
		while( color.a != alpha)
		{
			yield return null;
			t += Time.deltaTime;
			color.a = t >= time ? alpha : from + ( alpha - from) * t / time;
		}
	}
}

/// <summary>
/// The screen fade: clear at alpha 0, covered at alpha 1.
/// </summary>
public static class Fade
{
	static ScreenColor plane_ = new ScreenColor();
	
	public static void setColor( Color color)
	{
		plane_.color = color;
	}
	
	public static Color getColor()
	{
		return plane_.color;
	}
	
	public static bool isClear()
	{
		return plane_.color.a <= 0.0f;
	}
	
	public static IEnumerator startFadeOut( float time)
	{
		return plane_.fadeTo( 1.0f, time);
	}
	
	public static IEnumerator startFadeIn( float time)
	{
		return plane_.fadeTo( 0.0f, time);
	}
}
