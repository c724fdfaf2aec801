using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// What a talk shows: the talkers on stage, the message window, the mask, the arrows and the
/// gargoyle. Talkers come from the loaded talker scenes: objects tagged "Talker", named "Talker"
/// and their number.
/// </summary>
public class TalkResources : MonoBehaviour
{
	public static TalkResources Instance
	{
		get { return instance_; }
	}
	
	public bool debugPartsOperate = false;
	/// <summary>
	/// How long a move, a window, an effect, the arrows or the gargoyle take.
	/// </summary>
	public float AnimeTime = 0.3f;
	/// <summary>
	/// How long a character of a message takes to appear.
	/// </summary>
	public float CharTime = 0.02f;
	public float[] PositionX = { 100.0f, 250.0f, 710.0f, 860.0f };
	
	static TalkResources instance_ = null;
	List< string > loadedScenes_ = new List< string >();
	List< string > setupPose_ = new List< string >();
	List< string > setupTalker_ = new List< string >();
	bool isReserveRefresh_ = false;
	Dictionary< int, GameObject > talkers_ = new Dictionary< int, GameObject >();
	Dictionary< int, TalkParam.ePose > poses_ = new Dictionary< int, TalkParam.ePose >();
	Dictionary< int, TalkParam.eTalkPosition > positions_ = new Dictionary< int, TalkParam.eTalkPosition >();
	List< TalkEventParam > reserve_ = new List< TalkEventParam >();
	int heartType_ = 0;
	bool isActiveSpeak_ = false;
	bool isOpenWindow_ = false;
	TalkParam.eTalkPosition windowPos_ = TalkParam.eTalkPosition.Invalid;
	TalkParam.eWindowType windowType_ = TalkParam.eWindowType.Invalid;
	float speakEnd_ = 0.0f;
	ScreenColor mask_ = new ScreenColor();
	bool isMaskFront_ = false;
	int readyArrowMsgID_ = -1;
	float arrowEnd_ = 0.0f;
	bool isShowGargoyle_ = false;
	float gargoyleEnd_ = 0.0f;
	EventSendMessage sendMessage_ = null;
	
	void Awake()
	{
		instance_ = this;
		sendMessage_ = gameObject.AddComponent< EventSendMessage >();
	}
	
	/// <summary>
	/// A loaded talker scene is set up over two frames, its poses and then its talkers; a reserved
	/// refresh lets every talker scene go.
	/// </summary>
	void Update()
	{
		if( setupTalker_.Count > 0)
		{
			foreach( GameObject obj in GameObject.FindGameObjectsWithTag( "Talker"))
			{
				talkers_[ int.Parse( obj.name.Substring( "Talker".Length)) ] = obj;
			}
			setupTalker_.Clear();
		}
		setupTalker_.AddRange( setupPose_);
		setupPose_.Clear();
		
		if( isReserveRefresh_ == true)
		{
			foreach( GameObject obj in talkers_.Values)
			{
				Destroy( obj);
			}
			talkers_.Clear();
			poses_.Clear();
			positions_.Clear();
			loadedScenes_.Clear();
			isReserveRefresh_ = false;
		}
	}
	
	//--------------------------------------+
	//  Talker scenes
	//--------------------------------------+
	public bool isLoadedTalkerScene( string scene)
	{
		return loadedScenes_.Contains( scene);
	}
	
	public void addSetupTalkerScene( string scene)
	{
		loadedScenes_.Add( scene);
		setupPose_.Add( scene);
	}
	
	public bool isSetupPoseFinish()
	{
		return setupPose_.Count == 0;
	}
	
	public bool isSetupTalkerFinish()
	{
		return setupTalker_.Count == 0;
	}
	
	public void reserveRefresh()
	{
		isReserveRefresh_ = true;
	}
	
	//--------------------------------------+
	//  Talkers on stage
	//--------------------------------------+
	public bool isContainsTalker( int talker, TalkParam.ePose pose, TalkParam.eTalkPosition pos)
	{
		return talkers_.ContainsKey( talker);
	}
	
	/// <summary>
	/// Puts the talker at pos with pose; a change takes AnimeTime unless bQuick.
	/// </summary>
	public IEnumerator setTalkerToAction( int talker, TalkParam.ePose pose, TalkParam.eTalkPosition pos, int effType, bool bQuick)
	{
		bool bChange = getTalkPose( talker) != pose || getTalkPos( talker) != pos;
		poses_[ talker ] = pose;
		positions_[ talker ] = pos;
		Vector3 objPos = talkers_[ talker ].transform.position;
		talkers_[ talker ].transform.position = new Vector3( PositionX[ (int)pos ], objPos.y, objPos.z);
		Debug.Log( "Talker" + talker + " " + pose + " at " + pos);
		if( bChange == true && bQuick == false)
		{
			yield return new WaitForSeconds( AnimeTime);
		}
	}
	
	public TalkParam.ePose getTalkPose( int talker)
	{
		return poses_.ContainsKey( talker) ? poses_[ talker ] : TalkParam.ePose.Invalid;
	}
	
	public TalkParam.eTalkPosition getTalkPos( int talker)
	{
		return positions_.ContainsKey( talker) ? positions_[ talker ] : TalkParam.eTalkPosition.Invalid;
	}
	
