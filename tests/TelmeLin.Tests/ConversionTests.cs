using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using LorleVia.Controls;
using VD.Core;
using VD.Core.ErrorManagement;
using VD.Core.Tasks;
using VD.Core.VideoConversion;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// Output profiles and conversions with Debian's ffmpeg (on PATH), in a temporary folder.
    /// </summary>
    public class ConversionTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "telmelin-conv-" + Guid.NewGuid().ToString("N"));

        public ConversionTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        internal static string Run(string program, string args)
        {
            var info = new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var p = Process.Start(info))
            {
                p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output.Trim();
            }
        }

        internal static string Probe(string file, string entries)
        {
            return Run("ffprobe", "-v error -show_entries " + entries + " -of default=nw=1:nk=1 \"" + file + "\"");
        }

        /// <summary>Converts the files as the /file command line does and waits for the tasks to end.</summary>
        static List<ConversionTask> Convert(string[] files, string identity)
        {
            int before = TaskManager.Instance.Tasks.Count;
            TaskManager.Instance.AddConversionTasks(files, ConversionProfileManager.Instance.FindById(identity));
            var tasks = TaskManager.Instance.Tasks.Skip(before).OfType<ConversionTask>().Where(t => files.Contains(t.SourceFile)).ToList();
            Assert.Equal(files.Length, tasks.Count);
            var until = DateTime.Now.AddMinutes(2);
            while (tasks.Any(t => t.Status == TaskStatus.Preparing) && DateTime.Now < until)
                Thread.Sleep(100);
            return tasks;
        }

        [Fact]
        public void ClipIsConvertedIntoTheContainerOfEachProfile()
        {
            var clip = Path.Combine(folder, "clip.mp4");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=1:size=640x480:rate=10 -f lavfi -i sine=duration=1 -shortest \"" + clip + "\"");

            var video = Convert(new[] { clip }, "VideoOptionAVI320").Single();
            Assert.Equal(TaskStatus.Completed, video.Status);
            Assert.Equal(Path.Combine(folder, "clip.avi"), video.SpecifiedTargetFile);
            Assert.Equal("avi", Probe(video.SpecifiedTargetFile, "format=format_name"));
            Assert.Equal("320\n240", Probe(video.SpecifiedTargetFile, "stream=width,height").Replace("\r", ""));

            var audio = Convert(new[] { clip }, "AudioOptionMP3128").Single();
            Assert.Equal(TaskStatus.Completed, audio.Status);
            Assert.Equal("mp3", Probe(audio.SpecifiedTargetFile, "format=format_name"));
            Assert.Equal("audio", Probe(audio.SpecifiedTargetFile, "stream=codec_type"));
        }

        [Fact]
        public void BrokenInputEndsFailedWithTheFFmpegErrorInTheEventsList()
        {
            var broken = Path.Combine(folder, "broken.avi");
            File.WriteAllText(broken, "not a video");

            var task = Convert(new[] { broken }, "VideoOptionMP4720").Single();

            Assert.Equal(TaskStatus.Failed, task.Status);
            var error = LogManager.Instance.ToList().Single(i => i.Exception is FFMpegException && ((FFMpegException)i.Exception).ConversionParameters.Contains(broken));
            Assert.Equal(LogItemType.Error, error.Type);
            Assert.Contains("broken.avi", ((FFMpegException)error.Exception).FFmpegLog);
            Assert.False(File.Exists(Path.Combine(folder, "broken.mp4")) && new FileInfo(Path.Combine(folder, "broken.mp4")).Length > 0);
        }

        [Fact]
        public void DefaultProfileKeepsTheFileAsItIs()
        {
            var clip = Path.Combine(folder, "my clips", "clip a.mp4");
            Directory.CreateDirectory(Path.GetDirectoryName(clip));
            File.WriteAllText(clip, "kept as it is");

            var task = Convert(new[] { clip }, ConversionProfileManager.DEFAULT_PROFILE_ID).Single();

            Assert.Equal(TaskStatus.Completed, task.Status);
            Assert.Equal(clip, task.SpecifiedTargetFile);
            Assert.DoesNotContain(LogManager.Instance.ToList(), i => i.Type == LogItemType.Error && i.Description.Contains("clip a"));
        }

        [Fact]
        public void ProfilesAreFoundForEveryIdentityOfTheTreeAndNoneForAnUnknownOne()
        {
            var manager = ConversionProfileManager.Instance;
            // The pickers replace an unknown stored identity by DEFAULT_PROFILE_ID when FindById gives null.
            Assert.Null(manager.FindById("NoSuchProfile"));
            Assert.NotNull(manager.FindById(ConversionProfileManager.DEFAULT_PROFILE_ID));
            // Startup takes Find(name).Identity without a check: an unknown name gives the default.
            Assert.Equal(ConversionProfileManager.DEFAULT_PROFILE_ID, manager.Find("NoSuchProfile").Identity);
            Assert.Equal("VideoOptionAVIHD720", manager.Find("VideoOptionAVIHD720").Identity);
            Assert.Equal("nexus5", manager.Find("nexus 5").Identity);

            foreach (var node in manager.Groups.Flatten(g => g.Groups).Where(g => g.Identity != null))
                Assert.True(manager.FromProfileGroup(node) != null, node.Identity);
        }

        [Fact]
        public void SuitableMirrorIsOfThePreferredTypeAndQualityElseTheFallback()
        {
            ResourceLocation M(VideoStreamTypes type, int height, bool audioOnly = false)
            {
                return new ResourceLocation("http://host/" + type + height) { StreamType = type, VideoHeight = height, AudioOnly = audioOnly };
            }
            var mp4Fhd = M(VideoStreamTypes.MP4, 1080);
            var mp4Hd = M(VideoStreamTypes.MP4, 720);
            var webmHd = M(VideoStreamTypes.WebM, 720);
            var flv = M(VideoStreamTypes.FLV, 360);
            var sound = M(VideoStreamTypes.MP4, 0, true);
            var mirrors = new List<ResourceLocation> { flv, mp4Fhd, sound, mp4Hd, webmHd };
            var manager = ConversionProfileManager.Instance;

            Assert.Equal(new[] { webmHd }, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("VideoOptionHTML5HD"), true));
            // The preferred type wins over a higher mirror of another type; with no 3gp at all, any type, highest first.
            Assert.Equal(new[] { flv }, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("VideoOptionFlashHD"), true));
            Assert.Equal(new[] { mp4Hd, webmHd, flv }, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("VideoOption3GPHD720"), true));
            // Without tryOriginal the type does not count.
            Assert.Equal(mp4Hd, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("VideoOptionHTML5HD"), false)[0]);
            // Nothing as small as 128x96: the lowest mirror alone.
            Assert.Equal(new[] { flv }, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("VideoOption3GP128x96"), true));
            Assert.Equal(new[] { sound }, ConversionProfileManager.FindSuitableMirror(mirrors, manager.FindById("AudioOptionMP3128"), true));
        }
    }

    /// <summary>
    /// A download whose profile has a format is converted once its file is complete.
    /// </summary>
    [Collection("Downloads")]
    public class DownloadConversionTests : IClassFixture<VDCoreSettingsFolder>, IDisposable
    {
        readonly SiteServer server = new SiteServer();
        readonly string folder = Path.Combine(Path.GetTempPath(), "telmelin-dlconv-" + Guid.NewGuid().ToString("N"));

        public DownloadConversionTests(VDCoreSettingsFolder home)
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            server.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        [Fact]
        public void DownloadWithAnAudioProfileEndsCompletedWithTheConvertedFile()
        {
            var clip = Path.Combine(folder, "source.mp4");
            ConversionTests.Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=1:size=320x240:rate=10 -f lavfi -i sine=duration=1 -shortest \"" + clip + "\"");
            var media = File.ReadAllBytes(clip);
            server.Routes["/media/song.mp4"] = s => media;

            var task = TaskManager.Instance.AddDownloadTask(server.Url("/media/song.mp4"), null, folder,
                ConversionProfileManager.Instance.FindById("AudioOptionMP3128"), null, false);
            for (int i = 0; i < 600 && (task.IsWorking || task.Status == TaskStatus.Preparing || task.Status == TaskStatus.FinishedDownload); i++)
                Thread.Sleep(100);

            Assert.Equal(TaskStatus.Completed, task.Status);
            Assert.Equal(Path.Combine(folder, "song.mp3"), task.SpecifiedTargetFile);
            Assert.Equal("mp3", ConversionTests.Probe(task.SpecifiedTargetFile, "format=format_name"));
            Assert.Contains(LogManager.Instance.ToList(), i => i.LogItemStatus == LogItemStatus.CompletionAfterConversion && i.Description.Contains("song.mp3"));
        }

        [Fact]
        public void ConversionAfterADownloadIsWorkUntilCancelOnTheRowStopsIt()
        {
            var clip = Path.Combine(Path.GetTempPath(), "telmelin-source-" + Guid.NewGuid().ToString("N") + ".mp4");
            ConversionTests.Run("ffmpeg", "-v error -f lavfi -i testsrc=duration=60:size=64x48:rate=10 -c:v mpeg4 \"" + clip + "\"");
            var media = File.ReadAllBytes(clip);
            File.Delete(clip);
            server.Routes["/media/long.mp4"] = s => media;

            var task = TaskManager.Instance.AddDownloadTask(server.Url("/media/long.mp4"), null, folder,
                ConversionProfileManager.Instance.FindById("VideoOptionAVIHD720"), null, false);
            for (int i = 0; i < 3000 && task.Status != TaskStatus.FinishedDownload; i++)
                Thread.Sleep(10);

            Assert.True(TaskManager.Instance.IsActive);
            Assert.Equal("Converting: 1", TaskManager.Instance.ConversionStatus);
            task.Cancel();
            for (int i = 0; i < 300 && TaskManager.Instance.IsActive; i++)
                Thread.Sleep(100);
            Assert.Equal(TaskStatus.Canceled, task.Status);
            Assert.False(File.Exists(Path.Combine(folder, "long.avi")));
        }
    }
}
