// Stand-in for UnityEngine.Application: a desktop platform; persistentDataPath comes from the
// setting GAME_DATA_DIR (a folder of this machine), else a folder under the user's local data.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { Chinese = 6, English = 10, Russian = 30 }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer, wherever this runs.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "zh": return SystemLanguage.Chinese;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Unity's ends the player; this only logs and sets a flag, so the host stops after its
        /// current step.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }
}
