/*
 * Tests the debug menu by driving the stub engine host. A test opens the menu with
 * Example.rightClick and queues clicks or typed text through EngineHost. It then checks the
 * controls of the last OnGUI pass, the log, or the pages' fields. TestPage draws three rows,
 * varies its fields in execute, and counts focus gains and losses. openTestPages builds a Top page
 * with a Sub page beneath it, so page switches and Return can be checked.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class TestPage : DebugMenuBase {
    public string Title = "Top";
    public int Focus, Lost;
    public float F = 0.5f;
    public int I = 2;
    public int X = 99;
    public bool Pressed;
    public GUISkin RowSkin;

    /// <summary>
    /// Returning the IEnumerator from Start makes the host run onStart as a coroutine in the frame
    /// the page is first started.
    /// </summary>
    IEnumerator Start() { return onStart( 3, Title ); }

    public override void draw() {
        drawItem( 0, "F" );
        drawItem( 1, "I" );
        drawItemCenterOnly( 2, "Go" );
    }

    public override void execute() {
        // The skin is set only once a test assigns RowSkin; the font test expects the second "<"
        // control to carry its button size 33, while the first stays at 0.
        if( RowSkin != null ) { setSkin( 1, RowSkin ); }
        // F loops: from 0.5 one ">" gives 1.0, and the next wraps it to 0.0.
        varyFloat( 0, ref F, 0.5f, 0.0f, 1.0f, true );
        varyInt( 1, ref I, 1, 0, 2 );
        Pressed |= isPressCenterButton( 2 );
        // Item 3 is out of range for this page: the test expects X to stay 99 and the warning
        // "itemID Over : 3" in the log.
        varyInt( 3, ref X, 1, 0, 10 );
    }

    public override void OnFocusMenu( bool bReturn ) { Focus++; }
    public override void OnLostFocusMenu( bool bReturn ) { Lost++; }
}

public class DebugMenuTests : GameTest {
    TestPage top_, sub_;

    void openTestPages() {
        EngineHost.addScene( "debug", () => {
            GameObject root = new GameObject( "DebugMenu" );
            root.AddComponent<DebugMenu>().Skin = new GUISkin();
            top_ = Example.child( "Top", root ).AddComponent<TestPage>();
            sub_ = Example.child( "Sub", top_.gameObject ).AddComponent<TestPage>();
            sub_.Title = "Sub";
        } );
        // top_ and sub_ stay null until the "debug" scene is loaded and its lambda runs.
        Example.rightClick();
    }

    /// <summary>
    /// A queued click only counts in the next frame's OnGUI pass, since EngineHost drops pending
    /// clicks at every frame's end; the n-th button with that text, in drawing order, receives it.
    /// </summary>
    static void click( string text, int n = 0 ) {
        EngineHost.click( text, n );
        frames( 2 );
    }

    /// <summary>
    /// Looks only at the controls of the last OnGUI pass, so it tells what is drawn now.
    /// </summary>
    static bool drawn( string kind, string text ) {
        return EngineHost.controls.Exists( c => c.kind == kind && c.text == text );
    }

    [Fact]
    public void RightClickOrClosedShutsTheMenuAndItOpensAgain() {
        GUIText label = DebugMenuFactory.Instance.GetComponent<GUIText>();
        Assert.Equal( "Debug Menu", label.text );
        Assert.Equal( TextAnchor.LowerLeft, label.anchor );
        Assert.Equal( 0.01f, label.transform.position.x );
        Assert.Equal( 0.01f, label.transform.position.y );

        Example.rightClick();
        Assert.True( DebugMenuFactory.Instance.isOpenMenu() );
        Assert.True( drawn( "Button", "Closed" ) );
        Example.rightClick();
        Assert.Null( Object.FindObjectOfType( typeof( DebugMenu ) ) );
        Assert.Empty( EngineHost.controls );

        Example.rightClick();
        Assert.True( drawn( "Box", "Example" ) );
        click( "Closed" );
        Assert.False( DebugMenuFactory.Instance.isOpenMenu() );
        Assert.Empty( EngineHost.controls );
    }

    [Fact]
    public void AMenuWithNoPagesStillDrawsItsControls() {
        EngineHost.addScene( "debug", () => new GameObject( "DebugMenu" ).AddComponent<DebugMenu>().Skin = new GUISkin() );
        Example.rightClick();
        Assert.True( drawn( "Button", "Closed" ) );
        Assert.Empty( logged( "Error: " ) );
    }

    [Fact]
    public void InAReleaseBuildOnlyAFactoryNotDebugOnlyStays() {
        // reset clears the registered scenes and sets debugBuild back to true, so the scenes are
        // registered again before the release build is set.
        EngineHost.reset();
        Example.register();
        EngineHost.debugBuild = false;
        Application.LoadLevel( "main" );
        frames( 1 );
        Example.rightClick();
        Assert.Null( Object.FindObjectOfType( typeof( DebugMenuFactory ) ) );
        Assert.Empty( EngineHost.controls );

        EngineHost.addScene( "release", () => {
            GameObject obj = new GameObject( "Factory" );
            obj.AddComponent<DebugMenuFactory>().IsDebugOnly = false;
            obj.AddComponent<DebugMenuTrigger>();
        } );
        // An additive load keeps the main scene's root objects, which a plain load would destroy
        // unless they were kept.
        Application.LoadLevelAdditive( "release" );
        Example.rightClick();
        Assert.True( drawn( "Button", "Closed" ) );
    }

    [Fact]
    public void SubpagesOpenAndReturnGoesBackOnlyBelowTheTop() {
        openTestPages();
        Assert.True( drawn( "Box", "Top" ) );
        Assert.False( drawn( "Button", "Return" ) );

        click( "Sub" );
        Assert.True( drawn( "Box", "Sub" ) );
        Assert.True( drawn( "Button", "Return" ) );
        // Opening the subpage takes focus from Top once and gives it to Sub once.
        Assert.Equal( 1, top_.Lost );
        Assert.Equal( 1, sub_.Focus );

        click( "Return" );
        Assert.True( drawn( "Box", "Top" ) );
        Assert.Equal( 1, top_.Focus );

        click( "Repeat" );
        Assert.True( drawn( "Button", "Repeated" ) );
        Assert.True( drawn( "RepeatButton", "<<" ) );
        Assert.True( drawn( "RepeatButton", ">>" ) );
    }

    [Fact]
    public void ArrowsChangeTheExampleRowsAndTheTextRowKeepsItsLabel() {
        Example.rightClick();
        ExamplePage page = GameObject.Find( "Example" ).GetComponent<ExamplePage>();
        click( ">", 0 );
        Assert.Equal( 6, page.Speed );
        Assert.True( drawn( "Button", "Speed 6" ) );
        click( "<", 1 );
        Assert.False( page.Sound );

        // The first text field hands back "Name: Kai" in the next pass, and the page keeps "Kai";
        // with "Nam" the test expects an empty name.
        EngineHost.type( 0, "Name: Kai" );
        frames( 2 );
        Assert.Equal( "Kai", page.Name );
        Assert.True( drawn( "TextField", "Name: Kai" ) );
        EngineHost.type( 0, "Nam" );
        frames( 1 );
        Assert.Equal( "", page.Name );
    }

    [Fact]
    public void IntsAreHeldAtTheirBoundFloatsLoopAndBadItemsChangeNothing() {
        openTestPages();
        top_.RowSkin = new GUISkin();
        top_.RowSkin.button.fontSize = 33;
        click( ">", 1 );
        Assert.Equal( 2, top_.I );
        click( ">", 0 );
        Assert.Equal( 1.0f, top_.F );
        click( ">", 0 );
        Assert.Equal( 0.0f, top_.F );
        click( "Go" );
        Assert.True( top_.Pressed );

        Assert.Equal( 99, top_.X );
        Assert.Contains( "Warning: itemID Over : 3", EngineHost.log );
        Assert.Equal( 33, EngineHost.controls.FindAll( c => c.text == "<" )[ 1 ].fontSize );
        Assert.Equal( 0, EngineHost.controls.FindAll( c => c.text == "<" )[ 0 ].fontSize );
    }

    [Fact]
    public void AtTwiceTheResolutionEverySizeDoublesAndTheSkinIsRestored() {
        Example.rightClick();
        GUISkin skin = DebugMenu.Instance.Skin;
        GUIControl[] small = EngineHost.controls.ToArray();
        // Going from 960 by 640 to 1920 by 1280 should double every recorded size and font. The
        // skin's button font reads 40 while open, and after closing it is 20 again, with the box
        // at 18.
        Screen.SetResolution( 1920, 1280, false );
        frames( 1 );
        Assert.Equal( small.Length, EngineHost.controls.Count );
        for( int i = 0; i < small.Length; i++ ) {
            GUIControl big = EngineHost.controls[ i ];
            Assert.Equal( small[ i ].area.x * 2, big.area.x );
            Assert.Equal( small[ i ].area.y * 2, big.area.y );
            Assert.Equal( small[ i ].area.width * 2, big.area.width );
            Assert.Equal( small[ i ].area.height * 2, big.area.height );
            Assert.Equal( small[ i ].width * 2, big.width );
            Assert.Equal( small[ i ].height * 2, big.height );
            Assert.Equal( small[ i ].fontSize * 2, big.fontSize );
        }
        Assert.Equal( 40, skin.button.fontSize );

        click( "Closed" );
        Assert.Equal( 20, skin.button.fontSize );
        Assert.Equal( 18, skin.box.fontSize );
    }
}
