/// <summary>
/// 故事数据
/// </summary>
public class StoryData
{
    /// <summary>
    /// 故事ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 故事标题
    /// </summary>
    public string Title { get; set; }
    /// <summary>
    /// 故事图标
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 故事介绍
    /// </summary>
    public string Introduce { get; set; }
    /// <summary>
    /// 风格特色按钮介绍
    /// </summary>
    public string BtnIntroduce { get; set; }

}
