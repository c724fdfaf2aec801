/*
 * Holds one main game state in a static field shared by every caller, starting at Spot.
 */
using UnityEngine;

public enum eMainState
{
	Spot,
	Prolougue1,
	Prolougue2,
	Battle,
}

public static class MainStateMng
{
	static eMainState state_ = eMainState.Spot;
	
	public static eMainState getState()
	{
		return state_;
	}
	
	public static void setState( eMainState state)
	{
		state_ = state;
	}
}
