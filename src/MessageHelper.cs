using System;
using System.Collections.Generic;
using FensaVel.UI;

/// <summary>
/// Shows the game's message popups: short messages that fade by themselves (ShortPopUpWindow) and
/// a text with a title (NormalTextPopup), whose action runs when the player closes it, and a question
/// (NormalMessagePopup), whose action runs on yes.
/// </summary>
public static class MessageHelper
{
    public static void ShowShortMessage(params string[] messages)
    {
        MMUIManager.Instance.OpenWindow("ShortPopUpWindow", MMUIHelper.Hash("MessageList", new List<string>(messages)));
    }

    /// <summary>
    /// With blockGame the popup cannot be closed, so the game goes no further.
    /// </summary>
    /// <summary>
    /// Asks the question in NormalMessagePopup: yes runs yesAction, no runs noAction.
    /// </summary>
    public static void ShowNormalMessage(string content, Action noAction, Action yesAction)
    {
        MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash("content", content, "action_yes", yesAction, "action_no", noAction));
    }

    public static void ShowNormalText(string content, string title, Action yesAction = null, bool blockGame = false)
    {
        var hash = MMUIHelper.Hash("Content", content, "Title", title);
        if (yesAction != null)
        {
            hash["yesAction"] = yesAction;
        }
        if (blockGame)
        {
            hash["BlockGame"] = true;
        }
        MMUIManager.Instance.OpenWindow("NormalTextPopup", hash);
    }

    /// <summary>
    /// Asks the question in NormalMessagePopup; yes runs yesAction. No call blocks the game.
    /// </summary>
    public static void ShowNormalMessage(string content, Action yesAction, bool blockGame = false)
    {
        MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash("content", content, "action_yes", yesAction));
    }
}
