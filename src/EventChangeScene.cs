/*
 * Changes scene as an event step. It blocks input through BlockAllIcon, plays the sound and BGM
 * stop settings, and fades out in the chosen colour. If isStopBGM is set, it waits until the BGM
 * has stopped. It then sets side banner visibility by destination, starts the scene load and lifts
 * the block.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Change/Scene")]
public class EventChangeScene :EventItemBase {
	public eSceneSetter NextScene;
  public bool isStopBGM;
  public BGMStopEvent BGMStop = new BGMStopEvent();
  public SESetting SE = new SESetting();
  public Color FadeColor = new Color(0.0f,0.0f,0.0f);

	public override IEnumerator play(GameObject obj)
	{
        if (BlockAllIcon.Instance == null)
        {
            Debug.LogError("NOT CREATE BlockAllIcon.Instance !!!!!!");
        }
    BlockAllIcon.Instance.block(true);
    SE.play();
    BGMStop.stop();

    if(isStopBGM){
      EventPlayer.Instance.StartCoroutine(CommonSndPlayer.Instance.stopDefault(eAudio.BGM));
    }

    // Only RGB comes from FadeColor. Alpha keeps the fade's current value, so the fade-out starts
    // from the present opacity.
    Fade.setColor(
        new Color(
          FadeColor.r,FadeColor.g,FadeColor.b,Fade.getColor().a
          ));

    yield return EventPlayer.Instance.StartCoroutine( Fade.startFadeOut(0.5f) );

    if(isStopBGM){
      while(CommonSndPlayer.Instance.isPlaying(eAudio.BGM))yield return null;
    }

    string next_scene = Scene.getSceneName(NextScene);

    if( SideBanner.Instance ){
      // These four destinations hide the side banner, and every other destination shows it.
      if(NextScene == eSceneSetter.Title ||
        NextScene == eSceneSetter.DataSelect ||
        NextScene == eSceneSetter.Shop ||
        NextScene == eSceneSetter.MysterySelect
        ){
        SideBanner.Instance.setActive(false);
      }else{
        SideBanner.Instance.setActive(true);
      }
    }

    // ローディング画面あり
    EventPlayer.Instance.StartCoroutine(EventPlayer.Instance.reserveLoadLevel(next_scene));
    // The load coroutine is started but not awaited, so the block lifts while loading continues.
    BlockAllIcon.Instance.block(false);
	}
}
