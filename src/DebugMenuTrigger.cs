using UnityEngine;

/// <summary>
/// Receives DebugMenuFactory's OnCommandTrigger on the factory's object: a right click opens or
/// closes the debug menu.
/// </summary>
public class DebugMenuTrigger : MonoBehaviour {

    void OnCommandTrigger() {
        if( Input.GetMouseButtonDown( 1 ) ) {
            GetComponent<DebugMenuFactory>().SetTrigger( true );
        }
    }
}
