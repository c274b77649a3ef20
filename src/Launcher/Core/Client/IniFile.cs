/*
 * IniFile maps keys to IniValue objects, each wrapping one bool; only the IniSection subclass can
 * add entries, and adding an existing key replaces its value.
 */
using System.Collections.Generic;

namespace Launcher.Core.Client
{
    public abstract class AbstractIniFile
    {
    }

    /// <summary>
    /// Keys and their values, as read from or written to an ini file.
    /// </summary>
    public class IniFile : AbstractIniFile
    {
        protected readonly Dictionary<string, IniValue> values = new Dictionary<string, IniValue>();

        public IniValue this[string key]
        {
            // Throws KeyNotFoundException for an absent key, so callers should check KeyExists
            // first.
            get { return values[key]; }
        }

        public bool KeyExists(string key)
        {
            return values.ContainsKey(key);
        }
    }

    public class IniSection : IniFile
    {
        public void Add(string key, IniValue value)
        {
            values[key] = value;
        }
    }

    public class IniValue
    {
        private readonly bool value;

        public IniValue(bool value)
        {
            this.value = value;
        }

        public bool AsBoolean
        {
            get { return value; }
        }
    }
}
