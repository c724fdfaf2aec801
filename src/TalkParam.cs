/*
 * Enums and small data holders shared by the talk code, with helpers that sort window types and
 * positions into radio or not, and right side or not.
 */
using UnityEngine;

public class TalkParam
{
	public enum ePose
	{
		Invalid = -1,
		Normal,
		Smile,
		Angry,
		Surprise,
		Continue,
	}
	
	/// <summary>
	/// LeftBack to RightBack (0 to 3) index TalkResources.PositionX, which holds four x positions.
	/// </summary>
	public enum eTalkPosition
	{
		Invalid = -1,
		LeftBack,
		LeftFront,
		RightFront,
		RightBack,
		Num,
	}
	
	public enum eWindowType
	{
		Invalid = -1,
		Normal,
		Think,
		Radio,
		RadioNoise,
		Num,
	}
	
	/// <summary>
	/// TalkEventParser casts a page's line count minus one to this, so a 2-line page is Line2;
	/// PageLineMax of 3 matches the three values here.
	/// </summary>
	public enum eMessageWindowType
	{
		Line1,
		Line2,
		Line3,
	}
	
	public enum eArrowState
	{
		Invalid = -1,
		Up,
		Down,
	}
	
	public static bool isRadioWindow( eWindowType type)
	{
		return type == eWindowType.Radio || type == eWindowType.RadioNoise;
	}
	
	/// <summary>
	/// Only the two radio types map to a sound; any other type gives Invalid, which SESetting.play
	/// skips.
	/// </summary>
	public static eSE getRadioSE( eWindowType type)
	{
		if( type == eWindowType.Radio)
		{
			return eSE.Radio;
		}
		if( type == eWindowType.RadioNoise)
		{
			return eSE.RadioNoise;
		}
		return eSE.Invalid;
	}
	
	/// <summary>
	/// The back and front positions on the right count alike; everything else, Invalid and Num
	/// included, gives false.
	/// </summary>
	public static bool isRightPos( eTalkPosition pos)
	{
		return pos == eTalkPosition.RightFront || pos == eTalkPosition.RightBack;
	}
}

[System.Serializable]
public class TalkInterruptParam
{
	public enum eInterruptType
	{
		Inter01_PrevTalkEvent,
		Inter02_StartEvent,
		Inter03_BeforeSetPositioning,
		Inter04_BeforeShowWindow,
		Inter05_BeforeSpeaking,
		Inter06_Speaking,
		Inter07_BeforeSendMessage,
		Inter08_BeforeNextPositioning,
		Inter09_BeforeEndCloseWindow,
		Inter10_BeforeEndSlideOut,
		Inter11_EndEvent,
		Inter12_AfterTalkEvent,
	}
	
	public eInterruptType InterrupType;
	public int InterrupMsgID = -1;
	public EventItemBase EventBase;
	public bool ForceHiddenWindow = false;
}

public class MaskParam
{
	public enum eSettingType
	{
		On,
		Off,
		NoCare,
	}
}

[System.Serializable]
public class SlidePhotoSetting
{
	public int InterrupInMsgID = -1;
	public int InterrupOutMsgID = -1;
	public GameObject PhotoObj;
}

/// <summary>
/// One page of a message.
/// </summary>
public class MessageDrawInfo
{
	public TalkParam.eMessageWindowType line;
	public string text;
}

/// <summary>
/// Where the message window's arrow points: at the talker.
/// </summary>
public class WindowArrowPoseParam
{
	public Vector3 offset = Vector3.zero;
}

public class TalkArrows
{
	public enum eTeam
	{
		Player,
		Criminal,
	}
}
