// Stand-in for the GCloud Voice SDK (gcloud_voice): the voice-message engine. Nothing is recorded,
// uploaded or played on this machine; the engine takes the calls and never completes one.
namespace gcloud_voice
{
    public enum GCloudVoiceMode { Messages = 1 }

    public interface IGCloudVoice
    {
        enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC = 7,
            GV_ON_UPLOAD_RECORD_DONE = 11,
            GV_ON_DOWNLOAD_RECORD_DONE = 13,
            GV_ON_PLAYFILE_DONE = 21,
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
        int Poll();
        int Pause();
        int Resume();
    }

    public static class GCloudVoice
    {
        public static IGCloudVoice GetEngine()
        {
            return new SilentEngine();
        }

        private class SilentEngine : IGCloudVoice
        {
            public event IGCloudVoice.ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete { add { } remove { } }
            public event IGCloudVoice.UploadReccordFileCompleteHandler OnUploadReccordFileComplete { add { } remove { } }
            public event IGCloudVoice.DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete { add { } remove { } }
            public event IGCloudVoice.PlayRecordFilCompleteHandler OnPlayRecordFilComplete { add { } remove { } }
            public int SetAppInfo(string appID, string appKey, string openID) { return 0; }
            public int Init() { return 0; }
            public int SetMode(GCloudVoiceMode mode) { return 0; }
            public int ApplyMessageKey(int msTimeout) { return 0; }
            public int SetSpeakerVolume(int vol) { return 0; }
            public int StartRecording(string filePath) { return 0; }
            public int StopRecording() { return 0; }
            public int UploadRecordedFile(string filePath, int msTimeout) { return 0; }
            public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout) { return 0; }
            public int PlayRecordedFile(string downloadFilePath) { return 0; }
            public int StopPlayFile() { return 0; }
            public int Poll() { return 0; }
            public int Pause() { return 0; }
            public int Resume() { return 0; }
        }
    }
}
