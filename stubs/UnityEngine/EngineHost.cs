// Stand-in for the game engine: the host part that runs frames, builds scenes, and feeds input and GUI clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

/// <summary>A control drawn in the last OnGUI pass.</summary>
public class GUIControl {
    public string kind;
    public string text;
    public Rect area;
    public float width;
    public float height;
    public int fontSize;
}

public static class EngineHost {
    internal static List<GameObject> objects_ = new List<GameObject>();
    internal static List<Object> destroys_ = new List<Object>();
    internal static HashSet<GameObject> kept_ = new HashSet<GameObject>();
    internal static List<Coroutine> coroutines_ = new List<Coroutine>();
    internal static List<GUIControl> drawing_ = new List<GUIControl>();
    static Dictionary<string, Action> scenes_ = new Dictionary<string, Action>();
    static Dictionary<string, MethodInfo> methods_ = new Dictionary<string, MethodInfo>();
    static List<string> clicks_ = new List<string>();
    static Dictionary<int, string> typed_ = new Dictionary<int, string>();
    static bool building_ = false;

    /// <summary>Every line written through Debug, in order.</summary>
    public static List<string> log = new List<string>();
    /// <summary>The controls of the last OnGUI pass.</summary>
    public static List<GUIControl> controls = new List<GUIControl>();
    public static bool debugBuild = true;

    public static void addScene( string name, Action build ) { scenes_[ name ] = build; }

    public static void press( int button, Vector2 pos ) { Input.mousePosition = new Vector3( pos.x, pos.y, 0 ); Input.pendingDown_[ button ] = true; }
    public static void release( int button, Vector2 pos ) { Input.mousePosition = new Vector3( pos.x, pos.y, 0 ); Input.pendingUp_[ button ] = true; }

    /// <summary>The n-th button drawn with this text reports a click in the next pass.</summary>
    public static void click( string text, int n = 0 ) { clicks_.Add( text + "#" + n ); }
    /// <summary>The n-th text field hands back this text in the next pass.</summary>
    public static void type( int n, string text ) { typed_[ n ] = text; }

    public static void reset() {
        foreach( GameObject go in objects_ ) {
            go.destroyed_ = true;
            foreach( Component c in go.components_ ) { c.destroyed_ = true; }
        }
        objects_.Clear(); destroys_.Clear(); kept_.Clear(); coroutines_.Clear(); scenes_.Clear();
        clicks_.Clear(); typed_.Clear(); log.Clear(); controls.Clear();
        debugBuild = true;
        Time.time_ = 0; Time.frameCount_ = 0;
        Screen.width = 960; Screen.height = 640;
        Input.reset();
        PlayerPrefs.DeleteAll();
    }

    public static void frame() {
        Time.frameCount_++;
        Time.time_ += Time.deltaTime;
        Input.latch();
        awakeAll();
        foreach( Behaviour b in behaviours() ) {
            if( b.started_ ) { continue; }
            b.started_ = true;
            if( invoke( b, "Start" ) is IEnumerator routine ) { ( (MonoBehaviour)b ).StartCoroutine( routine ); }
        }
        foreach( Behaviour b in behaviours() ) { if( b.started_ ) { call( b, "Update" ); } }
        // Coroutines here keep running while their object is inactive; Unity stops a behaviour's
        // coroutines when its GameObject is deactivated.
        foreach( Coroutine co in coroutines_.ToArray() ) { if( co.ready() ) { co.resume(); } }
        coroutines_.RemoveAll( co => co.done_ );
        drawing_ = new List<GUIControl>();
        // OnGUI runs once per frame in this stub, so each frame records a single pass; Unity calls
        // OnGUI several times a frame, once per GUI event such as layout and repaint.
        foreach( Behaviour b in behaviours() ) { if( b.started_ ) { call( b, "OnGUI" ); } }
        controls = drawing_;
        clicks_.Clear(); typed_.Clear();
        flushDestroys();
    }

    internal static List<GameObject> liveObjects() { return objects_.FindAll( go => go.activeInHierarchy ); }

    static List<Behaviour> behaviours() {
        List<Behaviour> res = new List<Behaviour>();
        foreach( GameObject go in liveObjects() ) {
            foreach( Component c in go.components_ ) {
                if( c is Behaviour b && b.awoken_ ) { res.Add( b ); }
            }
        }
        return res;
    }

    // Awake runs once the object is active, and for a scene being built only after it is whole.
    internal static void awakeAll() {
        if( building_ ) { return; }
        foreach( GameObject go in liveObjects() ) {
            foreach( Component c in go.components_.ToArray() ) {
                if( c is Behaviour b && !b.awoken_ && !b.destroyed_ ) { b.awoken_ = true; call( b, "Awake" ); }
            }
        }
    }

