/// <summary>
/// 游戏参数
/// </summary>
public class GameParameter
{
    /// <summary>
    /// 参数名称
    /// </summary>
    public string ParameterName { get; set; }

    /// <summary>
    /// 参数类型
    /// </summary>
    public string ParameterCategory { get; set; }

    /// <summary>
    /// 参数属性
    /// </summary>
    public string ParameterField { get; set; }

    /// <summary>
    /// 参数值
    /// </summary>
    public string ParameterValue { get; set; }
}
