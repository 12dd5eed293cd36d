/*
 * Chat input bar that switches between typing and hold-to-record voice, and sends either kind as a
 * ChatLineData through ChatRoomDataManager. Pressing the record button asks VoiceChatManager to
 * record, and releasing stops or cancels. The VoiceChat events that follow show or hide the
 * recording indicator, time the recording and start the upload. On UploadSuccess a voice line is
 * sent with the uploaded file id and the timed length. Text sending filters forbidden words,
 * rejects lines that fail the emotion, repetition or level checks, and keeps the last two sent
 * lines for the repetition check.
 */
using IxdeZo.Data;
using System;
using System.Collections;
using UnityEngine;

namespace IxdeZo.UI
{
  public class ChatControllerUI : MonoBehaviour
  {
    GameObject _btn_chatMode = null; // 状态切换按钮
    GameObject _btn_voiceChat = null; // 录音按住按钮
    UILabel _label_voice = null;
    UIInput _input_textChat = null; // 输入框
    GameObject _btn_send = null; // 发送按钮

    GameObject _recording = null;

    /// <summary>
    /// Pointer position at press time, compared on release to detect an upward swipe.
    /// </summary>
    Vector3 _position;

    ChatMode _curMode = ChatMode.Text;
    /// <summary>
    /// Set on StartRecording and read on FinishRecording; it uses the local clock, not server time.
    /// </summary>
    DateTime _startTime;
    /// <summary>
    /// Seconds between StartRecording and FinishRecording, carried into the next voice message
    /// sent.
    /// </summary>
    int _msgLength = 0; //录音的时间长度

