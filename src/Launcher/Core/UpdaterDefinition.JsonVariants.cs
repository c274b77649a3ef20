/*
 * Converts an UpdaterDefinition between JSON trees and its three fields Version, AllowDowngrade
 * and Entries, through several readers and writers that differ in the key strings they use and,
 * for AllowDowngrade, in the default. Every path of each reader assigns all three fields, so no
 * value from an earlier read survives. Each reader builds one UpdaterDefinitionEntry per array
 * element through entry.FromJSON. Each writer emits the same three fields, turning Entries into a
 * JSONArray through entry.ToJSON. ToJsonString renders the node built by ToJsonNode as indented
 * text.
 */
namespace Launcher.Core
{
    public partial class UpdaterDefinition
    {
        public void FromJson(JSONNode node)
        {
            // If the checked key is absent, Version becomes an empty string, so a version left
            // over from an earlier read is never kept.
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                Version = node["\"\n"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // AllowDowngrade is true only when the key exists and its value reads as true, so an
            // absent key gives false; FromJson3, FromJson4 and FromJson5 instead default to true.
            AllowDowngrade = node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs") && node["ValidateDownloadedResult"].AsBool;
            // Without the entries key the method stops with an empty array rather than null, which
            // keeps the Entries.Length loops in the writers from failing.
            if (!node.HasKey("PatcherUpdaterSafeMode"))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // The parameter is reused to hold the entries child; the root is no longer needed
            // because Version and AllowDowngrade are already set.
            node = node[" - Type: "];
            if (node.IsArray)
            {
                var definitions = node.AsArray;
                // The array is sized to the element count and filled in source order, so a JSON
                // array of three objects yields Entries[0] to Entries[2] matching elements 0 to 2,
                // and an empty JSON array yields a zero-length Entries.
                Entries = new UpdaterDefinitionEntry[definitions.Count];

                for (int i = 0; i < definitions.Count; i++)
                {
                    var entry = new UpdaterDefinitionEntry();
                    // Each layout pairs with one entry method. This one uses entry.FromJSON, while
                    // FromJson4 also uses entry.FromJSON and FromJson5 uses entry.FromJSON.
                    // Changing an entry reader changes every layout that calls it.
                    entry.FromJSON(definitions[i]);
                    Entries[i] = entry;
                }
                return;
            }

            // A present key whose value is an object, string or number is treated like a missing
            // one and gives no entries.
            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        public JSONNode ToJson2()
        {
            // Fields are written in a fixed order: Version as a string, AllowDowngrade as a bool,
            // then the entries array, each under this layout's own key.
            var json = new JSONObject();
            json.Add("The response from {0} has an unexpected size. Expected: {1} - Actual: {2}", Version);
            json.Add(" - Type: ", AllowDowngrade);

            var entries = new JSONArray();
            // Entries is read without a null check; after any reader it is at least an empty
            // array, which produces an empty JSON array here.
            for (int i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                entries.Add(entry.ToJSON());
            }

            json.Add("", entries);
            return json;
        }

        public JSONNode ToJson3()
        {
            // Same shape as ToJson2 with a different key set; a reader only finds these values if
            // it looks them up under the same keys.
            var json = new JSONObject();
            json.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Repairer.cs", Version);
            json.Add("====================== END DEBUG REPORT ======================\n", AllowDowngrade);

            var entries = new JSONArray();
            for (int i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                entries.Add(entry.ToJSON());
            }

            json.Add("Preparing launcher replacement script...", entries);
            return json;
        }

        public string ToJsonString()
        {
            // The node comes from ToJsonNode, not from one of the numbered writers, so the text
            // follows whatever layout that method builds.
            JSONNode json = ToJsonNode();
            var sb = new System.Text.StringBuilder();
            // Writes indented text starting at indent 0 and adding 8 spaces for each nesting
            // level.
            json.WriteToStringBuilder(sb, 0, 8, JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Entries in this layout are written through entry.ToJSON.
        /// </summary>
        public JSONNode ToJson4()
        {
            var json = new JSONObject();
            json.Add("The URL ", Version);
            json.Add("", AllowDowngrade);

            var entries = new JSONArray();
            for (int i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                entries.Add(entry.ToJSON());
            }

            json.Add("RollbackSafeModeUpdate", entries);
            return json;
        }

        public void FromJson2(JSONNode node)
        {
            // Follows the same steps as FromJson, including the false default for AllowDowngrade
            // when its key is absent, and differs only in keys.
            if (node.HasKey("DebugMode"))
            {
                Version = node[""].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = node.HasKey("No message") && node["Attributes"].AsBool;
            if (!node.HasKey("The signature file appears to be corrupt; at least one chunk has data missing."))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // As in FromJson, a non-array value under this key leaves Entries empty rather than
            // null.
            node = node["There isn't enough free disk space to complete the update.\n\nRequired: "];
            if (node.IsArray)
            {
                var definitions = node.AsArray;
                Entries = new UpdaterDefinitionEntry[definitions.Count];

                for (int i = 0; i < definitions.Count; i++)
                {
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(definitions[i]);
                    Entries[i] = entry;
                }
                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Entries in this layout are written through entry.ToJSON.
        /// </summary>
        public JSONNode ToJson5()
        {
            // The two scalar fields come first and the entries array last, as in every writer
            // here.
            var json = new JSONObject();
            json.Add("Deleting file: {0}", Version);
            json.Add("%", AllowDowngrade);

            var entries = new JSONArray();
            for (int i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                entries.Add(entry.ToJSON());
            }

            json.Add("Unable to parse launcher version for comparison (remote=[", entries);
            return json;
        }

        /// <summary>
        /// Entries in this layout are read through entry.FromJSON.
        /// </summary>
        public void FromJson3(JSONNode node)
        {
            // A missing version key yields an empty Version, never null.
            if (node.HasKey("] process FAILED! <=== - "))
            {
                Version = node["Patches"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Here an absent key makes AllowDowngrade true, and only a present key whose value
            // reads false gives false: no key gives true, a key holding false gives false, a key
            // holding true gives true.
            AllowDowngrade = !node.HasKey("===> Debug Mode: ENABLED <===") || node["Updating process in progress..."].AsBool;
            if (!node.HasKey("Update Failed"))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // The root is replaced by its entries child; anything other than an array under this
            // key falls through to the empty result below.
            node = node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"];
            if (node.IsArray)
            {
                var definitions = node.AsArray;
                Entries = new UpdaterDefinitionEntry[definitions.Count];

                for (int i = 0; i < definitions.Count; i++)
                {
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(definitions[i]);
                    Entries[i] = entry;
                }
                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        public void FromJson4(JSONNode node)
        {
            if (node.HasKey(""))
            {
                Version = node["00:00"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Uses the same true-when-absent rule as FromJson3, so a definition without this key
            // permits downgrades.
            AllowDowngrade = !node.HasKey("desktop.ini") || node["To"].AsBool;
            if (!node.HasKey("\" /grant \"Users\":M"))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // Entries are rebuilt from scratch on every call, so entries from a previous read are
            // dropped even when the new array is shorter.
            node = node["Could not parse the URL \"{0}\" - it's either malformed or is an unknown protocol."];
            if (node.IsArray)
            {
                var definitions = node.AsArray;
                Entries = new UpdaterDefinitionEntry[definitions.Count];

                for (int i = 0; i < definitions.Count; i++)
                {
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(definitions[i]);
                    Entries[i] = entry;
                }
                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        public void FromJson5(JSONNode node)
        {
            if (node.HasKey("_"))
            {
                Version = node["DownloadEx"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Again true when the key is absent and otherwise the stored bool, matching FromJson3
            // and FromJson4 rather than FromJson and FromJson2.
            AllowDowngrade = !node.HasKey("The signature file appears to be corrupt; at least one chunk has data missing.") || node["chmod"].AsBool;
            if (!node.HasKey(" bits - CLR Version: "))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            node = node["RelativePath"];
            if (node.IsArray)
            {
                var definitions = node.AsArray;
                Entries = new UpdaterDefinitionEntry[definitions.Count];

                for (int i = 0; i < definitions.Count; i++)
                {
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(definitions[i]);
                    Entries[i] = entry;
                }
                return;
            }

            // Reached only when the entries key exists but does not hold an array; Entries is
            // still set so the writers can iterate it.
            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }
    }
}
