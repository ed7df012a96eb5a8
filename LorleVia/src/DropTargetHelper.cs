using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ComIDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace LorleVia
{
    /// <summary>
    /// Shows the Windows shell's drag image (the dragged files' picture) over a drop target.
    /// Where the shell's drag-drop helper is missing, nothing is drawn.
    /// </summary>
    public static class DropTargetHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int x;
            public int y;
        }

        [ComImport, Guid("4657278B-411B-11d2-839A-00C04FD918D0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IDropTargetHelper
        {
            void DragEnter([In] IntPtr hwndTarget, [In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject, [In] ref Win32Point pt, [In] int effect);
            void DragLeave();
            void DragOver([In] ref Win32Point pt, [In] int effect);
            void Drop([In, MarshalAs(UnmanagedType.Interface)] ComIDataObject dataObject, [In] ref Win32Point pt, [In] int effect);
            void Show([In] bool show);
        }

        [ComImport, Guid("4657278A-411B-11d2-839A-00C04FD918D0")]
        private class DragDropHelper
        {
        }

        private static IDropTargetHelper _helper;

        private static IDropTargetHelper Helper
        {
            get
            {
                if (_helper == null)
                {
                    try
                    {
                        _helper = (IDropTargetHelper)new DragDropHelper();
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                return _helper;
            }
        }

        public static void DragEnter(Window window, IDataObject data, Point cursor, DragDropEffects effect)
        {
            var pt = new Win32Point { x = (int)cursor.X, y = (int)cursor.Y };
            var helper = Helper;
            var comData = data as ComIDataObject;
            if (helper != null && comData != null && window != null)
                helper.DragEnter(new WindowInteropHelper(window).Handle, comData, ref pt, (int)effect);
        }

        public static void DragOver(Point cursor, DragDropEffects effect)
        {
            var pt = new Win32Point { x = (int)cursor.X, y = (int)cursor.Y };
            var helper = Helper;
            if (helper != null)
                helper.DragOver(ref pt, (int)effect);
        }

        public static void DragLeave(IDataObject data)
        {
            var helper = Helper;
            if (helper != null)
                helper.DragLeave();
        }

        public static void Drop(IDataObject data, Point cursor, DragDropEffects effect)
        {
            var pt = new Win32Point { x = (int)cursor.X, y = (int)cursor.Y };
            var helper = Helper;
            var comData = data as ComIDataObject;
            if (helper != null && comData != null)
                helper.Drop(comData, ref pt, (int)effect);
        }
    }
}
