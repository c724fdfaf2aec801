using UnityEngine;
using System.Collections;

public class AssetBundleManager : MonoBehaviour
{
	public static AssetBundleManager Instance
	{
		get { return instance_; }
	}
	
	static AssetBundleManager instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
	
	/// <summary>
	/// Loads the scene beside the current one and ends a frame later.
	/// </summary>
	public IEnumerator loadSceneFromAssetBundle( string scene, bool bAsync)
	{
		Application.LoadLevelAdditive( scene);
		yield return null;
	}
}
