using UnityEngine;

public class Buff
{
	/// <summary>
	/// buff唯一标识
	/// </summary>
	public int ID { get; set; }

	/// <summary>
	/// buff开始时间
	/// </summary>
	public float StartTime { get; set; }

	/// <summary>
	/// buff结束时间
	/// </summary>
	public float EndTime { get; set; }

	/// <summary>
	/// 最后一次执行时间点
	/// </summary>
	public float LastExecuteTime { get; set; }

	/// <summary>
	/// 执行时间间隔
	/// </summary>
	public double IntervalTime { get; set; }

	/// <summary>
	/// 执行次数
	/// </summary>
	public int IntervalCount { get; set; }

	/// <summary>
	/// 持续时间
	/// </summary>
	public float DurationTime { get; set; }

	/// <summary>
	/// buff生产者
	/// </summary>
	public Unit ParentUnit { get; set; }

	/// <summary>
	/// buff所属对象
	/// </summary>
	public Unit HurtUnit { get; set; }

	/// <summary>
	/// buff数值
	/// </summary>
	public float value { get; set; }

	/// <summary>
	/// 附加属性
	/// </summary>
	public float addValue { get; set; }

	/// <summary>
	/// buff叠加层数
	/// </summary>
	public int addLayer { get; set; }

	/// <summary>
	/// buff叠加最大层数
	/// </summary>
	public int addLayerMax { get; set; }

	/// <summary>
	/// buff刷新时间
	/// </summary>
	public int refreshBuffTime { get; set; }

	/// <summary>
	/// buff执行类型
	/// </summary>
	public ExecuteCategory ExecuteCategory { get; set; }

	/// <summary>
	/// buffeff类型
	/// </summary>
	public BuffCategory buffCategory { get; set; }

	/// <summary>
	/// buff元素易用
	/// </summary>
	public ElementSystem vulnerableElement { get; set; }

	/// <summary>
	/// 技能
	/// </summary>
	public Ability Ability { get; set; }

	/// <summary>
	/// 是否第一次执行
	/// </summary>
	public bool isFirstExecute { get; set; }

	public virtual void execute(Unit unit) { }
	public virtual void executeInterval(Unit unit) { }
	public virtual void execute(int hurt){ }
	public virtual void removeFrom(Unit unit) { }

	public void InitialValue()
    {
		ExecuteCategory = ExecuteCategory.单次;
		IntervalTime = 1;
		isFirstExecute = false;
		addLayer = 1;
		addLayerMax = 1;
		StartTime = Time.time;
		DurationTime = 1;
		EndTime = Time.time + DurationTime;
		refreshBuffTime = 0;
	}
}
