/*
 * Two-player variant of GameManager. Start spawns two actors, _actor below the centre and _play
 * above it, and keeps them hidden until OpenScene. Touches in the lower part of the screen make
 * _actor jump, and touches in the upper part make _play jump. Spikes are mirrored on both walls,
 * and the round ends through GameOverFake, which opens the replay or result view depending on the
 * scores, or through GameOverScene, which destroys the round and stores the score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TwoPlayGameManager : GameManager
{
    /// <summary>
    /// 偏移值
    /// </summary>
    float poslan;

    protected override void Start()
    {
        base.Start();
        // Vertical offset of _play above centre, reused by ShowBrid when it is placed back.
        poslan = 1.434f;
        GameObject go = Resources.Load<GameObject>("Actor/actor01");
        GameObject newactor = Instantiate(go);
        _actor = newactor.transform.GetComponent<Actor>();
        // _actor starts one unit below centre; _play goes to poslan above it, so the two birds are
        // on opposite halves.
        _actor.transform.position = Vector3.down * 1f;
        _actor.gameObject.SetActive(false);

        GameObject goplay = Resources.Load<GameObject>("Actor/actorot");
        GameObject newplay = Instantiate(goplay);
        _play = newplay.transform.GetComponent<Actor>();
        _play.transform.position = Vector3.up * poslan;
        _play.gameObject.SetActive(false);

    }

    /// <summary>
    /// 重写开启游戏的方法
    /// </summary>
    public override void OpenScene()
    {
        // Sets three lives, shows both actors and launches them with adddown values of opposite
        // sign, 9.5 for _actor and -9.5 for _play.
        GameBegin = true;
        gamerelifenum = 3;
        HideActor();
        HidePlay();
        _play.gameObject.SetActive(true);
        _actor.gameObject.SetActive(true);
        _actor.adddown = 9.5f;
        _actor.Fly();
        _play.adddown = -9.5f;
        _play.Fly();
    }

    /// <summary>
    /// 按提示跳转
    /// </summary>
    public override void FingerInformation()
    {
        // Collects only touches that began this frame, for up to two touches; any extra touches
        // are ignored.
        List<Vector3> fingerPosition = new List<Vector3>();
        if (Input.touchCount <= 0)
        {
            return;
        }
        else if (Input.touchCount == 1 &&
            Input.GetTouch(0).phase == TouchPhase.Began)
        {
            fingerPosition.Add(Input.GetTouch(0).position);
        }
        else if ((Input.touchCount == 2 &&
             Input.GetTouch(0).phase == TouchPhase.Began) &&
            Input.GetTouch(1).phase == TouchPhase.Began)
        {
            fingerPosition.Add(Input.GetTouch(0).position);
            fingerPosition.Add(Input.GetTouch(1).position);
        }
        else if (Input.touchCount == 2 &&
            Input.GetTouch(0).phase == TouchPhase.Began &&
            Input.GetTouch(1).phase != TouchPhase.Began)
        {
            fingerPosition.Add(Input.GetTouch(0).position);
        }
        else if (Input.touchCount == 2 &&
            Input.GetTouch(0).phase != TouchPhase.Began &&
            Input.GetTouch(1).phase == TouchPhase.Began)
        {
            fingerPosition.Add(Input.GetTouch(1).position);
        }
        if (fingerPosition.Count > 0)
        {
            foreach (Vector2 item in fingerPosition)
            {
                // The middle 8% of the screen jumps nobody: with a screen height of 1000, y below
                // 460 jumps _actor and y above 540 jumps _play, and touch y is measured from the
                // bottom.
                if (item.y < (Screen.height * 0.5f - 0.04f * Screen.height) && _actor != null && _actor.islive)
                {
                    _actor.Jump();
                }
                if (item.y > (Screen.height * 0.5f + 0.04f * Screen.height) && _play != null && _play.islive)
                {
                    _play.Jump();
                }
            }
        }
    }

    public override void CreateSweet()
    {

    }


    /// <summary>
    /// 主导游戏失败的方法
    /// </summary>
    public override void GameOverFake()
    {
        HideBrid();//隐藏鸟

        Battle.SetActive(false);  //对局結束界面隐藏
        DestorySprike();  //尖刺销毁
        Destroy(GameObject.Find(Sweet));  //糖果销毁
        this.gameObject.SetActive(false);
        Diban.SetActive(false);
        var actscore = GetActorScore();
        var plscore = GetPlayerScore();
        // A score of 3 for either side opens UiTwoAga; otherwise UiTwoPre opens.
        if (actscore >= 3 || plscore >= 3)
        {
            Sington<ViewController>.Instance.OpenUi(GameConst.UiTwoAga);
        }
        else
        {
            Sington<ViewController>.Instance.OpenUi(GameConst.UiTwoPre);
        }
    }

    /// <summary>
    /// 因界面关闭而结束游戏
    /// </summary>
    public override void GameOverScene()
    {
        Battle.SetActive(false);  //对局結束界面隐藏
        DestorySprike();  //尖刺销毁
        Destroy(GameObject.Find(Sweet));  //糖果销毁
        // Unlike GameOverFake, this destroys the manager and both actors instead of hiding them.
        Destroy(this.gameObject);
        if (_play != null)
        {
            Destroy(_play.gameObject);
        }
        if (_actor != null)
        {
            Destroy(_actor.gameObject);
        }

        // The round's score is stored in GameDate before ResetScore clears it.
        GameDate.Instance.SetInterScorce(gameScore);
        ResetScore();
        Diban.SetActive(true);
    }

    public override void GameReplay()
    {
        // Costs one life, then puts both birds back in their start state, with ResetFir using
        // opposite signs for the two actors.
        RelifeReduce();
        Diban.SetActive(true);
        HideActor();
        HidePlay();
        ShowBrid();
        _play.ResetFir(-6.4f);
        _actor.ResetFir(6.4f);

        Sington<SceneController>.Instance.gameManager.ChangeBgColor();

        Battle.SetActive(true);
        this.gameObject.SetActive(true);
        AudioController.Instance.OpenVoiceAndMusic();
    }

    public override void SetSprike(SpikeDir dir, int co)
    {
        DestorySprike();
        SetSpikes(dir, co);
    }

    protected override void CreateOneSpikes(SpikeDir dir, int num, int co)
    {
        float posx = 0;
        switch (dir)
        {
            case SpikeDir.Left:
                posx = -GameDate.Instance.LeftAndRight;
                break;
            case SpikeDir.Right:
                posx = GameDate.Instance.LeftAndRight;
                break;
            default:
                break;
        }

        // Caps the spike pairs per call at 7.
        if (num >= 7)
        {
            num = 7;
        }


        for (int i = 0; i < num; i++)
        {
            // Each y from ValueRandom is recorded in alloffest, then used for a spike at posx and
            // a mirrored one at -posx, so both walls get a spike at the same height.
            randomvale = 0;
            float posy = ValueRandom();

            alloffest.Add(posy);
            GameObject obj = Resources.Load<GameObject>("spikes/spike");
            GameObject leftinst = Instantiate(obj);
            leftinst.transform.SetParent(SpikeParent.transform, false);

            SceneSetSorikes(leftinst, posx, posy, co);

            GameObject rightinst = Instantiate(obj);
            rightinst.transform.SetParent(SpikeParent.transform, false);

            SceneSetSorikes(rightinst, -posx, posy, co);
        }
    }

    public override void HideBrid()
    {
        // Returns before touching _play when _actor is null, so _play is handled only when _actor
        // exists; ShowBrid and DewstoryBrid follow the same rule.
        if (_actor == null)
        {
            return;
        }
        _actor.HideBrid();

        if (_play == null)
        {
            return;
        }
        _play.HideBrid();
    }

    public override void ShowBrid()
    {
        if (_actor == null)
        {
            return;
        }
        _actor.SetPosition();
        _actor.ResetRot(Vector3.zero);
        _actor.transform.position = Vector3.down * 1f;

        _actor.ShowBrid();
        _actor.ResetDow(9.5f);

        if (_play == null)
        {
            return;
        }
        _play.SetPosition();
        _play.ResetRot(Vector3.zero);
        _play.transform.position = Vector3.up * poslan;
        _play.ShowBrid();
        _play.ResetDow(-9.5f);
    }

    public override void DewstoryBrid()
    {
        if (_actor == null)
        {
            return;
        }
        _actor.DestoryBrid();
        if (_play == null)
        {
            return;
        }
        _play.DestoryBrid();
    }
}
