/*
 * An event step that plays its sound, then switches off every DisableBtns entry and afterwards
 * switches on every EnableBtns entry. Each entry can be swapped for the object returned by its
 * MainStartCache. Any resolved object held in the protected stack is skipped in both passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("MR/Event/CtrlState")]
public class EventChangeCtrlState :EventChangeButtonBase {

  public bool IsThisOnly;
  public GameObject[] DisableBtns;
  public GameObject[] EnableBtns;
  /// <summary>
  /// These flags match DisableBtns by index. A shorter array leaves the remaining buttons used as
  /// listed: with 2 flags, the button at index 2 is taken as is.
  /// </summary>
  public bool[] UseCacheDisableBtns;
  public bool[] UseCacheEnableBtns;
  /// <summary>
  /// Objects pushed here stay untouched by play until clearNotChangeObj empties the stack. The same
  /// object may be pushed more than once.
  /// </summary>
  private Stack<GameObject> notChangeObj_ = new Stack<GameObject>();

	public override IEnumerator play(GameObject obj)
	{
    playSE();
    int cnt=0;

    // Disableボタン
    foreach( GameObject btn in DisableBtns ){
      GameObject dest = btn;
      if( UseCacheDisableBtns.Length > cnt ){
        dest = getButton(btn,UseCacheDisableBtns[cnt]);
      }

      // 変更不可能かチェック
      bool is_change = true;
      // The resolved object is compared, so protecting a cached target blocks it even when the
      // listed button is a different object.
      foreach( GameObject nbtn in notChangeObj_ ){
        if( dest == nbtn ){ is_change = false; break; }
      }

      if( is_change ){
      // IsThisOnly chooses setActiveBtton over setActiveBttons for the same object.
      if( IsThisOnly ){ setActiveBtton(dest,false); }
      else{ setActiveBttons(dest,false); }
      }
      cnt++;
    }

    // Enableボタン
    cnt=0;
    foreach( GameObject btn in EnableBtns ){
      GameObject dest = btn;
      if( UseCacheEnableBtns.Length > cnt ){
        dest = getButton(btn,UseCacheEnableBtns[cnt]);
      }
      // 変更不可能かチェック
      bool is_change = true;
      foreach( GameObject nbtn in notChangeObj_ ){
        if( dest == nbtn ){ is_change = false; break; }
      }

      if( is_change ){
        if( IsThisOnly ){ setActiveBtton(dest,true); }
        else{ setActiveBttons(dest,true); }
      }
      cnt++;
    }

		yield return null;
	}

  public void clearNotChangeObj(){
    notChangeObj_.Clear();
  }
  
  public void pushNotChangeObj( GameObject obj ){

    notChangeObj_.Push(obj);
  }

  private GameObject getButton(GameObject btn,bool use_cache)
  {
    if( use_cache ){
      // A true flag requires the listed button to carry a MainStartCache component.
      return btn.GetComponent<MainStartCache>().getCacheObj();
    }
    else{
    return btn;
    }
  }
}
