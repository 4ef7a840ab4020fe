/*
 * Runs the single-player mode: one actor is spawned from Resources and jumps on each click. There
 * is no revive, so a fake game-over ends the run directly. Game over passes the score to GameDate
 * and removes the mode object, the spikes, the sweet and the actor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnePlayGameManager : GameManager
{
    /// <summary>
    /// The actor is created hidden and not live, so FixedUpdate skips it. Create enables it 0.2
    /// seconds later, after hiding the scene's placeholder actor.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        GameBegin = true;
        gamerelifenum = 1;
        ///playone
        GameObject go = Resources.Load<GameObject>("Actor/actor01");
        GameObject newactor = Instantiate(go);
        _actor = newactor.transform.GetComponent<Actor>();
        _actor.transform.position = Vector3.zero;
        _actor.transform.GetChild(0).gameObject.AddComponent<UseSkin>().InitSkin(true);
        _actor.islive = false;
        _actor.gameObject.SetActive(false);
        StartCoroutine(Create());
    }

    private IEnumerator Create()
    {
        yield return new WaitForSeconds(0.2f);
        HideActor();
        _actor.gameObject.SetActive(true);
        _actor.islive = true;
        _actor.adddown = 9.5f;
        _actor.Fly();
    }
    public override void FingerInformation()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (_actor.islive)
            {
                _actor.Jump();
            }
        }
    }
    public override void CreateSweet()
    {
        // Random.Range(0, 3) yields 0, 1 or 2, so a sweet is created on about one call in three,
        // and only when no object named Sweet exists.
        int val = Random.Range(0, 3);
        if (val >= 2 && GameObject.Find(Sweet) == null)
        {
            GameObject sweet = Resources.Load<GameObject>("Actor/Friut");
            GameObject newobj = Instantiate(sweet);
            newobj.name = Sweet;
            float x = Random.Range(-2.5f, 2.5f);
            float y = Random.Range(-3.3f, 4.5f);
            newobj.transform.position = new Vector3(x, y, 0);
        }
    }
    public override void GameOverFake()
    {
        GameOverScene();
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Debug.Log("单人场景无复活");
    }
    /// <summary>
    /// Destroy takes effect at the end of the frame, so the later lines in this method still run
    /// and can read gameScore.
    /// </summary>
    public override void GameOverScene()
    {
        WatchAD.instance.ShowAD();
        Battle.SetActive(false);
        DestorySprike();
        Destroy(GameObject.Find(Sweet));
        Destroy(this.gameObject);
        Destroy(_actor.gameObject);
        Diban.SetActive(true);
        GameDate.Instance.SetInterScorce(gameScore);
        GameDate.Instance.SetPlayNumThisTime();
    }
    /// <summary>
    /// Returns the actor to the origin, reduces gamerelifenum by one and reactivates the battle
    /// objects and audio.
    /// </summary>
    public override void GameReplay()
    {
        ShowBrid();
        Diban.SetActive(true);
        RelifeReduce();
        showci = true;
        if (showci)
        {
            showci = false;
        }
        else
        {
            if (_actor.transform.rotation.y == 0)
            {
                SetSpikes(SpikeDir.Right, colorindex);
            }
            else
            {
                SetSpikes(SpikeDir.Left, colorindex);
            }
        }
        Battle.SetActive(true);
        this.gameObject.SetActive(true);
        AudioController.Instance.OpenVoiceAndMusic();
    }
    public override void SetSprike(SpikeDir dir, int co)
    {
        DestorySprike();
        SetSpikes(dir, co);
    }

    /// <summary>
    /// x is the wall position from GameDate, negated for the left wall, and num is capped at 7.
    /// Each spike gets a fresh height from ValueRandom after randomvale is reset, and that height
    /// is recorded in alloffest so the row's later spikes avoid it.
    /// </summary>
    protected override void CreateOneSpikes(SpikeDir dir, int num, int co)
    {
        float x = 0;
        switch (dir)
        {
            case SpikeDir.Left:
                x = -GameDate.Instance.LeftAndRight;
                break;
            case SpikeDir.Right:
                x = GameDate.Instance.LeftAndRight;
                break;
        }
        if (num >= 7)
        {
            num = 7;
        }
        for (int i = 0; i < num; i++)
        {
            randomvale = 0;
            float y = ValueRandom();
            alloffest.Add(y);
            GameObject spike = Resources.Load<GameObject>("spikes/spike");
            GameObject newobj = Instantiate(spike);
            newobj.transform.SetParent(SpikeParent.transform, false);
            SceneSetSorikes(newobj, x, y, co);
        }
    }
    public override void HideBrid()
    {
        _actor.HideBrid();
    }
    public override void ShowBrid()
    {
        _actor.SetPosition();
        _actor.ResetRot();
        _actor.transform.position = Vector3.zero;
        _actor.adddown = 9.5f;
        _actor.ShowBrid();
    }
    public override void DewstoryBrid()
    {
        _actor.DestoryBrid();
    }
}
