/*
 * One row in a list of pet sources. SetThisPetSource stores the source type and picks the matching
 * localized text. Clicking "go" opens the destination for that source, then closes the pet detail
 * popup and the pet window. Awake finds the widgets and wires the button.
 */
using FensaVel.UI;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;
using IxdeZo.UI;

public class PetTipsItemUI : MonoBehaviour {

    private UILabel label_tips;
    private GameObject btn_go;
    private PetSourceType thePetSource;

    void Awake()
    {
        LoadContent();

        UIEventListener.Get(btn_go).onClick = JumpTo;
    }

    private void LoadContent()
    {
        label_tips = MMUIHelper.FindDeepChild<UILabel>(gameObject, "label_tips");
        btn_go = MMUIHelper.FindDeepChild(gameObject, "btn_go").gameObject;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetThisPetSource(PetSourceType type)
    {
        thePetSource = type;
        // A source type not listed here leaves the label text unchanged.
        switch (thePetSource)
        {
            case PetSourceType.Gift:
                label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_135");
                break;
            case PetSourceType.PetDrawing:
                label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_214");
                break;
            case PetSourceType.Secret:
                label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_215");
                break;
            case PetSourceType.PetStore:
                label_tips.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_216");
                break;
        }

    }

    private void JumpTo(GameObject btn)
    {
        switch (thePetSource)
        {
            // Gift opens nothing, but the two windows below are still closed.
            case PetSourceType.Gift:
                //梦境
                break;
            case PetSourceType.PetDrawing:
                //宠物抽卡
                MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash(new object[] { "Page", "Pet" }));
                break;
            case PetSourceType.Secret:
                //英雄密室
                JumpHelper.JumpTo("TeamWindow");
                break;
            case PetSourceType.PetStore:
                //宠物抽卡
                MMUIManager.Instance.OpenWindow("StoreWindow", MMUIHelper.Hash(new object[] { "Page", "Pet" }));
                break;
        }
        // Both windows close after any destination has opened, for every source type.
        MMUIManager.Instance.CloseWindow("PetDetailPopup");
        MMUIManager.Instance.CloseWindow("PetWindow");


    }

}
