// Stand-in for GCloud Voice, the voice-message service: record a message to a file, upload it for a
// file id, download a file id to a file, play a file. There is no microphone, speaker or voice
// server here: a recording is an empty file, an upload keeps the file's bytes under a new id in this
// process, a download writes them back, and playing ends at once. Each completion is handed to its
// handler at the next Poll, as the service does.
using System;
using System.Collections.Generic;
using System.IO;

namespace gcloud_voice
{
    public enum GCloudVoiceMode
    {
        RealTime,
        Messages,
    }

    public interface IGCloudVoice
    {
        enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC,
            GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT,
            GV_ON_UPLOAD_RECORD_DONE,
            GV_ON_UPLOAD_RECORD_ERROR,
            GV_ON_DOWNLOAD_RECORD_DONE,
            GV_ON_DOWNLOAD_RECORD_ERROR,
            GV_ON_PLAYFILE_DONE,
        }

        delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
        delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

        event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

        int SetAppInfo(string appID, string appKey, string openID);
        int Init();
        int SetMode(GCloudVoiceMode mode);
        int ApplyMessageKey(int msTimeout);
        int SetSpeakerVolume(int vol);
        int StartRecording(string filePath);
        int StopRecording();
        int UploadRecordedFile(string filePath, int msTimeout);
        int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        int PlayRecordedFile(string downloadFilePath);
        int StopPlayFile();
        int Pause();
        int Resume();
        int Poll();
    }

    public static class GCloudVoice
    {
        private static IGCloudVoice _engine;

        public static IGCloudVoice GetEngine()
        {
            return _engine ?? (_engine = new Engine());
        }

        private class Engine : IGCloudVoice
        {
            private readonly Queue<Action> _completions = new Queue<Action>();
            private readonly Dictionary<string, byte[]> _uploaded = new Dictionary<string, byte[]>();
            private string _recording;

            public event IGCloudVoice.ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
            public event IGCloudVoice.UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
            public event IGCloudVoice.DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
            public event IGCloudVoice.PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

            /// <summary>
            /// Each of these ignores its arguments and returns 0, the SDK's success code, while
            /// changing nothing: the app info, mode, volume and pause state set no state here,
            /// unlike the service, where they set up and steer the engine.
            /// </summary>
            public int SetAppInfo(string appID, string appKey, string openID) { return 0; }
            public int Init() { return 0; }
            public int SetMode(GCloudVoiceMode mode) { return 0; }
            public int SetSpeakerVolume(int vol) { return 0; }
            public int Pause() { return 0; }
            public int Resume() { return 0; }
            public int StopPlayFile() { return 0; }

            /// <summary>
            /// Always queues the applied-successfully code and ignores msTimeout, so
            /// GV_ON_MESSAGE_KEY_APPLIED_TIMEOUT is never reported here, though the service reports
            /// it when the key is not applied in time.
            /// </summary>
            public int ApplyMessageKey(int msTimeout)
            {
                _completions.Enqueue(() => OnApplyMessageKeyComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC));
                return 0;
            }

            public int StartRecording(string filePath)
            {
                _recording = filePath;
                return 0;
            }

            public int StopRecording()
            {
                if (_recording != null)
                {
                    File.WriteAllBytes(_recording, new byte[0]);
                    _recording = null;
                }
                return 0;
            }

            public int UploadRecordedFile(string filePath, int msTimeout)
            {
                bool ok = File.Exists(filePath);
                string fileId = ok ? Guid.NewGuid().ToString("N") : string.Empty;
                if (ok)
                {
                    _uploaded[fileId] = File.ReadAllBytes(filePath);
                }
                _completions.Enqueue(() => OnUploadReccordFileComplete?.Invoke(ok ? IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE : IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_ERROR, filePath, fileId));
                return 0;
            }

            public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
            {
                byte[] bytes;
                bool ok = _uploaded.TryGetValue(fileID, out bytes);
                if (ok)
                {
                    File.WriteAllBytes(downloadFilePath, bytes);
                }
                _completions.Enqueue(() => OnDownloadRecordFileComplete?.Invoke(ok ? IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR, downloadFilePath, fileID));
                return 0;
            }

            public int PlayRecordedFile(string downloadFilePath)
            {
                _completions.Enqueue(() => OnPlayRecordFilComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, downloadFilePath));
                return 0;
            }

            public int Poll()
            {
                while (_completions.Count > 0)
                {
                    _completions.Dequeue()();
                }
                return 0;
            }
        }
    }
}
