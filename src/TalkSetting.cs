using UnityEngine;

/// <summary>
/// Debug switches of the talk: cut the lines, send them without a tap, play the talk again.
/// </summary>
public class TalkSetting : MonoBehaviour
{
	public static TalkSetting Instance
	{
		get { return instance_; }
	}
	
	public bool DebugTalkCut = false;
	public bool DebugTalkAutoSend = false;
	public bool DebugLoop = false;
	
	static TalkSetting instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
}
