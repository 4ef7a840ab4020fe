/*
 * Shows the end of a two-player match. The winner label and up to three stars per side come from
 * gameManager's scores. One second later the Wait group appears with two buttons, and both reopen
 * the result and main panels and end the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoAgaUiManager : BaseUiManager
{
    int actorscore;
    int playscore;
    protected override void Start()
    {
        base.Start();
        // Scores are read without a null check, so a gameManager must exist when this panel
        // starts.
        actorscore = Sington<SceneController>.Instance.gameManager.GetActorScore();
        playscore = Sington<SceneController>.Instance.gameManager.GetPlayerScore();
        InitSing();
        // ShowResult is invoked by name after 1 second, so the Wait buttons have no listeners
        // before then.
        Invoke("ShowResult", 1f);
    }
    public void InitSing()
    {
        // A tie goes to the else branch, so a 2-2 score shows the second label.
        if (actorscore<playscore)
        {
            FindText(this.transform, "Result/2").text = "红方胜利";
        }
        else
        {
            FindText(this.transform, "Result/2").text = "蓝方胜利";
        }
        Transform redresult = FindTransform(this.transform, "resuit/resuitlan");
        Transform bluesult = FindTransform(this.transform, "resuit/resuithon");

        // Child i of resuit/resuitlan is lit when i is below actorscore, and child i of
        // resuit/resuithon when i is below playscore, with at most three lit in each group.
        for (int i = 0; i <= 2; i++)
        {
            if (i < actorscore)
            {
                redresult.GetChild(i).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i <= 2; i++)
        {
            if (i < playscore)
            {
                bluesult.GetChild(i).gameObject.SetActive(true);
            }
        }
        
    }

    void ShowResult()
    {
        FindTransform(this.transform, "Wait").gameObject.SetActive(true);
        FindButton(this.transform, "Wait/begin").onClick.AddListener(BackToMain);
        FindButton(this.transform, "Wait/close").onClick.AddListener(OnClickClose);
    }

    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiTwoAga);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);

        Sington<SceneController>.Instance.gameManager.GameOverScene();
    }

    void BackToMain()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiTwoAga);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<SceneController>.Instance.gameManager.GameOverScene();
    }
    protected override void OnDisable()
    {        
        FindButton(this.transform, "Wait/begin").onClick.RemoveListener(BackToMain);
        FindButton(this.transform, "Wait/close").onClick.RemoveListener(OnClickClose);
    }
}
