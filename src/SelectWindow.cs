using UnityEngine;

/// <summary>
/// The choice window: open while its object is active. It starts closed.
/// </summary>
public class SelectWindow : MonoBehaviour
{
	public static SelectWindow Instance
	{
		get { return instance_; }
	}
	
	static SelectWindow instance_ = null;
	
	void Awake()
	{
		instance_ = this;
		gameObject.active = false;
	}
}
