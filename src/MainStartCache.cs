using UnityEngine;

/// <summary>
/// Holds the object made at the main scene's start that steps use in place of this one.
/// </summary>
public class MainStartCache : MonoBehaviour
{
	public GameObject CacheObj = null;
	
	public GameObject getCacheObj()
	{
		return CacheObj;
	}
}
