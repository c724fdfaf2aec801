/*
 * Component that holds a list of scene names edited in the inspector.
 */
using UnityEngine;

[AddComponentMenu("MR/Setting/CallEvent LoadAsyncSceneNames")]
public class CallTalkEventLoadAsyncSceneNames : MonoBehaviour
{
	public string[] LoadAsyncSceneNames;
}
