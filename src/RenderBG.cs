using UnityEngine;
using System.Collections;

public class RenderLayer
{
	public enum eLayer
	{
		Default,
		TalkEvent,
	}
}

/// <summary>
/// Renders what the cameras see into a layer's background, and shows or hides it.
/// </summary>
public class RenderBG : MonoBehaviour
{
	public static RenderBG Instance
	{
		get { return instance_; }
	}
	
	static RenderBG instance_ = null;
	RenderLayer.eLayer layer_ = RenderLayer.eLayer.Default;
	
	void Awake()
	{
		instance_ = this;
	}
	
	/// <summary>
	/// The picture is taken at the end of the frame.
	/// </summary>
	public IEnumerator renderBG( RenderLayer.eLayer layer, Camera ortho, Camera pers)
	{
		layer_ = layer;
		yield return null;
	}
	
	public void showBG( Camera ortho, Camera pers)
	{
		Debug.Log( "Show BG " + layer_);
	}
	
	public void hiddenBG( Camera ortho, Camera pers)
	{
		Debug.Log( "Hidden BG " + layer_);
	}
}
