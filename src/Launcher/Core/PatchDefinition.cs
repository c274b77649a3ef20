/*
 * Fills a patch description from a JSON node. The source and target versions are parsed from
 * strings, followed by a hash, a total size and an ordered list of entries, each of which
 * deserializes itself from its own array element.
 */
using System.Collections.Generic;
using Launcher.Core.Versioning;

namespace Launcher.Core
{
    [System.Serializable]
    public partial class PatchDefinition : IJsonSerializable
    {
        public IVersion From;
        public IVersion To;
        public string Hash;
        public long TotalSize;
        public List<PatchDefinitionEntry> Entries;

        public void FromJson(JSONNode json)
        {
            // Each scalar key is optional; when it is absent, the field keeps whatever value it
            // held before the call.
            if (json.HasKey("From"))
            {
                From = new global::Launcher.Core.Versioning.Version(json["From"].Value);
            }

            if (json.HasKey("To"))
            {
                To = new global::Launcher.Core.Versioning.Version(json["To"].Value);
            }

            if (json.HasKey("Hash"))
            {
                Hash = json["Hash"].Value;
            }

            if (json.HasKey("TotalSize"))
            {
                TotalSize = json["TotalSize"].AsLong;
            }

            // The list is replaced on every call, even without an Entries key, so it is non-null
            // afterwards and earlier entries are dropped.
            Entries = new List<PatchDefinitionEntry>();

            if (json.HasKey("Entries"))
            {
                JSONArray entries = json["Entries"].AsArray;
                for (int i = 0; i < entries.Count; i++)
                {
                    JSONNode entryNode = entries[i];
                    PatchDefinitionEntry entry = new PatchDefinitionEntry();
                    entry.Deserialize(entryNode);
                    Entries.Add(entry);
                }
            }
        }
    }
}
