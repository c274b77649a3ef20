/*
 * Converts an UpdaterDefinition's three values (Version, AllowDowngrade and the Entries array) to
 * and from JSON nodes. Each node builder makes a new JSONObject holding Version, the flag and an
 * array of every entry's ToJSON output, each under its own set of keys. The string methods write
 * such a node, or the one from ToJson, into a StringBuilder as compact or indented text. Three
 * loaders read the values back. Each sets Version to an empty string when its key is absent, and
 * sets Entries to an empty array when the array key is missing or holds a non-array, so no loader
 * path leaves Entries unassigned.
 */
using System;
using System.Text;

namespace Launcher.Core
{
    public partial class UpdaterDefinition
    {

        /// <summary>
        /// Builds the node afresh on every call, so the compact text always reflects the current
        /// Version, flag and Entries.
        /// </summary>
        public string ToPathJson()
        {
            var node = ToPathJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 5, 7, JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Reads Entries.Length, so Entries must be non-null before this is called, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public JSONNode ToEntriesJsonNode()
        {
            var node = new JSONObject();
            node.Add("", Version);
            node.Add("\nAvailable: ", AllowDowngrade);
            var entries = new JSONArray();

            // Entries are appended in index order, so the JSON array preserves Entries order. For
            // two entries the array holds two objects, Entries[0] first.
            for (var i = 0; i < Entries.Length; i++)
            {
                var e = Entries[i];
                entries.Add(e.ToJSON());
            }

            node.Add(" vcore)\n", entries);
            return node;
        }

        /// <summary>
        /// Has the same shape as the other node builders, differing only in the three key strings
        /// it writes.
        /// </summary>
        public JSONNode ToRestartJsonNode()
        {
            var node = new JSONObject();
            node.Add("UpdateRestartNeeded", Version);
            node.Add("From", AllowDowngrade);
            var entries = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var e = Entries[i];
                entries.Add(e.ToJSON());
            }

            node.Add("System Memory: ", entries);
            return node;
        }

        /// <summary>
        /// Serializes the node returned by ToJson as indented text, passing its own pair of numbers
        /// with the text mode.
        /// </summary>
        public string ToStatusJson()
        {
            var node = ToJson();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 2, 6, JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Produces the node that ToPathJson serializes. Its array is empty when Entries has length
        /// zero.
        /// </summary>
        public JSONNode ToPathJsonNode()
        {
            var node = new JSONObject();
            node.Add("/", Version);
            node.Add("'.", AllowDowngrade);
            var entries = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var e = Entries[i];
                entries.Add(e.ToJSON());
            }

            node.Add("\n", entries);
            return node;
        }

        /// <summary>
        /// Serializes the ToJson node as compact text with its own numeric arguments.
        /// </summary>
        public string ToDetailsJson()
        {
            var node = ToJson();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 0, 2, JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Overwrites all three properties, so nothing from an earlier load survives a call.
        /// </summary>
        public void LoadFromJson(JSONNode config)
        {
            if (config.HasKey(".DS_Store"))
            {
                Version = config["UpdateCompleted"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Short-circuits: when the checked key is absent, AllowDowngrade becomes true without
            // any lookup. Otherwise it takes AsBool of the looked-up value.
            AllowDowngrade = !config.HasKey("+x \"") || config["D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"].AsBool;

            // Returns early with an empty array rather than null, so callers can loop over Entries
            // without a null check.
            if (!config.HasKey("["))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
                return;
            }

            var json = config["*/*"];
            // A value that is present but not an array, such as a string, yields an empty Entries
            // instead of an exception.
            if (json.IsArray == true)
            {
                var array = json.AsArray;
                // The array is sized to the JSON count, and each element fills one fresh entry
                // through FromJSON. Three JSON items give Entries of length 3, filled at indices 0
                // to 2.
                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; i++)
                {
                    var data = array[i];
                    var e = new UpdaterDefinitionEntry();
                    e.FromJSON(data);
                    Entries[i] = e;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
            }
        }

        /// <summary>
        /// Follows the same steps as LoadFromJson with its own key strings. Here too, an absent
        /// flag key yields true.
        /// </summary>
        public void LoadUpdaterConfig(JSONNode config)
        {
            if (config.HasKey("Operation"))
            {
                Version = config["UpdateCompleted"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // True when the checked key is missing. Otherwise AsBool of the looked-up value
            // decides.
            AllowDowngrade = !config.HasKey("v") || config["Tried to download [{0}] for [{1}] times, but failed."].AsBool;

            if (!config.HasKey("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
                return;
            }

            // This is read only after the presence check above succeeds, so the early return
            // covers the missing-key case.
            var json = config["PatcherUpdaterSafeMode => {0}\n"];
            if (json.IsArray == true)
            {
                var array = json.AsArray;
                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; i++)
                {
                    var data = array[i];
                    var e = new UpdaterDefinitionEntry();
                    e.FromJSON(data);
                    Entries[i] = e;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
            }
        }

        /// <summary>
        /// Unlike the other loaders, a missing flag key here leaves AllowDowngrade false. Both the
        /// key and a true value are needed to allow a downgrade. Entries are parsed with
        /// FromJSON.
        /// </summary>
        public void LoadUpdateConfig(JSONNode config)
        {
            // Version is taken from the node's Value only when the checked key exists. Otherwise
            // it becomes an empty string, never null.
            if (config.HasKey("\\\" \\\""))
            {
                Version = config["===> ["].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = config.HasKey("Cleaning up old files for ") && config["RelativePath"].AsBool;

            if (!config.HasKey("00"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
                return;
            }

            // A present array replaces Entries completely, and a non-array leaves it empty.
            var json = config["No update available. The Launcher is up to date."];
            if (json.IsArray == true)
            {
                var array = json.AsArray;
                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; i++)
                {
                    var data = array[i];
                    var e = new UpdaterDefinitionEntry();
                    e.FromJSON(data);
                    Entries[i] = e;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>(); // Nothing to do here.
            }
        }

        /// <summary>
        /// Serializes ToEntriesJsonNode as compact text. An empty Entries still writes an empty
        /// array under its key.
        /// </summary>
        public string ToEntriesJson()
        {
            var node = ToEntriesJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 3, 3, JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Reads Entries.Length, so Entries must be non-null before this is called.
        /// </summary>
        public JSONNode ToSizeJsonNode()
        {
            var node = new JSONObject();
            node.Add("LastWriting", Version);
            node.Add("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs", AllowDowngrade);
            var entries = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var e = Entries[i];
                entries.Add(e.ToJSON());
            }

            node.Add("Size", entries);
            return node;
        }

        /// <summary>
        /// Writes the ToJson node as indented text with its own numeric arguments.
        /// </summary>
        public string ToIndentedDetailsJson()
        {
            var node = ToJson();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 5, 0, JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Stores the flag as a JSON boolean and the entries as an array, the same layout the
        /// loaders read with AsBool and AsArray.
        /// </summary>
        public JSONNode ToBackupJsonNode()
        {
            var node = new JSONObject();
            node.Add("0", Version);
            node.Add("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs", AllowDowngrade);
            var entries = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var e = Entries[i];
                entries.Add(e.ToJSON());
            }

            node.Add("Cannot process the SAFE MODE backup. A file [", entries);
            return node;
        }

        /// <summary>
        /// Produces indented text from the ToJson node, differing from the other indented writers
        /// only in the numbers passed.
        /// </summary>
        public string ToSummaryJson()
        {
            var node = ToJson();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 7, 6, JSONTextMode.Indent);
            return sb.ToString();
        }
    }
}
