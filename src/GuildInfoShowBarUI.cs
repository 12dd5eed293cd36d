/*
 * Fills one guild row from a GuildShowData record and lets the player ask to join that guild.
 * Awake looks up the child labels, sprite and join button by name and wires the button.
 * InitGuildInfoShowBar then writes each field and keeps the record. The join click reads that
 * record back for its guild ID. The row must be filled before the join button can send a request
 * for the right guild.
 */
using UnityEngine;
using System.Collections;
using IxdeZo;
using IxdeZo.Data;
using FensaVel.UI;

public class GuildInfoShowBarUI : MonoBehaviour {

    UILabel MemberCountLabel;
    UISprite GuildIcon;
    UILabel GuildName;
    UILabel GuildLevel;
    UILabel GuildRank;
    UILabel GuildTotalPower;
    UILabel GuildJoinDemand;

    GameObject JoinButton;

    /// <summary>
    /// Record from the latest InitGuildInfoShowBar call. It stays null until that call finishes,
    /// since it is set as the very last step.
    /// </summary>
    GuildShowData thisGuildshowdata;

    void Awake(){
        MemberCountLabel = MMUIHelper.FindDeepChild(gameObject, "membercount").gameObject.GetComponent<UILabel>();
        GuildIcon = MMUIHelper.FindDeepChild(gameObject, "guildIcon").gameObject.GetComponent<UISprite>();
        GuildName = MMUIHelper.FindDeepChild(gameObject, "guildName").gameObject.GetComponent<UILabel>();
        GuildLevel = MMUIHelper.FindDeepChild(gameObject, "guildLevel").gameObject.GetComponent<UILabel>();
        GuildRank = MMUIHelper.FindDeepChild(gameObject, "guildRank").gameObject.GetComponent<UILabel>();
        GuildTotalPower = MMUIHelper.FindDeepChild(gameObject, "guildTotalpower").gameObject.GetComponent<UILabel>();
        GuildJoinDemand = MMUIHelper.FindDeepChild(gameObject, "joinDemand").gameObject.GetComponent<UILabel>();
        JoinButton = MMUIHelper.FindDeepChild(gameObject, "btn_join").gameObject;

        UIEventListener.Get(JoinButton).onClick = OnJoinButtonClick;
    }

    public void Register(string type){
        Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
    }

    public void Obsolete(){

    }

    public void EventHandler(string key, Hashtable hash){
        if (gameObject.activeSelf == false){
            return;
        }
    }

    void OnJoinButtonClick(GameObject btn) {
        // Sends the ID of the guild last shown by InitGuildInfoShowBar, so a bar refilled with
        // another guild asks to join the newer one.
        Singleton<GuildDataManager>.Instance.AskToJoinGuild(thisGuildshowdata.GuildID);
    }

    public void InitGuildInfoShowBar(GuildShowData showdata) {
        //成员数量
        MemberCountLabel.text = showdata.CurMemberCount.ToString() + "/" + showdata.CurMaxMember.ToString();

        //徽章
        switch (showdata.GuildIconID) {
            // Only icon IDs 1 to 8 have a case; any other ID leaves whatever sprite the row showed
            // before.
            case 1: GuildIcon.spriteName = "5.8_tb_1"; break;
            case 2: GuildIcon.spriteName = "5.8_tb_2"; break;
            case 3: GuildIcon.spriteName = "5.8_tb_3"; break;
            case 4: GuildIcon.spriteName = "5.8_tb_4"; break;
            case 5: GuildIcon.spriteName = "5.8_tb_5"; break;
            case 6: GuildIcon.spriteName = "5.8_tb_6"; break;
            case 7: GuildIcon.spriteName = "5.8_tb_7"; break;
            case 8: GuildIcon.spriteName = "5.8_tb_8"; break;
        }


        //姓名
        GuildName.text = showdata.GuildName;

        //星级
        GuildLevel.text = showdata.GuildLevel.ToString();

        //排名
        GuildRank.text = showdata.GuildRank.ToString();

        //战斗力
        GuildTotalPower.text = showdata.GuildTotalPower.ToString();

        //入会限制
        if (showdata.EntryTerm == TermsOfEntry.NeedPower) {
            // The power requirement goes as text into the localized format, for example an
            // EntryPowerNeeded of 5000 is inserted as "5000". An entry term other than these three
            // leaves the previous demand text in place.
            GuildJoinDemand.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_170", showdata.EntryPowerNeeded.ToString());
        }
        else if (showdata.EntryTerm == TermsOfEntry.ReceiveAll) {
            GuildJoinDemand.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_171");
        }
        else if (showdata.EntryTerm == TermsOfEntry.ReceiveNone) {
            GuildJoinDemand.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_172");
        }

        thisGuildshowdata = showdata;
    }
}
