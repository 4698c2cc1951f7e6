using System.Collections.Generic;

/// <summary>
/// 属性数据
/// </summary>
public class PropData
{
    /// <summary>
    /// 属性数据ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 属性标题
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 属性描述
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 属性价格
    /// </summary>
    public PropPrice Price { get; set; }
    /// <summary>
    /// 属性是否数据(0表示否，1表示是)
    /// </summary>
    public bool IsUse { get; set; }
    /// <summary>
    /// 属性反射对应库
    /// </summary>
    public string Library { get; set; }
    /// <summary>
    /// 属性参数
    /// </summary>
    public object[] Params { get; set; }
    /// <summary>
    /// 属性类别
    /// </summary>
    public int PropCategory { get; set; }
    /// <summary>
    /// 道具冷却时间
    /// </summary>
    public double CoolingTime { get; set; }
    /// <summary>
    /// 可拆卸列表ID
    /// </summary>
    public List<int> Combines { get; set; }

}

/// <summary>
/// 道具价格
/// </summary>
public class PropPrice
{
    /// <summary>
    /// 金币价格
    /// </summary>
    public int Coin { get; set; }
    /// <summary>
    /// 木材价格
    /// </summary>
    public int Wood { get; set; }
}
