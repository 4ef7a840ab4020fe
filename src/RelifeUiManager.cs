/*
 * Shows a six-second revive countdown. A coroutine fills the bgcricle image and counts the time
 * text down once per second, then shows the close button. Revive closes the panel and replays the
 * round. Close reopens the battle and result panels and ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RelifeUiManager : BaseUiManager {

    /// <summary>
    /// stime counts up to one second per tick and alltime counts the whole elapsed time. uitime is
    /// the seconds left on screen, and uitatol is the total used for the fill ratio.
    /// </summary>
    float stime = 0;
    float alltime = 0;
    Image timecricle;
    float uitime = 6;
    float uitatol = 6;

    protected override void Start()
    {
        base.Start();
        timecricle = FindImage(this.transform, "bgcricle");
        FindText(this.transform, "time").text = uitime + "";
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);
        FindButton(this.transform, "relife").onClick.AddListener(OnClickReLife);                
        StartCoroutine("CloseThisUi");
    }
    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiRelife);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiBattle);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<SceneController>.Instance.gameManager.GameOverScene();
    }

    void OnClickReLife()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiRelife);
        Sington<SceneController>.Instance.gameManager.GameReplay();
    }
    IEnumerator CloseThisUi()
    {
        while (uitime>0)
        {
            while (stime < 1)
	        {
                stime += Time.deltaTime;
                alltime += Time.deltaTime;
                // The fill is elapsed time over the total, so after 3 seconds it is about 3 / 6 =
                // 0.5 while the text reads 3.
                timecricle.fillAmount = alltime / uitatol;
                yield return null;
	        }
            yield return null;
            stime = 0;
            uitime -= 1;
            FindText(this.transform, "time").text = uitime + "";
        }
        yield return null;
        FindButton(this.transform, "close").gameObject.SetActive(true);
    }

    protected override void OnDisable()
    {
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);
        FindButton(this.transform, "relife").onClick.RemoveListener(OnClickReLife);
    }
}
