/*
 * Shows the ranking panel. Scores from GameDate are sorted from high to low, and the top three
 * fill the fixed rankone, ranktwo and rankthree rows. Each lower score gets its own copy of the
 * rankcopy row. Every entry carries the same name string, and its ID is reset to its place after
 * sorting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RankUIManager : BaseUiManager
{
    protected override void Start()
    {
        base.Start();
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);
        InitRank();
    }
      
    void InitRank()
    {
        int[] arr = GameDate.Instance.GetRankData();

        Dictionary<int, RankData> all = new Dictionary<int, RankData>();
        for (int i = 0; i < arr.Length; i++)
        {
            RankData newd = new RankData();
            newd.ID = i;
            newd.Name = "我";
            newd.Value = arr[i];    
            all.Add(i, newd);
        }
        List<KeyValuePair<int, RankData>> allall = new List<KeyValuePair<int, RankData>>(all);
        // Higher values sort first, so scores {5, 9, 7} come out as 9, 7, 5.
        allall.Sort(delegate (KeyValuePair<int, RankData> left, KeyValuePair<int, RankData> right)
        {
            if (left.Value.Value > right.Value.Value) { return -1; }
            else return 1;
        }
        );

        // The dictionary is rebuilt keyed by sorted place, and each entry's ID becomes that place.
        // In the example above, 9 gets ID 0 and 5 gets ID 2.
        all.Clear();
        int index = 0;
        foreach (var v in allall)
        {
            v.Value.ID = index;
            all.Add(index, v.Value);
            index++;
        }

        Transform listcontent = FindTransform(this.transform, "RankList/Viewport/Content");
        Transform rankcopy = listcontent.Find("rankcopy");
        foreach (var v in all)
        {
            if (v.Key == 0)
            {
                listcontent.Find("rankone").gameObject.SetActive(true);
                // GetChild(0), (1) and (2) are filled for places 0 to 2, so rankone, ranktwo and
                // rankthree must be Content's first three children, in that order.
                OneRankSet(listcontent.GetChild(0), v.Value);
            }
            else if (v.Key == 1)
            {
                listcontent.Find("ranktwo").gameObject.SetActive(true);
                OneRankSet(listcontent.GetChild(1), v.Value);
            }
            else if (v.Key == 2)
            {
                listcontent.Find("rankthree").gameObject.SetActive(true);
                OneRankSet(listcontent.GetChild(2), v.Value);
            }
            else
            {
                GameObject newread = GameObject.Instantiate(rankcopy.gameObject);
                newread.SetActive(true);
                // SetParent with false keeps the copy's local layout instead of its world
                // position.
                newread.transform.SetParent(listcontent,false);
                OneRankSet(newread.transform, v.Value);
            }
        }
    }

    void OneRankSet(Transform tr, RankData data)
    {
        // IDs start at 0, so each copied row (ID 3 on) shows its place as ID + 1.
        if (data.ID >= 3)
        {
            FindText(tr, "lv").text = (data.ID + 1).ToString();
        }
        FindText(tr, "name").text = data.Name + "";
        FindText(tr, "money").text = data.Value.ToString();
    }

    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiRank);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<SceneController>.Instance.CloseScene(GameConst.TwoPlayGamePrefab);
    }

    protected override void OnDisable()
    {
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);        
    }

}
