// Stand-in for the Unity engine's platform services (Time, Input, KeyCode, Debug, Screen,
// Application): a fixed 60 frames a second, keys held by the host, a blank screen, and the save
// folder taken from GAME_SAVE_DIR or the user's home.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Frame timing: 60 frames a second.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }
    }

    /// <summary>
    /// Keys.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// Answers for the keys that the host holds this frame.
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }
    }

    /// <summary>
    /// Prints log lines.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The blank screen's size.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 800; }
        }

        public static int height
        {
            get { return 480; }
        }
    }

    /// <summary>
    /// The save folder, quitting and screenshots.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// GAME_SAVE_DIR when set, else .plane-game under the user's home.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".plane-game");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Ends the host's command loop.
        /// </summary>
        public static void Quit()
        {
            Engine.quit = true;
        }

        /// <summary>
        /// Writes a PNG of the blank screen into persistentDataPath.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), shot.EncodeToPNG());
        }
    }
}
