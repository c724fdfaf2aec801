using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The talk data: every event by its code, and the message texts by message ID.
/// </summary>
public class TalkEventParser : MonoBehaviour
{
	public static TalkEventParser Instance
	{
		get { return instance_; }
	}
	
	public const int PageLineMax = 3;
	
	public EventParserArray[] Events = new EventParserArray[ 0 ];
	/// <summary>
	/// The text of each message ID; its lines are parted by '\n'.
	/// </summary>
	public string[] Messages = new string[ 0 ];
	
	static TalkEventParser instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
	
	public EventParserArray getEvent( string code)
	{
		foreach( EventParserArray eve in Events)
		{
			if( eve.Code == code)
			{
				return eve;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Adds the message's pages, of at most PageLineMax lines each, to list.
	/// </summary>
	public void getMessageDrawInfo( int msg, ref List< MessageDrawInfo > list)
	{
		string[] lines = Messages[ msg ].Split( '\n');
		for( int i = 0; i < lines.Length; i += PageLineMax)
		{
			int cnt = System.Math.Min( PageLineMax, lines.Length - i);
			MessageDrawInfo info = new MessageDrawInfo();
			info.line = (TalkParam.eMessageWindowType)( cnt - 1);
			info.text = string.Join( "\n", lines, i, cnt);
			list.Add( info);
		}
	}
}

[System.Serializable]
public class EventParserArray
{
	public string Code;
	public TalkEventParam[] EventParam = new TalkEventParam[ 0 ];
	public TalkInitParam InitParam = new TalkInitParam();
}

[System.Serializable]
public class TalkInitParam
{
	public TalkPositioning initPositioning = null;
	public int initHeartType = 0;
}

/// <summary>
/// Where each talker stands at the talk's start (talker, pose and pos of each entry).
/// </summary>
[System.Serializable]
public class TalkPositioning
{
	public TalkEventParam[] Talkers = new TalkEventParam[ 0 ];
	
	/// <summary>
	/// Reserves the places; TalkResources.applyReserve moves the talkers there.
	/// </summary>
	public void applyPositioning()
	{
		foreach( TalkEventParam param in Talkers)
		{
			TalkResources.Instance.reserveTalker( param.talker, param.pose, param.pos);
		}
	}
}

/// <summary>
/// One line of a talk. Talker -2, ePose.Continue, eTalkPosition.Num and eWindowType.Num carry
/// on from the line before.
/// </summary>
[System.Serializable]
public class TalkEventParam
{
	public int talker = -2;
	public TalkParam.ePose pose = TalkParam.ePose.Continue;
	public TalkParam.eTalkPosition pos = TalkParam.eTalkPosition.Num;
	public TalkParam.eWindowType window = TalkParam.eWindowType.Num;
	public int messageID = 0;
	public int effType = 0;
	public int arrowMsgID = -1;
	public TalkParam.eArrowState arrowState = TalkParam.eArrowState.Invalid;
	public int heartType = 0;
	public int addFigureState = 0;
	public int mouthCnt = -1;
	public float fontScale = 1.0f;
}
