/*
 * Base for one page of the debug menu: a subclass lays out rows in draw with drawItem or
 * drawItemCenterOnly, then reads what was pressed in execute through the vary and isPress helpers.
 * Each row has a slot in buttonInfos_, indexed by itemID, whose press flags are cleared, set while
 * drawing and read in execute within one drawMenuItems call. onStart links the page into the tree
 * through its parent and child transforms and waits for the DebugMenu instance before creating the
 * slots, so nothing is drawn until it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// @brief      自由にデバッグ用メニューを作成できます。
/// </summary>
public abstract class DebugMenuBase : MonoBehaviour {

    /// <summary>
    /// One slot per item, created by onStart with itemMax entries; itemIDs 0 to itemMax - 1 index
    /// it.
    /// </summary>
    private ButtonInfo[] buttonInfos_ = null;
    protected DebugMenu menu_ = null;
    string menuName_ = "";
    int itemMax_ = 0;
    bool isStarted_ = false;
    /// <summary>
    /// Rebuilt by each drawItem call from the current scaled sizes.
    /// </summary>
    GUILayoutOption[] centerBtnOptions_ = new GUILayoutOption[ 2 ];
    GUILayoutOption[] sideBtnOptions_ = new GUILayoutOption[ 2 ];
    Color color_ = Color.red;
    Vector2 scrollPos_ = Vector2.zero;
    /// <summary>
    /// Menus on the direct children, shown as buttons in the DebugMenu panel while this menu has
    /// focus.
    /// </summary>
    List< DebugMenuBase > menuList_ = new List< DebugMenuBase >();
    DebugMenuBase parent_ = null;

    public enum eItemType {
        Button,
        TextField,
    }

    /// <summary>
    /// @brief      drawMenuItems から毎フレーム呼ばれます。
    /// </summary>
    public abstract void execute();

    /// <summary>
    /// @brief      onGUIの毎フレームごとに呼ばれます。
    /// </summary>
    public abstract void draw();

    //========================================
    // public メソッド
    //========================================
    /// <summary>
    /// @brief      override不要です。
    /// </summary>
    protected System.Collections.IEnumerator onStart( int itemMax, string name ) {

        // A DebugMenuBase on the parent transform becomes the target of the Return button; a root
        // menu keeps null.
        Transform parentObj = transform.parent;
        if( parentObj != null ) {
            parent_ = parentObj.GetComponent<DebugMenuBase>();
        }

        for( int i = 0; i < transform.GetChildCount(); i++ ) {
            Transform obj = transform.GetChild( i );
            // Unlike DebugMenu, which takes one menu per child, every DebugMenuBase component on a
            // child is added.
            DebugMenuBase[] menuClasss = obj.GetComponents<DebugMenuBase>();
            foreach( DebugMenuBase menuClass in menuClasss ) {
                menuList_.Add( menuClass );
            }
        }

        menuName_ = name;
        itemMax_ = itemMax;
        menu_ = DebugMenu.Instance;

        // Waits one frame at a time until DebugMenu has registered its instance in Awake; until
        // then isStarted_ stays false and the draw calls return early.
        while( menu_ == null ) {
            yield return null;
            menu_ = DebugMenu.Instance;
        }

        buttonInfos_ = new ButtonInfo[ itemMax ];
        for( int i = 0; i < buttonInfos_.Length; i++ ) {
            buttonInfos_[i] = new ButtonInfo();
        }

        isStarted_ = true;
    }

    /// <summary>
    /// itemID is not range-checked here, so it must be below itemMax and onStart must have created
    /// the slots.
    /// </summary>
    public void setSkin( int itemID, GUISkin skin ) {
        buttonInfos_[ itemID ].Skin = skin;
    }

    /// <summary>
    /// Clears every press flag so one set in an earlier GUI call is not seen again; Text and Skin
    /// are kept.
    /// </summary>
    private void setup() {
        for( int i = 0; i < buttonInfos_.Length; i++ ) {
            buttonInfos_[i].LButton = false;
            buttonInfos_[i].RButton = false;
            buttonInfos_[i].CButton = false;
        }
    }

    /// <summary>
    /// Order matters: setup clears the flags, draw sets them from this call's buttons, and execute
    /// reads them. OnGUI runs more than once per frame, e.g. for layout and repaint, and a click
    /// reads true only in the call that handles it, so execute sees each click once.
    /// </summary>
    public void drawMenuItems() {
        if( isStarted() == false ) {
            return;
        }

        setup();

        // Items are laid out in the scaled menu area inside a scroll view whose position persists
        // in scrollPos_.
        GUILayout.BeginArea( menu_.getMenuArea() );
        scrollPos_ = GUILayout.BeginScrollView( scrollPos_, menu_.Skin.scrollView );
        draw();
        GUILayout.EndScrollView();
        GUILayout.EndArea();

        execute();
    }

    public Vector2 getScrollPos() {
        return scrollPos_;
    }

    public void setScrollPos( Vector2 scrollPos ) {
        scrollPos_ = scrollPos;
    }

    public virtual void OnFocusMenu( bool bReturn ) {
    }

    public virtual void OnLostFocusMenu( bool bReturn ) {
    }

    public List< DebugMenuBase > getMenus() {
        return menuList_;
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// </summary>
    protected bool varyInt( int itemID, ref int val, int vary, int min, int max ) {
        return varyInt( itemID, ref val, vary, min, max, false );
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// @brief      bLoopにtrueを渡した場合値は最大値 or 最小値に達したら、
    /// @brief      対照の値（最小値 or 最大値）にループします。
    /// </summary>
    protected bool varyInt( int itemID, ref int val, int vary, int min, int max, bool bLoop ) {

        if( ! checkIndex( itemID ) ) {
            return false;
        }

        // Returns true when a side button changed the value; left wins if both flags are set.
        bool ret = false;

        if( buttonInfos_[ itemID ].LButton ) {
            val -= vary;
            ret = true;
        }
        else if( buttonInfos_[ itemID ].RButton ) {
            val += vary;
            ret = true;
        }

        // With bLoop, passing a bound jumps to the opposite bound instead of wrapping by the
        // excess: with min 0 and max 10, val 9 plus a right press of 3 gives 12, so val becomes 0;
        // val 0 minus 1 gives -1, so val becomes 10. Without bLoop the value is clamped. The check
        // runs even with no press, so an out-of-range val passed in is pulled back.
        if( bLoop ) {
            if( val < min ) {
                val = max;
            }

            if( val > max ) {
                val = min;
            }
        }
        else {
            val = Mathf.Clamp( val, min, max );
        }

        return ret;
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// </summary>
    protected bool varyFloat( int itemID, ref float val, float vary, float min, float max ) {
        return varyFloat( itemID, ref val, vary, min, max, false );
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// @brief      bLoopにtrueを渡した場合値は最大値 or 最小値に達したら、
    /// @brief      対照の値（最小値 or 最大値）にループします。
    /// </summary>
    protected bool varyFloat( int itemID, ref float val, float vary, float min, float max, bool bLoop ) {

        if( ! checkIndex( itemID ) ) {
            return false;
        }

        bool ret = false;

        if( buttonInfos_[ itemID ].LButton ) {
            val -= vary;
            ret = true;
        }
        else if( buttonInfos_[ itemID ].RButton ) {
            val += vary;
            ret = true;
        }

        // Same rule as varyInt, so a float step that overshoots max by a little lands exactly on
        // min when bLoop is set.
        if( bLoop ) {
            if( val < min ) {
                val = max;
            }

            if( val > max ) {
                val = min;
            }
        }
        else {
            val = Mathf.Clamp( val, min, max );
        }

        return ret;
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// </summary>
    protected bool varyBool( int itemID, ref bool val ) {

        if( ! checkIndex( itemID ) ) {
            return false;
        }

        bool ret = false;
        // Left sets false and right sets true rather than toggling, so pressing one side again
        // keeps the same value.
        if( buttonInfos_[ itemID ].LButton ) {
            val = false;
            ret = true;
        }
        else if( buttonInfos_[ itemID ].RButton ) {
            val = true;
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// @brief      メニュー項目を可変値に対して操作します。
    /// </summary>
    protected void varyString( int itemID, ref string text ) {

        if( ! checkIndex( itemID ) ) {
            return;
        }

        // Copies the stored field text on every call, pressed or not; when the field has a label
        // this is only the part after it.
        text = buttonInfos_[ itemID ].Text;
    }

    protected bool isPressLeftButton( int itemID ) {
        if( !checkIndex( itemID ) ) {
            return false;
        }

        return buttonInfos_[ itemID ].LButton;
    }

    protected bool isPressRightButton( int itemID ) {
        if( !checkIndex( itemID ) ) {
            return false;
        }

        return buttonInfos_[ itemID ].RButton;
    }

    protected bool isPressCenterButton( int itemID ) {
        if( !checkIndex( itemID ) ) {
            return false;
        }

        return buttonInfos_[ itemID ].CButton;
    }

    protected void drawItem( int itemID, string text ) {
        drawItem( itemID, text, eItemType.Button );
    }

    protected void drawItemCenterOnly( int itemID, string text ) {
        drawItemCenterOnly( itemID, text, eItemType.Button );
    }

    protected void drawItem( int itemID, string text, eItemType type ) {
        if( isStarted_ == false ) {
            return;
        }

        // Sizes are re-read on every call because the scale can change between GUI calls.
        float h = menu_.getButtonHeight();
        setOptions( ref centerBtnOptions_, new Vector2( menu_.getCenterButtonWidth(), h ) );
        setOptions( ref sideBtnOptions_, new Vector2( menu_.getSideButtonWidth(), h ) );

        // A skin given through setSkin overrides the menu skin for this row only.
        GUISkin skin = buttonInfos_[ itemID ].Skin == null ? menu_.Skin : buttonInfos_[ itemID ].Skin;
        GUIStyle buttonGS = skin.button;

        GUILayout.BeginHorizontal();
        // In Repeat mode RepeatButton reads true on every GUI call while held, so a vary helper
        // keeps stepping the value; otherwise one click gives one step.
        if( menu_.isRepeat() ) {
            buttonInfos_[ itemID ].LButton =  GUILayout.RepeatButton( "<<", buttonGS, sideBtnOptions_ );
            drawCenterButton( itemID, type, text, skin );
            buttonInfos_[ itemID ].RButton = GUILayout.RepeatButton( ">>", buttonGS, sideBtnOptions_ );
        }
        else {
            buttonInfos_[ itemID ].LButton = GUILayout.Button( "<", buttonGS, sideBtnOptions_ );
            drawCenterButton( itemID, type, text, skin );
            buttonInfos_[ itemID ].RButton = GUILayout.Button( ">", buttonGS, sideBtnOptions_ );
        }
        GUILayout.EndHorizontal();
    }

    protected void drawItemCenterOnly( int itemID, string text, eItemType type ) {
        if (isStarted_ == false) {
            return;
        }

        float h = menu_.getButtonHeight();
        float sideBtnWidth = menu_.getSideButtonWidth() * 2;
        float combineWidth = 8.0f;
        // The lone button spans the width of a three-button row plus 8: at scale 1, 480 + 80 * 2 +
        // 8 = 648.
        setOptions( ref centerBtnOptions_, new Vector2( menu_.getCenterButtonWidth() + sideBtnWidth + combineWidth, h ) );

        GUISkin skin = buttonInfos_[ itemID ].Skin == null ? menu_.Skin : buttonInfos_[ itemID ].Skin;
        drawCenterButton( itemID, type, text, skin );
    }

    void drawCenterButton( int itemID, eItemType type, string text, GUISkin skin ) {
        switch( type ) {
            case eItemType.Button:
                buttonInfos_[ itemID ].CButton = GUILayout.Button( text, skin.button, centerBtnOptions_ );
                break;
            case eItemType.TextField:
                string result;
                // A non-empty text is a fixed label in front of the editable part: the field shows
                // label plus stored text, an edit that breaks the label's start resets it to the
                // label alone, and Replace removes the label from the result so only the typed
                // part is stored. With label "Name:" and stored "abc" the field shows "Name:abc";
                // deleting the colon leaves the stored text empty.
                if ( text.Length > 0 ) {
                    result = GUILayout.TextField(text + buttonInfos_[itemID].Text, skin.textField, centerBtnOptions_);
                    if ( !result.StartsWith( text, System.StringComparison.Ordinal ) ) {
                        result = text;
                    }
                    buttonInfos_[itemID].Text = result.Replace( text, "" );
                }
                else {
                    // With an empty label the whole field is the stored text.
                    buttonInfos_[itemID].Text = GUILayout.TextField(buttonInfos_[itemID].Text, skin.textField, centerBtnOptions_);
                }
                break;
        }
    }

    public string getMenuName() {
        return menuName_;
    }

    public bool isStarted() {
        return isStarted_;
    }

    public DebugMenuBase getParent() {
        return parent_;
    }
    //========================================
    //private　メソッド
    //========================================

    private void setOptions( ref GUILayoutOption[] options, Vector2 size ) {
        options[ 0 ] = GUILayout.Width( size.x );
        options[ 1 ] = GUILayout.Height( size.y );
    }

    /// <summary>
    /// @brief      配列の範囲を調べます。
    /// </summary>
    private bool checkIndex( int itemID ) {
        // Valid IDs run from 0 to itemMax - 1; with itemMax 3, an itemID of 3 or -1 logs a warning
        // and callers treat the item as not pressed.
        if( ! ( itemID < itemMax_ && itemID >= 0 ) ) {
            Debug.LogWarning( "itemID Over : " + itemID );
            return false;
        }

        return true;
    }

    /// <summary>
    /// Per-item state: left, right and centre press flags for the current GUI call, the field text,
    /// and an optional skin.
    /// </summary>
    class ButtonInfo {
        public bool LButton = false;
        public bool RButton = false;
        public bool CButton = false;
        public string Text = "";
        public GUISkin Skin = null;
    }
}
