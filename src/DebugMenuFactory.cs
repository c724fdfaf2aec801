/*
 * Keeps one object alive across scenes that opens and closes the debug menu: each Update clears
 * the trigger, sends OnCommandTrigger to the object's components, and if one of them called
 * SetTrigger(true) it either loads the debug scene additively or destroys the loaded DebugMenu
 * object. With IsDebugOnly set, outside a debug build the object destroys itself in Awake. An
 * optional GUIText label is placed in a screen corner.
 */
using UnityEngine;

/* 
* @brief デバッグメニューを開閉するには、OnCommandTrigger の中で SetTrigger( true ) すること。
*/
public class DebugMenuFactory : MonoBehaviour {

    public static DebugMenuFactory Instance {
        get { return instance_; }
    }

    public bool IsDebugOnly = true;
    public eTextPos TextPos = eTextPos.ButtomLeft;

    static DebugMenuFactory instance_ = null;
    bool isCreate_ = false;
    bool isTrigger_ = false;
    GameObject debugScene_ = null;

    public enum eTextPos {
        Invalid = -1,
        TopRight = 0,
        TopLeft,
        ButtomRight,
        ButtomLeft,
    }

    public void SetTrigger( bool bTrigger ) {
        isTrigger_ = bTrigger;
    }

    //--------------------------------------+
    //  Unity Life Cycle
    //--------------------------------------+

    void Awake() {
        if( isCreateInstance() ) {
            createInstance();
        }
        else {
            Destroy( this.gameObject );
        }
    }

    void createInstance() {
        if( instance_ == null ) {

            if( TextPos != eTextPos.Invalid ) {
                addGUIText();
            }
            instance_ = this;
            DontDestroyOnLoad( this );
        }
        else {
            Destroy( this.gameObject );
        }
    }

    bool isCreateInstance() {
        if( ! IsDebugOnly ) {
            return true;
        }

        if( Debug.isDebugBuild ) {
            return true;
        }

        return false;
    }

    void OnDestroy() {
        destroyDebugMenu();
    }

    /// <summary>
    /// @brief      文字を表示するコンポーネントをセットします。
    /// </summary>
    void addGUIText() {

        // An existing GUIText keeps its text; only a newly added one gets the default label.
        GUIText text = this.gameObject.GetComponent<GUIText>();
        if ( text == null ) {
            text = this.gameObject.AddComponent<GUIText>();
            text.text = "Debug Menu";
        }

        Vector3 pos = Vector3.zero;
        TextAlignment align = TextAlignment.Left;
        TextAnchor anchor = TextAnchor.UpperCenter;

        switch( TextPos ) {
            case eTextPos.ButtomLeft:
                align = TextAlignment.Left;
                anchor = TextAnchor.LowerLeft;
                pos = new Vector3( 0.01f, 0.01f, 0.0f );
                break;
            case eTextPos.ButtomRight:
                align = TextAlignment.Right;
                anchor = TextAnchor.LowerRight;
                pos = new Vector3( 0.99f, 0.01f, 0.0f );
                break;
            case eTextPos.TopLeft:
                align = TextAlignment.Left;
                anchor = TextAnchor.UpperLeft;
                pos = new Vector3( 0.01f, 0.99f, 0.0f );
                break;
            case eTextPos.TopRight:
                align = TextAlignment.Right;
                anchor = TextAnchor.UpperRight;
                pos = new Vector3( 0.99f, 0.99f, 0.0f );
                break;
            default:
                break;
        }

        text.anchor = anchor;
        text.alignment = align;
        // The position is in viewport units from 0 to 1, so 0.01 and 0.99 sit just inside the
        // screen edges.
        this.transform.position = pos;
    }

    void Update() {
        // The DebugMenu from the additively loaded scene is looked up in later frames until found,
        // so destroyDebugMenu has an object to remove.
        if( isCreate_ && debugScene_ == null ) {
            DebugMenu menu = (FindObjectOfType( typeof( DebugMenu )) as DebugMenu);
            debugScene_ = ( menu == null ) ? null : menu.gameObject;
        }

        // Cleared before SendMessage so a trigger lasts one frame; a handler must call
        // SetTrigger(true) in that frame to toggle the menu.
        isTrigger_ = false;

        this.SendMessage( "OnCommandTrigger" );

        if( ! isTrigger_ ) {
            return;
        }

        if( ! isCreate_ ) {
            createDebugMenu();
        }
        else {
            destroyDebugMenu();
        }
    }

    public void createDebugMenu() {

        Application.LoadLevelAdditive( "debug" );

        isCreate_ = true;
    }

    /// <summary>
    /// Also reached from DebugMenu's Closed button and from OnDestroy; clearing isCreate_ lets the
    /// next trigger load the scene again.
    /// </summary>
    public void destroyDebugMenu() {
        if( debugScene_ != null ) {
            Destroy( debugScene_ );
            debugScene_ = null;
        }

        isCreate_ = false;
    }

    public bool isOpenMenu() {
        return isCreate_;
    }
}
