/*
 * Fills the result panel once at Start with the sweet score, high score and play count from
 * GameDate, the last two after a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultUIManager : BaseUiManager {

    protected override void Start()
    {
        base.Start();
        FindText(this.transform, "Sweetnum").text = GameDate.Instance.GetSweetScore()+"";
        FindText(this.transform, "HighScore").text = "历史最高分：" + GameDate.Instance.GetHightScorce();
        FindText(this.transform, "PlayNum").text = "游戏次数：" + GameDate.Instance.GetPlayNum();
    }

}
