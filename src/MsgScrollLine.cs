/*
 * Fits one chat line into a single-line label. It writes "Sender: content", or the sender plus a
 * voice-message text, then removes one trailing character at a time until the width printed at
 * font size 40 is at most 825, and appends "..." if anything was cut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IxdeZo;
using IxdeZo.Data;

public class MsgScrollLine : MonoBehaviour {

	public IxdeZo.Data.ChatLineData curline;
	public void InitMsgLine(IxdeZo.Data.ChatLineData inCD){
		if (inCD == null) {
			return;
		}
		curline = inCD;
		var labelGo = (UILabel)this.gameObject.GetComponent<UILabel>();
		bool cut = false;
		inCD.Content = inCD.Content.Replace("\n", " ");
		string falseContent = inCD.SenderName + ": " + inCD.Content;

		if (inCD.IsVoiceMessage) {
			falseContent = inCD.SenderName + LocalizationHelper.FormatString("LOCAL_TEXT_CS_510"); 
		}

		labelGo.text = falseContent;
		labelGo.UpdateNGUIText ();
		NGUIText.fontSize = 40;
		NGUIText.Update (true);
		// Half the size is stored and doubled in the check, so the test is simply full width over
		// 825. The ellipsis added after the loop is not counted in that width.
		Vector2 fact = NGUIText.CalculatePrintedSize (labelGo.text) / 2;

		while (fact.x * 2 > 825) {
			falseContent = falseContent.Remove (falseContent.Length - 1);
			cut = true;
			labelGo.text = falseContent;
			labelGo.UpdateNGUIText ();
			NGUIText.fontSize = 40;
			NGUIText.Update (true);
			fact = NGUIText.CalculatePrintedSize (labelGo.text) / 2;
		}
		if (cut) {
			labelGo.text = labelGo.text +"...";
		}
	}

	public void ClearMsgLine(){
		var labelGo = (UILabel)this.gameObject.GetComponent<UILabel>();
		labelGo.text = string.Empty;
	}
}
