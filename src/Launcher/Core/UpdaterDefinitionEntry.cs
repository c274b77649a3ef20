/*
 * Stores one file's entry in an updater definition and converts it to and from a JSON object with
 * one key per field. ToJSON writes the enums and Size as numbers and the timestamp as a "u"
 * string. FromJSON reads them back and sets only the fields whose keys are present.
 */
using System;
using System.Globalization;
using System.IO;

namespace Launcher.Core
{
    [Serializable]
    public class UpdaterDefinitionEntry : IJsonSerializable
    {
        public PatchOperation Operation;
        public string RelativePath;
        public FileAttributes Attributes;
        public DateTime LastWriting;
        public long Size;
        public string Hash;

        public JSONNode ToJSON()
        {
            JSONObject node = new JSONObject();
            node.Add("Operation", new JSONNumber((double)(int)Operation));
            node.Add("RelativePath", new JSONString(RelativePath));
            node.Add("Attributes", new JSONNumber((double)(int)Attributes));
            // The "u" pattern writes the stored value unconverted with a trailing Z, giving second
            // precision.
            node.Add("LastWriting", new JSONString(LastWriting.ToString("u")));
            // Going through double keeps Size exact only up to 2^53.
            node.Add("Size", new JSONNumber((double)Size));
            node.Add("Hash", new JSONString(Hash));
            return node;
        }

        public void FromJSON(JSONNode node)
        {
            if (node.HasKey("Operation"))
            {
                Operation = (PatchOperation)node["Operation"].AsLong;
            }
            if (node.HasKey("RelativePath"))
            {
                RelativePath = node["RelativePath"].Value;
            }
            if (node.HasKey("Attributes"))
            {
                Attributes = (FileAttributes)node["Attributes"].AsLong;
            }
            // A missing key leaves LastWriting unchanged, while an unparsable string resets it to
            // DateTime.MinValue.
            if (node.HasKey("LastWriting") && !DateTime.TryParseExact(node["LastWriting"].Value, "u", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out LastWriting))
            {
                LastWriting = DateTime.MinValue;
            }
            if (node.HasKey("Size"))
            {
                Size = node["Size"].AsLong;
            }
            if (node.HasKey("Hash"))
            {
                Hash = node["Hash"].Value;
            }
        }
    }
}
