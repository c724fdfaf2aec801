/*
 * Opens the configured URL through Application.OpenURL, then yields one frame.
 */
using UnityEngine;
using System.Collections;

public class EventOpenURL : EventItemBase {
  public string URL = "http://www.gamestudio.example/products/mysteryroom/index.html";

  public override IEnumerator play(GameObject obj)
  {
		Application.OpenURL(URL);
    yield return null;
  }
}
