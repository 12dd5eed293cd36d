/*
 * The pet's star-up popup ("PetStarUpPopup"), which PetUIUtil.ShowPetStarUp opens when the pet
 * cultivate window hears "PetStarUp": the pet ("oldValue" and
 * "newValue", its copies before and after) with its stars and power before and after.
 * btn_close closes it.
 */
using System.Collections;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo.UI
{
    public class PetStarUpPopup : MMUIBaseWindow
    {
        private UILabel label_petName, label_oldStar, label_newStar, label_oldPower, label_newPower;

        public override void LoadContent()
        {
            label_petName = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_petName");
            label_oldStar = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_oldStar");
            label_newStar = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_newStar");
            label_oldPower = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_oldPower");
            label_newPower = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_newPower");
            UIEventListener.Get(MMUIHelper.FindDeepChild(gameObject, "btn_close").gameObject).onClick = delegate { MMUIManager.Instance.CloseWindow("PetStarUpPopup"); };
        }

        public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo windowInfoData)
        {
            base.OnWindowOpen(hash, windowInfoData);
            PetInfo oldPet = (PetInfo)hash["oldValue"];
            PetInfo newPet = (PetInfo)hash["newValue"];
            label_petName.text = newPet.LocalName;
            label_oldStar.text = oldPet.CurrentStar.ToString();
            label_newStar.text = newPet.CurrentStar.ToString();
            label_oldPower.text = oldPet.FightPower.ToString();
            label_newPower.text = newPet.FightPower.ToString();
        }
    }
}
