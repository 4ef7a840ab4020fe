/*
 * Builds the achievement list and lets the player claim finished achievements. Start shows the
 * sweet score, wires the close button and caches the scroll content, then InitAchieve fills it
 * with one row per achievement type, cloned from one of three template children according to the
 * achievement's state. Claiming a reward goes through LingquAch, which updates the score and the
 * saved state and then calls Show. Show clears the cloned rows and runs InitAchieve again, so the
 * list always reflects ConfigManager's current data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchieveUiManager : BaseUiManager
{
    /// <summary>
    /// Scroll view content that holds the three row templates and every cloned row; each refresh
    /// rebuilds the rows under it.
    /// </summary>
    Transform achcontent;

    protected override void Start()
    {
        base.Start();
        FindText(transform, "Sweetnum").text = GameDate.Instance.GetSweetScore().ToString();
        FindButton(transform, "close").onClick.AddListener(OnClickClose);

        achcontent = FindTransform(transform, "RankList/Viewport/Content");

        InitAchieve();
    }

    void InitAchieve()
    {
        // These children are templates: each row is a clone switched on with SetActive(true), and
        // refreshes remove clones by their active state, so the templates must stay inactive to
        // survive and be cloned again.
        Transform suiji = FindTransform(achcontent, "noover");
        Transform jiangli = FindTransform(achcontent, "accept");
        Transform finish = FindTransform(achcontent, "complete");

        var allach = Sington<ConfigManager>.Instance.GetAllAchiData(); //所有的成就
        // Keyed by type, so only the first unclaimed achievement of each type, in allach's
        // enumeration order, gets a row; once it is claimed it is skipped and the next one of that
        // type appears.
        Dictionary<AchType, AchiDate> type = new Dictionary<AchType, AchiDate>(); //一个类别两个成就只加入一个  成就集合
        foreach (var item in allach)
        {
            if (item.Value.State != AchState.Getted)
            {
                if (!type.ContainsKey(item.Value.Type))
                {
                    type.Add(item.Value.Type, item.Value); //加入每个类别的成就信息
                }
            }
        }

        // More than three types means one that SetJinDu does not handle; only an error is logged
        // and the rows are still built.
        if (type.Count > 3)
        {
            Debug.LogError("请注意是否增加了新的成就类别");
        }

        foreach (KeyValuePair<AchType, AchiDate> data in type)
        {
            GameObject newacc = null;
            if (data.Value.State == AchState.NoOver)  //如果成就状态是未完成
            {
                newacc = Instantiate(suiji.gameObject);
                newacc.transform.SetParent(achcontent, false);
                newacc.SetActive(true);
                SetJinDu(newacc, data.Value);
            }
            else if (data.Value.State == AchState.NoGeted) //已完成但未领取
            {
                newacc = Instantiate(jiangli.gameObject);
                newacc.transform.SetParent(achcontent, false);
                newacc.SetActive(true);
                FindText(newacc.transform, "smalltxt").color = Color.white;
                FindText(newacc.transform, "bigtxt").color = Color.white;
                // The Button is added to the clone at runtime, and the lambda captures this row's
                // data, so a click claims exactly that achievement.
                newacc.AddComponent<Button>().onClick.AddListener(() => LingquAch(data.Value));
            }
            else if (data.Value.State != AchState.Getted)
            {
                newacc = Instantiate(finish.gameObject);
                newacc.transform.SetParent(achcontent, false);
                newacc.SetActive(true);
            }
            else
            {
                Debug.Log("error");
            }

            if (newacc != null)
            {
                FindText(newacc.transform, "bigtxt").text = data.Value.Aintro;
                FindText(newacc.transform, "smalltxt").text = data.Value.Bintro;
                FindImage(newacc.transform, "title").sprite = ResourceController.ResourcesSprite(GameConst.PathAchieve, data.Value.ImaName);
                // Spaces the reward digits apart: for example, Get = 150 gives "+ 1 5 0".
                string sscore = data.Value.Get.ToString();
                int lenstr = sscore.Length;
                string stt = "+";
                for (int i = 0; i < lenstr; i++)
                {
                    stt = stt + " ";
                    stt = stt + sscore[i];
                }
                FindText(newacc.transform, "getnum").text = stt;
            }
        }
    }


    /// <summary>
    /// Shows progress as "(current/needed)" for the achievement's type, for example 12 games played
    /// against NeedSc 50 gives "(12/50)"; an unknown type leaves the text shown but unchanged.
    /// </summary>
    void SetJinDu(GameObject newacc, AchiDate data)
    {
        Text text = FindText(newacc.transform, "jindu");
        text.gameObject.SetActive(true);
        switch (data.Type)
        {
            case AchType.SingleScore:
                text.text = "("+GameDate.Instance.GetInterScorce().ToString()+"/"+data.NeedSc+")";
                break;
            case AchType.GamePlayNum:
                text.text = "(" + GameDate.Instance.GetPlayNum().ToString() + "/" + data.NeedSc + ")";
                break;
            case AchType.SkinGetNum:
                text.text = "(" + Sington<ConfigManager>.Instance.GetSkinNum().ToString() + "/" + data.NeedSc + ")";
                break;

            default:
                Debug.LogError("请注意是否增加了新的成就类别");
                break;
        }
    }


    /// <summary>
    /// Adds the reward to the sweet score, refreshes the header count, marks the achievement
    /// Getted, saves it through ConfigManager, then rebuilds the list so the next achievement of
    /// that type can take this row's place.
    /// </summary>
    void LingquAch(AchiDate data)
    {
        GameDate.Instance.AddSweetScore(data.Get);
        FindText(transform, "Sweetnum").text = GameDate.Instance.GetSweetScore().ToString();
        data.State = AchState.Getted;
        Sington<ConfigManager>.Instance.ChangeGetOneAchieveData(data.ID, data);//状态改变
        Show();
    }

    void Show()
    {
        // Only active children, the clones, are destroyed; the inactive templates stay for
        // InitAchieve to clone.
        DestoryAllChildNoHide(achcontent);
        InitAchieve();
    }

    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice, 1f);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiAchieve);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
    }

    protected override void OnDisable()
    {
        // Detaches the close handler that Start attached.
        FindButton(transform, "close").onClick.RemoveListener(OnClickClose);
    }
}
