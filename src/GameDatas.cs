using UnityEngine;
public class GameDatas
{

    /// <summary>
    /// ConfigManager reads and replaces only the row whose ID is 1.
    /// </summary>
    public int ID;//编号
    public bool VoiceOff;//音效是否关闭
    public bool AdvertOff;//广告是否关闭
    public int PlayNum;//游戏次数
    public int HistoryScore;//历史最高分
    public int SweetNum;//甜甜圈数目
    public string SkinName;//当前皮肤名称
}
