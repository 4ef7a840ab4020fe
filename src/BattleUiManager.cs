/*
 * Game-over panel: Start shows the score from GameDate and wires four buttons. Each button plays
 * the button sound, and all except Share swap views through ViewController. Replay also tells the
 * scene's current game manager to end the round, and OnDisable detaches the same four handlers.
 */
using UnityEngine;
using UnityEngine.UI;
public class BattleUiManager : BaseUiManager
{

    protected override void Start()
    {
        base.Start();

        // Shows the score that GameDate holds for this round.
        FindText(transform, "GameOver/Result/Text").text = GameDate.Instance.GetInterScorce().ToString();
        FindButton(transform, "GameOver/Share").onClick.AddListener(Share);
        FindButton(transform, "GameOver/PlayAgainst").onClick.AddListener(Replay);
        FindButton(transform, "GameOver/Result/Honor").onClick.AddListener(OnClickAchieve);
        FindButton(transform, "GameOver/Result/Rank").onClick.AddListener(OnClickRank);

        InitAdvert();
    }

    void InitAdvert()
    {

    }

    /// <summary>
    /// Closes the battle and result views and reopens main and result, so the result view is
    /// recreated rather than kept.
    /// </summary>
    void Replay()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice, 1f);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiBattle);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        // The game manager can be absent, so GameOverScene runs only when one exists; it is the
        // call that tears down the round.
        if (Sington<SceneController>.Instance.gameManager != null)
        {
            Sington<SceneController>.Instance.gameManager.GameOverScene();
        }

    }

    void Share()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice, 1f);
    }

    /// <summary>
    /// Leaves the game-over screens for the achievement view; the rank button does the same for the
    /// rank view.
    /// </summary>
    void OnClickAchieve()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice, 1f);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiBattle);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiAchieve);
    }

    void OnClickRank()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice, 1f);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiBattle);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiRank);
    }

    protected override void OnDisable()
    {
        FindButton(transform, "GameOver/Share").onClick.RemoveListener(Share);
        FindButton(transform, "GameOver/PlayAgainst").onClick.RemoveListener(Replay);
        FindButton(transform, "GameOver/Result/Honor").onClick.RemoveListener(OnClickAchieve);
        FindButton(transform, "GameOver/Result/Rank").onClick.RemoveListener(OnClickRank);
    }
}
