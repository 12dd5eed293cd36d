/*
 * Wraps the GCloud voice engine for voice messages. Init configures the engine and attaches
 * completion handlers, and the public methods record, upload, download and play files under
 * Unity's persistent data folder, announcing each step to the UI as MessageManager "VoiceChat"
 * events. Each recording goes to one fixed file, "myVoice", while downloaded messages are stored
 * under their file id, so a message already on disk is replayed without downloading it again.
 * Update polls the engine every frame, and every public method does nothing until Init has created
 * the engine.
 */
using gcloud_voice;
using System.IO;
using UnityEngine;
using FensaVel.UI;
using IxdeZo.Data;

namespace IxdeZo {
    public class VoiceChatManager : MonoSingleton<VoiceChatManager> {

        private IGCloudVoice _edVoiceEngine;
        /// <summary>
        /// Id of the message last started by PlayRecordedFile or TryPlayRecordedFile; the
        /// play-complete handler reports it in its StopPlayFile event, and only StopPlaying sets it
        /// back to null.
        /// </summary>
        private string _curPlayingFileId;

        /// <summary>
        /// Ends in a slash so file names can be appended directly, e.g. file id "abc" becomes the
        /// persistent data path followed by "/abc".
        /// </summary>
        private string _basePath {
            get { return Application.persistentDataPath + "/"; }
        }


        /// <summary>
        /// Must run before any other method has an effect, since each of them checks the engine for
        /// null first.
        /// </summary>
        public void Init()
        {
            _edVoiceEngine = GCloudVoice.GetEngine();
            _edVoiceEngine.SetAppInfo("YOUR_APP_ID", "YOUR_APP_KEY", SystemInfo.deviceUniqueIdentifier);
            _edVoiceEngine.Init();
            _edVoiceEngine.SetMode(GCloudVoiceMode.Messages);
            // The result of this key request arrives in the OnApplyMessageKeyComplete handler
            // below, which only logs it and raises no UI event.
            _edVoiceEngine.ApplyMessageKey(5000);
            _edVoiceEngine.SetSpeakerVolume(350);

            _edVoiceEngine.OnApplyMessageKeyComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code)
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
                {
                    Debug.Log("OnApplyMessageKeyComplete success");
                }
                else
                {
                    Debug.Log("OnApplyMessageKeyComplete error");
                }
            };


