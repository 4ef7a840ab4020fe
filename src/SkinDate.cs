using UnityEngine;
public class SkinDate
{
    public int ID;//皮肤编号
    public string SkinName;//皮肤名字
    public int Money;//多少甜甜圈
    public SkinGetType GetType;//获取皮肤的类型
    public SkinState State;//皮肤收集状态

    /// <summary>
    /// Colour channels range from 0 to 255. ConfigManager.GetOneSkinGosColor divides them by 255.
    /// </summary>
    public int CoR;
    public int CoG;
    public int CoB;
}
