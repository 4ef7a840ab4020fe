using UnityEngine;

public class RankData
{
    /// <summary>
    /// Dictionary key on load. A later node with the same ID is dropped.
    /// </summary>
    public int ID;//编号
    public string Name;//排行者姓名
    public int Value;//排行者分数
}
