using UnityEngine;

public class AchiDate
{
    public int ID;//成就编号
    public string Aintro;//获取前文本简介
    public string Bintro;//获取后文本简介
    /// <summary>
    /// Compared with &lt;= against the score or play count that Type selects.
    /// </summary>
    public int NeedSc;//获取成就所需分数
    public AchType Type;//成就类型，据此在配置管理类中遍历字典来获取需要的成就
    public int Get;//进度数值
    public string ImaName;//图标名称
    public AchState State;//成就完成状态
}
