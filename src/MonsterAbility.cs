/*
 * 脚本作用:所有怪物技能脚本
 * 技能意义:怪物技能的存储、使用
*/
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using RangerNet;


/// <summary>
/// Base for monster skills, created from MonsterAbilityData by getSingle. The Executive overloads
/// do nothing by default; each subclass overrides whichever overload it uses.
/// </summary>
public class MonsterAbility : object {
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

    public int[] MatrixsReleaseID {
        get;
		set;
		
    }

    public int[] HornReleaseID {
        get;
		set;
		
    }

    public int[] MountainReleaseID {
        get;
		set;
		
    }

    public int[] CollaborativeReleaseID {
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

    public Unit ReleaseUnit {
        get;
		set;
		
    }
	
	//据点协作专栏 ***Start***
	
	/**
	 * 释放技能专栏
	 * **/
	
	//释放id
	public List<int> ReleaseID {
        get;
		set;
		
    }
	
	/**
	 * 释放效果(公开给继承脚本使用)
	 * param 额外参数设置,当此技能需要额外的参数时调用这里
	 * **/
	
	public virtual void Executive() {
		
	}

    public virtual void Executive(Unit target) {

    }
	
	public virtual void Executive(object[] param) {
		
	}
	
	//据点协作专栏 ***End***
	
	#region 技能数据读取
	
	public static MonsterAbility getSingle(int ID) {
        // Resolves the Library class name with Type.GetType, creates it with its parameterless
        // constructor, and calls loadData through reflection, so an override in the subclass runs.
        System.Type t = System.Type.GetType(GameData.getSingleData<MonsterAbilityData>(ID).Library);
        object ability = System.Activator.CreateInstance(t);
        t.GetMethod("loadData").Invoke(ability, new object[]{ID});
        return (MonsterAbility)ability;
    }


    /// <summary>
    /// Copies the data row onto this instance. ReleaseUnit and ReleaseID are not set here and keep
    /// their defaults.
    /// </summary>
    public virtual void loadData(int ID) {
        MonsterAbilityData abilityData = GameData.getSingleData<MonsterAbilityData>(ID);

        this.ID = abilityData.ID;
        this.Title = abilityData.Title;
        this.Icon = abilityData.Icon;
        this.MatrixsReleaseID = abilityData.MatrixsReleaseID;
        this.HornReleaseID = abilityData.HornReleaseID;
        this.MountainReleaseID = abilityData.MountainReleaseID;
        this.CollaborativeReleaseID = abilityData.CollaborativeReleaseID;
        this.Description = abilityData.Description;
        this.Params = abilityData.Params;
    }
	#endregion
}
