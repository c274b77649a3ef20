/*
 * Converts an updater definition, made of a version string, a downgrade flag and an array of
 * entries, to and from SimpleJSON nodes. Several writer methods each build a JSON object holding
 * those three values under their own set of keys, and each entry writes itself through its own
 * ToJSON call. Several loader methods read the same three values back from a node, each with its
 * own keys, and replace Version, AllowDowngrade and Entries outright rather than merging into
 * them. Entries keep their array order both ways, and a separate method renders a node as indented
 * text.
 */
namespace Launcher.Core
{
    public partial class UpdaterDefinition : IJsonSerializable
    {
        /// <summary>
        /// Builds a fresh object on each call; Entries must be non-null, and an empty Entries array
        /// still produces an empty JSON array rather than a missing key.
        /// </summary>
        public JSONNode ToJsonNode1()
        {
            JSONObject node = new JSONObject();
            node.Add("true", Version);
            node.Add("-d com.apple.quarantine \"", AllowDowngrade);
            // Each entry adds exactly one element in index order, so three entries give a
            // three-element array whose positions match Entries.
            JSONArray values = new JSONArray();
            for (var i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                values.Add(entry.ToJSON());
            }

            node.Add("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs", values);
            return node;
        }

        /// <summary>
        /// Same shape as the first writer; only the key strings for the three values differ.
        /// </summary>
        public JSONNode ToJsonNode2()
        {
            JSONObject node = new JSONObject();
            node.Add("+x \"", Version);
            node.Add("TryDownloadUpdaterSafeModeIndex", AllowDowngrade);
            JSONArray values = new JSONArray();
            for (var i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                values.Add(entry.ToJSON());
            }

            node.Add(@"Applying delta", values);
            return node;
        }

