using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PGDefense;
/// <summary>
/// 魔塔展示
/// </summary>
public class FormulaPrest : MonoBehaviour
{
    public Image image;
    /// <summary>
    /// 等级文字
    /// </summary>
    public Text text;
    /// <summary>
    /// 游戏总控
    /// </summary>
    [NonSerialized]
    public GameControl gc;
    /// <summary>
    /// 展示配方
    /// </summary>
    public void Display(int id, List<int> ids)
    {
        FormulaData fd = GameData.getSingleData<FormulaData>(id);
        string showMessage = "";
        showMessage += fd.SyntheticMagicTowerName[GlobalManager.MagicTowerChoiceIds[id - 1]];
        showMessage += ":";
        int n = 0;
        for (int i = 0; i < fd.CompositionFormulaID.Length; i++)
        {
            if (ids.Contains(fd.CompositionFormulaID[i]))
            {
                ElementData m = GameData.getSingleData<ElementData>(fd.CompositionFormulaID[i]);
                showMessage += Consts.ELEMENT_COLORS[m.ElementSystem[0]];
                showMessage += fd.CompositionFormulaName[i];
                showMessage += "</color>";
                n++;
            }
            else
            {
                showMessage += "<color=#FFFFFF>" + fd.CompositionFormulaName[i] + "</color>";
            }
        }
        text.text = showMessage;
        if (n == fd.CompositionFormulaID.Length)
        {
            image.enabled = true;
        }
        else
        {
            image.enabled = false;
        }
    }
}
