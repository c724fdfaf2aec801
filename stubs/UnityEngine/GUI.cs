// Stand-in for the game engine: the immediate-mode GUI. Each control is recorded for the host to read.
using System.Collections.Generic;

namespace UnityEngine {

public class GUIStyle {
    public int fontSize = 0;
}

public class GUISkin {
    public GUIStyle button = new GUIStyle();
    public GUIStyle box = new GUIStyle();
    public GUIStyle scrollView = new GUIStyle();
    public GUIStyle textField = new GUIStyle();
}

public sealed class GUILayoutOption {
    internal bool isWidth_;
    internal float value_;
}

public class GUIText : Behaviour {
    public string text = "";
    public TextAnchor anchor = TextAnchor.UpperLeft;
    public TextAlignment alignment = TextAlignment.Left;
}

public static class GUILayout {
    internal static Rect area_ = new Rect( 0, 0, 0, 0 );
    static Stack<Rect> areas_ = new Stack<Rect>();

    public static GUILayoutOption Width( float width ) { return new GUILayoutOption { isWidth_ = true, value_ = width }; }
    public static GUILayoutOption Height( float height ) { return new GUILayoutOption { isWidth_ = false, value_ = height }; }

    public static void BeginArea( Rect area ) { areas_.Push( area_ ); area_ = area; }
    public static void EndArea() { area_ = areas_.Pop(); }
    /// <summary>
    /// The scroll position comes back unchanged, since the stub has no scrolling; Unity returns the
    /// position as moved by the user's drag.
    /// </summary>
    public static Vector2 BeginScrollView( Vector2 scrollPosition, GUIStyle style ) { return scrollPosition; }
    public static void EndScrollView() { }
    public static void BeginHorizontal() { }
    public static void EndHorizontal() { }

    public static void Box( string text, GUIStyle style, params GUILayoutOption[] options ) {
        EngineHost.draw( "Box", text, style, options );
    }
    public static bool Button( string text, GUIStyle style, params GUILayoutOption[] options ) {
        return EngineHost.clicked( EngineHost.draw( "Button", text, style, options ) );
    }
    public static bool RepeatButton( string text, GUIStyle style, params GUILayoutOption[] options ) {
        return EngineHost.clicked( EngineHost.draw( "RepeatButton", text, style, options ) );
    }
    public static string TextField( string text, GUIStyle style, params GUILayoutOption[] options ) {
        EngineHost.draw( "TextField", text, style, options );
        return EngineHost.typed( text );
    }
}

}
