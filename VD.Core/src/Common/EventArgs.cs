using System;

namespace VD.Core.Common
{
    /// <summary>
    /// Event data that carries one value.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>
    /// Event data that names a file.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        public FileEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
