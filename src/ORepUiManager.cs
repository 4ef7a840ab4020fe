/*
 * Runs the panel shown before a two-player round. It lights up to three stars per side from the
 * current scores, places the two birds one above the other with the InitHong and InitLan skins,
 * and offers close and begin buttons. Scores come from the scene's gameManager, or are 0 when
 * there is none. A 0-0 score makes begin open the scene instead of replaying it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ORepUiManager : BaseUiManager
{
    /// <summary>
    /// Both scores are copied once in Start. They decide the stars and which call the begin button
    /// makes.
    /// </summary>
    int actorscore;
    int playscore;

    protected override void Start()
    {
        base.Start();        
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);
        FindButton(this.transform, "begin").onClick.AddListener(OnClickGameBegin);
        Sington<SceneController>.Instance.SceneParent.transform.Find("diban").gameObject.SetActive(true);
        if (Sington<SceneController>.Instance.gameManager == null)
        {
            actorscore = 0;
            playscore = 0;
        }
        else
        {
            actorscore = Sington<SceneController>.Instance.gameManager.GetActorScore();
            playscore = Sington<SceneController>.Instance.gameManager.GetPlayerScore();
        }
        InitSing();
        SetBrids();
    }

    void SetBrids()
    {
         var SceneParent = GameObject.Find("SceneParent");
         GameObject otherplayer = SceneParent.transform.Find("actor01").gameObject;
         // Each bird's earlier bob, from the menu or an earlier start, is removed before a new one
         // is added.
         Destroy(otherplayer.GetComponent<MoveDownUp_Obj>());
         MoveDownUp_Obj md = otherplayer.AddComponent<MoveDownUp_Obj>();
         // Only actor01's bob has Reserve set; actorot gets a default one.
         md.Reserve = true;
         otherplayer.gameObject.SetActive(true);
         // actor01 goes to y = -1 and actorot to y = 1.434, so one bird sits under the other.
         otherplayer.transform.position = Vector3.down * 1f;         
         var roleti = otherplayer.transform.Find("Actorlife").gameObject;
         roleti.GetComponent<Animator>().Play("BridFly1");
         if (roleti.GetComponent<UseSkin>() == null)
         {
             roleti.AddComponent<UseSkin>().InitHong();
         }
         else
         {
             roleti.GetComponent<UseSkin>().InitHong();
         }
         var selfplayer = SceneParent.transform.Find("actorot").gameObject;
         Destroy(selfplayer.GetComponent<MoveDownUp_Obj>());
         selfplayer.AddComponent<MoveDownUp_Obj>();
         selfplayer.gameObject.SetActive(true);
         selfplayer.transform.position = Vector3.up * 1.434f;
         var roletiself = selfplayer.transform.Find("Actorlife").gameObject;
         roletiself.GetComponent<Animator>().Play("BridFly1");
         if (roletiself.GetComponent<UseSkin>() == null)
         {
             roletiself.AddComponent<UseSkin>().InitLan();
         }
         else
         {
             roletiself.GetComponent<UseSkin>().InitLan();
         }
    }

    void InitSing()
    {
        Transform redresult = FindTransform(this.transform, "allxing/Up");
        Transform bluesult = FindTransform(this.transform, "allxing/Down");

        // Child i of each star group is switched on when i is below that side's score. A score of
        // 2 lights children 0 and 1, and any score of 3 or more lights all three. Children are
        // never switched off here, and a group needs three children once its score reaches 3.
        for (int i = 0; i <= 2; i++)
        {
            if (i<playscore)
            {
               bluesult.GetChild(i).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i <= 2; i++)
        {
            if (i < actorscore)
            {

                redresult.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiTwoPre);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        AudioController.Instance.StopMusic();
        // There may be no game to end, as Start allows.
        if (Sington<SceneController>.Instance.gameManager != null)
        {
            Sington<SceneController>.Instance.gameManager.GameOverScene();
        }
    }

    void OnClickGameBegin()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiTwoPre);
        // With both scores 0, which includes the case where Start found no gameManager, OpenScene
        // is called. Any other score calls GameReplay.
        if (actorscore == 0 && playscore == 0)
        {
            Sington<SceneController>.Instance.gameManager.OpenScene();
        }
        else
        {
            Sington<SceneController>.Instance.gameManager.GameReplay();
        }
    }
    protected override void OnDisable()
    {
        // diban is only turned off while SceneParent still exists.
        if (Sington<SceneController>.Instance.SceneParent != null)
        {
            Sington<SceneController>.Instance.SceneParent.transform.Find("diban").gameObject.SetActive(false);
        }
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);
        FindButton(this.transform, "begin").onClick.RemoveListener(OnClickGameBegin);
    }

}
