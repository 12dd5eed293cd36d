/*
 * Lays out one chat row from a ChatLineData and drives its voice playback button.
 * InitializeChatColumn stores the line and places the sender name and VIP medal along the row. It
 * then shows either a text bubble or a voice button, sizing the bubble and the row sprite to the
 * rendered text. From Awake until OnDestroy the row listens on the VoiceChat message channel;
 * playback events switch its animation and the _isPlaying flag, which GetVoiceMessage reads to
 * choose between stopping and starting playback. Clicking the sender name opens an info popup for
 * the stored line.
 */
using UnityEngine;
using System.Collections;
using FensaVel.UI;
using IxdeZo;
using IxdeZo.Data;

public class ChatColumn : MonoBehaviour {
	GameObject senderName;
	GameObject senderMedal;
	GameObject contentK;
  GameObject _voice = null;
  IxdeZo.UI.SimpleUIAnimation _voiceAni = null;
  UILabel _label_length;
	
	public GameObject contentLabel;
	GameObject vipLabel;
	
	public GameObject redPackMsg;
	
	/// <summary>
	/// Set by InitializeChatColumn; the click and voice handlers read it and assume it has already
	/// been set.
	/// </summary>
	ChatLineData thisChatData;
	
	/// <summary>
	/// Treated as the sender name's centre x, since the medal is placed half the name's text width
	/// plus 5 to the right of it.
	/// </summary>
	int SenderNameAnchorX= -320;
	/// <summary>
	/// Right edge for the text bubble; the usable text width is this value minus the bubble's x.
	/// </summary>
	int MaxContentKAnchorX = 300;

  /// <summary>
  /// True while this row's file is playing, according to the last VoiceChat playback event;
  /// GetVoiceMessage uses it to choose between stop and play.
  /// </summary>
  bool _isPlaying = false;
	// Use this for initialization
	void Awake () {
		// Children are found by name anywhere under this row, so the prefab must keep these child
		// names.
		senderName = (MMUIHelper.FindDeepChild (gameObject, "SenderName")).gameObject;
		senderMedal = (MMUIHelper.FindDeepChild (gameObject, "Medal")).gameObject;
		contentK = (MMUIHelper.FindDeepChild (gameObject, "ContentK")).gameObject;
		
		contentLabel = (MMUIHelper.FindDeepChild (gameObject, "ContentLabel")).gameObject;
		vipLabel = (MMUIHelper.FindDeepChild ( gameObject, "VipLabel")).gameObject;

    _voice = (MMUIHelper.FindDeepChild (gameObject, "Voice")).gameObject;
    _voiceAni = MMUIHelper.FindDeepChild<IxdeZo.UI.SimpleUIAnimation>(_voice, "animation");
    _label_length= MMUIHelper.FindDeepChild<UILabel>(_voice, "length");
		UIEventListener.Get(senderName).onClick = OnSenderNameClick;
    UIEventListener.Get(_voice).onClick=GetVoiceMessage;
    // Subscribed here and removed in OnDestroy, so a destroyed row no longer receives playback
    // events.
    Singleton<MessageManager>.Instance.AddListener(VoiceChatHandler, "VoiceChat");
	}

	void OnDestroy () {
    Singleton<MessageManager>.Instance.RemoveListener(VoiceChatHandler, "VoiceChat");
	}

  /// <summary>
  /// Text rows ignore both events. A StartPlayFile event for any file starts this row's animation
  /// if the id matches and stops it otherwise, so among listening rows only the one whose file
  /// started keeps animating. A StopPlayFile event affects only the matching row.
  /// </summary>
  void VoiceChatHandler (string key, Hashtable hash )
  {
    if (thisChatData.IsVoiceMessage)
    {
      if ( key == "StartPlayFile")
      {
        string fileId = hash["FileId"] as string;
        if ( fileId == thisChatData.VoiceMsgFileId )
        {
          _voiceAni.StartAnimation();
          _isPlaying = true;
        }
        else 
        {
          _voiceAni.StopAnimation();
          _isPlaying = false;
        }
      }
      else if ( key == "StopPlayFile")
      {
        string fileId = hash["FileId"] as string;
        if (fileId == thisChatData.VoiceMsgFileId)
        {
          _voiceAni.StopAnimation();
          _isPlaying = false;
        }
      }
    }
  }
	
	/// <summary>
	/// Sprites go one above the root depth and labels two above, so in NGUI depth order the labels
	/// draw over the name, medal and bubble sprites.
	/// </summary>
	public void UpdateDepth(int rootDepth)
	{
		senderName.GetComponent<UISprite>().depth = rootDepth + 1;
		senderMedal.GetComponent<UISprite>().depth = rootDepth + 1;
		contentK.GetComponent<UISprite>().depth = rootDepth + 1;
		
		contentLabel.GetComponent<UILabel>().depth = rootDepth + 2;
		vipLabel.GetComponent<UILabel>().depth = rootDepth + 2;
	}
	
