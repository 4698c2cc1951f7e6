/*
 * Spreads damage across linked monsters. When execute receives an amount of damage, it looks up
 * the monster collection for ParentUnit's camp. Every buff of category 链接 on each monster in that
 * collection costs that monster hurt times value. A monster carrying two such buffs is hit twice.
 * Example: hurt 100 and value 0.3 deal 30 per link buff.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinksBuff : Buff
{
    public override void execute(int hurt)
    {
        PresetControl pc = PresetControl.pc;
        // Both the static PresetControl instance and its gc must exist; otherwise nothing happens.
        if(pc != null && pc.gc != null)
        {
			List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ParentUnit.CampType);
			if(monsters != null && monsters.Count > 0)
            {
				foreach(MonsterPreset monster in monsters)
                {
					foreach(Buff buff in monster.Buffs)
                    {
						if(buff.buffCategory == BuffCategory.链接)
                        {
							monster.physicsAttack((int)(hurt * value), ParentUnit);
                        }
                    }
                }
            }
        }
    }
}
