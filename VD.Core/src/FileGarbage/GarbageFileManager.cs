using System;
using System.IO;
using VD.Core.Instrumentation;

namespace VD.Core.FileGarbage
{
    /// <summary>
    /// Owns the folder of the application's temporary files and deletes what is left in it when
    /// the application exits (Dispose).
    /// </summary>
    public class GarbageFileManager : IDisposable
    {
        private static readonly GarbageFileManager instance = new GarbageFileManager();

        public static GarbageFileManager Instance
        {
            get { return instance; }
        }

        public static string Location
        {
            get { return Path.Combine(Path.GetTempPath(), "TelmeLin"); }
        }

        public void Dispose()
        {
            if (!Directory.Exists(Location))
                return;
            foreach (var file in Directory.GetFiles(Location, "*", SearchOption.AllDirectories))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    Logger.Instance.DebugException("Unable to delete " + file, ex);
                }
            }
        }
    }
}
