/*
 * Shared base for the event tests, which run one at a time because they share the engine host's
 * log and singletons. The constructor rebuilds that state and loads the main scene, and the
 * helpers start steps, create components, filter the log and advance frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts from the example's main scene.
/// </summary>
public abstract class GameTest {
    protected GameTest() {
        EngineHost.reset();
        Fade.setColor( new Color( 0, 0, 0, 0 ) );
        Example.register();
        Application.LoadLevel( "main" );
        EngineHost.frame();
    }

    protected static void play( EventItemBase step ) {
        EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( step.gameObject, step ) );
        // After playToEnd with a limit of 3000, the assert makes a step that never ends fail the
        // test.
        Example.playToEnd( step, 3000 );
        Assert.False( step.isPlayingEvent() );
    }

    protected static T add<T>( string name ) where T : Component, new() {
        return new GameObject( name ).AddComponent<T>();
    }

    protected static List<string> logged( string prefix ) {
        return EngineHost.log.FindAll( line => line.StartsWith( prefix ) );
    }

    protected static void frames( int n ) {
        for( int i = 0; i < n; i++ ) { EngineHost.frame(); }
    }
}

/// <summary>
/// An event step that only logs its name.
/// </summary>
public class LogStep : EventItemBase {
    public override IEnumerator play( GameObject obj ) {
        Debug.Log( "Step " + name );
        yield return null;
    }
}
