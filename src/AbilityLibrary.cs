/*
 * Holds the concrete behaviours for monster abilities and scrolls, plus the base class for props.
 * Each ability class overrides Executive. The parameterless form picks its own targets or random
 * values for the releasing unit's camp and reads its tuning values from Params. In networked play
 * it often sends a global RPC so the other side can follow. The object[] overloads take values
 * that were already chosen instead of rolling them; for example, VoidDisorder's list of
 * grid/element ID pairs matches what its parameterless form sends. Prop and ScrollAbility
 * instances are built by reflection from data rows whose Library string names the class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RangerNet;
using UnityEngine.Events;

//----------------虚无无序
public class VoidDisorder : MonsterAbility {
    /// <summary>
    /// Rebuilds the computer side's layout from grid/element ID pairs. Every grid is emptied first,
    /// then each element goes to the grid its pair names, or is destroyed when no free open grid
    /// matches. param[0] must be a List&lt;IDCollection&gt;. A null or empty list leaves the board
    /// untouched.
    /// </summary>
    public override void Executive(object[] param) {
		List<IDCollection> idCollections = (List<IDCollection>)param[0];
		ComputerController cc = PresetControl.pc.gc.computerController;
		if (cc != null && cc.elementPresets != null && idCollections != null && idCollections.Count > 0) {
			// Clearing every grid before reassigning lets GetNotExecutedMirror treat any occupied
			// grid as already taken during this pass.
			foreach (BattleGridPreset bg in cc.battleGridPresets) {
				bg.RemElement();
			}
			foreach (ElementPreset element in cc.elementPresets) {
				BattleGridPreset near = GetNotExecutedMirror(element, idCollections, cc.battleGridPresets);
				if (near != null) {
					near.AddElement(element);
					// SetParent with worldPositionStays false, followed by a zero local position,
					// snaps the element onto the centre of its new grid.
					element.transform.SetParent(near.transform, false);
					element.transform.localPosition = Vector2.zero;
				} else {
					// Elements that no pair places are removed from play rather than left without
					// a grid.
					element.RemoveDestroy();
				}
			}
		}
	}

    /// <summary>
    /// Shuffles the releasing monster's own camp. It collects the open grid IDs, shuffles them with
    /// RandomSort, empties all grids, then gives each element the first still-free open grid in
    /// shuffled order. Unlike the mirror overload, an element that finds no grid is not destroyed;
    /// it is simply left without one.
    /// </summary>
    public override void Executive() {
		PresetControl pc = PresetControl.pc;
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if (pc != null && pc.gc != null) {
			//复制玩家的部分
			BasicsUnitController basics = pc.gc.GetUnitController(monster.CampType);
			if (basics != null && basics.elementPresets != null) {
				List<int> availablePlace = new List<int>();//可以放的地方
				foreach (BattleGridPreset bg in basics.battleGridPresets) {
					if (bg.isOpen) {
						availablePlace.Add(bg.latticeID);
					}
				}
				// If RandomSort yields null or no IDs (no open grids), nothing is cleared and the
				// layout stays as it was.
				List<int> midIDs = pc.gc.RandomSort(availablePlace);
				if (midIDs != null && midIDs.Count > 0) {
					foreach (BattleGridPreset bg in basics.battleGridPresets) {
						bg.RemElement();
					}
					foreach (ElementPreset element in basics.elementPresets) {
						BattleGridPreset near = GetNotExecuted(midIDs, basics.battleGridPresets);
						if (near != null) {
							near.AddElement(element);
							element.transform.SetParent(near.transform, false);
							element.transform.localPosition = Vector2.zero;
						}
					}
				}
			}
			//如果是联网情况下,发送同步
			if (GlobalManager.networkingStatus == NetworkingStatus.联网 && ReleaseUnit.CampType == CampType.玩家) {
				List<IDCollection> idCollections = new List<IDCollection>();
				foreach (BattleGridPreset bg in basics.battleGridPresets) {
					if (bg.elementPreset != null) {
						IDCollection collection = new IDCollection();
						collection.batID = bg.latticeID;
						collection.elmID = bg.elementPreset.ID;
						idCollections.Add(collection);
					}
				}
				RangerNetwork.SendGlobalRPC("VoidDisorder", CustomTarget.Othter, idCollections);
			}
		}
    }

	/// <summary>
	/// Walks ids in order and returns the first grid with that lattice ID that is open and empty,
	/// so the shuffled order decides placement. Example: ids [5,2,7] with grid 5 already filled
	/// returns grid 2. It returns null when every listed grid is filled or closed.
	/// </summary>
	private BattleGridPreset GetNotExecuted(List<int> ids, List<BattleGridPreset> bgs) {
        foreach (int id in ids) {
			foreach (BattleGridPreset bg in bgs) {
				if (bg != null) {
					if (bg.latticeID == id && bg.elementPreset == null && bg.isOpen) {
						return bg;
					}
				}
			}
        }
        return null;
    }
	
	//查找并不重复的,如果查不到,返回null
	private BattleGridPreset GetNotExecutedMirror(ElementPreset element, List<IDCollection> ids, List<BattleGridPreset> bgs) {
		foreach(IDCollection collection in ids) {
			if (collection.elmID == element.ID) {
				foreach(BattleGridPreset bg in bgs) {
					if (bg != null && bg.latticeID == collection.batID && bg.elementPreset == null && bg.isOpen) {
						return bg;
					}
				}
			}
		}
		return null;
	}
}
//----------------ID对象收集器
[Serializable]
public class IDCollection {
	public int batID{ get; set; }//格子id
	public int elmID{ get; set; }//元素卡牌id
}

//----------------虚空领主
public class VoidLord : MonsterAbility {
    /// <summary>
    /// Reads Params[0] as a float and hands it to the releasing camp's controller. There is no
    /// broadcast and no check that pc.gc is set.
    /// </summary>
    public override void Executive() {
        PresetControl pc = PresetControl.pc;
        if (pc != null) {
            float value = Convert.ToSingle(Params[0]);
            pc.gc.GetUnitController(ReleaseUnit.CampType).VoidLord(value);
        }
    }
}
//----------------虚无掠夺者
public class VoidMarauder : MonsterAbility {
	/// <summary>
	/// Indices into the camp's elementPresets whose category is 元素. The list is rebuilt on each
	/// parameterless call so that one entry can be picked at random.
	/// </summary>
	private List<int> elemIds = new List<int>();
    /// <summary>
    /// Replays an outcome chosen elsewhere. No parameter, or a first parameter of 0, runs
    /// FuryUpgrade; any other value runs EngulfAscension. These match the 0 and 1 that this class
    /// sends.
    /// </summary>
    public override void Executive(object[] param) {
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if ((param.Length == 0 || (int)param[0] == 0) && monster != null) {
			FuryUpgrade();//命中时,执行的内容
		} else {
			EngulfAscension(monster);//边框时技能提升
		}
	}

    /// <summary>
    /// Picks a random 元素-category card in the monster's camp. If it sits on a grid, the card is
    /// destroyed and the monster heals by Params[0]. Otherwise, or when no such card exists, it
    /// falls back to FuryUpgrade, which heals by Params[1].
    /// </summary>
    public override void Executive() {
		PresetControl pc = PresetControl.pc;
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if (pc != null && pc.gc != null && monster != null) {
			List<ElementPreset> elements = pc.gc.GetUnitController(monster.CampType).elementPresets;
			if (elements.Count > 0) {
				elemIds.Clear();
				for (int i = 0; i < elements.Count; i++) {
					if (elements[i].UnitCategory == UnitCategory.元素) {
						elemIds.Add(i);
					}
				}
				if (elemIds.Count > 0) {
					// Range with int arguments excludes the upper bound, so id is always a valid
					// index into elemIds.
					int id = UnityEngine.Random.Range(0, elemIds.Count);
					ElementPreset randomElem = elements[elemIds[id]];
					if (randomElem != null && randomElem.battleGridPreset != null) {//元素不为空,则破坏元素
						randomElem.DestroyElement();//破坏元素
						EngulfAscension(monster);//元素被破坏,壮大自身
						// The camp's element state is recomputed after the destruction, so it
						// reflects the card's removal.
						pc.gc.GetUnitController(monster.CampType).JudgingElementState();
						if (GlobalManager.networkingStatus == NetworkingStatus.联网) {
							// Sends 1, which makes the receiving object[] overload run
							// EngulfAscension. Unlike FuryUpgrade's message, this one is not
							// limited to the player camp.
							RangerNetwork.SendGlobalRPC("VoidMarauder", CustomTarget.Othter, 1);
						}
					} else {
						FuryUpgrade();//没有元素,就狂暴
					}
				} else {
					FuryUpgrade();
				}
			} else {
				FuryUpgrade();
			}
		}
	}

    /// <summary>
    /// Heals by Params[1] times LifeBase, capped at LifeBase, and the long cast drops fractions.
    /// Example: LifeBase 1000, Params[1] 0.2 and Life 900 give 1100, which is clamped to 1000. A
    /// player-camp release then sends 0.
    /// </summary>
    private void FuryUpgrade() {
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if (monster != null) {
			float value = Convert.ToSingle(Params[1]);
			monster.Life += (long)(value * monster.LifeBase);
			if (monster.Life > monster.LifeBase) {
				monster.Life = monster.LifeBase;//上限设置
			}
		}
		if (GlobalManager.networkingStatus == NetworkingStatus.联网 && ReleaseUnit.CampType == CampType.玩家) {
			RangerNetwork.SendGlobalRPC("VoidMarauder", CustomTarget.Othter, 0);
		}
	}
	
	/// <summary>
	/// Same heal as FuryUpgrade but scaled by Params[0], with no network message. The monster
	/// argument is dereferenced without a check.
	/// </summary>
	private void EngulfAscension(MonsterPreset monster) {
		float value = Convert.ToSingle(Params[0]);
		monster.Life += (long)(value * monster.LifeBase);
		if (monster.Life > monster.LifeBase) {
			monster.Life = monster.LifeBase;//上限设置
		}
	}
}
//----------------虚空召唤师
public class VoidSummoner : MonsterAbility  {
    /// <summary>
    /// Both parameters are read as floats and truncated to int before the call, along with this
    /// monster's ID; for example, 2.9 becomes 2.
    /// </summary>
    public override void Executive() {
        PresetControl pc = PresetControl.pc;
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if (pc != null && pc.gc != null && monster != null) {
			float value1 = Convert.ToSingle(Params[0]);
			float value2 = Convert.ToSingle(Params[1]);
			BasicsUnitController basics = pc.gc.GetUnitController(monster.CampType);
			if (basics != null) { 
				basics.AbilityCreateMonsters((int)value1, (int)value2, monster.ID);
			}
		}
	}
}

//----------------虚无守护者
public class VoidWarden : MonsterAbility  {
    /// <summary>
    /// Seals one random card of the monster's own camp. The card is added to sealElementPresets,
    /// shown as sealed, removed from the active elements, and then the camp's element state is
    /// recomputed. Purify reverses this by re-adding every sealed card.
    /// </summary>
    public override void Executive() {
		PresetControl pc = PresetControl.pc;
		MonsterPreset monster = ReleaseUnit.GetComponent<MonsterPreset>();
		if (pc != null && pc.gc != null && monster != null) {
			//拍卡牌加入封印列表
			List<ElementPreset> elements = pc.gc.GetUnitController(monster.CampType).elementPresets;
			if (elements.Count > 0) {
				int range = elements.Count;
				// Any card can be drawn here regardless of category, unlike VoidMarauder, which
				// only picks 元素 cards.
				int id = UnityEngine.Random.Range(0, range);
				ElementPreset sealElement = elements[id];
				if (sealElement != null) {
					pc.gc.GetUnitController(monster.CampType).sealElementPresets.Add(sealElement);
					sealElement.StatusDisplay(ElementStatus.封印, 0);//封锁状态
					// The reference kept in sealElementPresets is what allows the card to be
					// restored after it leaves the active list.
					pc.gc.GetUnitController(monster.CampType).RemElement(sealElement);
					pc.gc.GetUnitController(monster.CampType).JudgingElementState();
				}
			}
		}
	}
}
#region 道具
/// <summary>
/// Base for item scripts. It holds fields copied from a data row and empty virtual hooks for
/// buying, installing, using, passive effects, damage and hits, which subclasses override as
/// needed.
/// </summary>
public class Prop : System.Object {
    public int ID {
        get;
        set;
    }

    public string Title {
        get;
        set;
    }

    public string Icon {
        get;
        set;
    }

    public string Description {
        get;
        set;
    }

    public PropPrice Price {
        get;
        set;
    }

    public bool IsUse {
        get;
        set;
    }

    //脚本名称
    public string Library {
        get;
        set;
    }

    public object[] Params {
        get;
        set;
    }

    public Unit ParentUnit {
        get;
        set;
    }

    //道具的冷却时间
    public double CoolingTime {
        get;
        set;
    }

    //释放道具的时间
    public float ReleaseTime {
        get;
        set;
    } 

    //通过释放时间,判断道具是否可以释放
    public bool IsCanRelease() {
        // A ReleaseTime of 0 is treated as never released, so the first use passes. Example: with
        // CoolingTime 10 and a release at time 30, the item is usable again from Time.time 40.
        if (Time.time - ReleaseTime >= CoolingTime || ReleaseTime == 0) {
            return true;
        } else {
            return false;
        }
    }

    //显示的时候,根据渲染状态判断是否显示
    public bool IsRender {
        get;
        set;
    }

    //玩家道具合成制作参考
    public List<int> Combines {
        get;
        set;
    }
	
	
	//----Start----自身模块部分----Start----//

    public static Prop getSingle(int ID) {
        // Creates the class named by the row's Library string and calls its SetData through
        // reflection, so an override in that class runs. The name must resolve through
        // Type.GetType and the class needs a public parameterless constructor.
        PropData propData = GameData.getSingleData<PropData>(ID);
        Type t = Type.GetType(propData.Library);
        object PropObject = Activator.CreateInstance(t);
        t.GetMethod("SetData").Invoke(PropObject, new object[]{propData});

        return (Prop)PropObject;
    }

    //单个创建道具的时候，为道具脚本的某些属性进行复制
    public virtual void SetData(PropData data) {
        this.ID = data.ID;
        this.Title = data.Title;
        this.Icon = data.Icon;
        this.Description = data.Description;
        this.Price = data.Price;
        this.IsUse = data.IsUse;
        this.Params = data.Params;
        this.CoolingTime = data.CoolingTime;
        this.Combines = data.Combines;
    }

    //渲染之前执行
    public virtual void BeforeRender() {
        
    }

    //复活小队时执行
    public virtual void RebirthExecute() {
        
    }

    //购买执行
    public virtual void BuyExecute() {
        
    }

    //安装时执行
    public virtual void InstallExecute() {
        
    }

    //卸载时执行
    public virtual void UnInstallExecute() {

    }

    //释放时执行
    public virtual void UseExecute() {
        
    }

    //被动时执行
    public virtual void PassiveExecute() {

    }

    //承受伤害时执行
    public virtual void TakeDamageExecute(Unit attacker, int hurt) {
        
    }    

    //购买道具的时候的判断
    public virtual bool IsPurchaseExecute() {
        return true;
    }
	
	//----End----自身模块部分----End----//
	
    //击打至怪物的时候,执行命中效果
    public virtual void HitExecute(Unit target, ref float propTimes) {
        
    }
}
#endregion

#region 卷轴
/// <summary>
/// Applies Params[0] to its own camp and broadcasts it as a 紧急关停 buff, with no check of camp or
/// networking status.
/// </summary>
public class EmergencyClose : ScrollAbility  {
    public override void Executive() {
		// ReleaseType stays false when PresetControl.pc is missing, telling the caller the scroll
		// did not fire. Every scroll below follows the same pattern.
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value = Convert.ToSingle(Params[0]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).EmergencyClose(value);
			RangerNetwork.SendGlobalRPC("SendScrollAddBuff", CustomTarget.Othter, ScrollAddBuffCategory.紧急关停, value);
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Local only: Params[0] goes to the camp's EvilTransfer and no message is sent.
/// </summary>
public class EvilTransfer : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value = Convert.ToSingle(Params[0]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).EvilTransfer(value);
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Both parameters are truncated to int before ExtraSummon; nothing is broadcast.
/// </summary>
public class ExtraSummon : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value1 = Convert.ToSingle(Params[0]);
			float value2 = Convert.ToSingle(Params[1]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).ExtraSummon((int)value1, (int)value2);
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Only a player release floods the computer controller and broadcasts. A release from another camp
/// does nothing but still reports success.
/// </summary>
public class FloodMonster : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value = Convert.ToSingle(Params[0]);
				pc.gc.computerController.FloodMonster((int)value);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.洪水猛兽, value);
			}
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Passes Params[0] to the releasing camp's FreeDegrade with no broadcast.
/// </summary>
public class FreeDegrade : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value = Convert.ToSingle(Params[0]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).FreeDegrade(value);
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Passes Params[0] to the releasing camp's FreeSettle with no broadcast.
/// </summary>
public class FreeSettle : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value = Convert.ToSingle(Params[0]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).FreeSettle(value);
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Passes Params[0] to the releasing camp's HeartGuarder with no broadcast.
/// </summary>
public class HeartGuarder : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			float value = Convert.ToSingle(Params[0]);
			pc.gc.GetUnitController(ReleaseUnit.CampType).HeartGuarder(value);
			ReleaseType = true;
		}
    }
}
/// <summary>
/// Finds the first monster of category 首领 in the releasing camp's collection, destroys its effect
/// objects and stops its skill. ReleaseType becomes true only when such a monster exists, and the
/// break limits the effect to one boss.
/// </summary>
public class LordDenied : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			List<MonsterPreset> monsters = pc.gc.GetMonsterCollection(ReleaseUnit.CampType, false);
			if (monsters != null && monsters.Count > 0) {
				foreach(MonsterPreset monster in monsters) {
					if (monster.UnitCategory == UnitCategory.首领) {
						foreach(EffectPreset effect in monster.effectPresets) {
							UnityEngine.Object.Destroy(effect.gameObject);
						}
						monster.StopSkill();
						ReleaseType = true;
						break;
					}
				}
			}
		}
	}
}
/// <summary>
/// Has no local effect; a player release only sends the 恶意之风 debuff with both parameters.
/// </summary>
public class MaliceWind : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value1 = Convert.ToSingle(Params[0]);
				float value2 = Convert.ToSingle(Params[1]);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.恶意之风, value1, value2);
			}
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Has no local effect; a player release only sends the 召唤封停 debuff with Params[0].
/// </summary>
public class NoSummon : ScrollAbility  {
    public override void Executive() {
        ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value = Convert.ToSingle(Params[0]);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.召唤封停, value);
			}
			ReleaseType = true;
		}
    }
}
public class Overload : ScrollAbility  {
    /// <summary>
    /// Applies a level received in value[1], which must box an int, to the computer controller with
    /// ratio Params[0].
    /// </summary>
    public override void Executive(object[] value) {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null && pc.gc != null) {
            BasicsUnitController computer = pc.gc.GetUnitController(CampType.电脑);
            if (computer != null) {
                float ratio = Convert.ToSingle(Params[0]);
                computer.Overload(ratio, (int)value[1]);
                ReleaseType = true;
			}
		}
	}
    
	/// <summary>
	/// Indices of 元素-category entries in the releasing camp's elementPresets, cleared and refilled
	/// on each call.
	/// </summary>
	List<int> ids = new List<int>();
	/// <summary>
	/// Picks a random 元素 card that sits on a grid. It sends ScrollID and the card's level, applies
	/// Overload with that level, then destroys the card. The level is read before DestroyElement
	/// runs.
	/// </summary>
	public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null && pc.gc != null) {
            BasicsUnitController controller = pc.gc.GetUnitController(ReleaseUnit.CampType);
			if (controller != null && controller.elementPresets != null && controller.elementPresets.Count > 0) {
				ids.Clear();
				for (int index = 0; index < controller.elementPresets.Count; index++) {
					if (controller.elementPresets[index].UnitCategory == UnitCategory.元素) {
						ids.Add(index);
					}
				}
				if (ids.Count > 0) {
					int id = UnityEngine.Random.Range(0, ids.Count);
					ElementPreset randomElem = controller.elementPresets[ids[id]];
					if (randomElem != null && randomElem.UnitCategory == UnitCategory.元素) {
						float ratio = Convert.ToSingle(Params[0]);
						if (randomElem.battleGridPreset != null) {//元素不为空,则破坏元素
							RangerNetwork.SendGlobalRPC("ReleaseScroll", CustomTarget.Othter, ScrollID, randomElem.Level);
							controller.Overload(ratio, randomElem.Level);
							ReleaseType = true;
							randomElem.DestroyElement();
						}
					}
				}
			}
        }
	}
}
/// <summary>
/// Only a player release applies the effect to the computer controller and sends the 和平使者 debuff;
/// any camp still reports success.
/// </summary>
public class PeaceEnvoy : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value = Convert.ToSingle(Params[0]);
				pc.gc.computerController.PeaceEnvoy(value);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.和平使者, value);
			}
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Only a player release applies both values to the computer controller and sends the 强敌来袭 debuff.
/// </summary>
public class PowerfulEnemy : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value1 = Convert.ToSingle(Params[0]);
				float value2 = Convert.ToSingle(Params[1]);
				pc.gc.computerController.PowerfulEnemy(value1, value2);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.强敌来袭, value1, value2);
			}
			ReleaseType = true;
		}
	}
}

/// <summary>
/// Clears up to three effects on the releasing camp: sealed cards are restored, a running
/// voidLordTime is ended, and the noSummon flag is lifted. ReleaseType is true if any of them was
/// present.
/// </summary>
public class Purify : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			BasicsUnitController controller = pc.gc.GetUnitController(ReleaseUnit.CampType);
			if (controller != null) {
				if (controller.sealElementPresets != null && controller.sealElementPresets.Count > 0) {
					foreach(ElementPreset element in controller.sealElementPresets) {
						element.StatusDisplay(ElementStatus.未封印, 0);
						controller.AddElement(element);
					}
					controller.JudgingElementState();
					// The list is cleared after the loop, not inside it, so it is not changed
					// while foreach walks it.
					controller.sealElementPresets.Clear();
					ReleaseType = true;
				}
				// A voidLordTime later than now means the effect is still running; setting it to
				// the current time ends it.
				if (Time.time < controller.voidLordTime) {
					controller.voidLordTime = Time.time;
					ReleaseType = true;
				}
				if (controller.noSummon) {
					ReleaseType = true;
					// For the player, the debuff indicator is hidden and the panel's summon
					// controls are refreshed.
					if (ReleaseUnit.CampType == CampType.玩家) {
						pc.gc.playerController.scrollDebuffEffects[4].gameObject.SetActive(false);
						pc.guic.playerPanel.callForAscension = true;
						pc.guic.playerPanel.CallableType();
					}
					controller.noSummon = false;
					controller.noSummonTime = Time.time;
				}
			}
		}
	}
}
/// <summary>
/// Only a player release calls QuickSummon, with no broadcast; other camps still report success.
/// </summary>
public class QuickSummon : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value1 = Convert.ToSingle(Params[0]);
				float value2 = Convert.ToSingle(Params[1]);
				pc.gc.GetUnitController(ReleaseUnit.CampType).QuickSummon(value1, value2);
			}
			ReleaseType = true;
		}
	}
}
/// <summary>
/// Has no local effect; a player release only sends the 公平命运 debuff with Params[0].
/// </summary>
public class SameDestiny : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value = Convert.ToSingle(Params[0]);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.公平命运, value);
			}
			ReleaseType = true;
		}
	}
}

/// <summary>
/// Base for scroll effects built from ScrollData by getSingle. Subclasses override one of the
/// Executive overloads and report success through ReleaseType.
/// </summary>
public class ScrollAbility : System.Object {
    public int ID {
        get;
        set;
    }

    public int ScrollID {
        get;
        set;
    }

    public string Title {
        get;
        set;
    }

    public string Icon {
        get;
        set;
    }

    public string Library {
        get;
        set;
    }

    public string Description {
        get;
        set;
    }

    public object[] Params {
        get;
        set;
    }

    public int ScrollCD {
        get;
        set;
    }

    public string[] EffectAnimation {
        get;
        set;
    }

    public Unit ReleaseUnit {
        get;
        set;
    }

    public bool ReleaseType {
        get;
        set;
    }

    public virtual void Executive() {

    }

    public virtual void Executive(Unit target) {

    }

    public virtual void Executive(object[] param) {

    }

    /// <summary>
    /// Creates the class named by the row's Library and calls its loadData through reflection.
    /// ScrollID and ReleaseUnit are not filled in here and keep their defaults.
    /// </summary>
    public static ScrollAbility getSingle(int ID) {
        System.Type t = System.Type.GetType(GameData.getSingleData<ScrollData>(ID).Library);
        object ability = System.Activator.CreateInstance(t);
        t.GetMethod("loadData").Invoke(ability, new object[]{ID});
        return (ScrollAbility)ability;
    }

    public virtual void loadData(int ID) {
        ScrollData data = GameData.getSingleData<ScrollData>(ID);

        this.ID = data.ID;
        this.Title = data.Title;
        this.Icon = data.Icon;
        this.Description = data.Description;
        this.Params = data.Params;
        this.ScrollCD = data.ScrollCD;
    }
}
public class SuperElement : ScrollAbility  {
    /// <summary>
    /// Uses the element system passed in param[1], which must box an ElementSystem value, instead
    /// of rolling one.
    /// </summary>
    public override void Executive(object[] param) {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null && pc.gc != null) {
            BasicsUnitController controller = pc.gc.GetUnitController(ReleaseUnit.CampType);
            if (controller != null) {
                float ratio = Convert.ToSingle(Params[0]);
                float value = Convert.ToSingle(Params[1]);
                ElementAddAttribute element = new ElementAddAttribute();
                element.elementSystem = (ElementSystem)param[1];
                element.elementValue = value;
                controller.SuperElement(ratio, element);
                ReleaseType = true;
            }
		}
	}

    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null && pc.gc != null) {
            BasicsUnitController controller = pc.gc.GetUnitController(ReleaseUnit.CampType);
            if (controller != null) {
                // Range(0, 6) yields 0 to 5, and each roll is cast to ElementSystem. The same id
                // is sent, applied and shown in the reminder panel.
                int id = UnityEngine.Random.Range(0, 6);
                float ratio = Convert.ToSingle(Params[0]);
                float value = Convert.ToSingle(Params[1]);
                ElementAddAttribute element = new ElementAddAttribute();
                element.elementSystem = (ElementSystem)id;
                element.elementValue = value;
                RangerNetwork.SendGlobalRPC("ReleaseScroll", CustomTarget.Othter, ScrollID, id);
                controller.SuperElement(ratio, element);
                ReleaseType = true;
                pc.guic.abilityReminder.OpenPanel((ElementSystem)id);
            }
        }
    }
}
/// <summary>
/// The element index 0 to 5 is rolled and only sent with both values; nothing is applied locally.
/// </summary>
public class SuppressElement : ScrollAbility  {
    public override void Executive() {
		ReleaseType = false;
        PresetControl pc = PresetControl.pc;
		if (pc != null ) {
			if (ReleaseUnit.CampType == CampType.玩家) {
				float value = Convert.ToSingle(Params[0]);
				float ratio = Convert.ToSingle(Params[1]);
				int id = UnityEngine.Random.Range(0, 6);
				RangerNetwork.SendGlobalRPC("SendScrollDeBuff", CustomTarget.Othter, ScrollDeBuffCategory.压制元素, value, ratio, id);
			}
			ReleaseType = true;
		}
    }
}
#endregion
