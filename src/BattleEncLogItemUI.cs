/*
 * Shows one encouragement log entry as a localized line: Awake finds the child label once, and
 * SetItem later formats the player name and diamond cost into it.
 */
using UnityEngine;
using IxdeZo.Data;
using IxdeZo;

public class BattleEncLogItemUI : MonoBehaviour
{
    private UILabel _textLabel;

    #region init

    void Awake()
    {
        LoadContent();
    }

    void LoadContent()
    {
        _textLabel = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "Label").GetComponent<UILabel>();
    }

    public void SetItem(EncourageLog data)
    {
        // Both branches pass the same two arguments; only the format key changes with the HP flag.
        if (data.IsHPEncourage)
        {
            _textLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_30",data.PlayerName,data.DiamondCost);
        }
        else
        {
            _textLabel.text = LocalizationHelper.FormatString("LOCAL_CS_TEXT_JG_31", data.PlayerName, data.DiamondCost);        }
    }
    #endregion
}
