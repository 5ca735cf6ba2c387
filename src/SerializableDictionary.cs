using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// A Dictionary that can be kept in the save file.
/// </summary>
[System.Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    public SerializableDictionary()
    {
    }

    protected SerializableDictionary(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
