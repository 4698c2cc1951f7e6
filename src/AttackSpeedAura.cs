/*
 * Skill whose Executive call gives every element the grid controller returns around the releaser's
 * grid cell an attack-speed buff of Params[1] and displays that buff. It does nothing when the
 * releaser has no ElementPreset or no grid cell.
 */
using System.Collections.Generic;

/// <summary>
/// 技能： 奥古斯都的鼓舞
/// </summary>
public class AttackSpeedAura : Ability
{
    /// <summary>
    /// 技能调用（增加攻击速度）
    /// </summary>
    public override void Executive()
    {
        ElementPreset ep = ReleaseUnit.GetComponent<ElementPreset>();
        if (ep != null && ep.battleGridPreset != null)
        {
            //获取自己周围的精灵
            List<ElementPreset> ems = PresetControl.pc.gc.GetAround(ep.battleGridPreset, ReleaseUnit.CampType, true);
            // Read once before the loop, so every neighbour gets the same value; no duration or
            // end time is set here.
            float value = System.Convert.ToSingle(Params[1]);
            foreach (var em in ems)
            {
                //添加攻击速度Buff
                AttackSpeedBuff buff = new AttackSpeedBuff();
                buff.InitialValue();
                buff.buffCategory = global::BuffCategory.攻击速度;
                buff.value = value;
                buff.ParentUnit = ReleaseUnit;
                buff.HurtUnit = em;
                buff.Ability = this;

                em.addBuff(buff);
                PresetControl.pc.BuffEffectDisplay(buff, em);
            }
        }
    }
}