    void Awake()
    {
      // LoadContent runs first because the listeners attach to the objects it finds.
      LoadContent();
      InitEventListener();
    }
    void LoadContent()
    {
      _btn_chatMode = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "chatMode").gameObject;
      _btn_voiceChat = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_voiceChat").gameObject;
      _label_voice = FensaVel.UI.MMUIHelper.FindDeepChild<UILabel>(_btn_voiceChat, "voiceLabel");
      _btn_send = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "btn_send").gameObject;
      _input_textChat = FensaVel.UI.MMUIHelper.FindDeepChild<UIInput>(gameObject, "chatInput");
      _recording = FensaVel.UI.MMUIHelper.FindDeepChild(gameObject, "recording").gameObject;
    }
    void InitEventListener()
    {
      Singleton<MessageManager>.Instance.AddListener(VoiceChatEventHandler, "VoiceChat");
      UIEventListener.Get(_btn_chatMode).onClick = SwitchChatMode;
      UIEventListener.Get(_btn_voiceChat).onPress = OnVoiceMsgBtnPress;
      UIEventListener.Get(_btn_send).onClick = SendCurMessage;
    }

    void OnDestroy()
    {
      Singleton<MessageManager>.Instance.RemoveListener(VoiceChatEventHandler, "VoiceChat");
    }

    void VoiceChatEventHandler(string keyName, Hashtable hash)
    {
      if (keyName == "StartRecording")
      {
        _recording.SetActive(true);
        _label_voice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_82");
        _startTime = System.DateTime.Now;
      }
      else if (keyName == "CancelRecording")
      {
        _recording.SetActive(false);
        _label_voice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_83");
      }
      else if (keyName == "FinishRecording")
      {
        _recording.SetActive(false);
        _label_voice.text = LocalizationHelper.FormatString("LOCAL_TEXT_CS_83");
        // Example: recording started at 10.0 s and finished at 17.6 s gives TotalSeconds 7.6,
        // which ToInt turns into an int.
        _msgLength = (System.DateTime.Now - _startTime).TotalSeconds.ToInt();
        MonoSingleton<VoiceChatManager>.Instance.UploadRecordedFile();
      }
      else if (keyName == "UploadSuccess")
      {
        string fileId = hash["FileId"] as string;
        SendVoiceMessage(fileId);
      }
      else if (keyName == "UploadFail")
      { }
    }
    
    /// <summary>
    /// Toggles between Text and Voice. Voice mode shows only the hold-to-record button, text mode
    /// shows the input and send button, and the mode button's sprite changes to match.
    /// </summary>
    void SwitchChatMode(GameObject btn)
    {
      if (_curMode == ChatMode.Text)
      {
        _curMode = ChatMode.Voice;
        _btn_chatMode.GetComponent<UISprite>().spriteName = "7.3_button_4_2";
        _btn_chatMode.GetComponent<UIButton>().normalSprite = "7.3_button_4_2";

        _btn_voiceChat.SetActive(true);
        _btn_send.SetActive(false);
        _input_textChat.gameObject.SetActive(false);
      }
      else
      {
        _curMode = ChatMode.Text;
        _btn_chatMode.GetComponent<UISprite>().spriteName = "7.3_button_4_3";
        _btn_chatMode.GetComponent<UIButton>().normalSprite = "7.3_button_4_3";

        _btn_voiceChat.SetActive(false);
        _btn_send.SetActive(true);
        _input_textChat.gameObject.SetActive(true);
      }
    }
    /// <summary>
    /// 录音按钮的状态变化
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="isDown">true 表示按住状态， false表示释放状态</param>
    void OnVoiceMsgBtnPress(GameObject btn, bool isDown)
    {
      // A release with the pointer more than 25 pixels above the press point cancels; any other
      // release stops and keeps the recording. Example: pressed at y 100 and released at y 130
      // gives deltaY 30, which cancels.
      if (isDown)
      {
        MonoSingleton<VoiceChatManager>.Instance.StartRecording();
        _position = Input.mousePosition;
      }
      else
      {
        Vector3 curPosition = Input.mousePosition;
        float deltaY = curPosition.y - _position.y;
        Debug.Log("deltaY = " + deltaY);
        if (deltaY > 25)
        {
          MonoSingleton<VoiceChatManager>.Instance.CancelRecording();
        }
        else
        {
          MonoSingleton<VoiceChatManager>.Instance.StopRecording();
        }
      }
    }

    /// <summary>
    /// 按钮单击事件的回调函数
    /// </summary>
    /// <param name="button"></param>
    void SendCurMessage(GameObject button)
    {
      // Does nothing in voice mode. Input made only of spaces is dropped without a message; only
      // the space character is removed for this test.
      if (_curMode == ChatMode.Text)
      {
      string chatStr = _input_textChat.value;
      
      string removeSpaceStr = chatStr.Replace(" " , string.Empty);
      if(string.IsNullOrEmpty(removeSpaceStr))
      return;
      
      string forbiddenFilterChat =  Singleton<RandomNameManager>.Instance.CopeWithForbiddenWord(chatStr);
      int userPrivilegeType = (int)Singleton<PrivilegeManager>.Instance.UserPrivilege;
      
      string senderName = User.Me.CurHero.UserHeroName;
      string senderUUID = User.Me.CurHero.HeroUUID;
      // Newlines are removed after filtering, and this filtered text is what is checked, sent and
      // remembered.
      forbiddenFilterChat = forbiddenFilterChat.Replace("\n", string.Empty);
      // When the filtered text contains the localized LOCAL_TEXT_CS_502 string, none of the checks
      // below run and nothing is sent.
      if (!forbiddenFilterChat.Contains(LocalizationHelper.FormatString("LOCAL_TEXT_CS_502")))
      {
        // Lines with more than five emotions are rejected.
        if (Singleton<ChatRoomDataManager>.Instance.CountEmotion(forbiddenFilterChat) > 5)
        {
          MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_503") });
          return;
        }
        
        // Rejects a line equal to both of the last two sent lines, so the same text can go out
        // twice in a row but not a third time.
        if (forbiddenFilterChat == Singleton<ChatRoomDataManager>.Instance.p2chatline
          && forbiddenFilterChat == Singleton<ChatRoomDataManager>.Instance.p1chatline)
        {
          MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_504") });
          return;
        }
        
        if (User.Me.CurHero.CurLevel < MonoSingleton<IxdeZo.Data.UniData>.Instance.MinChatLevel)
        {
          MessageHelper.ShowShortMessage(new string[1] { LocalizationHelper.FormatString("LOCAL_TEXT_CS_505" , MonoSingleton<IxdeZo.Data.UniData>.Instance.MinChatLevel.ToString() ) });
          return;
        }
        
        // A text line carries no voice flag, no file id and zero length; its timestamp is server
        // time.
        ChatLineData tempChatData = new ChatLineData(senderName, userPrivilegeType, forbiddenFilterChat, senderUUID, MonoSingleton<ServerManager>.Instance.CurrentServerTime,
          Singleton<ChatRoomDataManager>.Instance.isInGuildRoom, User.Me.CurHero.HeroType, false, string.Empty, 0);
        
        Singleton<ChatRoomDataManager>.Instance.SendAChatMessage(tempChatData);
        // The history shifts only after a send: the previous last line moves to p2chatline and
        // this one becomes p1chatline.
        Singleton<ChatRoomDataManager>.Instance.p2chatline = Singleton<ChatRoomDataManager>.Instance.p1chatline;
        Singleton<ChatRoomDataManager>.Instance.p1chatline = forbiddenFilterChat;
        _input_textChat.value = string.Empty;

      }
      }
    }

    /// <summary>
    /// 发送语音消息到服务器
    /// </summary>
    void SendVoiceMessage(string fileId)
    {
      // Voice lines carry empty content; _msgLength is the length measured at the latest
      // FinishRecording.
      int userPrivilegeType = (int)Singleton<PrivilegeManager>.Instance.UserPrivilege;
      string senderName = User.Me.CurHero.UserHeroName;
      string senderUUID = User.Me.CurHero.HeroUUID;
      string content = string.Empty;
      System.DateTime curTime = MonoSingleton<ServerManager>.Instance.CurrentServerTime;
      bool isInGuildRoom = Singleton<ChatRoomDataManager>.Instance.isInGuildRoom;
      HeroType type = User.Me.CurHero.HeroType;
      
      ChatLineData tempChatData = new ChatLineData(senderName, userPrivilegeType, content, senderUUID, curTime,
        isInGuildRoom, type, true, fileId, _msgLength);
      Singleton<ChatRoomDataManager>.Instance.SendAChatMessage(tempChatData);
    }
  } // class
}
