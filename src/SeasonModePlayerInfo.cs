/*
 * Fills one player row with the cricketer's name and base batting and bowling power; a null
 * cricketer leaves the labels showing their previous text.
 */
using UnityEngine;
using UnityEngine.UI;
using ss;

public class SeasonModePlayerInfo : MonoBehaviour
{
    public Text playerNameText;
    public Text PlayerBattingPowerText;
    public Text PlayerBowlingPowerText;

    public void SetData(Cricketer playerInfo)
    {
        if (playerInfo != null)
        {
            playerNameText.text = playerInfo._Name;
            PlayerBattingPowerText.text = playerInfo._BaseBattingPower.ToString();
            PlayerBowlingPowerText.text = playerInfo._BaseBowlingPower.ToString();
        }
    }
}
