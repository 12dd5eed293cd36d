/*
 * Sets the sprite of one icon in the guild badge picker from a 1-based ID, caching its UISprite in
 * Awake so InitIcon can be called right after the object is instantiated.
 */
using System.Collections;
using FensaVel;
using FensaVel.UI;
using UnityEngine;
using IxdeZo.Data;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChooseGuildIconButton : MonoBehaviour {


	private UISprite thisicon;


	public void Register(string type)
	{
		Singleton<MessageManager>.Instance.AddListener(EventHandler, type);
	}
	
	public void Obsolete ()
	{
	}
	
	public void EventHandler(string key, Hashtable hash)
	{
		if (gameObject.activeSelf == false)
		{
			return;
		}

    }



    void Awake()
    {

        thisicon = gameObject.GetComponent<UISprite>();

    }

    public void InitIcon(int ID)
    {
        // Only IDs 1 to 8 are mapped; any other ID leaves the current sprite unchanged.
        switch (ID)
        {
            case 1:
                thisicon.spriteName = "5.8_tb_1";
                break;
            case 2:
                thisicon.spriteName = "5.8_tb_2";
                break;
            case 3:
                thisicon.spriteName = "5.8_tb_3";
                break;
            case 4:
                thisicon.spriteName = "5.8_tb_4";
                break;
            case 5:
                thisicon.spriteName = "5.8_tb_5";
                break;
            case 6:
                thisicon.spriteName = "5.8_tb_6";
                break;
            case 7:
                thisicon.spriteName = "5.8_tb_7";
                break;
            case 8:
                thisicon.spriteName = "5.8_tb_8";
                break;
        }
    }

}
