/*
 * Tests the window manager with windows registered at run time, whose component logs each
 * lifecycle call, and with the stock message popups. Each test window is added to the manager's
 * name-keyed table before it is opened. The shared call log shows that a window is built once,
 * that opening a Normal window closes the other Normal one while popups stay, and that queued
 * popups open only as the one before them closes. All tests use the manager of the shared game
 * fixture, so each test closes the windows it opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FensaVel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the "game" collection share one fixture and do not run in parallel, so window
    /// manager state carries over from one test to the next.
    /// </summary>
    [Collection("game")]
    public class WindowTests
    {
        private readonly GameFixture _game;

        public WindowTests(GameFixture game)
        {
            _game = game;
        }

        /// <summary>A window that notes each call the window manager makes.</summary>
        public class RecordingWindow : MMUIBaseWindow
        {
            /// <summary>
            /// Static and shared by every recording window, so the log holds the calls of all of
            /// them in order; only the first test clears it.
            /// </summary>
            public static List<string> Calls = new List<string>();

            public override void LoadContent() { Calls.Add(name + ".LoadContent"); }
            public override void OnInitialize() { Calls.Add(name + ".OnInitialize"); }
            public override void InitEventListener() { Calls.Add(name + ".InitEventListener"); }
            /// <summary>
            /// A window opened with no hash still logs an empty value, so the manager passes a
            /// Hashtable without an "n" key rather than null; a Hashtable returns null for a
            /// missing key.
            /// </summary>
            public override void OnWindowOpen(Hashtable hash, MMUIWindowInfo info) { base.OnWindowOpen(hash, info); Calls.Add(name + ".OnWindowOpen " + hash["n"]); }
            public override void OnWindowClose(Hashtable hash) { Calls.Add(name + ".OnWindowClose"); }
            public override void RemoveEventListener() { Calls.Add(name + ".RemoveEventListener"); }
        }

        /// <summary>
        /// Builds an inactive prefab carrying a recording window and registers it under its name,
        /// replacing any earlier entry, so OpenWindow can build the window from it by name.
        /// </summary>
        private static void AddWindow(string windowName, UIWindowType type)
        {
            var prefab = new GameObject(windowName);
            prefab.AddComponent<RecordingWindow>();
            prefab.SetActive(false);
            var info = new MMUIWindowInfo(new UIWindowData { AssetName = windowName, WindowType = type });
            info.AssetPrefab = prefab;
            MMUIManager.Instance.AllUIWindowInfo[windowName] = info;
        }

        [Fact]
        public void AWindowIsMadeOnceAndOpenedAndClosedInOrder()
        {
            AddWindow("RecA", UIWindowType.Normal);
            AddWindow("RecB", UIWindowType.Normal);
            AddWindow("RecP", UIWindowType.PopUp);
            RecordingWindow.Calls.Clear();

            MMUIManager.Instance.OpenWindow("RecA", MMUIHelper.Hash("n", 1));
            MMUIManager.Instance.OpenWindow("RecP");
            MMUIManager.Instance.OpenWindow("RecB");
            MMUIManager.Instance.OpenWindow("RecA", MMUIHelper.Hash("n", 2));

            // The second open of RecA repeats neither LoadContent nor OnInitialize, so the window
            // object is kept after it closes, and only its listeners and open handler run again.
            Assert.Equal(new[]
            {
                "RecA.LoadContent", "RecA.OnInitialize", "RecA.InitEventListener", "RecA.OnWindowOpen 1",
                "RecP.LoadContent", "RecP.OnInitialize", "RecP.InitEventListener", "RecP.OnWindowOpen ",
                // Opening a Normal window closes the other Normal one; the popup stays.
                "RecA.OnWindowClose", "RecA.RemoveEventListener",
                "RecB.LoadContent", "RecB.OnInitialize", "RecB.InitEventListener", "RecB.OnWindowOpen ",
                "RecB.OnWindowClose", "RecB.RemoveEventListener",
                "RecA.InitEventListener", "RecA.OnWindowOpen 2",
            }, RecordingWindow.Calls);
            Assert.True(MMUIManager.Instance.IsWindowOpen("RecP"));
            Assert.False(MMUIManager.Instance.IsWindowOpen("RecB"));
            // An open window is found by its path under UIRoot, while a closed one is not.
            var shown = _game.Command("show UIRoot/RecA"); Assert.True(shown.StartsWith("RecA"), shown);
            Assert.Contains("no such object", _game.Command("show UIRoot/RecB"));
            MMUIManager.Instance.CloseWindow("RecA");
            MMUIManager.Instance.CloseWindow("RecP");
        }

        [Fact]
        public void QueuedPopupsOpenOneAtATime()
        {
            AddWindow("RecQ1", UIWindowType.PopUp);
            AddWindow("RecQ2", UIWindowType.PopUp);

            // The first enqueued popup opens at once, and the second waits in the queue until the
            // first closes.
            MMUIManager.Instance.EnqueueNewPopup("RecQ1", null);
            MMUIManager.Instance.EnqueueNewPopup("RecQ2", null);
            Assert.True(MMUIManager.Instance.IsWindowOpen("RecQ1"));
            Assert.False(MMUIManager.Instance.IsWindowOpen("RecQ2"));

            MMUIManager.Instance.CloseWindow("RecQ1");
            Assert.True(MMUIManager.Instance.IsWindowOpen("RecQ2"));
            // A popup hidden by its own code is closed: the next one opens.
            MMUIManager.Instance.EnqueueNewPopup("RecQ1", null);
            // Deactivating the window's object directly, without CloseWindow, still counts as
            // closing it and lets the queued RecQ1 open.
            MMUIManager.Instance.AllUIWindowInfo["RecQ2"].Window.gameObject.SetActive(false);
            Assert.False(MMUIManager.Instance.IsWindowOpen("RecQ2"));
            Assert.True(MMUIManager.Instance.IsWindowOpen("RecQ1"));
            MMUIManager.Instance.CloseWindow("RecQ1");
        }

        [Fact]
        public void TheMessagePopupsShowTheirTextAndRunTheActionOnConfirm()
        {
            var confirmed = new List<string>();

            MessageHelper.ShowNormalText("the content", "the title", () => confirmed.Add("text"));
            var screen = _game.Command("show NormalTextPopup");
            Assert.Contains("label_content  \"the content\"", screen);
            Assert.Contains("label_title  \"the title\"", screen);
            _game.Command("click NormalTextPopup/btn_go");
            Assert.Equal(new[] { "text" }, confirmed);
            Assert.False(MMUIManager.Instance.IsWindowOpen("NormalTextPopup"));

            Action warn = () => confirmed.Add("warn");
            // The warning popup takes its text and its action from the "content" and
            // "action_confirm" hash keys.
            MMUIManager.Instance.OpenWindow("WarnMessagePopup", MMUIHelper.Hash("content", "a warning", "action_confirm", warn));
            Assert.Contains("\"a warning\"", _game.Command("show WarnMessagePopup"));
            _game.Command("click WarnMessagePopup/btn_confirm");

            Action yes = () => confirmed.Add("yes");
            MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash("content", "a question", "action_yes", yes));
            // btn_no closes the question without running the yes action, which the final list
            // proves by holding "yes" only once.
            _game.Command("click NormalMessagePopup/btn_no");
            MMUIManager.Instance.OpenWindow("NormalMessagePopup", MMUIHelper.Hash("content", "a question", "action_yes", yes));
            _game.Command("click NormalMessagePopup/btn_yes");
            Assert.Equal(new[] { "text", "warn", "yes" }, confirmed);

            MessageHelper.ShowShortMessage("one", "two");
            // The two strings are joined by a newline, which the screen dump prints escaped as \n.
            Assert.Contains("label_message  \"one\\ntwo\"", _game.Command("show ShortPopUpWindow"));
            // Three seconds of frames are enough for the short message to close by itself.
            _game.Session.RunFrames(3f);
            Assert.False(MMUIManager.Instance.IsWindowOpen("ShortPopUpWindow"));
        }

        [Fact]
        public void ABlockingTextCannotBeClosed()
        {
            // Passing true as the fourth argument makes the text blocking: the dump shows neither
            // a close nor a go button, so the test closes it through the manager.
            MessageHelper.ShowNormalText("blocked", "title", null, true);

            var screen = _game.Command("show NormalTextPopup");
            Assert.DoesNotContain("btn_close", screen);
            Assert.DoesNotContain("btn_go", screen);
            MMUIManager.Instance.CloseWindow("NormalTextPopup");
        }
    }
}
