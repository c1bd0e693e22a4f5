// Stands in for Unity's UnityEngine.Application: where the game keeps its files, whether it is
// playing, quitting and opening a web address.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The running game.</summary>
    public static class Application
    {
        private static string dataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "Trainer");

        /// <summary>The folder for saves and settings (created when read); the host may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        /// <summary>True while the game runs; false after it has quit.</summary>
        public static bool isPlaying { get; internal set; } = true;

        internal static bool QuitRequested;

        /// <summary>Quits at the end of the frame.</summary>
        public static void Quit()
        {
            QuitRequested = true;
        }

        /// <summary>Opens a web address; here it is logged, as there is no browser.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log($"Open URL: {url}");
        }
    }
}
