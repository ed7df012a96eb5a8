// Stand-in for a DVD burner device and the system's disc-recording service, which are not
// rebuilt. There is one recorder; its "disc" is a folder (DiscFolder/title) into which Burn
// writes the files in order, reporting the progress by bytes written.
using System;
using System.Collections.Generic;
using System.IO;

namespace DiscRecorder
{
    public class Recorder
    {
        private static readonly IList<Recorder> recorders = new[] { new Recorder("DVD recorder (stand-in)") };

        public Recorder(string name)
        {
            Name = name;
        }

        /// <summary>The recorders of this machine.</summary>
        public static IList<Recorder> Recorders
        {
            get { return recorders; }
        }

        public string Name { get; private set; }

        /// <summary>Where the discs are written: TelmeLin-discs in the temporary folder.</summary>
        public static string DiscFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "TelmeLin-discs"); }
        }

        /// <summary>
        /// Writes the files to a disc titled title; progress gets the done part in percent, and
        /// returning false from it stops the burning (OperationCanceledException).
        /// </summary>
        public void Burn(string title, IList<string> files, Func<int, bool> progress)
        {
            var disc = Path.Combine(DiscFolder, title);
            Directory.CreateDirectory(disc);
            long total = 0, done = 0;
            foreach (var file in files)
                total += new FileInfo(file).Length;
            var buffer = new byte[64 * 1024];
            foreach (var file in files)
            {
                using (var source = File.OpenRead(file))
                using (var target = File.Create(Path.Combine(disc, Path.GetFileName(file))))
                {
                    int read;
                    while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        target.Write(buffer, 0, read);
                        done += read;
                        if (!progress(total == 0 ? 100 : (int)(done * 100 / total)))
                            throw new OperationCanceledException();
                    }
                }
            }
        }
    }
}
