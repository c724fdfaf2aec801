/*
 * Plays talk events through the main scene's CallTalkEvent and checks the lines they log. The step
 * on TalkResources plays while a shown line waits for the player, so tests tap the screen whenever
 * it runs to move on. setEvent replaces the parser's messages and events with one event stored as
 * ev001_t and sets the talk's code to "t". interrupt appends a logging step at a chosen point, and
 * shown collects talk and radio lines in the order shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TalkEventTests : GameTest {
    CallTalkEvent talk_;
    /// <summary>
    /// Its isPlayingEvent marks the moment a line is waiting for a tap.
    /// </summary>
    EventSendMessage wait_;

    public TalkEventTests() {
        talk_ = GameObject.Find( "Talk" ).GetComponent<CallTalkEvent>();
        wait_ = TalkResources.Instance.GetComponent<EventSendMessage>();
    }

    void setEvent( string[] messages, params TalkEventParam[] lines ) {
        TalkEventParser.Instance.Messages = messages;
        TalkEventParser.Instance.Events = new[] { new EventParserArray { Code = "ev001_t", EventParam = lines } };
        talk_.setEventDirect( "t" );
    }

    void interrupt( string name, TalkInterruptParam.eInterruptType type, int msg = -1 ) {
        LogStep step = add<LogStep>( name );
        TalkInterruptParam param = new TalkInterruptParam { InterrupType = type, InterrupMsgID = msg, EventBase = step };
        // Appends to the existing interrupts, treating a null array as empty, so several calls add
        // up.
        talk_.Interrupt = new List<TalkInterruptParam>( talk_.Interrupt ?? new TalkInterruptParam[ 0 ] ) { param }.ToArray();
    }

    void start() {
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( talk_.gameObject, talk_ ) );
    }

    static List<string> shown() {
        return EngineHost.log.FindAll( line => line.StartsWith( "Talk " ) || line.StartsWith( "Radio: " ) );
    }

    [Fact]
    public void ATalkShowsEachTalkersLinesInOrderAfterThePlayersTaps() {
        start();
        Assert.True( Example.runUntil( () => wait_.isPlayingEvent(), 300 ) );
        Assert.Equal( new[] { "Talk LeftFront mouth 3 voice: A locked room, detective.\nNobody came in or out." }, shown() );
        Assert.Contains( "Talker1 Normal at LeftFront", EngineHost.log );
        frames( 30 );
        // Without a tap no further line appears, even after 30 frames.
        Assert.Single( shown() );

        Example.tap( Example.Center );
        Assert.True( Example.runUntil( () => shown().Count == 2 && wait_.isPlayingEvent(), 300 ) );
        Assert.Equal( "Talk RightFront mouth 2 voice: Then somebody is still inside.", shown()[ 1 ] );
        Assert.Contains( "Talker2 Smile at RightFront", EngineHost.log );

        Example.tap( Example.Center );
        Assert.True( Example.runUntil( () => !talk_.isPlayingEvent(), 300 ) );
        Assert.Equal( 2, shown().Count );
        // The talker scene is loaded once for the whole talk and is unloaded within two frames
        // after the talk ends.
        Assert.Single( EngineHost.log.FindAll( line => line == "Load talker Scene " ) );
        frames( 2 );
        Assert.False( TalkResources.Instance.isLoadedTalkerScene( "talker" ) );
    }

    [Fact]
    public void LinesCarryOnFromTheLineBeforeAndComeInPagesOfThreeLines() {
        // The second entry sets only its message, so it keeps the first entry's talker, pose and
        // position. Talker 3 sets no pose or position, and the log shows it at RightFront without
        // voice and with no Talker3 line.
        setEvent( new[] { "One", "Two\nlines\nthree\nfour", "Three" },
            new TalkEventParam { talker = 1, pose = TalkParam.ePose.Angry, pos = TalkParam.eTalkPosition.LeftBack, window = TalkParam.eWindowType.Normal, messageID = 0 },
            new TalkEventParam { messageID = 1 },
            new TalkEventParam { talker = 3, messageID = 2, mouthCnt = -1000 } );
        play( talk_ );
        // A message of four lines is split into a page of three lines and a page of one, and each
        // page is logged as its own shown line.
        Assert.Equal( new[] {
            "Talk LeftBack mouth 2 voice: One",
            "Talk LeftBack mouth 4 voice: Two\nlines\nthree",
            "Talk LeftBack mouth 2 voice: four",
            "Talk RightFront mouth 2: Three",
        }, shown() );
        Assert.Equal( 2, EngineHost.log.FindAll( line => line == "Talker1 Angry at LeftBack" ).Count );
        Assert.DoesNotContain( EngineHost.log, line => line.StartsWith( "Talker3" ) );
    }

    [Fact]
    public void ARadioLineIsShownInTheSystemWindowWithItsSound() {
        // Made before the talk starts so the radio window can move it to RadioZ; it is back at 0
        // once a normal line follows.
        EventTitleButton icon = add<EventTitleButton>( "TitleIcon" );
        setEvent( new[] { "Over.", "Back." },
            new TalkEventParam { talker = 1, pose = TalkParam.ePose.Normal, pos = TalkParam.eTalkPosition.LeftFront, window = TalkParam.eWindowType.Radio, messageID = 0 },
            new TalkEventParam { window = TalkParam.eWindowType.Normal, messageID = 1 } );
        start();
        Assert.True( Example.runUntil( () => wait_.isPlayingEvent(), 300 ) );
        Assert.True( SystemWindow.Instance.isShowing() );
        Assert.Equal( icon.RadioZ, icon.transform.position.z );
        Assert.Equal( new[] { "Radio: Over." }, shown() );
        Assert.Contains( "SE Radio", EngineHost.log );

        Example.tap( Example.Center );
        Assert.True( Example.runUntil( () => shown().Count == 2, 300 ) );
        Assert.False( SystemWindow.Instance.isShowing() );
        Assert.Equal( 0.0f, icon.transform.position.z );
        Assert.Equal( "Talk LeftFront mouth 2 voice: Back.", shown()[ 1 ] );
        // Runs the rest of the talk to its end.
        Example.playToEnd( talk_, 300 );
    }

    [Fact]
    public void InterruptsPlayAtTheirPointsAndPerLineOnesOnlyAtTheirMessage() {
        setEvent( new[] { "First", "Second" },
            new TalkEventParam { talker = 1, pose = TalkParam.ePose.Normal, pos = TalkParam.eTalkPosition.LeftFront, messageID = 0 },
            new TalkEventParam { messageID = 1 } );
        TalkInterruptParam.eInterruptType[] types = (TalkInterruptParam.eInterruptType[])Enum.GetValues( typeof( TalkInterruptParam.eInterruptType ) );
        for( int i = types.Length - 1; i >= 0; i-- ) {
            // Adds one logging interrupt for every type, in reverse order and tied to message 1.
            // The expected log is in type order, so play order follows the interrupt points and
            // not the array order.
            interrupt( types[ i ].ToString(), types[ i ], 1 );
        }
        EventFade fadeOut = add<EventFade>( "FadeOut" ), fadeIn = add<EventFade>( "FadeIn" );
        fadeIn.FadeOut = false;
        // The array is reversed, so these two entries are the last two types,
        // Inter12_AfterTalkEvent and Inter11_EndEvent. They now hold the fades, which is why those
        // two names drop out of the expected log.
        talk_.Interrupt[ 0 ].EventBase = fadeIn;
        talk_.Interrupt[ 1 ].EventBase = fadeOut;

        play( talk_ );
        List<string> expected = new List<string>();
        foreach( TalkInterruptParam.eInterruptType type in types ) { expected.Add( "Step " + type ); }
        expected.Remove( "Step Inter12_AfterTalkEvent" );
        expected.Remove( "Step Inter11_EndEvent" );
        Assert.Equal( expected, logged( "Step " ) );
        Assert.True( Fade.isClear() );
        int reset = EngineHost.log.IndexOf( "Call Talk Event Interrput talkResource.resetBlockPos() [Talk] Interrput Event [FadeOut]" );
        int setup = EngineHost.log.IndexOf( "Call Talk Event Interrput talkResource.setupBlockPos() [Talk] Interrput Event [FadeIn]" );
        // The range asserts that the block reset for FadeOut was logged, and logged no later than
        // the block setup for FadeIn.
        Assert.InRange( reset, 0, setup );
    }

    [Fact]
    public void AnUnknownCodeOrAnEmptyEventPlaysOnlyTheOuterInterrupts() {
        interrupt( "Before", TalkInterruptParam.eInterruptType.Inter01_PrevTalkEvent );
        interrupt( "Start", TalkInterruptParam.eInterruptType.Inter02_StartEvent );
        // Only the outer Before and After interrupts log in both runs below; the Start interrupt
        // never does.
        interrupt( "After", TalkInterruptParam.eInterruptType.Inter12_AfterTalkEvent );
        talk_.setEventDirect( "none" );
        play( talk_ );
        // An event with no lines behaves like the unknown code "none": no line is shown.
        setEvent( new string[ 0 ] );
        play( talk_ );
        Assert.Equal( new[] { "Step Before", "Step After", "Step Before", "Step After" }, logged( "Step " ) );
        Assert.Empty( shown() );
    }

    [Fact]
    public void ATalkThatWakesBeforeTheOrthoCameraWaitsForIt() {
        GameObject camera = GameObject.Find( "OrthoCamera" );
        // Renaming the camera keeps the talk from finding OrthoCamera, so its code stays
        // unprefixed. Once the name is back it gains the prefix within two frames without logging
        // an error.
        camera.name = "Camera";
        CallTalkEvent late = add<CallTalkEvent>( "Late" );
        late.EventCode = "intro";
        frames( 3 );
        Assert.Equal( "intro", late.EventCode );
        camera.name = "OrthoCamera";
        frames( 2 );
        Assert.Equal( "ev001_intro", late.EventCode );
        Assert.Empty( logged( "Error: " ) );
    }

    [Fact]
    public void TheCodeTakesTheSelectedMysteryAsPrefix() {
        // A stored selection of "4" gives the prefix ev005, and a talk created later takes the
        // same prefix after one frame.
        PlayerPrefs.SetString( SaveDataStrings.getSelectMysteryIDString( 0 ), "4" );
        talk_.setEventDirect( "x" );
        Assert.Equal( "ev005_x", talk_.EventCode );
        CallTalkEvent other = add<CallTalkEvent>( "Other" );
        other.EventCode = "y";
        frames( 1 );
        Assert.Equal( "ev005_y", other.EventCode );

        talk_.AutoAttachMysteryID = false;
        talk_.setEventDirect( "x" );
        Assert.Equal( "x", talk_.EventCode );
        talk_.AutoAttachMysteryID = true;
        // Once SaveDataMediator is destroyed the prefix falls back to ev000.
        UnityEngine.Object.Destroy( SaveDataMediator.Instance );
        frames( 1 );
        talk_.setEventDirect( "x" );
        Assert.Equal( "ev000_x", talk_.EventCode );
    }
}
