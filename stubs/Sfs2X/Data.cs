// Stands in for the SmartFox client library's typed data containers (Sfs2X.Entities.Data: SFSObject, SFSArray).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Only eight types are defined here; the library's SFSDataType has more, byte, short, double
    /// and the typed arrays among them, and numbers them differently, so these codes do not match
    /// its own.
    /// </summary>
    internal enum SFSDataType : byte { Bool = 1, Int, Long, Float, UtfString, Text, SFSObject, SFSArray }

    internal readonly record struct SFSDataWrapper(SFSDataType Type, object Data);

    public interface ISFSObject
    {
        bool ContainsKey(string key);
        string[] GetKeys();
        void PutBool(string key, bool value);
        void PutInt(string key, int value);
        void PutLong(string key, long value);
        void PutFloat(string key, float value);
        void PutUtfString(string key, string value);
        void PutText(string key, string value);
        void PutSFSArray(string key, ISFSArray value);
        void PutSFSObject(string key, ISFSObject value);
        bool GetBool(string key);
        int GetInt(string key);
        long GetLong(string key);
        float GetFloat(string key);
        string GetUtfString(string key);
        string GetText(string key);
        ISFSArray GetSFSArray(string key);
        ISFSObject GetSFSObject(string key);
    }

    /// <summary>
    /// The library's ISFSArray also has typed adders and getters by index, such as AddInt, GetInt,
    /// GetUtfString and GetSFSObject; this stub can only add objects, count them and enumerate
    /// them.
    /// </summary>
    public interface ISFSArray : IEnumerable
    {
        int Count { get; }
        void AddSFSObject(ISFSObject value);
    }

    /// <summary>
    /// Keys in insertion order, each value with the type it was put as. A Get of another type throws
    /// InvalidCastException; a missing key gives the type's default (0, false, null).
    /// UtfString and Text are kept apart (on the wire too) but each getter reads either: both are strings.
    /// </summary>
    public class SFSObject : ISFSObject
    {
        readonly OrderedDictionary<string, SFSDataWrapper> data = new OrderedDictionary<string, SFSDataWrapper>();

        internal IEnumerable<KeyValuePair<string, SFSDataWrapper>> Entries => data;

        internal void Put(string key, SFSDataType type, object value) => data[key] = new SFSDataWrapper(type, value);

        T Get<T>(string key, SFSDataType type)
        {
            if (!data.TryGetValue(key, out SFSDataWrapper value)) return default;
            bool bothStrings = (type == SFSDataType.UtfString || type == SFSDataType.Text)
                && (value.Type == SFSDataType.UtfString || value.Type == SFSDataType.Text);
            if (value.Type != type && !bothStrings)
                throw new InvalidCastException("SFSObject key '" + key + "' holds " + value.Type + ", not " + type);
            return (T)value.Data;
        }

        public bool ContainsKey(string key) => data.ContainsKey(key);
        public string[] GetKeys() => new List<string>(data.Keys).ToArray();

        public void PutBool(string key, bool value) => Put(key, SFSDataType.Bool, value);
        public void PutInt(string key, int value) => Put(key, SFSDataType.Int, value);
        public void PutLong(string key, long value) => Put(key, SFSDataType.Long, value);
        public void PutFloat(string key, float value) => Put(key, SFSDataType.Float, value);
        public void PutUtfString(string key, string value) => Put(key, SFSDataType.UtfString, value);
        public void PutText(string key, string value) => Put(key, SFSDataType.Text, value);
        public void PutSFSArray(string key, ISFSArray value) => Put(key, SFSDataType.SFSArray, value);
        public void PutSFSObject(string key, ISFSObject value) => Put(key, SFSDataType.SFSObject, value);

        public bool GetBool(string key) => Get<bool>(key, SFSDataType.Bool);
        public int GetInt(string key) => Get<int>(key, SFSDataType.Int);
        public long GetLong(string key) => Get<long>(key, SFSDataType.Long);
        public float GetFloat(string key) => Get<float>(key, SFSDataType.Float);
        public string GetUtfString(string key) => Get<string>(key, SFSDataType.UtfString);
        public string GetText(string key) => Get<string>(key, SFSDataType.Text);
        public ISFSArray GetSFSArray(string key) => Get<ISFSArray>(key, SFSDataType.SFSArray);
        public ISFSObject GetSFSObject(string key) => Get<ISFSObject>(key, SFSDataType.SFSObject);
    }

    /// <summary>Typed elements in order; enumerating gives the values (SFSObject for AddSFSObject).</summary>
    public class SFSArray : ISFSArray
    {
        internal readonly List<SFSDataWrapper> Items = new List<SFSDataWrapper>();

        public int Count => Items.Count;

        public void AddSFSObject(ISFSObject value) => Items.Add(new SFSDataWrapper(SFSDataType.SFSObject, value));

        public IEnumerator GetEnumerator()
        {
            foreach (SFSDataWrapper item in Items) yield return item.Data;
        }
    }
}
