// Stand-in for Microsoft.WindowsAPICodePack.Shell, which no registry serves: only what
// LorleVia.Controls' FilenameToThumbConverter calls (ShellFile.FromFilePath(path).Thumbnail
// .ExtraLargeBitmap). The thumbnail comes from the Windows shell (IShellItemImageFactory); where
// there is no shell (Mono on Linux) reading it throws, and the converter shows no thumbnail.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile
    {
        private ShellFile(string path)
        {
            Path = path;
            Thumbnail = new ShellThumbnail(this);
        }

        public string Path { get; private set; }

        public ShellThumbnail Thumbnail { get; private set; }

        public static ShellFile FromFilePath(string path)
        {
            return new ShellFile(System.IO.Path.GetFullPath(path));
        }
    }

    public class ShellThumbnail
    {
        private const int ExtraLargeSize = 256;
        private readonly ShellFile file;

        internal ShellThumbnail(ShellFile file)
        {
            this.file = file;
        }

        /// <summary>The shell's 256x256 thumbnail (or icon) of the file.</summary>
        public Bitmap ExtraLargeBitmap
        {
            get { return GetBitmap(ExtraLargeSize); }
        }

        private Bitmap GetBitmap(int size)
        {
            var iid = typeof(IShellItemImageFactory).GUID;
            IShellItemImageFactory factory;
            Marshal.ThrowExceptionForHR(SHCreateItemFromParsingName(file.Path, IntPtr.Zero, ref iid, out factory));
            try
            {
                IntPtr hbitmap;
                Marshal.ThrowExceptionForHR(factory.GetImage(new NativeSize { Width = size, Height = size }, 0, out hbitmap));
                try
                {
                    return Image.FromHbitmap(hbitmap);
                }
                finally
                {
                    DeleteObject(hbitmap);
                }
            }
            finally
            {
                Marshal.ReleaseComObject(factory);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeSize
        {
            public int Width;
            public int Height;
        }

        [ComImport]
        [Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            [PreserveSig]
            int GetImage(NativeSize size, int flags, out IntPtr phbm);
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = true)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr bindContext, ref Guid riid,
            out IShellItemImageFactory item);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