            _edVoiceEngine.OnUploadReccordFileComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
                {
                    Debug.Log("OnUploadRecordFile success");
                    // The file id assigned on upload travels in the event's hash; it is the id
                    // that DownloadRecordedFile and TryPlayRecordedFile take.
                    MessageManager.Instance.CastEvent("VoiceChat", "UploadSuccess", MMUIHelper.Hash("FileId", fileid));
                }
                else
                {
                    Debug.Log("OnUploadRecordFile error");
                    MessageManager.Instance.CastEvent("VoiceChat", "UploadFail", MMUIHelper.Hash("FileId", fileid));
                }
            };


            _edVoiceEngine.OnDownloadRecordFileComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
                {
                    Debug.Log("OnDownloadRecordFile success");
                    MessageManager.Instance.CastEvent("VoiceChat", "DownloadSuccess", MMUIHelper.Hash("FileId", fileid));
                    // A successful download starts playback at once, so TryPlayRecordedFile on a
                    // missing file ends up both downloading and playing it.
                    PlayRecordedFile(fileid);
                }
                else
                {
                    Debug.Log("OnDownloadRecordFile error");
                    MessageManager.Instance.CastEvent("VoiceChat", "DownloadFail", MMUIHelper.Hash("FileId", fileid));
                }
            };


            _edVoiceEngine.OnPlayRecordFilComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
                {
                    Debug.Log("OnPlayFile Success");
                    // Playback finishing normally raises the same StopPlayFile event as
                    // StopPlaying, but _curPlayingFileId is left set here.
                    MessageManager.Instance.CastEvent("VoiceChat", "StopPlayFile", MMUIHelper.Hash("FileId", _curPlayingFileId));
                }
                else
                {
                    Debug.Log("OnPlayFile error");
                    // No FileId is attached to the error event.
                    MessageManager.Instance.CastEvent("VoiceChat", "PlayFileError");
                }
            };
        }

        public void StartRecording()
        {
            if (_edVoiceEngine != null) {
                // Every recording uses this same path, which is the one UploadRecordedFile sends.
                _edVoiceEngine.StartRecording(_basePath + "myVoice");
                MessageManager.Instance.CastEvent("VoiceChat", "StartRecording");
            }
        }

        public void StopRecording()
        {
            if (_edVoiceEngine != null) {
                _edVoiceEngine.StopRecording();
                MessageManager.Instance.CastEvent("VoiceChat", "FinishRecording");
            }
        }

        public void CancelRecording()
        {
            if (_edVoiceEngine != null) {
                // Same engine call as StopRecording; only the raised event differs.
                _edVoiceEngine.StopRecording();
                MessageManager.Instance.CastEvent("VoiceChat", "CancelRecording");
            }
        }

        public void UploadRecordedFile()
        {
            if (_edVoiceEngine != null) {
                // Sends whatever the last recording left at the fixed path, with 5000 as the
                // timeout argument; the outcome comes back through the upload handler in Init.
                _edVoiceEngine.UploadRecordedFile(_basePath + "myVoice", 5000);
            }
        }

        public void DownloadRecordedFile(string fileId)
        {
            if (_edVoiceEngine != null) {
                // Stores the download under its file id, so a later TryPlayRecordedFile finds it
                // on disk.
                _edVoiceEngine.DownloadRecordedFile(fileId, _basePath + fileId, 5000);
            }
        }

        public void TryPlayRecordedFile(string fileId)
        {
            if (_edVoiceEngine != null) {
                // E.g. id "abc" plays from disk if the persistent path plus "/abc" exists;
                // otherwise it is downloaded and the download handler plays it.
                if (File.Exists(_basePath + fileId)) {
                    _edVoiceEngine.PlayRecordedFile(_basePath + fileId);
                    _curPlayingFileId = fileId;
                    MessageManager.Instance.CastEvent("VoiceChat", "StartPlayFile", MMUIHelper.Hash("FileId", fileId));
                } else {
                    DownloadRecordedFile(fileId);
                }
            }
        }

        /// <summary>
        /// Plays without checking that the file exists; the download handler calls this once the
        /// file is on disk.
        /// </summary>
        public void PlayRecordedFile(string fileId)
        {
            if (_edVoiceEngine != null) {
                _edVoiceEngine.PlayRecordedFile(_basePath + fileId);
                _curPlayingFileId = fileId;
                MessageManager.Instance.CastEvent("VoiceChat", "StartPlayFile", MMUIHelper.Hash("FileId", fileId));
            }
        }

        public void StopPlaying()
        {
            if (_edVoiceEngine != null) {
                _edVoiceEngine.StopPlayFile();
                MessageManager.Instance.CastEvent("VoiceChat", "StopPlayFile", MMUIHelper.Hash("FileId", _curPlayingFileId));
                // Cleared only after the event, so the event still carries the id being stopped.
                _curPlayingFileId = null;
            }
        }

        /// <summary>
        /// Unity sends this with true when the app goes to the background and false when it
        /// returns; the engine is paused and resumed to match.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            Debug.Log("Voice OnApplicationPause: " + pauseStatus);
            if (pauseStatus) {
                if (_edVoiceEngine != null) {
                    _edVoiceEngine.Pause();
                }
            } else {
                if (_edVoiceEngine != null) {
                    _edVoiceEngine.Resume();
                }
            }
        }

        void OnApplicationQuit()
        {
            if (_edVoiceEngine != null) {
                _edVoiceEngine.StopPlayFile();
            }
        }

        void Update()
        {
            if (_edVoiceEngine != null) {
                // Polled every frame so the engine can raise the completion handlers registered in
                // Init.
                _edVoiceEngine.Poll();
            }
            // Keyboard shortcuts: holding R records, releasing it stops, and pressing U uploads
            // the recording.
            if (Input.GetKeyDown(KeyCode.R)) {
                StartRecording();
            }

            if (Input.GetKeyUp(KeyCode.R)) {
                StopRecording();
            }

            if (Input.GetKeyDown(KeyCode.U)) {
                UploadRecordedFile();
            }
        }
    }
}