    internal static void loadScene( string name, bool additive ) {
        if( !scenes_.ContainsKey( name ) ) {
            Debug.LogError( "Level '" + name + "' couldn't be loaded" );
            return;
        }
        if( !additive ) {
            foreach( GameObject go in objects_ ) {
                if( go.transform.parent == null && !kept_.Contains( go ) ) { Object.Destroy( go ); }
            }
        }
        building_ = true;
        // The scene is built at once, inside the LoadLevel call; in Unity the load completes only
        // in the next frame.
        try { scenes_[ name ](); }
        finally { building_ = false; }
        awakeAll();
    }

    static void flushDestroys() {
        while( destroys_.Count > 0 ) {
            Object[] list = destroys_.ToArray();
            destroys_.Clear();
            foreach( Object o in list ) {
                if( o.destroyed_ ) { continue; }
                if( o is GameObject go ) { destroyObject( go ); }
                else { destroyComponent( (Component)o ); ( (Component)o ).gameObject.components_.Remove( (Component)o ); }
            }
        }
    }

    static void destroyObject( GameObject go ) {
        foreach( Transform child in go.transform.children_.ToArray() ) { destroyObject( child.gameObject ); }
        foreach( Component c in go.components_.ToArray() ) { destroyComponent( c ); }
        go.destroyed_ = true;
        go.transform.parent = null;
        objects_.Remove( go );
        kept_.Remove( go );
    }

    static void destroyComponent( Component c ) {
        if( c.destroyed_ ) { return; }
        if( c is Behaviour b && b.awoken_ ) { call( c, "OnDestroy" ); }
        c.destroyed_ = true;
        foreach( Coroutine co in coroutines_ ) {
            if( co.owner_ == (object)c ) { co.done_ = true; }
        }
    }

    internal static bool call( Component c, string method ) {
        return !ReferenceEquals( invoke( c, method ), method );
    }

    // Returns what the method returned, or the method's name when the component has none.
    static object invoke( Component c, string method ) {
        MethodInfo m = find( c.GetType(), method );
        if( m == null ) { return method; }
        try { return m.Invoke( c, null ); }
        catch( TargetInvocationException e ) { Debug.LogError( e.InnerException.ToString() ); return null; }
    }

    static MethodInfo find( Type type, string method ) {
        string key = type.FullName + "." + method;
        if( !methods_.TryGetValue( key, out MethodInfo m ) ) {
            for( Type t = type; t != null && m == null; t = t.BaseType ) {
                m = t.GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
            }
            methods_[ key ] = m;
        }
        return m;
    }

    internal static GUIControl draw( string kind, string text, GUIStyle style, GUILayoutOption[] options ) {
        GUIControl c = new GUIControl { kind = kind, text = text, area = GUILayout.area_, fontSize = style == null ? 0 : style.fontSize };
        foreach( GUILayoutOption o in options ) {
            if( o.isWidth_ ) { c.width = o.value_; } else { c.height = o.value_; }
        }
        drawing_.Add( c );
        return c;
    }

    internal static bool clicked( GUIControl c ) {
        int n = drawing_.FindAll( d => d.text == c.text && d.kind.EndsWith( "Button" ) ).Count - 1;
        return clicks_.Remove( c.text + "#" + n );
    }

    internal static string typed( string text ) {
        int n = drawing_.FindAll( d => d.kind == "TextField" ).Count - 1;
        return typed_.TryGetValue( n, out string res ) ? res : text;
    }
}

public sealed class Coroutine {
    internal MonoBehaviour owner_;
    internal bool done_ = false;
    IEnumerator routine_;
    Coroutine waitFor_ = null;
    int resumeFrame_ = 0;
    float resumeTime_ = 0;
    List<Coroutine> waiters_ = new List<Coroutine>();

    internal Coroutine( MonoBehaviour owner, IEnumerator routine ) { owner_ = owner; routine_ = routine; }

    internal bool ready() {
        return !done_ && ( waitFor_ == null || waitFor_.done_ ) && Time.frameCount_ >= resumeFrame_ && Time.time >= resumeTime_;
    }

    internal void resume() {
        while( !done_ ) {
            waitFor_ = null;
            bool more = false;
            try { more = routine_.MoveNext(); }
            catch( Exception e ) { Debug.LogError( e.ToString() ); }
            if( !more ) {
                done_ = true;
                foreach( Coroutine waiter in waiters_ ) { if( waiter.ready() ) { waiter.resume(); } }
                return;
            }
            object y = routine_.Current;
            if( y is Coroutine c ) {
                if( c.done_ ) { continue; }
                waitFor_ = c;
                c.waiters_.Add( this );
                return;
            }
            resumeFrame_ = Time.frameCount_ + 1;
            resumeTime_ = y is WaitForSeconds w ? Time.time + w.seconds_ : 0;
            return;
        }
    }
}

public sealed class WaitForSeconds {
    internal float seconds_;
    public WaitForSeconds( float seconds ) { seconds_ = seconds; }
}

}
