using UnityEngine;
using System.Collections;

/// <summary>
/// The title icon: it slides aside during a talk, comes in front of the radio window, and its
/// button takes a control state.
/// </summary>
public class EventTitleButton : MonoBehaviour
{
	public float SlideX = -200.0f;
	public float SlideTime = 0.3f;
	public float RadioZ = -20.0f;
	
	Vector3 basePos_ = Vector3.zero;
	float animeEnd_ = 0.0f;
	
	void Awake()
	{
		basePos_ = transform.position;
	}
	
	public void slide( bool bOut)
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3( basePos_.x + ( bOut ? SlideX : 0.0f), pos.y, pos.z);
		animeEnd_ = Time.time + SlideTime;
	}
	
	public IEnumerator waitEndAnime()
	{
		while( Time.time < animeEnd_)
		{
			yield return null;
		}
	}
	
	public void setRadioZ()
	{
		setZ( RadioZ);
	}
	
	public void resetZ()
	{
		setZ( basePos_.z);
	}
	
	public void setControlState( UIButton.CONTROL_STATE state)
	{
		GetComponent<UIButton>().SetControlState( state);
	}
	
	void setZ( float z)
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3( pos.x, pos.y, z);
	}
}
