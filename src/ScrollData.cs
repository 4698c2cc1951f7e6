/// <summary>
/// 卷轴数据
/// </summary>
public class ScrollData
{
    /// <summary>
    /// ID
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
    /// 属性反射对应库
    /// </summary>
    public string Library { get; set; }
    /// <summary>
    /// 卷轴描述
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 属性参数
    /// </summary>
    public object[] Params { get; set; }
    /// <summary>
    /// 卷轴CD
    /// </summary>
    public int ScrollCD { get; set; }
    /// <summary>
    /// 卷轴播放特效
    /// </summary>
    public string[] EffectAnimation { get; set; }
    /// <summary>
    /// 卷轴类别
    /// </summary>
    public int ScrollCategory { get; set; }
    /// <summary>
    /// 卷轴技能
    /// </summary>
    public string ScrollSkills { get; set; }
    /// <summary>
    /// 卷轴开启丢失类型
    /// </summary>
    public ScrollUsageCategory ScrollUsageCategory { get; set; }

}
