using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The system window, where the radio lines are shown.
/// </summary>
public class SystemWindow : MonoBehaviour
{
	public static SystemWindow Instance
	{
		get { return instance_; }
	}
	
	public float CharTime = 0.02f;
	
	static SystemWindow instance_ = null;
	bool isShow_ = false;
	bool isSendIcon_ = false;
	
	void Awake()
	{
		instance_ = this;
	}
	
	public bool isShowing()
	{
		return isShow_;
	}
	
	public void setShow( bool bShow)
	{
		isShow_ = bShow;
		isSendIcon_ = false;
	}
	
	public void getMessageDrawInfo( int msg, ref List< MessageDrawInfo > list)
	{
		TalkEventParser.Instance.getMessageDrawInfo( msg, ref list);
	}
	
	/// <summary>
	/// Types the page out a character at a time.
	/// </summary>
	public IEnumerator drawMessageByInfo( MessageDrawInfo info)
	{
		isSendIcon_ = false;
		Debug.Log( "Radio: " + info.text);
		yield return new WaitForSeconds( info.text.Length * CharTime);
	}
	
	public void drawSendIcon()
	{
		isSendIcon_ = true;
	}
}
