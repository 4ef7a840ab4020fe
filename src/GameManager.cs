/*
 * Base for a game mode. It tracks the score, the current color index and the revive count, spawns
 * spike rows on the left or right wall, and recolors the score text, background and camera as the
 * score rises. Subclasses create the actors in Start and set GameBegin; from then on Update
 * forwards input to FingerInformation and FixedUpdate moves each live, active actor. Spike counts
 * come from RandomFrequency and heights from ValueRandom, while alloffest holds the heights
 * already used in the current row so later draws avoid them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public abstract class GameManager : MonoBehaviour
{
    /// <summary>
    /// These properties search the hierarchy by name or path on every read, so if an object is
    /// renamed or missing in the scene, reading the property throws.
    /// </summary>
    protected GameObject sceneobj { get { return transform.Find("Battle").gameObject; } }
    protected GameObject BG { get { return Sington<SceneController>.Instance.SceneParent.transform.Find("bg").gameObject; } }
    protected GameObject Diban { get { return Sington<SceneController>.Instance.SceneParent.transform.Find("diban").gameObject; } }

    protected GameObject Score { get { return transform.Find("Battle/score").gameObject; } }
    protected GameObject Battle { get { return transform.Find("Battle").gameObject; } }
    protected GameObject SpikeParent { get { return GameObject.Find(Spike); } }

    protected bool showci;
    protected int colorindex;
    protected int gameScore;

    protected int gamerelifenum;
    public bool GameBegin;
    protected string Spike;
    protected string Sweet;
    protected Actor _actor;
    protected Actor _play;

    protected Vector3 relifepos;
    protected ColorManager colorManager;
    protected int randomvale;
    /// <summary>
    /// Recoloring happens only when gameScore is a multiple of this value, for example at scores 0,
    /// 3 and 6.
    /// </summary>
    private int colorchangep = 3;
    protected List<float> alloffest = new List<float>();
    public abstract void CreateSweet();
    public abstract void GameOverFake();
    public abstract void GameReplay();
    public abstract void HideBrid();
    public abstract void ShowBrid();
    public abstract void DewstoryBrid();
    public abstract void SetSprike(SpikeDir dir, int co);
    protected virtual void Start()
    {
        Sweet = "SweetObj";
        Spike = "Spike";
        showci = false;
        Diban.gameObject.SetActive(true);
        colorManager = new ColorManager();
        GameDate.Instance.SetPlayNum();
        sceneobj.gameObject.SetActive(true);
        AudioController.Instance.PlayMusic(GameConst.BgMusic, 1f);
    }
    public virtual void OpenScene()
    {

    }
    private void Update()
    {
        if (!GameBegin) return;
        FingerInformation();
    }
    private void FixedUpdate()
    {
        if (!GameBegin) return;
        if (_actor != null && _actor.islive && _actor.gameObject.activeSelf)
        {
            _actor.FixedUpdatePosition();
        }
        if (_play != null && _play.islive && _play.gameObject.activeSelf)
        {
            _play.FixedUpdatePosition();
        }
    }
    public virtual void FingerInformation()
    {

    }
    /// <summary>
    /// The score text always advances by one; the background and camera change only on multiples of
    /// colorchangep, using the same index co.
    /// </summary>
    public virtual void GameInterChange(int co)
    {
        ChangeScoreColor(co);
        if ((gameScore) % colorchangep == 0)
        {
            ChangeBackgColor(co);
            ChangeCameraColor(co);
        }
    }
    private void ChangeBackgColor(int index)
    {
        Sington<SceneController>.Instance.BackGroundCon.GetComponent<SpriteRenderer>().color = colorManager.allbgcolor[index];
        foreach (Transform one in Sington<SceneController>.Instance.BackGroundCon.transform)
        {
            one.GetComponent<SpriteRenderer>().color = colorManager.allbgcolor[index];
        }
    }
    /// <summary>
    /// The displayed score lives in the TextMesh text itself: it is parsed, incremented and written
    /// back, and the new value goes to GameDate as a possible high score, so the text must always
    /// hold an integer.
    /// </summary>
    private void ChangeScoreColor(int index)
    {
        Transform sceneobj = Battle.transform.Find("score");
        TextMesh scoretextcom = sceneobj.GetComponent<TextMesh>();
        if ((gameScore) % colorchangep == 0)
        {
            scoretextcom.color = colorManager.allcolor[index];
        }
        int guanshuval = int.Parse(scoretextcom.text);
        guanshuval++;
        scoretextcom.text = guanshuval + "";
        GameDate.Instance.SetHightScorce(guanshuval);
    }
    private void ChangeCameraColor(int index)
    {
        Camera.main.backgroundColor = colorManager.allcolor[index];
    }

    public virtual void GameOverScene()
    {

    }

    /// <summary>
    /// Picks a spike count from the cumulative table for level gameScore % 5 + 1, plus a bonus of
    /// gameScore / 5. For example, gameScore 7 uses level 3, {20, 70, 100}, with bonus 1; a roll of
    /// 50 first falls below 70 at index 1, giving 1 + 1 + 1 = 3 spikes. The last threshold is 100
    /// and the roll stays below it, so randnum is always set. alloffest is cleared so the new row
    /// only avoids its own heights.
    /// </summary>
    protected void SetSpikes(SpikeDir dir, int co)
    {
        var onevalue = RandomFrequency.Instance.GetOneValue((gameScore % 5) + 1);
        int geshu = gameScore / 5;
        var value = UnityEngine.Random.Range(0, 100);
        int randnum = -1;
        for (var i = 0; i < onevalue.Length; i++)
        {
            if (randnum == -1 && value < onevalue[i])
            {
                randnum = i + 1 + geshu;
            }
        }
        alloffest.Clear();
        CreateOneSpikes(dir, randnum, co);
    }

    protected virtual void CreateOneSpikes(SpikeDir dir, int num, int co)
    {
    }
    /// <summary>
    /// On recolor turns the spike takes the new background color, otherwise the current BG color.
    /// It is then tweened 0.7 units toward the center over 0.7 seconds, so left-wall spikes move
    /// right and right-wall spikes move left.
    /// </summary>
    protected void SceneSetSorikes(GameObject newobj, float x, float y, int co)
    {
        newobj.transform.position = new Vector3(x, y, 0);
        if ((gameScore) % colorchangep == 0)
        {
            newobj.GetComponent<SpriteRenderer>().color = colorManager.allbgcolor[co];
        }
        else
        {
            newobj.GetComponent<SpriteRenderer>().color = BG.GetComponent<SpriteRenderer>().color;
        }
        if (x < 0)
        {
            newobj.transform.DOLocalMoveX(x + 0.7f, 0.7f);
        }
        else
        {
            newobj.transform.DOLocalMoveX(x - 0.7f, 0.7f);
        }
    }

    /// <summary>
    /// Draws a height in [-3.3, 4.5) and retries while it lies within spikelenght of a height
    /// already in alloffest, or while either actor's height does. Callers reset randomvale to 0, so
    /// draws 1 to 8 can succeed and the 9th call returns 10 instead. The actor checks do not depend
    /// on the draw, so an actor close to an existing spike always leads to that result.
    /// </summary>
    protected float ValueRandom()
    {
        randomvale++;
        float y = UnityEngine.Random.Range(-3.3f, 4.5f);
        bool sc = true;
        for (var i = 0; i < alloffest.Count; i++)
        {
            if (System.Math.Abs(y - (alloffest[i])) <= GameDate.Instance.spikelenght)
            {
                sc = false;
            }
            if (_play != null)
            {
                if (System.Math.Abs(_play.transform.position.y - (alloffest[i])) <= GameDate.Instance.spikelenght)
                {
                    sc = false;
                }
            }
            if (_actor != null)
            {
                if (System.Math.Abs(_actor.transform.position.y - (alloffest[i])) <= GameDate.Instance.spikelenght)
                {
                    sc = false;
                }
            }
        }
        if (randomvale < 9)
        {
            if (sc)
            {
                return y;
            }
            else
            {
                return ValueRandom();
            }
        }
        else
        {
            return 10;
        }
    }
    /// <summary>
    /// The score reaches GameDate and the rank once, when the game is over.
    /// </summary>
    public void AddScore()
    {
        gameScore++;
    }
    public void ResetScore()
    {
        gameScore = 0;
    }
    /// <summary>
    /// Both score getters return the actor's actorScore negated, or 0 when that actor is absent.
    /// </summary>
    public int GetPlayerScore()
    {
        if (_play != null)
        {
            return _play.actorScore * -1;
        }
        else
        {
            return 0;
        }
    }
    public int GetActorScore()
    {
        if (_actor != null)
        {
            return _actor.actorScore * -1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Returns true when exactly one of the two actors is alive, or when only _actor exists
    /// regardless of its state. Returns false when neither exists, when only _play exists, or when
    /// both share the same state.
    /// </summary>
    public bool AddScoreCheck()
    {
        if (_actor != null && _play != null)
        {
            if (!_actor.islive && _play.islive)
            {
                return true;
            }
            else if (_actor.islive && !_play.islive)
            {
                return true;
            }
        }
        else if (_actor != null)
        {
            return true;
        }
        return false;
    }
    protected void RelifeReduce()
    {
        gamerelifenum--;
    }
    /// <summary>
    /// Redraws until the index differs from the current one, so two consecutive colors are never
    /// the same, then stores and returns it.
    /// </summary>
    public int ChangeBgColor()
    {
        int index = colorindex;
        while (index == colorindex)
        {
            index = Random.Range(0, colorManager.allcolor.Length);
        }
        colorindex = index;
        return colorindex;
    }
    /// <summary>
    /// Enumerating a Transform yields only its children, so the spike parent itself stays and only
    /// its spikes are destroyed.
    /// </summary>
    protected void DestorySprike()
    {
        foreach (Transform one in SpikeParent.transform)
        {
            if (one.gameObject != SpikeParent)
            {
                Destroy(one.gameObject);
            }
        }
    }

    /// <summary>
    /// Removes the spikes, the sweet and both actors, then clears the references so FixedUpdate and
    /// the score getters treat the actors as absent.
    /// </summary>
    protected virtual void OnDestory()
    {
        DestorySprike();
        Destroy(GameObject.Find(Sweet));
        if (_actor != null)
        {
            Destroy(_actor.gameObject);
        }
        if (_play != null)
        {
            Destroy(_play.gameObject);
        }
        _play = null;
        _actor = null;
    }

    /// <summary>
    /// These hide scene objects found by name under SceneParent, not the instantiated actors.
    /// </summary>
    public void HideActor()
    {
        GameObject SceneParent = GameObject.Find("SceneParent");
        GameObject ActorObj = SceneParent.transform.Find("actor01").gameObject;
        ActorObj.gameObject.SetActive(false);
    }
    public void HidePlay()
    {
        GameObject SceneParent = GameObject.Find("SceneParent");
        GameObject ActorObj = SceneParent.transform.Find("actorot").gameObject;
        ActorObj.gameObject.SetActive(false);
    }
}