	public void reserveTalker( int talker, TalkParam.ePose pose, TalkParam.eTalkPosition pos)
	{
		TalkEventParam param = new TalkEventParam();
		param.talker = talker;
		param.pose = pose;
		param.pos = pos;
		reserve_.Add( param);
	}
	
	/// <summary>
	/// Moves the loaded talkers to their reserved places.
	/// </summary>
	public IEnumerator applyReserve( bool bQuick)
	{
		TalkEventParam[] reserve = reserve_.ToArray();
		reserve_.Clear();
		foreach( TalkEventParam param in reserve)
		{
			if( isContainsTalker( param.talker, param.pose, param.pos) == true)
			{
				yield return StartCoroutine( setTalkerToAction( param.talker, param.pose, param.pos, 0, bQuick));
			}
		}
	}
	
	public IEnumerator slideOutAll( bool bQuick)
	{
		bool bOnStage = positions_.Count > 0;
		positions_.Clear();
		if( bOnStage == true && bQuick == false)
		{
			yield return new WaitForSeconds( AnimeTime);
		}
	}
	
	public IEnumerator waitUpdateEffect( int talker, TalkParam.eTalkPosition pos, int effType)
	{
		if( effType != 0)
		{
			Debug.Log( "Effect " + effType + " at " + pos);
			yield return new WaitForSeconds( AnimeTime);
		}
	}
	
	public void setHeartbeat( int heartType)
	{
		heartType_ = heartType;
	}
	
	//--------------------------------------+
	//  Message window
	//--------------------------------------+
	public void setActiveSpeak( bool bActive)
	{
		isActiveSpeak_ = bActive;
	}
	
	public void closeMessageWindowQuick()
	{
		isOpenWindow_ = false;
	}
	
	/// <summary>
	/// Opens the window at the talker's side; opening or moving it takes AnimeTime.
	/// </summary>
	public IEnumerator setWindow( TalkParam.eTalkPosition pos, TalkParam.eWindowType type, WindowArrowPoseParam arrow)
	{
		bool bOpen = isOpenWindow_ == false || windowPos_ != pos || windowType_ != type;
		isOpenWindow_ = true;
		windowPos_ = pos;
		windowType_ = type;
		if( bOpen == true)
		{
			yield return new WaitForSeconds( AnimeTime);
		}
	}
	
	public void getTalkerPoseArrowOffset( int talker, TalkParam.ePose pose, ref WindowArrowPoseParam param)
	{
		if( talkers_.ContainsKey( talker))
		{
			param.offset = talkers_[ talker ].transform.position;
		}
	}
	
	public void getMessageInfo( int msg, ref List< MessageDrawInfo > list)
	{
		TalkEventParser.Instance.getMessageDrawInfo( msg, ref list);
	}
	
	/// <summary>
	/// Shows the page at the talker's side; it is spoken a character at a time.
	/// </summary>
	public void startSpeak( MessageDrawInfo info, TalkParam.eTalkPosition pos, int mouthCnt, bool bVoice, float fontScale)
	{
		speakEnd_ = Time.time + info.text.Length * CharTime;
		Debug.Log( "Talk " + pos + " mouth " + mouthCnt + ( bVoice ? " voice" : "") + ": " + info.text);
	}
	
	public bool isSpeaking()
	{
		return Time.time < speakEnd_;
	}
	
	/// <summary>
	/// Waits for the player's tap on BlockAllIcon.
	/// </summary>
	public IEnumerator waitSendIcon()
	{
		sendMessage_.setCamera( GameObject.Find( "OrthoCamera").camera);
		yield return EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( gameObject, sendMessage_));
	}
	
	//--------------------------------------+
	//  Mask and block
	//--------------------------------------+
	public IEnumerator setMask( bool bOn, float time)
	{
		return mask_.fadeTo( bOn ? 1.0f : 0.0f, time);
	}
	
	public void setupMaskPos()
	{
		isMaskFront_ = true;
	}
	
	public void resetMaskPos()
	{
		isMaskFront_ = false;
	}
	
	public void setupBlockPos()
	{
		BlockAllIcon.Instance.block( true);
	}
	
	public void resetBlockPos()
	{
		BlockAllIcon.Instance.block( false);
	}
	
	//--------------------------------------+
	//  Arrows and gargoyle
	//--------------------------------------+
	public void readySetArrows( TalkArrows.eTeam team, int arrowMsgID)
	{
		readyArrowMsgID_ = arrowMsgID;
	}
	
	public void actionArrows( TalkArrows.eTeam team, TalkParam.eArrowState state, int heartType, int addFigureState)
	{
		Debug.Log( "Arrows " + team + " " + state + " " + readyArrowMsgID_);
		arrowEnd_ = Time.time + AnimeTime;
	}
	
	public bool isPlayingArrows()
	{
		return Time.time < arrowEnd_;
	}
	
	public void resetAllArrow()
	{
		readyArrowMsgID_ = -1;
		arrowEnd_ = 0.0f;
	}
	
	public bool isShowingGargoyle()
	{
		return isShowGargoyle_;
	}
	
	public void showGargoyleAll()
	{
		isShowGargoyle_ = true;
		gargoyleEnd_ = Time.time + AnimeTime;
	}
	
	public void hiddenGargoyle()
	{
		isShowGargoyle_ = false;
		gargoyleEnd_ = Time.time + AnimeTime;
	}
	
	public bool isPlayingAnimGargoyle()
	{
		return Time.time < gargoyleEnd_;
	}
}
