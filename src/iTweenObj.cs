/*
 * Serializable settings holding a target object, event names, a cache flag and a delay.
 */
using UnityEngine;

[System.Serializable]
public class iTweenObj
{
  public GameObject Target;
  public string[]   EventNames;
  public bool       UseCache;
  public float      Delay;
}
