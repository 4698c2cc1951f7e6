/*
 * Shows a read-only summary of one element preset: its name, level, attack figures and up to two
 * abilities, each formatted through text templates fetched by key. It also shows the recipe behind
 * its spirit. FormulaDisplay builds that recipe by scanning every formula for those that
 * synthesise the spirit's first element.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementInformationPanel : MonoBehaviour
{
    /// <summary>
    /// Opening tags; each ability line closes them in reverse order after the title or the
    /// description.
    /// </summary>
    string abilityDescriptionStyle = "<color=#F6F2E5FF>";
    string abilityTitleStyle = "<color=#FF3231><size=30><b>";
    public Text elementName;
    public Text currentLevel;
    public Text attackStrategy;
    public Text attackDamge;
    public Text attackSpeed;
    public Text critChance;
    public Text critDamage;
    public Text ability1;
    public Text ability2;
    public Text formula;

    public void OpenPanel(ElementPreset elementPreset)
    {
        this.gameObject.SetActive(true);
        elementName.text = elementPreset.Title;
        currentLevel.text = string.Format(GameData.getText("03"), elementPreset.Level);
        attackStrategy.text = string.Format(GameData.getText("04"), elementPreset.AttackStrategy.ToString());
        attackDamge.text = string.Format(GameData.getText("05"), elementPreset.AttackForce);
        attackSpeed.text = string.Format(GameData.getText("06"), elementPreset.AttackSpeed.ToString("f2"));
        // Probability is stored as a fraction, so 0.125 shows as 12.5.
        critChance.text = string.Format(GameData.getText("07"), (elementPreset.CriticalHitProbability * 100f).ToString("f1"));
        // Crit damage is shown as a flat amount, multiplier times attack: 1.5 and 200 give 300.
        critDamage.text = string.Format(GameData.getText("08"), (elementPreset.CriticalHitHurt * elementPreset.AttackForce).ToString("f0"));

        // Only the first two abilities are shown; any further ones are ignored.
        if (elementPreset.Abilitys.Count == 0)
        {
            ability1.text = "";
            ability2.text = "";
        }
        else if (elementPreset.Abilitys.Count == 1)
        {
            ability1.text = abilityTitleStyle + elementPreset.Abilitys[0].AbilityCategory.Title + "</b></size></color>:\n " + abilityDescriptionStyle + elementPreset.Abilitys[0].Description + "</color>";
            ability2.text = "";
        }
        else
        {
            ability1.text = abilityTitleStyle + elementPreset.Abilitys[0].AbilityCategory.Title + "</b></size></color>: \n" + abilityDescriptionStyle + elementPreset.Abilitys[0].Description + "</color>";
            ability2.text = abilityTitleStyle + elementPreset.Abilitys[1].AbilityCategory.Title + "</b></size></color>: \n" + abilityDescriptionStyle + elementPreset.Abilitys[1].Description + "</color>";
        }
        formula.text = FormulaDisplay(elementPreset);
    }
    /// <summary>
    /// Returns an empty string for ElfID 0. Otherwise it adds the header, then for every formula
    /// that lists the spirit's first element ID as a synthesised tower, it appends all composition
    /// names separated by spaces. Several matches are concatenated; if none match, only the header
    /// remains.
    /// </summary>
    string FormulaDisplay(ElementPreset elementPreset)
    {
        string formulaText = "";
        if (elementPreset.ElfID != 0)
        {
            formulaText += "<color=#00FF00FF><b>配方：</b></color>";
            ElvesData elfData = GameData.getSingleData<ElvesData>(elementPreset.ElfID);
            foreach (FormulaData formulaData in GameData.getAllData<FormulaData>())
            {
                foreach (int towerID in formulaData.SyntheticMagicTowerID)
                {
                    if (towerID == elfData.ElementIDs[0])
                    {
                        for (int k = 0; k < formulaData.CompositionFormulaID.Length; k++)
                        {
                            formulaText += formulaData.CompositionFormulaName[k] + " ";
                        }
                    }
                }
            }
        }
        return formulaText;
    }
}