	void OnSenderNameClick(GameObject button)
	{
		Singleton<MMUIManager>.Instance.OpenWindow("ChatterInfoPopup" , MMUIHelper.Hash("chatData", thisChatData));
	}
	
	public void InitializeChatColumn(ChatLineData chatData)
	{
		thisChatData = chatData;
		
		senderName.GetComponent<UILabel>().text = chatData.SenderName;
		// The name colour follows the sender's hero type and is set on both the label and the
		// button's default colour. Any other hero type keeps whatever colour the label already
		// had.
		switch (chatData.SenderHeroType)
		{
		case HeroType.Archer:
			senderName.GetComponent<UILabel>().color = new Color(184f/255f, 1f , 156f/255f);
			senderName.GetComponent<UIButton>().defaultColor = new Color(184f/255f, 1f , 156f/255f);
			break;
		case HeroType.Knight:
			senderName.GetComponent<UILabel>().color = new Color(1f, 234f/255f , 94f/255f);
			senderName.GetComponent<UIButton>().defaultColor = new Color(1f, 234f/255f , 94f/255f);
			break;
		case HeroType.Mage:
			senderName.GetComponent<UILabel>().color = new Color( 94f/255f, 234f/255f, 1f);
			senderName.GetComponent<UIButton>().defaultColor = new Color( 94f/255f, 234f/255f, 1f);
			break;
		case HeroType.Warrior:
			senderName.GetComponent<UILabel>().color = new Color( 1f, 113f/255f ,113/255f);
			senderName.GetComponent<UIButton>().defaultColor = new Color( 1f, 113f/255f ,113/255f);
			break;
		}

		senderMedal.SetActive(true);
		
		// A SendUserLevel of zero hides the medal; any other value shows it, with the level
		// written as VIP text.
		if(chatData.SendUserLevel != 0)
		{
			senderMedal.SetActive(true);
			vipLabel.GetComponent<UILabel>().text = "VIP" + chatData.SendUserLevel.ToString() ;
		}
		else
		{
			senderMedal.SetActive(false);
		}
		
		// Example: a name 100 wide gives -320 + 50 + 5 = -265 for the medal.
		int medalAnchorX = SenderNameAnchorX + (int)(senderName.GetComponent<UILabel>().TextLength.x / 2) + 5;
		senderMedal.transform.localPosition = new Vector3(medalAnchorX , senderMedal.transform.localPosition.y , senderMedal.transform.localPosition.z);
		
		
		// Continuing the example, the bubble starts at -200 with a medal, or at -265 without one.
		// That leaves 300 - (-200) = 500 or 565 units of text width.
		int contentKAnchorX = medalAnchorX + 65;
		
		if(chatData.SendUserLevel == 0)
		{
			contentKAnchorX -= 65;
		}
		
		int chatContentMaxWidth = MaxContentKAnchorX - contentKAnchorX;
		
		contentK.transform.localPosition = new Vector3( contentKAnchorX , contentK.transform.localPosition.y , contentK.transform.localPosition.z);
	  // The voice button shares the bubble's x, and only one of the two is made active below.
	  _voice.transform.localPosition= new Vector3(contentKAnchorX, _voice.transform.localPosition.y, _voice.transform.localPosition.z);
    if (chatData.IsVoiceMessage)
    {
      _voice.SetActive(true);
      contentK.SetActive(false);
      _label_length.text = thisChatData.VoiceMsgLength + "'";
      // The button widens with the message length; for example, a 10-second message gives 10 * 2 +
      // 90 = 110.
      _voice.GetComponent<UISprite>().width = thisChatData.VoiceMsgLength * 2 + 90;
      // The sender's own voice messages, matched by hero UUID, get a different sprite.
      if ( chatData.SenderUUID == User.Me.CurHero.HeroUUID)
      {
        _voice.GetComponent<UISprite>().spriteName = "7.3_4_2";
        _voice.GetComponent<UIButton>().normalSprite = "7.3_4_2";
      }
      else 
      {
          _voice.GetComponent<UISprite>().spriteName = "7.3_4";
          _voice.GetComponent<UIButton>().normalSprite = "7.3_4";
      }
    }
    else 
    {
      _voice.SetActive(false);
      contentK.SetActive(true);
      // Newlines become spaces, and the result is written back into the stored line data.
      chatData.Content = chatData.Content.Replace("\n" , " ");
      
      // Rows are reused, so children built for a previous line (its red-pack card too) are cleared first.
      MMUIHelper.DestroyAllChildren(contentLabel.transform);
      foreach (IxdeZo.UI.RedPackMsgUI card in contentK.GetComponentsInChildren<IxdeZo.UI.RedPackMsgUI>()) Destroy(card.gameObject);
      
      int strLength = chatData.Content.Length; 
      int contentLength = chatContentMaxWidth;
      
      // The emotion label is laid out at the full available width, and the bubble is sized from
      // TotalWidth and TotalHeight read after ShowEmotionLabel.
      contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().width = contentLength;
      contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().text = chatData.Content;
      contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().ShowEmotionLabel();
      contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().text = string.Empty;
      // The bubble pads the text by 30 in width and 20 in height, and the row sprite is 4 taller
      // than the bubble. Example: text 200 by 40 gives a 230 by 60 bubble and a row 64 high.
      contentK.GetComponent<UISprite>().width = contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().TotalWidth + 30;
      contentK.GetComponent<UISprite>().height = contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().TotalHeight + 20;
      gameObject.GetComponent<UISprite>().height = contentK.GetComponent<UISprite>().height + 4;
      
      // Red-pack lines add a card, built from the redPackMsg prefab, inside the bubble. With no
      // text the card sits at y -22.2; otherwise it is pushed down by the text height and the
      // bubble and row grow by 30. The bubble is then widened to at least 450.
      if( chatData.chatLineType == ChatLineTypeEnum.redpack)
      {
        GameObject redPackMsg = (GameObject)Instantiate(this.redPackMsg);
        redPackMsg.transform.parent = contentK.transform;
        redPackMsg.transform.localScale = new Vector3(1f,1f,1f);
        redPackMsg.GetComponent<IxdeZo.UI.RedPackMsgUI>().Init(thisChatData);
        if(chatData.Content == string.Empty)
        {
          redPackMsg.transform.localPosition = new Vector3(0,-22.2f,0);
        }
        else
        {
          redPackMsg.transform.localPosition  = new Vector3(0,-22.2f - contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().TotalHeight,0);
          contentK.GetComponent<UISprite>().height += 30;
          gameObject.GetComponent<UISprite>().height = contentK.GetComponent<UISprite>().height + 4;
        }
        
        if(contentK.GetComponent<UISprite>().width < 450)
        {
          contentK.GetComponent<UISprite>().width = 450;
        }
      }
      contentLabel.GetComponent<IxdeZo.UI.UIEmotionLabel>().CheckEmotionCut();
      // Own text bubbles, matched here by hero name, get a blue tint; all others are set back to
      // white.
      if( thisChatData.SenderName == User.Me.CurHero.UserHeroName)
      {
        contentK.GetComponent<UISprite>().color = new Color(179f/255f, 211f/255f ,1);
      }
      else
      {
        contentK.GetComponent<UISprite>().color = new Color(1,1,1);
      }
    }
	}
	
