// Stand-in for GH_IO (Grasshopper's serialization library): the writer/reader interfaces and GH_LooseChunk,
// a keyed in-memory chunk that is both, so that the goo classes' Write/Read can run.
using System;
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetString(string itemName, string itemValue);
        void SetDouble(string itemName, double itemValue);
        void SetByteArray(string itemName, byte[] itemValue);
    }

    public interface GH_IReader
    {
        string GetString(string itemName);
        bool TryGetString(string itemName, ref string value);
        bool TryGetDouble(string itemName, ref double value);
        bool TryGetByteArray(string itemName, ref byte[] value);
    }

    public class GH_LooseChunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public GH_LooseChunk(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void SetString(string itemName, string itemValue) => items[itemName] = itemValue;
        public void SetDouble(string itemName, double itemValue) => items[itemName] = itemValue;
        public void SetByteArray(string itemName, byte[] itemValue) => items[itemName] = itemValue;

        public string GetString(string itemName)
        {
            if (!items.TryGetValue(itemName, out var v) || !(v is string s))
            {
                throw new KeyNotFoundException("No string item named " + itemName);
            }
            return s;
        }

        private bool TryGet<T>(string itemName, ref T value)
        {
            if (items.TryGetValue(itemName, out var v) && v is T t)
            {
                value = t;
                return true;
            }
            return false;
        }

        public bool TryGetString(string itemName, ref string value) => TryGet(itemName, ref value);
        public bool TryGetDouble(string itemName, ref double value) => TryGet(itemName, ref value);
        public bool TryGetByteArray(string itemName, ref byte[] value) => TryGet(itemName, ref value);
    }
}
