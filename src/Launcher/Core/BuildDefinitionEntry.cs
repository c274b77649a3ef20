/*
 * Converts one file record (relative path, size, last write time, hash and attribute flags) to and
 * from a JSON tree, and renders it as indented text. ToJsonNode writes every field under a fixed
 * key, FromJsonNode reads the same keys back, and ToJson formats the ToJsonNode output.
 */
using System;
using System.IO;
using System.Text;

namespace Launcher.Core {
    [Serializable]
    public class BuildDefinitionEntry : IJsonSerializable {

        public string RelativePath;
        public long Size;
        public DateTime LastWriting;
        public string Hash;
        public FileAttributes Attributes;

        public BuildDefinitionEntry() {
        }

        public JSONNode ToJsonNode() {

            JSONObject node = new JSONObject();
            node.Add("RelativePath", new JSONString(RelativePath));
            node.Add("Size", new JSONNumber(Size));
            // The "u" format does no time-zone conversion, so the stored value is written as is
            // with a trailing Z, and FromJsonNode reads it back as UTC.
            node.Add("LastWriting", new JSONString(LastWriting.ToString("u")));
            node.Add("Hash", new JSONString(Hash));
            // The flag bits are stored as a plain integer, which FromJsonNode casts back to
            // FileAttributes.
            node.Add("Attributes", new JSONNumber((int)Attributes));
            return node;
        }

        public void FromJsonNode(JSONNode entryJson) {

            // A missing RelativePath or Hash becomes an empty string, while a missing Size or
            // Attributes keeps the field's current value.
            if (entryJson.HasKey("RelativePath")) { RelativePath = entryJson["RelativePath"].Value; } else { RelativePath = string.Empty; }
            if (entryJson.HasKey("Size")) { Size = entryJson["Size"].AsLong; }
            // TryParseExact with "u" only reads the ToJsonNode form, e.g. "2024-01-02 03:04:05Z",
            // as a UTC time; text in any other shape leaves LastWriting at DateTime.MinValue, but a missing key
            // keeps the current value.
            if (entryJson.HasKey("LastWriting") && !DateTime.TryParseExact(entryJson["LastWriting"].Value, "u", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out LastWriting)) { LastWriting = DateTime.MinValue; }
            if (entryJson.HasKey("Hash")) { Hash = entryJson["Hash"].Value; } else { Hash = string.Empty; }
            if (entryJson.HasKey("Attributes")) { Attributes = (FileAttributes)entryJson["Attributes"].AsInt; }
        }

        public string ToJson() {
            JSONNode node = ToJsonNode();
            StringBuilder d = new StringBuilder();
            node.WriteToStringBuilder(d, 2, 2, JSONTextMode.Indent);
            return d.ToString();
        }
    }
}