	/// <summary>
	/// Estimates printed width: a character strictly between U+4E00 and U+9FA5 counts as 1 and any
	/// other as 0.55. The sum is truncated, then multiplied by font size and scale. Example: "ab中"
	/// gives 2 * 0.55 + 1 = 2.1, truncated to 2, which returns 40 with size 20 and scale 1.
	/// </summary>
	int EvaluateStringLength(string str , int fontSize , float scale)
	{
		int numOfEnglishChar = 0;
		int numOfChineseChar = 0;
		int effectiveLength = 0;
		char[] ch  = str.ToCharArray ();
		foreach (char c in ch)
		{
            int x = c;
			if((x > 0x4e00)&&(x < 0x9fa5))
			{
				numOfChineseChar++;
			}
			else
			{
				numOfEnglishChar++;
			}
		}
		effectiveLength = (int) (( numOfEnglishChar * 0.55f ) + numOfChineseChar);  
		return (int)(effectiveLength * fontSize * scale);
	}

  /// <summary>
  /// 开始播放语音消息
  /// </summary>
  /// <param name="btn"></param>
  void GetVoiceMessage(GameObject btn)
  {
    // A click while this row's file is playing stops playback; otherwise it asks the voice manager
    // to play this line's file. The animation changes only through the VoiceChat events handled
    // above.
    if (thisChatData.IsVoiceMessage)
    {
      if (_isPlaying)
      {
        MonoSingleton<VoiceChatManager>.Instance.StopPlaying();
      }
      else
      {
        MonoSingleton<VoiceChatManager>.Instance.TryPlayRecordedFile(thisChatData.VoiceMsgFileId);
      }
    }
  }
}
