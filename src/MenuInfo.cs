using UnityEngine;

/// <summary>
/// 　デバッグメニューの情報を保持するクラス
/// </summary>
[System.Serializable]
public class MenuInfo {
    public Rect Area;
    public Vector2 ButtonSize;

    /// <summary>
    /// Runtime scroll state kept with the layout values but hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public Vector2 scrollPos_;

    /// <summary>
    /// @param area 表示領域矩形
    /// @param buttonSize ボタンのサイズ
    /// </summary>
    public MenuInfo( Rect area, Vector2 buttonSize ) {
        Area = area;
        ButtonSize = buttonSize;
    }
}
