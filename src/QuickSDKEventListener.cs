/*
 * Handles QuickSDK callbacks and turns them into game state. On login it stores the SDK token and
 * uid in MMSDKBrige's static fields and posts them to the main server's QuickSDK verify endpoint.
 * Only a 200 reply whose JSON has isSuccess true moves MMSDKBrige into its logged-in state; any
 * other outcome opens a warning popup whose confirm button quits the app. Account switch and
 * logout both send a logout request to GameManager, and logout also clears the user name and
 * brings back the SDK login window. Pay cancel and pay failure show short messages, while init,
 * pay success and share callbacks do nothing.
 */
using System;
using UnityEngine;
using TaskInfo = quicksdk.TaskInfo;
using TaskInfoResult = quicksdk.TaskInfoResult;
using LogoutState = quicksdk.LogoutState;
using MessageBoardInfo = quicksdk.MessageBoardInfo;
using ErrorMsg = quicksdk.ErrorMsg;
using PayResult = quicksdk.PayResult;
using UserInfo = quicksdk.UserInfo;

public class QuickSDKEventListener : quicksdk.QuickSDKListener	{

	void Start() {
		// The listener is registered only when QuickSDK is the selected Android SDK, so with any
		// other SDK type none of these callbacks arrive.
		if(MonoSingleton<MMSDKBrige>.Instance.AndroidSdkType == MMSDKBrige.AndroidSDKType.QuickSDK){
			quicksdk.QuickSDK.getInstance().setListener(this);
		}
	}

	public override void onInitSuccess() {

	}

	public override void onInitFailed(ErrorMsg errMsg){

	}
	
	public override void onLoginSuccess(UserInfo userInfo){
		Debug.LogError("Channel Type = " + quicksdk.QuickSDK.getInstance().channelType());
		MMSDKBrige.SessionID = userInfo.token;
		MMSDKBrige.Platform_User_ID = userInfo.uid;
		// The user name is the channel type, an @ sign and the uid; for example, channel type 5
		// and uid "abc" give "5@abc".
		MMSDKBrige.SDKUserName = quicksdk.QuickSDK.getInstance().channelType().ToString() + "@"+userInfo.uid;
		MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_331"));

		BestHTTP.HTTPRequest request = null;
		request = new BestHTTP.HTTPRequest(new Uri(IxdeZo.ServerManager.MainServerUri + "verify/verify-quicksdk-account"));
		request.MethodType = BestHTTP.HTTPMethods.Post;
		// TimeSpan(0,0,8) means hours, minutes and seconds, so both the read timeout and the
		// connect timeout are 8 seconds.
		request.Timeout = new System.TimeSpan(0,0,8);
		request.ConnectTimeout = new System.TimeSpan(0,0,8);
		request.AddField("token",userInfo.token);
		request.AddField("uid",userInfo.uid); 
		
		request.Send();
		request.Callback = delegate (BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
		{
			// A null response, a response that is not flagged as success, or any status other than
			// 200 is treated as a failed verification.
			if(response == null || !response.IsSuccess || response.StatusCode != 200){
				Action action_confirm = delegate {
					Application.Quit();
				};
				FensaVel.UI.MMUIManager.Instance.OpenWindow("WarnMessagePopup",FensaVel.UI.MMUIHelper.Hash(new object[] {
					"content",IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_398"),
					"action_confirm",action_confirm
				}));
				return;
			}

			LitJson.JsonData json = LitJson.JsonMapper.ToObject(response.DataAsText);
			// The reply body is parsed as JSON and must contain a boolean isSuccess field.
			bool isSuccess = (bool)json["isSuccess"];
			if(isSuccess){
				MessageHelper.ShowShortMessage (IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_330"));
				// StateChange(true) is the step that marks the SDK login as complete.
				MonoSingleton<MMSDKBrige>.Instance.StateChange(true);
			}else{
				Action action_confirm = delegate {
					Application.Quit();
				};
				FensaVel.UI.MMUIManager.Instance.OpenWindow("WarnMessagePopup",FensaVel.UI.MMUIHelper.Hash(new object[] {
					"content",IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_398"),
					"action_confirm",action_confirm
				}));
			}
		};//on web server verify login state callback 
	}

	public override void onLoginFailed(ErrorMsg errMsg){
		MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_415"));
	}

	public override void onSwitchAccountSuccess(UserInfo userInfo){
		// A switch rebuilds the user name in the same channel@uid form but leaves SessionID and
		// Platform_User_ID unchanged, then logs out of the game server.
		MMSDKBrige.SDKUserName = quicksdk.QuickSDK.getInstance().channelType()+"@"+userInfo.uid;
		MonoSingleton<IxdeZo.GameManager>.Instance.SendLogoutRequest();
	}
    public override void onLogoutSuccess()
    {
    	// The user name is cleared before the game-side logout, and ShowSDKLogin makes the login
    	// window offer the SDK login again.
    	MMSDKBrige.SDKUserName = string.Empty;
		UI.UIScripts.AlphaMaskTransition.Create().SimpleFadeInOut(0.3f);
		MonoSingleton<IxdeZo.GameManager>.Instance.SendLogoutRequest();
		IxdeZo.UI.LoginWindowUI.ShowSDKLogin = true;
    }

	public override void onPaySuccess(quicksdk.PayResult payResult){}

	public override void onPayCancel(quicksdk.PayResult payResult){
		MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_422"));
	}

	public override void onPayFailed(quicksdk.PayResult payResult){
		MessageHelper.ShowShortMessage(IxdeZo.LocalizationHelper.FormatString("LOCAL_TEXT_CS_423"));
	}
    public override void onExitSuccess()
    {
        // When the SDK reports a successful exit, the game asks QuickSDK to end the game.
        quicksdk.QuickSDK.getInstance().exitGame();
    }

	public override void onShareSuccess(){}
	public override void onShareCancel(){}
	public override void onShareFiled(ErrorMsg errMsg){}
}
