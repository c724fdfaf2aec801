/*
 * Sets the title icon button to the configured control state, which defaults to disabled, and does
 * nothing if no title icon is returned.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Change/TitleButtonState")]
public class EventChangeStateTitleButton : EventItemBase {
  public UIButton.CONTROL_STATE State = UIButton.CONTROL_STATE.DISABLED;

	public override IEnumerator play(GameObject obj)
	{
    EventTitleButton button = MainSetting.getTitleIcon();
    if( button != null ){
      button.setControlState(State);
    }
    yield break;
  }
}
