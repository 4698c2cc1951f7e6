/// <summary>
/// 怪物数据
/// </summary>
public class MonsterData
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 怪物出现延迟时间
    /// </summary>
    public float CreateDelayTime { get; set; }

    /// <summary>
    /// 怪物生成间隔时间
    /// </summary>
    public float CreateIntervalTime { get; set; }

    /// <summary>
    /// 怪物类型
    /// </summary>
    public int[] MonsterType { get; set; }// 怪物类型

    /// <summary>
    /// 畸形ID
    /// </summary>
    public int[] Freak { get; set; } //畸形（远程，近战，精灵）

    /// <summary>
    /// 精英怪ID
    /// </summary>
    public int[] Elite { get; set; } // 精英怪（远程，近战，精灵）

    /// <summary>
    /// 精英怪词条ID
    /// </summary>
    public int[] ElitePoint { get; set; }// 精英怪词条

    /// <summary>
    /// BossID
    /// </summary>
    public int[] Boss { get; set; }// BossID

    /// <summary>
    /// 怪物生成boss时间
    /// </summary>
    public float CreateBossTime { get; set; }



    public MonsterData()
    {

    }

}
