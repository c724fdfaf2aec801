// The start: it does the engine's part (builds the scenes, runs the frames and the player's input),
// opens and closes the debug menu, then plays one talk of two lines.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A page of the debug menu, as the menu's users write them: an int row, a bool row, a text row.
/// </summary>
public class ExamplePage : DebugMenuBase {
    public int Speed = 5;
    public bool Sound = true;
    public string Name = "";

    /// <summary>
    /// Passes 3, the count of rows that draw and execute address as indexes 0 to 2, with the page's
    /// title.
    /// </summary>
    IEnumerator Start() {
        return onStart( 3, "Example" );
    }

    /// <summary>
    /// Row indexes here must line up with those in execute, so each shown row edits the field it
    /// displays.
    /// </summary>
    public override void draw() {
        drawItem( 0, "Speed " + Speed );
        drawItem( 1, "Sound " + Sound );
        drawItem( 2, "Name: ", eItemType.TextField );
    }

    public override void execute() {
        varyInt( 0, ref Speed, 1, 0, 10 );
        varyBool( 1, ref Sound );
        varyString( 2, ref Name );
    }
}

public static class Example {
    /// <summary>
    /// The screen point that every right click and tap in this example is sent to.
    /// </summary>
    public static readonly Vector2 Center = new Vector2( 480, 320 );

