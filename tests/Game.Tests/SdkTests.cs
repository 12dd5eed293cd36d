/*
 * Uses the shared game fixture. One test sends an SDK login message by name to the
 * SDKMessageManager object. The other records, uploads and plays a voice line, checking the order
 * of the VoiceChat messages that follow.
 */
using System.Collections;
using System.Collections.Generic;
using IxdeZo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class SdkTests
    {
        private readonly GameFixture _game;

        public SdkTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void TheSdksMessagesReachTheirReceiverByName()
        {
            var before = MMSDKBrige.SDKUserName;
            // SendMessage finds the SDKMessageReceiver method by its name; a login with AccountUID
            // 42 gives the user name mi42.
            GameObject.Find("SDKMessageManager").SendMessage("SDKMessageReceiver", "{\"ReturnType\":\"Login\",\"Success\":true,\"AccountUID\":42}");
            Assert.Equal("mi42", MMSDKBrige.SDKUserName);
            // The user name is static and shared with the fixture's other tests, so it is put
            // back.
            MMSDKBrige.SDKUserName = before;
        }

        [Fact]
        public void AVoiceLineIsRecordedUploadedAndPlayedByItsFileId()
        {
            var events = new List<string>();
            string fileId = null;
            IxdeZo.Data.MessageDelegate listen = (key, hash) =>
            {
                events.Add(key);
                // The upload's file id is taken from the message hash for the playback below.
                if (key == "UploadSuccess") fileId = (string)hash["FileId"];
            };
            MessageManager.Instance.AddListener(listen, "VoiceChat");
            var voice = MonoSingleton<VoiceChatManager>.Instance;

            voice.StartRecording();
            voice.StopRecording();
            voice.UploadRecordedFile();
            _game.Session.RunFrames(0.1f);
            Assert.NotNull(fileId);

            // Not on this device under its id yet: it is downloaded, then played.
            voice.TryPlayRecordedFile(fileId);
            _game.Session.RunFrames(0.1f);
            // The listener is removed before the assert, so a failure leaves none on the shared
            // manager.
            MessageManager.Instance.RemoveListener(listen, "VoiceChat");
            Assert.Equal(new[] { "StartRecording", "FinishRecording", "UploadSuccess", "DownloadSuccess", "StartPlayFile", "StopPlayFile" }, events);
        }
    }
}
