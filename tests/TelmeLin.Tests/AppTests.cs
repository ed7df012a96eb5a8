using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TelmeLin.FileWatcher;
using VD.Core;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The application's (010) jobs that run without WPF.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// A URL dropped as a .txt file into the watched folder is raised once, trimmed, and the
        /// file is deleted; while its writer still holds it, it waits for a later change. Under
        /// Mono FileWatch finds no LocalLow folder (shell32 is Windows'), so the test hands its
        /// watcher's Changed event to it as the FileSystemWatcher would.
        /// </summary>
        [Fact]
        public void DroppedUrlFileIsRaisedOnceAndDeleted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "telmelin-drop-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var watch = new FileWatch();
                var urls = new List<string>();
                watch.FileWatchUrlEventsArgs += (sender, e) => urls.Add(e.PageUrl);
                var changed = typeof(FileWatch).GetMethod("OnChanged", BindingFlags.NonPublic | BindingFlags.Instance);
                string file = Path.Combine(folder, "drop.txt");
                File.WriteAllText(file, " http://www.youtube.com/watch?v=abc\r\n");
                using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    changed.Invoke(watch, new object[] { null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "drop.txt") });
                Assert.Empty(urls);

                changed.Invoke(watch, new object[] { null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "drop.txt") });
                changed.Invoke(watch, new object[] { null, new FileSystemEventArgs(WatcherChangeTypes.Changed, folder, "drop.txt") });

                Assert.Equal(new[] { "http://www.youtube.com/watch?v=abc" }, urls);
                Assert.False(File.Exists(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RefusedFunctionTellsTheUserOnlyWhenAskedTo()
        {
            var core = FunctionalityManagementCore.Instance;
            var notices = new List<Tuple<FunctionalityManagementCore.LimitedFunctions, object>>();
            var owner = new object();
            core.LicenseRequiredNotice = (function, window) => notices.Add(Tuple.Create(function, window));
            try
            {
                Assert.False(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Burn, true, owner));
                Assert.False(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.History, false, owner));
                Assert.True(core.CheckAvailability(FunctionalityManagementCore.LimitedFunctions.Undefined, true, owner));
                Assert.Equal(new[] { Tuple.Create(FunctionalityManagementCore.LimitedFunctions.Burn, owner) }, notices);
            }
            finally
            {
                core.LicenseRequiredNotice = null;
            }
        }
    }
}
