using System;
using System.Collections.Generic;

namespace VD.Core
{
    /// <summary>
    /// A list that XmlSerializer and the binary formatter can write and read (broadcast messages
    /// and their buttons).
    /// </summary>
    [Serializable]
    public class SerializableList<T> : List<T>
    {
    }
}
