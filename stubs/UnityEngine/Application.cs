// Stand-in for Unity's Application: data folders, version and opening addresses.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder;

        // The host may point the save folder elsewhere (the tests use a temporary folder).
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                    dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Program");
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string version { get { return "1.0"; } }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }
}
