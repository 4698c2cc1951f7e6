/*
 * Represents one cell of the battle grid. It shows or hides its icon and takes an ElementPreset as
 * a centred child. On placement it adds a ground bonus to the element's attack, and RemElement
 * takes that bonus back before calling RemoveDestroy. The bonus is kept in AttackForceGroundAdd so
 * that adding and removing stay symmetric.
 */
using H2;
using UnityEngine;
using UnityEngine.UI;

public class BattleGridPreset : MonoBehaviour
{
    public CampType campType;
    public int latticeID;
    public bool isOpen;
    
    public Image icon;

    public ElementPreset elementPreset;

    public int hID;
    public int wID;

    // 开启
    public void GridDisplay(bool isOpen)
    {
        this.isOpen = isOpen;
        icon.enabled = isOpen;
    }
    
    // 添加精灵
    public void AddElement(ElementPreset elementPreset)
    {
        this.elementPreset = elementPreset;
        this.elementPreset.battleGridPreset = this;
        this.elementPreset.isAttack = true;
        this.elementPreset.transform.SetParent(transform, false);
        this.elementPreset.transform.localPosition = Vector2.zero;

        this.elementPreset.PlacementReleaseSkills();
        
        // The bonus level is read as thousandths of base attack: a level of 50 on a base of 200
        // gives (int)(200 * 50 * 0.001) = 10 extra attack, and the cast truncates toward zero.
        int bonus = GroundBonus(latticeID, campType);
        this.elementPreset.AttackForceGroundAdd = (int)(this.elementPreset.AttackForceBase * bonus *0.001);
        this.elementPreset.AttackForce += this.elementPreset.AttackForceGroundAdd;
    }
    
    // 移除精灵
    public void RemElement()
    {
        if (elementPreset != null)
        {
            elementPreset.battleGridPreset = null;
            elementPreset.isAttack = false;
            
            // Subtracting the stored AttackForceGroundAdd rather than recomputing it keeps the
            // attack exact even if the bonus level changed since placement.
            elementPreset.AttackForce -= elementPreset.AttackForceGroundAdd;
            elementPreset.AttackForceGroundAdd = 0;
            elementPreset.RemoveDestroy();
        }
        elementPreset = null;
    }
    
    /// <summary>
    /// 加成
    /// </summary>
    public int GroundBonus(int id, CampType ct)
    {
        var index = id;
        if (GlobalManager.gameMode == GameMode.协作)
        {
            // In 协作 mode the grid id is mapped through Consts.MatrixsLatticeIDS; the id is
            // 1-based, so id 1 reads element 0.
            index = Consts.MatrixsLatticeIDS[id-1];
        }
        
        switch (ct)
        {
            case CampType.玩家:
                return GlobalManager.getUserData().GetGroundBonusLevel(index);
            case CampType.电脑:
                var data = GlobalManager.GetGroundBonusSetData(index);
                if (data != null)
                {
                    return data.Level;
                }
                break;
        }

        // Any other camp, or a computer camp whose set data is null, gets no bonus.
        return 0;
    }
}