        /// <summary>
        /// Fills this instance from a node; every field is assigned even when its key is missing,
        /// so no value from an earlier load survives.
        /// </summary>
        public void LoadFromJson1(JSONNode json)
        {
            // A missing version key yields an empty string rather than null, so callers can use
            // Version without a null check.
            if (json.HasKey("Failed to download [{0}] files after [{1}] retries"))
            {
                Version = json["D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // The flag defaults to true when its key is absent; when the key is present its
            // boolean value decides, so only an explicit false gives false.
            AllowDowngrade = !json.HasKey("Updating process FAILED!  Cannot find file download location") || json["\\f"].AsBool;

            // Without the entries key, Entries is reset to an empty array and loading stops here.
            if (!json.HasKey("Decompressing new launcher application..."))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // The parameter is reused to hold the child node, so the outer object is no longer
            // reachable below this line.
            json = json["An unexpected error occurred while updating GalsaRix Virtual.\n\nPlease restart the launcher and try again. If the problem persists, please contact support."];
            if (json.IsArray)
            {
                JSONArray result = json.AsArray;
                // The array is sized from the JSON count up front and each slot gets a new entry
                // filled by its own FromJSON, so a two-element JSON array yields exactly two
                // entries in the same order.
                Entries = new UpdaterDefinitionEntry[result.Count];
                for (var i = 0; i < result.Count; i++)
                {
                    JSONNode jsonEntry = result[i];
                    UpdaterDefinitionEntry localEntry = new UpdaterDefinitionEntry();
                    localEntry.FromJSON(jsonEntry);
                    Entries[i] = localEntry;
                }

                return;
            }

            // A value under the entries key that is not an array is handled like a missing one and
            // gives no entries.
            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Same rules as the first loader: empty Version when absent, flag true unless explicitly
        /// false, entries only from an array; only the keys differ.
        /// </summary>
        public void LoadFromJson2(JSONNode json)
        {
            if (json.HasKey("WRN"))
            {
                Version = json["ExecutableToRun"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = !json.HasKey("") || json["D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Utilities\\ValidatorHelper.cs"].AsBool;

            if (!json.HasKey("The patch "))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            json = json["] process INCOMPLETE: restart is needed! <==="];
            if (json.IsArray)
            {
                JSONArray result = json.AsArray;
                Entries = new UpdaterDefinitionEntry[result.Count];
                for (var i = 0; i < result.Count; i++)
                {
                    JSONNode jsonEntry = result[i];
                    UpdaterDefinitionEntry localEntry = new UpdaterDefinitionEntry();
                    localEntry.FromJSON(jsonEntry);
                    Entries[i] = localEntry;
                }

                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        public JSONNode ToJsonNode3()
        {
            JSONObject node = new JSONObject();
            node.Add("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs", Version);
            node.Add(" - Vendor: ", AllowDowngrade);
            JSONArray values = new JSONArray();
            for (var i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                values.Add(entry.ToJSON());
            }

            node.Add("\"", values);
            return node;
        }

        /// <summary>
        /// Renders the node returned by ToJson as indented text; a new builder on each call keeps
        /// results from earlier calls out of the output.
        /// </summary>
        public string ToJsonString6()
        {
            JSONNode result = ToJson();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            result.WriteToStringBuilder(sb, 8, 6, JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Unlike the other loaders, this one treats a missing flag key as false.
        /// </summary>
        public void LoadFromJson3(JSONNode json)
        {
            if (json.HasKey("&attachment="))
            {
                Version = json["JSON Parse: Quotation marks seems to be messed up."].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // The flag node is read only when its key exists; an absent key gives false, a present
            // key gives its boolean value.
            AllowDowngrade = json.HasKey("_") && json["IconFile="].AsBool;

            if (!json.HasKey("ERR"))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            json = json["StartCheckingForLauncherUpdates"];
            if (json.IsArray)
            {
                JSONArray result = json.AsArray;
                Entries = new UpdaterDefinitionEntry[result.Count];
                for (var i = 0; i < result.Count; i++)
                {
                    JSONNode jsonEntry = result[i];
                    UpdaterDefinitionEntry localEntry = new UpdaterDefinitionEntry();
                    localEntry.FromJSON(jsonEntry);
                    Entries[i] = localEntry;
                }

                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Follows the first loader's rules: flag true unless present and false, empty entries when
        /// the key is missing or its value is not an array.
        /// </summary>
        public void LoadFromJson4(JSONNode json)
        {
            if (json.HasKey("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                Version = json["] process STARTED! <==="].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = !json.HasKey("Downloaded patch archive {0}_{1}.") || json["D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"].AsBool;

            if (!json.HasKey("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"))
            {
                Entries = System.Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            json = json[" vcore)\n"];
            if (json.IsArray)
            {
                JSONArray result = json.AsArray;
                Entries = new UpdaterDefinitionEntry[result.Count];
                for (var i = 0; i < result.Count; i++)
                {
                    JSONNode jsonEntry = result[i];
                    UpdaterDefinitionEntry localEntry = new UpdaterDefinitionEntry();
                    localEntry.FromJSON(jsonEntry);
                    Entries[i] = localEntry;
                }

                return;
            }

            Entries = System.Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Another writer with its own key set; the output holds the same three values, with
        /// entries in the same order as the other writers.
        /// </summary>
        public JSONNode ToJsonNode4()
        {
            JSONObject node = new JSONObject();
            node.Add("Updating file: {0}", Version);
            node.Add("https://api.sylaza.example/downloads?type=BRISALIO", AllowDowngrade);
            JSONArray values = new JSONArray();
            for (var i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                values.Add(entry.ToJSON());
            }

            node.Add("\nRemote URL => ", values);
            return node;
        }

        /// <summary>
        /// Same structure again under a different key set; like every writer here it reads Entries
        /// without a null check.
        /// </summary>
        public JSONNode ToJsonNode5()
        {
            JSONObject node = new JSONObject();
            node.Add("virtual", Version);
            node.Add("MB - Shader: ", AllowDowngrade);
            JSONArray values = new JSONArray();
            for (var i = 0; i < Entries.Length; i++)
            {
                UpdaterDefinitionEntry entry = Entries[i];
                values.Add(entry.ToJSON());
            }

            node.Add("D:\\Projects\\GalsaRixVirtual\\TPVirtual\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs", values);
            return node;
        }
    }
}
