/*
 * Drives each event step component through the shared event player and checks what it does to
 * objects, sounds, fade and flash colours, the block icon, scenes, taps and saved preferences.
 * Most tests build their objects with the base class helpers and start the step through
 * EventPlayer. They then either run it to the end with play, or advance frames by hand to look at
 * states while it runs. Sounds and browser calls are checked as lines in EngineHost.log, such as
 * "SE Touch" or "OpenURL ...".
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class EventStepTests : GameTest {

    [Fact]
    public void CtrlStateTurnsButtonsOffAndOnThroughTheirCacheAndSparesTheNotChangeList() {
        // The child a1 lets the test see whether a change reaches children, and b starts off so
        // that enabling it is visible.
        GameObject a = new GameObject( "A" ), b = new GameObject( "B" ), cached = new GameObject( "Cached" );
        GameObject a1 = Example.child( "A1", a );
        b.active = false;
        MainStartCache holder = add<MainStartCache>( "Holder" );
        holder.CacheObj = cached;
        EventChangeCtrlState step = add<EventChangeCtrlState>( "Step" );
        step.SE = new SESetting( true, eSE.Touch );
        step.DisableBtns = new GameObject[] { a, holder.gameObject };
        // The cache flags pair with DisableBtns by index: true on the holder turns off its
        // CacheObj instead of the holder itself, so the holder stays on while cached goes off.
        step.UseCacheDisableBtns = new bool[] { false, true };
        step.EnableBtns = new GameObject[] { b };
        // The flag array for EnableBtns is empty, yet b is still turned on, so a missing flag acts
        // like false.
        step.UseCacheEnableBtns = new bool[ 0 ];

        play( step );
        Assert.False( a.active );
        // The child is turned off along with its parent.
        Assert.False( a1.active );
        Assert.False( cached.active );
        Assert.True( holder.gameObject.active );
        Assert.True( b.active );
        Assert.Contains( "SE Touch", EngineHost.log );

        b.active = false;
        // An object on the not-change list is left alone: b stays off although it is in
        // EnableBtns.
        step.pushNotChangeObj( b );
        play( step );
        Assert.False( b.active );
        step.clearNotChangeObj();
        a1.active = true;
        // With IsThisOnly set, the re-enabled child a1 stays on, so the change no longer reaches
        // children. b is off the cleared list and is turned on again.
        step.IsThisOnly = true;
        play( step );
        Assert.True( b.active );
        Assert.True( a1.active );
    }

    [Fact]
    public void ChangeSceneBlocksFadesWaitsForTheBgmAndLoadsTheNextScene() {
        EngineHost.addScene( "Title", () => new GameObject( "TitleRoot" ) );
        SideBanner banner = add<SideBanner>( "Banner" );
        // A BGM fade of one second is what the later check Time.time >= 1.0 measures, since
        // isStopBGM makes the step wait for the music to stop.
        CommonSndPlayer.Instance.FadeTime = 1.0f;
        CommonSndPlayer.Instance.playDefault( eAudio.BGM );
        EventChangeScene step = add<EventChangeScene>( "Step" );
        step.NextScene = eSceneSetter.Title;
        step.isStopBGM = true;
        step.SE = new SESetting( true, eSE.Decide );
        step.FadeColor = new Color( 1, 0, 0 );
        BlockAllIcon block = BlockAllIcon.Instance;

        // Started by hand instead of through play, so the block icon's position can be checked
        // while the step is still running.
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( step.gameObject, step ) );
        // The block is already in front before any frame has passed, and goes back to BackZ only
        // after the step ends.
        Assert.Equal( block.FrontZ, block.transform.position.z );
        Assert.True( Example.runUntil( () => !step.isPlayingEvent(), 200 ) );
        Assert.False( CommonSndPlayer.Instance.isPlaying( eAudio.BGM ) );
        Assert.True( Time.time >= 1.0f );
        // Color(1, 0, 0) has an alpha of 1, so the fade ends fully opaque in the step's colour.
        Assert.Equal( new Color( 1, 0, 0, 1 ), Fade.getColor() );
        // Going to Title hides the side banner. The next test shows that Main shows it again.
        Assert.False( banner.gameObject.active );
        Assert.Equal( block.BackZ, block.transform.position.z );
        Assert.Contains( "SE Decide", EngineHost.log );

        // The next scene loads only after the step has ended, and the main scene's MainStatic
        // object is gone.
        Assert.True( Example.runUntil( () => GameObject.Find( "TitleRoot" ) != null, 5 ) );
        Assert.Null( GameObject.Find( "MainStatic" ) );
    }

    [Fact]
    public void TheBannerIsShownAgainOutsideTheMenuScenes() {
        EngineHost.addScene( "Main", () => { } );
        SideBanner banner = add<SideBanner>( "Banner" );
        banner.gameObject.active = false;
        EventChangeScene step = add<EventChangeScene>( "Step" );
        step.NextScene = eSceneSetter.Main;
        play( step );
        Assert.True( banner.gameObject.active );
    }

    [Fact]
    public void TitleButtonStateGoesToTheTitleIconAndIsSkippedWithoutOne() {
        EventChangeStateTitleButton step = add<EventChangeStateTitleButton>( "Step" );
        // The first play runs with no Title icon in the scene and must still finish without
        // logging an error.
        play( step );
        GameObject icon = new GameObject( "Title" );
        UIButton button = icon.AddComponent<UIButton>();
        icon.AddComponent<EventTitleButton>();
        play( step );
        Assert.Equal( UIButton.CONTROL_STATE.DISABLED, button.controlState );
        Assert.DoesNotContain( EngineHost.log, line => line.StartsWith( "Error" ) );
    }

    [Fact]
    public void FlashesRunInTurnWithTheirColourSoundAndTimes() {
        EventFlash step = add<EventFlash>( "Step" );
        // Each flash takes 0.1 in + 0.2 wait + 0.1 out = 0.4 seconds, so the two run in turn for
        // 0.8 seconds, matching the 0.8–0.9 range checked at the end.
        step.Flashs = new FlashConfig[] {
            new FlashConfig { inTime = 0.1f, waitTime = 0.2f, outTime = 0.1f, color = new Color( 0, 0, 1 ), SE = new SESetting( true, eSE.Touch ) },
            new FlashConfig { inTime = 0.1f, waitTime = 0.2f, outTime = 0.1f, color = new Color( 0, 1, 0 ), SE = new SESetting( true, eSE.Decide ) },
        };
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( step.gameObject, step ) );
        // The first flash reaches full alpha in its own blue.
        Assert.True( Example.runUntil( () => Flash.getColor().a >= 1.0f, 10 ) );
        Assert.Equal( new Color( 0, 0, 1, 1 ), Flash.getColor() );
        // During the wait part the flash holds at full alpha.
        frames( 10 );
        Assert.Equal( 1.0f, Flash.getColor().a );
        // Green at full strength shows that the second flash has taken over.
        Assert.True( Example.runUntil( () => Flash.getColor().g >= 1.0f, 20 ) );
        Assert.True( Example.runUntil( () => !step.isPlayingEvent(), 30 ) );
        Assert.Equal( 0.0f, Flash.getColor().a );
        Assert.InRange( Time.time, 0.8f, 0.9f );
        // Each flash plays its sound at its own turn, so Touch is logged before Decide.
        Assert.True( EngineHost.log.IndexOf( "SE Touch" ) < EngineHost.log.IndexOf( "SE Decide" ) );
    }

    [Fact]
    public void ProductionWaitsPlaysBothHalvesUntilDoneAndCleansUp() {
        GameObject door = new GameObject( "Door" );
        // The clip lasts 0.5 seconds and starts after the 0.2 second WaitPlayTime, so the run ends
        // after about 0.7 seconds, as the final range of 0.7–0.8 checks.
        door.AddComponent<Animation>().addClip( "Open", 0.5f );
        EventFade fade = add<EventFade>( "Fade" );
        fade.FadeOut = false;
        MainStartCache holder = add<MainStartCache>( "Holder" );
        // With UseCache the event half plays the holder's cached object, a fade-in, and not the
        // holder itself. Fade starts opaque black so that its clearing can be seen.
        holder.CacheObj = fade.gameObject;
        ProductionData data = new ProductionData {
            AnimeData = new AnimationData { TargetObj = door, AnimeName = "Open", WaitPlayTime = 0.2f, IsWait = true },
            EventData = new EventItemData { TargetObj = holder.gameObject, UseCache = true, IsWait = true },
        };
        Fade.setColor( new Color( 0, 0, 0, 1 ) );
        data.setup();
        Assert.True( data.isWaitPlay() );
        Assert.True( data.isWaitPlaying() );

        bool done = false;
        EventPlayer.Instance.StartCoroutine( run( data, () => done = true ) );
        // Five frames fall inside the 0.2 second delay, so nothing plays yet.
        frames( 5 );
        Assert.False( data.isPlaying() );
        Assert.True( Example.runUntil( () => data.isPlaying(), 10 ) );
        Assert.True( Example.runUntil( () => done, 60 ) );
        Assert.True( Fade.isClear() );
        Assert.InRange( Time.time, 0.7f, 0.8f );
        // cleanup turns off both targets: the animated door and the cached fade object.
        Assert.False( door.active );
        Assert.False( fade.gameObject.active );
    }

    /// <summary>
    /// Keeps the order the data needs: wait for the start delay, play both halves, wait until they
    /// finish, then clean up and report through the callback.
    /// </summary>
    static IEnumerator run( ProductionData data, Action done ) {
        yield return EventPlayer.Instance.StartCoroutine( data.waitPlay() );
        data.play();
        yield return EventPlayer.Instance.StartCoroutine( data.waitPlaying() );
        data.cleanup();
        done();
    }

    [Fact]
    public void OpenUrlHandsTheAddressToTheBrowser() {
        EventOpenURL step = add<EventOpenURL>( "Step" );
        // The address is passed on unchanged and logged after "OpenURL".
        step.URL = "http://localhost/help.html";
        play( step );
        Assert.Contains( "OpenURL http://localhost/help.html", EngineHost.log );
    }

    [Fact]
    public void SendMessageEndsOnATapOnTheBlockOnlyWhenNothingElseHoldsIt() {
        EventSendMessage step = add<EventSendMessage>( "Step" );
        step.SE = new SESetting( true, eSE.Touch );
        // The step needs a camera to test whether a tap lands on the block.
        step.setCamera( GameObject.Find( "OrthoCamera" ).camera );
        TalkResources.Instance.debugPartsOperate = true;
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( step.gameObject, step ) );
        // Three taps are ignored in turn: one while debugPartsOperate is set, one off the block at
        // (2000, 2000), and one while SelectWindow is shown. The step keeps waiting and isTouch
        // stays false.
        Example.tap( Example.Center );
        TalkResources.Instance.debugPartsOperate = false;
        frames( 1 );
        Example.tap( new Vector2( 2000, 2000 ) );
        SelectWindow.Instance.gameObject.active = true;
        Example.tap( Example.Center );
        Assert.True( step.isPlayingEvent() );
        Assert.False( step.isTouch() );

        SelectWindow.Instance.gameObject.active = false;
        // With nothing else holding the screen, a centre tap ends the step, sets isTouch and plays
        // its sound.
        Example.tap( Example.Center );
        frames( 1 );
        Assert.False( step.isPlayingEvent() );
        Assert.True( step.isTouch() );
        Assert.Contains( "SE Touch", EngineHost.log );

        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( step.gameObject, step ) );
        // setForceDestroy ends a running step without a tap, and isTouch, set by the earlier run,
        // reads false again.
        step.setForceDestroy();
        frames( 2 );
        Assert.False( step.isPlayingEvent() );
        Assert.False( step.isTouch() );
    }

    [Fact]
    public void SaveDateStoresPaddedPartsUnderTheSlotsKeys() {
        // Slot 2 becomes the key suffix "002", and a minute of 5 is stored zero-padded as "05".
        new SaveDateData().saveDate( new DateTime( 2026, 3, 3, 9, 5, 0 ), 2 );
        Assert.Equal( "05", PlayerPrefs.GetString( "Minute002" ) );
        SaveDateData data = new SaveDateData();
        data.load( 2 );
        Assert.Equal( new[] { "2026", "03", "03", "09", "05" }, new[] { data.getYear(), data.getMonth(), data.getDay(), data.getHour(), data.getMinute() } );
        // Loading a slot that was never saved gives empty strings, not an error.
        data.load( 7 );
        Assert.Equal( "", data.getYear() );
        Assert.Equal( "", data.getMinute() );
    }
}
