/*
 * Draws the debug menu with immediate-mode GUI on every OnGUI call: the focused menu's own items
 * in MenuArea, a panel with that menu's name and buttons for its child menus, and a panel with
 * Return, Repeat and Closed buttons. One instance is registered and kept across scene loads; a
 * second copy destroys itself in Awake. When IsRatioConsider is on, every rect, button size and
 * the shared skin's font sizes are scaled by the screen size divided by DefaultResolution. Menus
 * switch through setCurrentMenu, and child menus read the scaled sizes and the Repeat state back
 * from the instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugMenu : MonoBehaviour {

    public static DebugMenu Instance {
        get { return instance; }
    }
    /// <summary>
    /// Layout size that all rects and widths here are given in; the screen size divided by it gives
    /// the scale, e.g. a 1920x1280 screen gives (2, 2).
    /// </summary>
    public Vector2 DefaultResolution = new Vector2( 960.0f, 640.0f );
    public GUISkin Skin = null;
    public MenuInfo FloorMenu = new MenuInfo(
          new Rect(0.0f, 0.0f, 275.0f, 385.0f)
        , new Vector2(250.0f, 50.0f) );
    public MenuInfo OptionMenu = new MenuInfo(
          new Rect(0.0f, 460.0f, 275.0f, 170.0f)
        , new Vector2(250.0f, 50.0f));
    public Rect MenuArea = new Rect( 270.0f, 0.0f, 680.0f, 620.0f );
    public float CenterButtonWidth = 480.0f;
    public float SideButtonWidth = 80.0f;
    public float ButtonHeight = 50.0f;
    public bool IsRatioConsider = true;

    static DebugMenu instance = null;
    /// <summary>
    /// Menu whose items are drawn and whose children are listed; stays null until Start finds a
    /// child menu, and OnGUI then draws only the fixed buttons.
    /// </summary>
    DebugMenuBase currentMenu_ = null;
    /// <summary>
    /// Toggled by the Repeat button and read by menus through isRepeat to choose hold-to-repeat
    /// side buttons.
    /// </summary>
    bool isRepeat_ = false;
    /// <summary>
    /// Shared width and height options, overwritten by setLayoutOption before each panel is laid
    /// out.
    /// </summary>
    GUILayoutOption[] tmpOptions_ = new GUILayoutOption[ 2 ];
    List< DebugMenuBase > menuList_ = new List<DebugMenuBase>();
    /// <summary>
    /// Font sizes as found in Awake; every rescale starts from these, so repeated scaling does not
    /// compound.
    /// </summary>
    float initButtonFontSize_ = 0.0f;
    float initBoxFontSize_ = 0.0f;
    Vector2 resolutionRate_ = new Vector2( 1.0f, 1.0f );

    void Awake() {

        // Without a skin the object neither registers as the instance nor is kept across scene
        // loads.
        if ( Skin == null ) {
            Debug.LogError( "Skin NULL !!" );
            return;
        }

        if( instance == null ) {
            initButtonFontSize_ = Skin.button.fontSize;
            initBoxFontSize_ = Skin.box.fontSize;

            if( IsRatioConsider ) {
                updateResolutionRate();
                updateFontSize();
            }

            instance = this;
            DontDestroyOnLoad( this.gameObject );
        }
        else {
            Debug.LogWarning( "loaded instance" );
            Destroy( this.gameObject );
        }
    }

    IEnumerator Start() {

        // Only the first DebugMenuBase on each direct child is taken, and the first one found
        // becomes the focused menu; deeper levels are collected by the menus themselves.
        for( int i = 0; i < this.transform.GetChildCount(); i++ ) {
            Transform obj = this.transform.GetChild( i );
            DebugMenuBase menuClass = obj.GetComponent<DebugMenuBase>();
            if( menuClass != null ) {
                menuList_.Add( menuClass );
            }
        }

        if( menuList_.Count > 0 ) {
            currentMenu_ = menuList_[ 0 ];
        }
        yield break;
    }

    public void FocusMenu( DebugMenuBase menu ) {
        setCurrentMenu( menu, false );
    }

    /// <summary>
    /// Calls OnLostFocusMenu on the old menu before switching and OnFocusMenu on the new one;
    /// bReturn is true only when reached by the Return button. currentMenu_ must already be set, so
    /// this needs Start to have found a menu.
    /// </summary>
    void setCurrentMenu( DebugMenuBase menu, bool bReturn ) {

        currentMenu_.OnLostFocusMenu( bReturn );

        currentMenu_ = menu;

        currentMenu_.OnFocusMenu( bReturn );
    }

    /// <summary>
    /// Restores the skin's font sizes, because the GUISkin asset is shared and scaling changed it
    /// in place. A second copy destroyed in Awake never captured them, so it leaves the skin alone.
    /// </summary>
    void OnDestroy () {
        if ( instance != this ) {
            return;
        }
        Skin.button.fontSize = (int)initButtonFontSize_;
        Skin.box.fontSize = (int)initBoxFontSize_;
    }

    void OnGUI() {
        // Recomputed on every GUI call, so a changed screen size takes effect on the next call.
        if ( IsRatioConsider ) {
            updateResolutionRate();
            updateFontSize();
        }

        if ( currentMenu_ != null ) {
            currentMenu_.drawMenuItems();
        }

        //　機能メニュー
        Vector2 resolutionRate = getResolutionRate();
        Rect floorAera = FloorMenu.Area;
        Vector2 floorBtnSize = FloorMenu.ButtonSize;
        if ( IsRatioConsider ) {
            floorBtnSize = multiplyVec2( floorBtnSize, resolutionRate );
            floorAera = multiplyRect( floorAera, resolutionRate );
        }
        setLayoutOption( floorBtnSize );
        GUILayout.BeginArea( floorAera );
        FloorMenu.scrollPos_ = GUILayout.BeginScrollView( FloorMenu.scrollPos_, Skin.scrollView );
        if ( currentMenu_ != null ) {
            GUILayout.Box( currentMenu_.getMenuName(), Skin.box, tmpOptions_ );
        }
        if ( currentMenu_ != null ) {
            // Clicking a child focuses it, and the loop stops at once so no later button of the
            // old menu's list is handled in that pass.
            foreach( DebugMenuBase menu in currentMenu_.getMenus() ) {
                if ( GUILayout.Button( menu.getMenuName(), Skin.button, tmpOptions_ ) ) {
                    setCurrentMenu( menu, false );
                    break;
                }
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();

        // メニュー操作
        Rect optionAera = OptionMenu.Area;
        Vector2 optioneBtnSize = OptionMenu.ButtonSize;
        if ( IsRatioConsider ) {
            optioneBtnSize = multiplyVec2( optioneBtnSize, resolutionRate );
            optionAera = multiplyRect( optionAera, resolutionRate );
        }
        setLayoutOption( optioneBtnSize );
        GUILayout.BeginArea( optionAera );
        OptionMenu.scrollPos_ = GUILayout.BeginScrollView( OptionMenu.scrollPos_, Skin.scrollView );
        DebugMenuBase parentMenu = currentMenu_ != null ? currentMenu_.getParent() : null;
        // With no parent an empty box of the same size fills the Return slot, so Repeat and Closed
        // keep their place.
        if ( parentMenu != null ) {
            if ( GUILayout.Button( "Return", Skin.button, tmpOptions_ ) ) {
                setCurrentMenu( parentMenu, true );
            }
        }
        else {
            GUILayout.Box( "", Skin.box, tmpOptions_ );
        }
        if ( GUILayout.Button( isRepeat_ ? "Repeated" : "Repeat", Skin.button, tmpOptions_ ) ) {
            isRepeat_ = !isRepeat_;
        }
        if ( GUILayout.Button( "Closed", Skin.button, tmpOptions_ ) ) {
            // The factory destroys this object, which closes the whole menu.
            DebugMenuFactory.Instance.destroyDebugMenu();
        }
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    public bool isRepeat() {
        return isRepeat_;
    }

    //--------------------------------------+
    //  Resolution
    //--------------------------------------+
    public Vector2 getResolutionRate() {
        return resolutionRate_;
    }

    /// <summary>
    /// MenuArea scaled on both axes; at rate (2, 2) it becomes (540, 0, 1360, 1240).
    /// </summary>
    public Rect getMenuArea() {
        Rect res = MenuArea;
        Vector2 resolutionRate = getResolutionRate();
        if ( IsRatioConsider ) {
            res = multiplyRect( res, resolutionRate );
        }
        return res;
    }

    /// <summary>
    /// Widths follow the horizontal rate and heights the vertical one, so buttons stretch when the
    /// screen's aspect ratio differs from DefaultResolution.
    /// </summary>
    public float getCenterButtonWidth() {
        float width = CenterButtonWidth;
        if ( IsRatioConsider ) {
            Vector2 resolutionRate = getResolutionRate();
            width = multiplyWidth( width, resolutionRate.x );
        }
        return width;
    }

    public float getSideButtonWidth() {
        float width = SideButtonWidth;
        if ( IsRatioConsider ) {
            Vector2 resolutionRate = getResolutionRate();
            width = multiplyWidth( width, resolutionRate.x );
        }
        return width;
    }

    public float getButtonHeight() {
        float height = ButtonHeight;
        if ( IsRatioConsider ) {
            Vector2 resolutionRate = getResolutionRate();
            height = multiplyHeigth( height, resolutionRate.y );
        }
        return height;
    }

    void updateResolutionRate() {

        Vector2 screen = new Vector2( Screen.width, Screen.height );
        Vector2 default_res = DefaultResolution;
        // Component-wise ratio: a 1440x640 screen against 960x640 gives (1.5, 1).
        resolutionRate_ = new Vector2( screen.x / default_res.x, screen.y / default_res.y );
    }

    void updateFontSize () {

        // Fonts follow only the vertical rate and are truncated to int: an initial size of 15 at a
        // rate of 1.5 gives 22.
        Skin.button.fontSize = ( int )( initButtonFontSize_ * resolutionRate_.y );
        Skin.box.fontSize = ( int )( initBoxFontSize_ * resolutionRate_.y );
    }

    //--------------------------------------+
    //  Utility
    //--------------------------------------+
    void setLayoutOption( Vector2 size ) {
        tmpOptions_[ 0 ] = GUILayout.Width( size.x );
        tmpOptions_[ 1 ] = GUILayout.Height( size.y );
    }

    /// <summary>
    /// Scales only while IsRatioConsider is on; with it off the value comes back unchanged.
    /// </summary>
    float multiplyWidth( float width, float rate ) {
        float res = width;
        if ( IsRatioConsider ) {
            res *= rate;
        }
        return res;
    }

    float multiplyHeigth( float height, float rate ) {
        float res = height;
        if ( IsRatioConsider ) {
            res *= rate;
        }
        return res;
    }

    /// <summary>
    /// Position and size are both scaled, so the rect moves as well as grows: (0, 460, 275, 170) at
    /// rate (2, 1.5) becomes (0, 690, 550, 255).
    /// </summary>
    Rect multiplyRect( Rect rect, Vector2 vec ) {
        Rect res = rect;
        res.x *= vec.x;
        res.y *= vec.y;
        res.width *= vec.x;
        res.height *= vec.y;
        return res;
    }

    Vector2 multiplyVec2( Vector2 vec1, Vector2 vec2 ) {
        Vector2 res = vec1;
        res.x = res.x * vec2.x;
        res.y = res.y * vec2.y;
        return res;
    }
}
