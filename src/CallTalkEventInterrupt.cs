/*
 * Component that holds a list of talk interrupt settings edited in the inspector.
 */
using UnityEngine;

[AddComponentMenu("MR/Setting/CallEvent Interrupt")]
public class CallTalkEventInterrupt : MonoBehaviour
{
	public TalkInterruptParam[] InterrputParam;
}
