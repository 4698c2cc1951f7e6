/*
 * Builds one selection entry per formula record under content and keeps a cached copy of the
 * user's spirit bonuses that can be looked up by ID.
 */
using System.Collections.Generic;
using UnityEngine;
using Handlers;
public class SpritePanel : MonoBehaviour {
	/// <summary>
	/// 父物体
	/// </summary>
	public GameObject content;

	/// <summary>
	/// 存储游戏对象
	/// </summary>
	public List<WizardSelectionPreset> wizardSelectionPresets = new List<WizardSelectionPreset>();
	/// <summary>
	/// 生成的预制体
	/// </summary>
	public WizardSelectionPreset wizardSelectionPreset;
	public HomePageUIController homePageUIController;
	/// <summary>
	/// 精灵奖励列表
	/// </summary>
	List<SpiritBonus> SpiritBonusSet = new List<SpiritBonus>();
	/// <summary>
	/// 生成数据 编号 头像 切换武器
	/// </summary>
	private void Start () {
		List<FormulaData> formulas = GameData.getAllData<FormulaData>();
		List<ElvesData> elvesDatas = GameData.getAllData<ElvesData>();
		if (formulas != null && formulas.Count > 0) {
			int id = 0;
			int spriteId = 0;
			foreach (var formula in formulas) {
				// Entry IDs start at 1; sprite item IDs keep counting across all entries, e.g.
				// three items each give 1–3, 4–6, 7–9.
				id++;
				var wizard = Instantiate(wizardSelectionPreset);
				wizard.transform.SetParent(content.transform,false);
				wizard.spritePanel = this;
				wizard.ID = id;
				wizard.formulaData = formula;
				wizard.homePageUIController= homePageUIController;
				foreach (var spriteItem in wizard.spriteItemUIs) {
					spriteId++;
					spriteItem.ID = spriteId;
				}
				// IDs and references are all assigned before InitData runs.
				wizard.InitData ();
				wizardSelectionPresets.Add(wizard);
			}
		}
		// Height is 20 plus 450 per entry, e.g. 3 entries give 1370; with no formulas it stays 20.
		content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,20 + wizardSelectionPresets.Count*450);
	}
	/// <summary>
	/// 刷新状态
	/// </summary>
    public void RefreshStatus()
    {
		UserData userData = GlobalManager.getUserData();
		if (userData != null) {
			// Replaces the cache only when user data exists; otherwise the previous list is kept.
			SpiritBonusSet = userData.SpiritBonusSet;
		}
		foreach (var item in wizardSelectionPresets)
		{
			foreach (var spriteItem in item.spriteItemUIs) {
				spriteItem.RefreshStatus();
			}
			
		}
    }
	/// <summary>
	/// Linear search of the cached list; returns null when the ID is absent or before any refresh
	/// has filled it.
	/// </summary>
	public SpiritBonus LookupData(int ID)
	{
		if (SpiritBonusSet.Count > 0)
		{
			foreach (var item in SpiritBonusSet)
			{
				if (item.ID == ID)
				{
					return item;
				}
			}
		}
		return null;
	}
}
