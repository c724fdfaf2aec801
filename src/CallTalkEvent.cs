/*
 * Plays one scripted conversation: it looks up the parsed event by its code, optionally loads
 * talker scenes, then walks each message entry. For each entry it positions the speaker, shows
 * either the normal talk window or the system (radio) window, waits for the player to send, and
 * runs arrow and slide-photo effects. Start resolves the shared singletons and the parser by
 * polling once per frame, and can prefix the event code with the current mystery number.
 * Configured interrupt events fire at numbered hook points, some only when their message ID
 * matches the current entry. A static counter of running talk events makes the outermost call
 * alone do background, title-icon and final cleanup work.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Talk/CallEvent")]
public class CallTalkEvent : EventItemBase
{
	
	/// <summary>
	/// Passed as the message ID for hooks not tied to a message; because it is negative,
	/// playInterrput runs every entry of the hook type without comparing IDs.
	/// </summary>
	private const int NoCheckInterruptMsgID = -1;
	
	/// <summary>
	/// Key passed to the parser. When AutoAttachMysteryID is true it becomes "ev" + three-digit
	/// (mystery ID + 1) + "_" + code, so mystery ID 4 and code "talk" give "ev005_talk".
	/// </summary>
	public string EventCode = string.Empty;
	public bool AutoAttachMysteryID = true;
	public string Comment;
	/// <summary>
	/// NoCare skips the mask step; On and Off call setMask with true or false over 0.15 seconds, at
	/// the start and end of each pass.
	/// </summary>
	public MaskParam.eSettingType SetStartMask = MaskParam.eSettingType.On;
	public MaskParam.eSettingType SetEndMask = MaskParam.eSettingType.Off;
	/// <summary>
	/// Scanned in array order by playInterrput; every entry whose type (and, where required,
	/// message ID) matches runs, one after another.
	/// </summary>
	public TalkInterruptParam[] Interrupt;
	public bool IsBlockAllIcon = false;
	/// <summary>
	/// Each name is loaded from an asset bundle before the talk only if the talk resources do not
	/// report it as loaded yet.
	/// </summary>
	public string[] LoadAsyncSceneNames;
	/// <summary>
	/// An entry slides its photo in when InterrupInMsgID equals the current message ID, and out
	/// when InterrupOutMsgID does.
	/// </summary>
	public SlidePhotoSetting[] SlidePhoto;
	/// <summary>
	/// The slide animations come from the cached copies these objects provide through
	/// MainStartCache, not from the objects themselves.
	/// </summary>
	public GameObject SlideInTemplateObj;
	public GameObject SlideOutTemplateObj;
	
	private EventPlayAnimation SlideInTemplate;
	private EventPlayAnimation SlideOutTemplate;
	private TalkEventParser resource;
	private TalkResources talkResource;
	
	private QuestionModeTop qModeTop;
	/// <summary>
	/// Number of play calls in progress across all instances. A value of 1 marks the outermost
	/// talk, which alone renders and hides the background, moves the title icon, closes windows at
	/// the end and reserves a refresh.
	/// </summary>
	private static int s_CallEventCnt = 0;
	
	private RenderBG BG;
	private Camera orthoCamera;
	private Camera persCamera;
	
	/// <summary>
	/// Returns the first TalkEventParser found on an object tagged "MainStatic", or null when none
	/// exists yet; Start calls it again each frame until it succeeds.
	/// </summary>
	private TalkEventParser getParser()
	{
		TalkEventParser result = null;
		GameObject[] objList = GameObject.FindGameObjectsWithTag("MainStatic");
		foreach( GameObject obj in objList)
		{
			result = obj.GetComponent<TalkEventParser>();
			if( result != null)
			{
				break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// First attempt to fetch the parser, singletons and the "OrthoCamera" object; any that are
	/// still null are retried by Start.
	/// </summary>
	void Awake()
	{
		resource = getParser();
		talkResource = TalkResources.Instance;
		
		BG = RenderBG.Instance;
		GameObject ortho = GameObject.Find("OrthoCamera");
		orthoCamera = ortho != null ? ortho.camera : null;
		
		qModeTop = QuestionModeTop.instance;
	}
	
	/// <summary>
	/// Waits in order for the parser, talk resources, background renderer and ortho camera, then
	/// applies the mystery prefix and resolves the slide templates.
	/// </summary>
	IEnumerator Start()
	{
		while( resource == null)
		{
			resource = getParser();
			yield return null;
		}
		
		while( talkResource == null)
		{
			yield return null;
			talkResource = TalkResources.Instance;
		}
		
		while( BG == null)
		{
			yield return null;
			BG = RenderBG.Instance;
		}
		
		while( orthoCamera == null)
		{
			yield return null;
			GameObject ortho = GameObject.Find("OrthoCamera");
			orthoCamera = ortho != null ? ortho.camera : null;
		}
		
		if( AutoAttachMysteryID == true)
		{
			// The mystery ID is read only once save data exists; there is no fallback ID here.
			while( !SaveDataMediator.Instance )
			{
				yield return null;
			}
			
			int id = SaveDataMediator.Instance.getCurrentSelectMysteryID() + 1;
			EventCode = "ev" + id.ToString( "D3" ) + "_" + EventCode;
		}
		
		if( SlideInTemplateObj != null)
		{
			GameObject obj = SlideInTemplateObj.GetComponent< MainStartCache >().getCacheObj();
			SlideInTemplate = obj.GetComponent< EventPlayAnimation >();
		}
		
		if( SlideOutTemplateObj != null)
		{
			SlideOutTemplate = SlideOutTemplateObj.GetComponent< MainStartCache >().getCacheObj().GetComponent< EventPlayAnimation >();
		}
	}
	
	/// <summary>
	/// Sets EventCode from a bare name. If save data is not available yet the ID part is 0, giving
	/// "ev000_" + name.
	/// </summary>
	public void setEventDirect( string eve_name)
	{
		if( AutoAttachMysteryID == true)
		{
			int id = 0;
			if( SaveDataMediator.Instance )
			{
				id = SaveDataMediator.Instance.getCurrentSelectMysteryID() + 1;
			}
			EventCode = "ev" + id.ToString( "D3" ) + "_" + eve_name;
		}
		else
		{
			EventCode = eve_name;
		}
	}
	
	/// <summary>
	/// Counts up, optionally blocks all icons, fires Inter01, waits for resources, loads scenes,
	/// runs StartTalk, fires Inter12, unblocks and counts down. A missing or empty event skips the
	/// talk, but both interrupts still run.
	/// </summary>
	public override IEnumerator play( GameObject obj)
	{
		// Incremented before the first yield, so talk events started from this one's interrupts
		// see a count above 1.
		s_CallEventCnt++;
		if( IsBlockAllIcon == true)
		{
			BlockAllIcon.Instance.block( true);
		}
		// Inter01 runs before the resource waits, so it can play before the parser is found.
		yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter01_PrevTalkEvent, NoCheckInterruptMsgID));
		
		//メインのロードを待つ
		while( resource == null)
		{
			Debug.LogWarning("Not Set TalkerEventParser");
			yield return null;
		}
		
		while( talkResource == null)
		{
			yield return null;
			talkResource = TalkResources.Instance;
		}
		
		EventParserArray event_param = resource.getEvent( EventCode);
		// Becomes true only if this call loaded at least one scene.
		bool bRefresh = false;
		if( event_param != null && event_param.EventParam.Length > 0)
		{
			Debug.Log( "Start TalkEvent " + EventCode);
			if( LoadAsyncSceneNames != null && LoadAsyncSceneNames.Length > 0)
			{
				Debug.Log("Start Talker Load " + Time.realtimeSinceStartup);
				foreach( string scene_name in LoadAsyncSceneNames)
				{
					if( talkResource.isLoadedTalkerScene( scene_name) == false)
					{
						Debug.Log("Load " + scene_name + " Scene ");
						bRefresh = true;
						yield return StartCoroutine( AssetBundleManager.Instance.loadSceneFromAssetBundle( scene_name, true));
						talkResource.addSetupTalkerScene( scene_name);
					}
				}
				// After loading, the talk waits until both pose and talker setup report finished.
				while( talkResource.isSetupPoseFinish() == false)
				{
					yield return null;
				}
				
				while( talkResource.isSetupTalkerFinish() == false)
				{
					yield return null;
				}
				Debug.Log("Finish Talker Load " + Time.realtimeSinceStartup);
			}
			yield return EventPlayer.Instance.StartCoroutine( StartTalk( event_param));
		}
		
		yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter12_AfterTalkEvent, NoCheckInterruptMsgID));
		
		if( IsBlockAllIcon == true)
		{
			BlockAllIcon.Instance.block( false);
		}
		
		// A refresh is reserved only by the outermost call, and only if it loaded a scene itself.
		if( s_CallEventCnt == 1 && bRefresh == true)
		{
			talkResource.reserveRefresh();
		}
		s_CallEventCnt--;
	}
	
	/// <summary>
	/// A negative msg runs every entry of the type; msg 0 or more runs only entries whose
	/// InterrupMsgID equals it. Before each run it waits for the card log scroll list to close. An
	/// EventFade with FadeOut true resets block positions before the event, and FadeOut false sets
	/// them up again after it.
	/// </summary>
	IEnumerator playInterrput(TalkInterruptParam.eInterruptType type, int msg)
	{
		if( Interrupt != null && Interrupt.Length > 0)
		{
			foreach( TalkInterruptParam inter in Interrupt)
			{
				if( inter.InterrupType == type && inter.EventBase != null)
				{
					bool bPlay = false;
					if( msg >= 0)
					{
						if( inter.InterrupMsgID == msg)
						{
							//メッセージウインドウを敵に非表示。
							if( inter.ForceHiddenWindow == true)
							{
								talkResource.closeMessageWindowQuick();
								talkResource.setActiveSpeak( false);
								// Only the message-matched case also hides the system window and
								// restores the title icon's Z.
								if( SystemWindow.Instance.isShowing() == true)
								{
									resetTitleIconZWhenRadioWindow();
									SystemWindow.Instance.setShow( false);
								}
							}
							
							while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
							{
								yield return null;
							}
							
							bPlay = true;
						}
					}
					else
					{
						//メッセージウインドウを敵に非表示。
						if( inter.ForceHiddenWindow == true)
						{
							talkResource.closeMessageWindowQuick();
							talkResource.setActiveSpeak( false);
						}
						while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
						{
							yield return null;
						}
						
						bPlay = true;
					}
					
					if( bPlay == true)
					{
						EventFade fadeScript = inter.EventBase.GetComponent< EventFade >();
						if( fadeScript != null && fadeScript.FadeOut == true)
						{
							Debug.Log("Call Talk Event Interrput talkResource.resetBlockPos() [" + name + "] Interrput Event [" + inter.EventBase.name + "]");
							talkResource.resetBlockPos();
						}
						
						yield return EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( gameObject, inter.EventBase));
						
						if( fadeScript != null && fadeScript.FadeOut == false)
						{
							Debug.Log("Call Talk Event Interrput talkResource.setupBlockPos() [" + name + "] Interrput Event [" + inter.EventBase.name + "]");
							talkResource.setupBlockPos();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Carries speaker settings over from the previous message. talker -2 keeps the previous
	/// talker, or 1 if there is none. Pose Continue uses the talker's current pose. Position Num
	/// uses the talker's current position, or RightFront if that is Invalid. Window Num keeps the
	/// previous type, or Normal if there is none. For example, a first entry with talker -2 and
	/// position Num gives talker 1 at getTalkPos(1).
	/// </summary>
	void checkContinueParam( TalkEventParam param, ref int talker, ref TalkParam.ePose pose, ref TalkParam.eTalkPosition talk_pos, ref TalkParam.eWindowType window_type)
	{
		if( param.talker == -2)
		{
			if( talker == -1)
			{
				talker = 1;
			}
		}
		else
		{
			talker = param.talker;
		}
		
		if( param.pose == TalkParam.ePose.Continue)
		{
			pose = talkResource.getTalkPose( talker);
		}
		else
		{
			pose = param.pose;
		}
		
		if( param.pos == TalkParam.eTalkPosition.Num)
		{
			talk_pos = talkResource.getTalkPos( talker);
			if( talk_pos == TalkParam.eTalkPosition.Invalid)
			{
				talk_pos = TalkParam.eTalkPosition.RightFront;
			}
		}
		else
		{
			talk_pos = param.pos;
		}
		
		if( param.window == TalkParam.eWindowType.Num)
		{
			if( window_type == TalkParam.eWindowType.Invalid)
			{
				window_type = TalkParam.eWindowType.Normal;
			}
		}
		else
		{
			window_type = param.window;
		}
	}
	
	/// <summary>
	/// Runs the whole talk once, and repeats it while TalkSetting.DebugLoop is true, since loop is
	/// re-read at the end of each pass.
	/// </summary>
	public IEnumerator StartTalk( EventParserArray event_param)
	{
		bool loop = true;
		
		yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter02_StartEvent, NoCheckInterruptMsgID));
		
		while( loop == true)
		{
			//選択肢が表示されている時は終わるまで待つ
			while( SelectWindow.Instance.gameObject.active == true)
			{
				yield return null;
			}
			talkResource.setupMaskPos();
			talkResource.setupBlockPos();
			
			//開始時の真っ暗
			if( SetStartMask != MaskParam.eSettingType.NoCare)
			{
				yield return EventPlayer.Instance.StartCoroutine( talkResource.setMask( SetStartMask == MaskParam.eSettingType.On, 0.15f));
			}
			
			// Only the outermost talk renders the background, using the spot camera as the
			// perspective camera in the Spot state.
			if( s_CallEventCnt == 1)
			{
				//背景描画.
				persCamera = null;
				if( MainStateMng.getState() == eMainState.Spot)
				{
					persCamera = SpotConfig.getMainCamera().camera;
				}
				yield return EventPlayer.Instance.StartCoroutine( BG.renderBG( RenderLayer.eLayer.TalkEvent, orthoCamera, persCamera));
				BG.showBG( orthoCamera, persCamera);
			}
			
			//現在の情報をセットする
			int     talker      = -1;
			int     prevTalker  = -1;
			TalkParam.ePose           pose        = TalkParam.ePose.Invalid;
			TalkParam.eTalkPosition   talk_pos    = TalkParam.eTalkPosition.Invalid;
			TalkParam.eWindowType     window_type = TalkParam.eWindowType.Invalid;
			
			int play_cnt = 0;
			foreach( TalkEventParam param in event_param.EventParam)
			{
				play_cnt++;
				
				// DebugTalkCut stops before the current message is shown, but the closing steps
				// below still run.
				if( TalkSetting.Instance.DebugTalkCut == true)
				{
					break;
				}
				
				bool bQuick = false;
				if( Fade.isClear() == false)
				{
					//フェードを何かの演出でしていた場合は、０フレームで表示しないとおかしくなる。
					bQuick = true;
				}
				
				//初期行動は敵表示とタイトルアイコンポジション関連.
				if( s_CallEventCnt == 1 && play_cnt == 1)
				{
					//位置初期化
					if( event_param.InitParam.initPositioning != null)
					{
						event_param.InitParam.initPositioning.applyPositioning();
					
						EventTitleButton titleIcon = null;
						eMainState nowState = MainStateMng.getState();
						if( nowState == eMainState.Prolougue1 || nowState == eMainState.Prolougue2 || nowState == eMainState.Battle)
						{
							titleIcon = MainSetting.getTitleIcon();
							bool isArrive = SaveDataMediator.Instance.getCurrentMysteryEnvData().IsArriveQuestion;
							if( nowState == eMainState.Prolougue2 && isArrive == true)
							{
								titleIcon = null;
							}
							if( titleIcon != null)
							{
								titleIcon.slide( true);
							}
						}
						yield return EventPlayer.Instance.StartCoroutine( talkResource.applyReserve( bQuick));
						
						if( titleIcon != null)
						{
							yield return EventPlayer.Instance.StartCoroutine( titleIcon.waitEndAnime());
						}
					}
					
					//ハートビート.
					talkResource.setHeartbeat( event_param.InitParam.initHeartType);
				}
				// This ID selects the interrupts, slide photos and message text for the entry.
				int msg = param.messageID;
				
				while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
				{
					yield return null;
				}
				yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter03_BeforeSetPositioning, msg));
				
				//前の会話と同じ情報の引継ぎ
				checkContinueParam( param, ref talker, ref pose, ref talk_pos, ref window_type);
				
				while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
				{
					yield return null;
				}
				//初期行動.
				if( prevTalker != talker)
				{
					talkResource.setActiveSpeak( false);//メッセージを非表示にしておく
					talkResource.closeMessageWindowQuick();
				}
				prevTalker = talker;
				
				// Only talkers the resources report as present are moved into place with their
				// effect.
				if( talkResource.isContainsTalker( talker, pose, talk_pos) == false)
				{
				}
				else
				{
					yield return EventPlayer.Instance.StartCoroutine( talkResource.setTalkerToAction( talker, pose, talk_pos, param.effType, bQuick));
				}
				
				//ウインドウ表示前の割り込み
				yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter04_BeforeShowWindow, msg));
				
				//スライドインイベント
				if( SlidePhoto != null)
				{
					foreach( SlidePhotoSetting photo in SlidePhoto)
					{
						if( photo.InterrupInMsgID == msg)
						{
							// The shared template's first animation target is overwritten for each
							// photo before it plays.
							SlideInTemplate.AnimTarget[0].Target = photo.PhotoObj;
							yield return EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( gameObject, SlideInTemplate));
						}
					}
				}
				
				// Radio window types draw through SystemWindow with a sound effect; other types
				// use the talk window beside the speaker.
				if( TalkParam.isRadioWindow( window_type) == true)
				{
					talkResource.setActiveSpeak( false);//メッセージを非表示にしておく
					talkResource.closeMessageWindowQuick();
					if( SystemWindow.Instance.isShowing() == false)
					{
						// The title icon Z is raised only when the system window goes from hidden
						// to shown.
						setTitleIconZWhenRadioWindow();
						SystemWindow.Instance.setShow( true);
					}
					eSE play_se = TalkParam.getRadioSE( window_type);
					if( play_se != eSE.Invalid)
					{
						SESetting voice = new SESetting( true, play_se);
						voice.play();	
					}
					System.Collections.Generic.List< MessageDrawInfo >	info_list = new System.Collections.Generic.List< MessageDrawInfo >();
					SystemWindow.Instance.getMessageDrawInfo( msg, ref info_list);
					bool bFirstTime = false;
					foreach( MessageDrawInfo info in info_list)
					{
					    yield return EventPlayer.Instance.StartCoroutine( SystemWindow.Instance.drawMessageByInfo( info));
						SystemWindow.Instance.drawSendIcon();
						
						// Only the first chunk readies arrows, fires Inter06, waits for speech and
						// the gargoyle animation, and fires Inter07; later chunks just draw and
						// wait for the send icon.
						if( bFirstTime == false)
						{
							setReadyArrows( talk_pos, param);
							yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter06_Speaking, msg));
							while( talkResource.isSpeaking() == true)
							{
								while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
								{
									yield return null;
								}
								yield return null;
							}
							while( talkResource.isPlayingAnimGargoyle() == true)
							{
								yield return null;
							}
							yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter07_BeforeSendMessage, msg));
						}
						bFirstTime = true;
						
						// With DebugTalkAutoSend set, chunks advance without waiting for the
						// player.
						if( TalkSetting.Instance.DebugTalkAutoSend == false)
						{
							yield return EventPlayer.Instance.StartCoroutine( talkResource.waitSendIcon());
						}
					}
				}
				else
				{
					// Leaving radio mode hides the system window and restores the title icon Z.
					if( SystemWindow.Instance.isShowing() == true)
					{
						resetTitleIconZWhenRadioWindow();
						SystemWindow.Instance.setShow( false);
					}
					
					//データを全部取得
					System.Collections.Generic.List< MessageDrawInfo > info_list = new System.Collections.Generic.List< MessageDrawInfo >();
					talkResource.getMessageInfo( msg, ref info_list);
					bool bFirstTime = false;
					foreach( MessageDrawInfo info in info_list)
					{
						//メッセージ表示
						talkResource.setActiveSpeak( true);//メッセージを表示する前に見えるようにしておく
					
						while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
						{
							yield return null;
						}
					
						// The window arrow offset depends on both the talker and the pose.
						WindowArrowPoseParam window_arrow_param = new WindowArrowPoseParam();
						talkResource.getTalkerPoseArrowOffset( talker, pose, ref window_arrow_param);
					
						yield return EventPlayer.Instance.StartCoroutine( talkResource.setWindow( talk_pos, window_type, window_arrow_param));
						
						yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter05_BeforeSpeaking, msg));
						
						//実際の描画
						int mouth_cnt = getMouthCnt( info.line, param);
						bool play_voice = getPlayVoice( mouth_cnt, param);
						talkResource.startSpeak( info, talk_pos, mouth_cnt, play_voice, param.fontScale);
						if( bFirstTime == false)
						{
							setReadyArrows( talk_pos, param);
							yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter06_Speaking, msg));
							while( talkResource.isSpeaking() == true)
							{
								while( qModeTop != null && qModeTop.isCardLogShowScrollList() == true)
								{
									yield return null;
								}
								yield return null;
							}
							
							while( talkResource.isPlayingAnimGargoyle() == true)
							{
								yield return null;
							}
							yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter07_BeforeSendMessage, msg));
						}
						bFirstTime = true;
						
						if( TalkSetting.Instance.DebugTalkAutoSend == false)
						{
							yield return EventPlayer.Instance.StartCoroutine( talkResource.waitSendIcon());
						}
					}
				}
				//効果更新
				yield return EventPlayer.Instance.StartCoroutine( talkResource.waitUpdateEffect( talker, talk_pos, param.effType));
				
				//矢印再生
				while( talkResource.isPlayingArrows() == true)
				{
					yield return null;
				}
				// A non-negative arrowMsgID triggers arrows for this entry. Speakers on a
				// right-side position act for the Criminal team, others for Player. An Invalid
				// state only logs a warning, but the wait still follows.
				if( param.arrowMsgID >= 0)
				{
					//どちらのプレイヤーか調べる
					TalkArrows.eTeam team = TalkArrows.eTeam.Player;
					if( TalkParam.isRightPos( talk_pos) == true)
					{
						team = TalkArrows.eTeam.Criminal;
					}
					if( param.arrowState == TalkParam.eArrowState.Invalid)
					{
						Debug.LogWarning("Not Set ArrowSetting !! -> " + param.arrowMsgID);
					}
					else
					{
						talkResource.actionArrows( team, param.arrowState, param.heartType, param.addFigureState);
					}
					//矢印が動いている間に待つ
					while( talkResource.isPlayingArrows() == true)
					{
						yield return null;
					}
				}

				//スライドアウトイベント
				if( SlidePhoto != null)
				{
					foreach( SlidePhotoSetting photo in SlidePhoto)
					{
						if( photo.InterrupOutMsgID == msg)
						{
							SlideOutTemplate.AnimTarget[0].Target = photo.PhotoObj;
							yield return EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( gameObject, SlideOutTemplate));
						}
					}
				}
				
				//次の位置に移動させる割り込み
				yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter08_BeforeNextPositioning, msg));
			}
			// ウインドウ消去.
			talkResource.resetAllArrow();
			
			yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter09_BeforeEndCloseWindow, NoCheckInterruptMsgID));
			// Nested talks leave the windows open for the outer one.
			if( s_CallEventCnt == 1)
			{
				talkResource.setActiveSpeak( false);//メッセージを非表示にしておく
				talkResource.closeMessageWindowQuick();
				resetTitleIconZWhenRadioWindow();
				SystemWindow.Instance.setShow( false);
			}
			
			yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter10_BeforeEndSlideOut, NoCheckInterruptMsgID));
			// Only the outermost talk removes the gargoyles, title icon and talkers, and hides the
			// background.
			if( s_CallEventCnt == 1)
			{
				//フェードを何かの演出でしていた場合は、０フレームで表示しないとおかしくなる。
				bool bQuick = false;
				if( Fade.isClear() == false)
				{
					bQuick = true;
				}
				
				//ガーゴイル片づける.
				if( talkResource.isShowingGargoyle() == true)
				{
					while( talkResource.isPlayingAnimGargoyle() == true)
					{
						yield return null;
					}
					talkResource.hiddenGargoyle();
				}
				
				//タイトルアイコンポジション終了.
				EventTitleButton titleIcon = null;
				eMainState nowState = MainStateMng.getState();
				if( nowState == eMainState.Prolougue2 || nowState == eMainState.Battle)		//prologue1は別のコードで制御
				{
					titleIcon = MainSetting.getTitleIcon();
					bool isArrive = SaveDataMediator.Instance.getCurrentMysteryEnvData().IsArriveQuestion;
					if( nowState == eMainState.Prolougue2 && isArrive == true)
					{
						titleIcon = null;
					}
					if( titleIcon != null)
					{
						titleIcon.slide( false);
					}
				}
				
				//全員退場
				yield return EventPlayer.Instance.StartCoroutine( talkResource.slideOutAll( bQuick));
				
				if( titleIcon != null)
				{
					yield return EventPlayer.Instance.StartCoroutine( titleIcon.waitEndAnime());
				}
				
				//カードログを開いていた場合はアイコンを再更新する。
				if( qModeTop != null)
				{
					// Waits for an open card log to close before hiding it.
					while( qModeTop.isShowingSLCardLog() == true)
					{
						yield return null;
					}
					qModeTop.hiddenCardLog( false);
				}
				
				// Hides the background with the same cameras used to show it in this pass.
				talkResource.resetMaskPos();
				talkResource.resetBlockPos();
				BG.hiddenBG( orthoCamera, persCamera);
				
				Debug.Log("All Finish CallTalkEvent = " + name );
			}
			
			//終了時の真っ暗
			if( SetEndMask != MaskParam.eSettingType.NoCare)
			{
				yield return EventPlayer.Instance.StartCoroutine( talkResource.setMask( SetEndMask == MaskParam.eSettingType.On, 0.15f));
			}
			loop = TalkSetting.Instance.DebugLoop;
		}
		
		// Inter11 runs once, after all debug-loop passes.
		yield return EventPlayer.Instance.StartCoroutine( playInterrput( TalkInterruptParam.eInterruptType.Inter11_EndEvent, NoCheckInterruptMsgID));
		
		Debug.Log("Finish CallTalkEvent = " + name );
		
		yield return null;
	}
	
	/// <summary>
	/// Editor menu action: uses the object name as the event code verbatim by turning off the
	/// mystery prefix.
	/// </summary>
	[ContextMenu("Apply GameObject Name")]
	void SetGameObjectName()
	{
		EventCode = name;
		AutoAttachMysteryID = false;
	}
	
	/// <summary>
	/// Pushes the title icon to its radio Z while the system window is shown;
	/// resetTitleIconZWhenRadioWindow undoes it.
	/// </summary>
	void setTitleIconZWhenRadioWindow()
	{
		if( MainSetting.getTitleIcon() != null)
		{
			MainSetting.getTitleIcon().setRadioZ();
		}
	}
	
	void resetTitleIconZWhenRadioWindow()
	{
		if( MainSetting.getTitleIcon() != null)
		{
			MainSetting.getTitleIcon().resetZ();
		}	
	}
	
	/// <summary>
	/// Line1 gives 2 mouth movements, Line2 gives 3, Line3 and above give 4, and anything else
	/// gives 0. A non-negative param.mouthCnt overrides this, so Line2 with -1 gives 3, while Line2
	/// with 5 gives 5.
	/// </summary>
	int getMouthCnt( TalkParam.eMessageWindowType line, TalkEventParam param)
	{
		int mouth_cnt = 0;
		if( line == TalkParam.eMessageWindowType.Line1)
		{
			mouth_cnt += 2;
		}
		else if( line == TalkParam.eMessageWindowType.Line2)
		{
			mouth_cnt += 3;
		}
		else if( line >= TalkParam.eMessageWindowType.Line3)
		{
			mouth_cnt += 4;
		}
		
		//口数補正
		if( param.mouthCnt >= 0)
		{
			mouth_cnt = param.mouthCnt;
		}
		
		return mouth_cnt;
	}
	
	//ボイスを口パクの口数（-1）で判断するか演出パラメータ（イベントコードの情報）で判断するか.
	bool getPlayVoice( int mouth_cnt, TalkEventParam param)
	{
		// Voice plays only when the mouth count is nonzero and mouthCnt is not -1000. Since -1000
		// is negative, the line-based count still applies: Line1 with -1000 moves the mouth twice
		// but plays no voice.
		bool bVoice = false;
		bool bParam = true;
		bVoice = mouth_cnt != 0 ? true : false;

		//流す音声の数値指定
		if( param.mouthCnt == -1000)
		{
			bParam = false;
		}
		
		return bVoice && bParam ? true : false;
	}
	
	/// <summary>
	/// Prepares arrows for arrowMsgID when it is non-negative, and shows all gargoyles if they are
	/// hidden when the speaker is on the Player side.
	/// </summary>
	void setReadyArrows( TalkParam.eTalkPosition talk_pos, TalkEventParam param)
	{
		TalkArrows.eTeam team = TalkArrows.eTeam.Player;
		if( TalkParam.isRightPos( talk_pos) == true)
		{
			team = TalkArrows.eTeam.Criminal;
		}
		if( param.arrowMsgID >= 0)
		{
			talkResource.readySetArrows( team, param.arrowMsgID);
		}
		
		//警官が発言したときはガーゴイルを動かす.
		if( param.arrowMsgID >= 0 && team == TalkArrows.eTeam.Player)
		{
			if( talkResource.isShowingGargoyle() == false)
			{
				talkResource.showGargoyleAll();
			}
		}
	}
}
