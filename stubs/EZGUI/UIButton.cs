// Stand-in for the EZGUI button kit's UIButton: only the control state that the game sets.
using UnityEngine;

public class UIButton : MonoBehaviour {
    public enum CONTROL_STATE {
        NORMAL,
        OVER,
        ACTIVE,
        DISABLED,
    }

    public CONTROL_STATE controlState = CONTROL_STATE.NORMAL;

    public void SetControlState( CONTROL_STATE state ) {
        controlState = state;
    }
}