    public static void Main() {
        // The scene builders must be registered before LoadLevel asks for "main"; then one frame
        // runs.
        register();
        Application.LoadLevel( "main" );
        EngineHost.frame();

        Console.WriteLine( "-- a right click opens the debug menu" );
        // DebugMenuTrigger sees the right button go down during the press frame; the menu's
        // controls can take some frames to appear, so up to 10 are run.
        rightClick();
        runUntil( () => EngineHost.controls.Count > 0, 10 );
        foreach( GUIControl c in EngineHost.controls ) {
            Console.WriteLine( c.kind + " '" + c.text + "' " + c.width + "x" + c.height + " in " + c.area );
        }
        // Clicking the control labelled "Closed" shuts the menu, and the wait below ends once no
        // controls remain.
        EngineHost.click( "Closed" );
        runUntil( () => EngineHost.controls.Count == 0, 10 );
        Console.WriteLine( "-- closed; now the talk" );

        // The "Talk" object comes from buildMain; callPlayEvent marks it playing until its play
        // coroutine ends, which playToEnd watches for up to 3000 rounds.
        CallTalkEvent talk = GameObject.Find( "Talk" ).GetComponent<CallTalkEvent>();
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( talk.gameObject, talk ) );
        playToEnd( talk, 3000 );
        // If the rounds ran out first, the talk still counts as playing.
        Console.WriteLine( talk.isPlayingEvent() ? "-- the talk did not end" : "-- the talk ended" );
    }

    /// <summary>
    /// Registers the scenes: "main", "debug" (the debug menu with its page) and "talker".
    /// </summary>
    public static void register() {
        EngineHost.addScene( "main", buildMain );
        EngineHost.addScene( "debug", buildDebug );
        // Talker1 and Talker2 are tagged so TalkResources.Update can find them and read the number
        // after "Talker" as the talker IDs 1 and 2 that the event's lines use.
        EngineHost.addScene( "talker", () => {
            for( int i = 1; i <= 2; i++ ) { new GameObject( "Talker" + i ).tag = "Talker"; }
        } );
    }

    static void buildDebug() {
        GameObject root = new GameObject( "DebugMenu" );
        DebugMenu menu = root.AddComponent<DebugMenu>();
        menu.Skin = new GUISkin();
        menu.Skin.button.fontSize = 20;
        menu.Skin.box.fontSize = 18;
        // The page sits on a child object under the menu root.
        child( "Example", root ).AddComponent<ExamplePage>();
    }

    static void buildMain() {
        GameObject main = new GameObject( "MainStatic" );
        main.tag = "MainStatic";
        // Each AddComponent runs the component's Awake, which sets its static Instance, so these
        // exist as soon as the scene is built.
        TalkEventParser parser = main.AddComponent<TalkEventParser>();
        main.AddComponent<TalkResources>();
        main.AddComponent<EventPlayer>();
        main.AddComponent<TalkSetting>();
        main.AddComponent<RenderBG>();
        main.AddComponent<AssetBundleManager>();
        main.AddComponent<CommonSndPlayer>();
        main.AddComponent<SaveDataMediator>();
        main.AddComponent<SystemWindow>();
        // Message 0 splits on '\n' into two lines, fewer than PageLineMax 3, so getMessageDrawInfo
        // makes one page of type Line2; message 1 gives one Line1 page.
        parser.Messages = new string[] { "A locked room, detective.\nNobody came in or out.", "Then somebody is still inside." };
        parser.Events = new EventParserArray[] {
            new EventParserArray { Code = "ev001_intro", EventParam = new TalkEventParam[] {
                new TalkEventParam { talker = 1, pose = TalkParam.ePose.Normal, pos = TalkParam.eTalkPosition.LeftFront, messageID = 0 },
                new TalkEventParam { talker = 2, pose = TalkParam.ePose.Smile, pos = TalkParam.eTalkPosition.RightFront, messageID = 1 },
            } },
        };

        // TalkResources.waitSendIcon looks up "OrthoCamera" by name and SpotConfig.getMainCamera
        // looks up "MainCamera", so these names must stay as they are.
        new GameObject( "OrthoCamera" ).AddComponent<Camera>().transform.position = new Vector3( 0, 0, -100 );
        new GameObject( "MainCamera" ).AddComponent<Camera>();
        GameObject block = new GameObject( "BlockAllIcon" );
        // The BoxCollider is added first because BlockAllIcon's Awake sizes it through
        // GetComponent.
        block.AddComponent<BoxCollider>();
        block.AddComponent<BlockAllIcon>();
        new GameObject( "SelectWindow" ).AddComponent<SelectWindow>();

        GameObject debug = new GameObject( "DebugMenuFactory" );
        debug.AddComponent<DebugMenuFactory>();
        // DebugMenuTrigger fetches DebugMenuFactory from its own object, so both go on the same
        // one.
        debug.AddComponent<DebugMenuTrigger>();

        CallTalkEvent talk = new GameObject( "Talk" ).AddComponent<CallTalkEvent>();
        talk.EventCode = "intro";
        // Names the "talker" scene set up in register.
        talk.LoadAsyncSceneNames = new string[] { "talker" };
    }

    public static GameObject child( string name, GameObject parent ) {
        GameObject obj = new GameObject( name );
        obj.transform.parent = parent.transform;
        return obj;
    }

    public static void rightClick() {
        // Frames run between press and release so each state falls in its own frame; button 1 is
        // the right button that DebugMenuTrigger checks.
        EngineHost.press( 1, Center );
        EngineHost.frame();
        EngineHost.release( 1, Center );
        EngineHost.frame();
    }

    public static void tap( Vector2 pos ) {
        // Button 0, sent as a tap.
        EngineHost.press( 0, pos );
        EngineHost.frame();
        EngineHost.release( 0, pos );
        EngineHost.frame();
    }

    /// <summary>
    /// Runs frames until the condition holds or max frames have run; tells whether it holds.
    /// </summary>
    public static bool runUntil( Func<bool> done, int max ) {
        // The condition is checked before each frame, so a condition already true runs no frames;
        // with max 10, at most 10 frames run before the last check.
        for( int i = 0; i < max && !done(); i++ ) {
            EngineHost.frame();
        }
        return done();
    }

    /// <summary>
    /// Runs the step to its end, tapping on BlockAllIcon whenever the talk waits for a tap.
    /// </summary>
    public static void playToEnd( EventItemBase step, int max ) {
        // TalkResources adds this EventSendMessage in Awake and plays it through callPlayEvent
        // while waiting for a tap, so its playing flag tells when a tap is wanted.
        EventSendMessage wait = TalkResources.Instance.GetComponent<EventSendMessage>();
        runUntil( () => {
            // A tap runs two frames of its own, so max counts rounds of this check, not frames.
            if( wait.isPlayingEvent() ) { tap( Center ); }
            return !step.isPlayingEvent();
        }, max );
    }
}
