// Stand-in for the game engine: application, input, time, screen, log, physics, animation and plain values.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public static class Application {
    public static void LoadLevel( string name ) { EngineHost.loadScene( name, false ); }
    public static void LoadLevelAdditive( string name ) { EngineHost.loadScene( name, true ); }
    // Stands for the system's browser: the address is printed.
    public static void OpenURL( string url ) { Debug.Log( "OpenURL " + url ); }
}

public static class Input {
    internal static bool[] pendingDown_ = new bool[ 3 ], pendingUp_ = new bool[ 3 ];
    static bool[] down_ = new bool[ 3 ], up_ = new bool[ 3 ];

    public static Vector3 mousePosition = Vector3.zero;
    public static bool GetMouseButtonDown( int button ) { return down_[ button ]; }
    public static bool GetMouseButtonUp( int button ) { return up_[ button ]; }

    internal static void latch() {
        for( int i = 0; i < 3; i++ ) {
            down_[ i ] = pendingDown_[ i ]; up_[ i ] = pendingUp_[ i ];
            pendingDown_[ i ] = pendingUp_[ i ] = false;
        }
    }
    internal static void reset() { latch(); latch(); mousePosition = Vector3.zero; }
}

public static class Time {
    internal static float time_ = 0;
    internal static int frameCount_ = 0;
    public static float time { get { return time_; } }
    /// <summary>
    /// Each frame advances time by a fixed 1/60 second in this stub; in Unity deltaTime is the
    /// measured length of the last frame and varies.
    /// </summary>
    public static float deltaTime { get { return 1.0f / 60.0f; } }
    public static float realtimeSinceStartup { get { return time_; } }
}

public static class Screen {
    public static int width = 960;
    public static int height = 640;
    public static void SetResolution( int w, int h, bool fullscreen ) { width = w; height = h; }
}

public static class Debug {
    public static bool isDebugBuild { get { return EngineHost.debugBuild; } }
    public static void Log( object message ) { write( "" + message ); }
    public static void LogWarning( object message ) { write( "Warning: " + message ); }
    public static void LogError( object message ) { write( "Error: " + message ); }
    static void write( string line ) { EngineHost.log.Add( line ); Console.WriteLine( line ); }
}

public static class Mathf {
    public static int Clamp( int value, int min, int max ) { return Math.Min( Math.Max( value, min ), max ); }
    public static float Clamp( float value, float min, float max ) { return Math.Min( Math.Max( value, min ), max ); }
}

public static class PlayerPrefs {
    /// <summary>
    /// Values live only in this dictionary and are wiped by EngineHost.reset; Unity's PlayerPrefs
    /// keep them in storage between runs.
    /// </summary>
    static Dictionary<string, string> values_ = new Dictionary<string, string>();
    public static string GetString( string key ) { return values_.TryGetValue( key, out string v ) ? v : ""; }
    public static void SetString( string key, string value ) { values_[ key ] = value; }
    public static void DeleteAll() { values_.Clear(); }
}

public class Camera : Behaviour {
    // A ray along +z from the screen point, one world unit a pixel from the camera's position.
    public Ray ScreenPointToRay( Vector3 pos ) {
        Vector3 p = transform.position;
        return new Ray( new Vector3( p.x + pos.x, p.y + pos.y, p.z ), new Vector3( 0, 0, 1 ) );
    }
}

public struct Ray {
    public Vector3 origin, direction;
    public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
    public Collider collider;
}

public class Collider : Component { }

public class BoxCollider : Collider {
    public Vector3 center = Vector3.zero;
    public Vector3 size = new Vector3( 1, 1, 1 );
}

public static class Physics {
    // The nearest active box that the ray passes through.
    public static bool Raycast( Ray ray, out RaycastHit hit ) {
        hit = new RaycastHit();
        float nearest = float.MaxValue;
        foreach( GameObject go in EngineHost.liveObjects() ) {
            foreach( BoxCollider box in go.GetComponents<BoxCollider>() ) {
                Vector3 c = go.transform.position;
                float x = c.x + box.center.x, y = c.y + box.center.y, z = c.z + box.center.z - box.size.z / 2;
                // The ray's direction is ignored, and so are rotation and scale. A hit only needs
                // the origin's x and y inside the box, and the box must not lie wholly behind the
                // origin in z. Unity's Raycast follows ray.direction.
                if( Math.Abs( ray.origin.x - x ) <= box.size.x / 2 && Math.Abs( ray.origin.y - y ) <= box.size.y / 2
                    && z + box.size.z >= ray.origin.z && z < nearest ) {
                    nearest = z;
                    hit.collider = box;
                }
            }
        }
        return hit.collider != null;
    }
}

public class Animation : Behaviour {
    Dictionary<string, float> lengths_ = new Dictionary<string, float>();
    Dictionary<string, float> ends_ = new Dictionary<string, float>();

    // Stand-in way to give the object a clip of that length.
    public void addClip( string name, float length ) { lengths_[ name ] = length; }
    public void Play( string name ) { ends_[ name ] = Time.time + lengths_[ name ]; }
    public bool IsPlaying( string name ) { return ends_.ContainsKey( name ) && Time.time < ends_[ name ]; }
}

public struct Rect {
    public float x, y, width, height;
    public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
}

public struct Vector2 {
    public float x, y;
    public static readonly Vector2 zero = new Vector2( 0, 0 );
    public Vector2( float x, float y ) { this.x = x; this.y = y; }
}

public struct Vector3 {
    public float x, y, z;
    public static readonly Vector3 zero = new Vector3( 0, 0, 0 );
    public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
}

public struct Color {
    public float r, g, b, a;
    public static Color red { get { return new Color( 1, 0, 0, 1 ); } }
    public Color( float r, float g, float b ) : this( r, g, b, 1 ) { }
    public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum TextAlignment { Left, Center, Right }

public class HideInInspector : Attribute { }
public class AddComponentMenu : Attribute { public AddComponentMenu( string menuName ) { } }
public class ContextMenu : Attribute { public ContextMenu( string itemName ) { } }

}
