/*
 * Builds one rich-text line for a tower recipe: the tower name, then each component name, colored
 * by its element when its ID is in ids and white otherwise. The image is shown only when every
 * component is owned.
 */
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
        // The tower name is chosen by the player's pick for this recipe, stored at zero-based
        // index id - 1, so recipe 1 reads MagicTowerChoiceIds[0].
        showMessage += fd.SyntheticMagicTowerName[GlobalManager.MagicTowerChoiceIds[id - 1]];
        showMessage += ":";
        int owned = 0;
        for (int i = 0; i < fd.CompositionFormulaID.Length; i++)
        {
            if (ids.Contains(fd.CompositionFormulaID[i]))
            {
                ElementData element = GameData.getSingleData<ElementData>(fd.CompositionFormulaID[i]);
                showMessage += Consts.ELEMENT_COLORS[element.ElementSystem[0]];
                showMessage += fd.CompositionFormulaName[i];
                showMessage += "</color>";
                owned++;
            }
            else
            {
                showMessage += "<color=#FFFFFF>" + fd.CompositionFormulaName[i] + "</color>";
            }
        }
        text.text = showMessage;
        // For example, with three components of which two are in ids, owned is 2 and the image
        // stays hidden.
        if (owned == fd.CompositionFormulaID.Length)
        {
            image.enabled = true;
        }
        else
        {
            image.enabled = false;
        }
    }
}
