/*
 * Skill whose Executive call adds a slow buff of strength Params[0] to every monster in the
 * collection returned for the releaser's camp. It skips all work when there is no PresetControl or
 * no monster.
 */
using System.Collections.Generic;

/// <summary>
/// 技能：心灵相通
/// </summary>
public class BadWeather : Ability
{
    /// <summary>
    /// 添加全场减速
    /// </summary>
    public override void Executive()
    {
        PresetControl pc = PresetControl.pc;
        if (pc == null)
        {
            return;
        }
        List<MonsterPreset> ms = pc.gc.GetMonsterCollection(ReleaseUnit.CampType, false);
        if (ms != null && ms.Count > 0)
        {
            float value = System.Convert.ToSingle(Params[0]);
            // No range or life check is made, so every listed monster gets the buff.
            foreach (MonsterPreset mp in ms)
            {
                //添加1个减速BUFF
                DecelerateBuff buff1 = new DecelerateBuff();
                buff1.InitialValue();
                buff1.buffCategory = global::BuffCategory.减速;
                buff1.value = value;
                buff1.ParentUnit = ReleaseUnit;
                buff1.HurtUnit = mp;
                buff1.Ability = this;

                mp.addBuff(buff1);
            }
        }
    }
}
