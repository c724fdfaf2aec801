using UnityEngine;

/// <summary>
/// A full-screen collider. In front of every icon it takes all taps; behind them, only those that
/// miss the icons.
/// </summary>
public class BlockAllIcon : MonoBehaviour
{
	public static BlockAllIcon Instance
	{
		get { return instance_; }
	}
	
	public float FrontZ = -10.0f;
	public float BackZ = 10.0f;
	
	static BlockAllIcon instance_ = null;
	
	void Awake()
	{
		instance_ = this;
		BoxCollider box = GetComponent<BoxCollider>();
		box.size = new Vector3( Screen.width, Screen.height, 1.0f);
		box.center = new Vector3( Screen.width / 2.0f, Screen.height / 2.0f, 0.0f);
		block( false);
	}
	
	public void block( bool bBlock)
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3( pos.x, pos.y, bBlock ? FrontZ : BackZ);
	}
}
