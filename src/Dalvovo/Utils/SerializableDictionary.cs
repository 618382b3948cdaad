using System;
using System.Collections.Generic;

namespace Dalvovo.Utils
{
    /// <summary>
    /// Dictionary marked serializable so assets and components can hold one.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
