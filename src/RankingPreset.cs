/*
 * Holds the UI references for one ranking row.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingPreset : MonoBehaviour
{
    public Image rankingImage;
    public Text rankingText;
    public Image icon;
    public Text playerName;
    public Text combat;
    public Text value;
}
