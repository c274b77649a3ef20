/*
 * Converts an updater definition, made of its Version string, AllowDowngrade flag and Entries
 * array, to and from JSON nodes and text. Each Get method builds a new object with three members:
 * the version, the flag, and an array holding each entry's ToJSON result in array order. Each Set
 * method reads those three values back from a node, rebuilding every entry through a new
 * UpdaterDefinitionEntry's FromJSON, and replaces all three fields. The string methods write a
 * node from ToJson, ToJsonNode or GetReportDefinition into a StringBuilder, and they differ only
 * in indentation and text mode. The three fields are the only state these methods share: Set
 * methods write them and Get methods read them.
 */
using System;
using System.Text;

namespace Launcher.Core
{
    public partial class UpdaterDefinition : IJsonSerializable
    {
        /// <summary>
        /// Renders the ToJson layout as indented text. The two numbers shape only the
        /// indentation, so changing them alters the text but not the data.
        /// </summary>
        public string GetDefinitionString()
        {
            var definition = ToJson();
            var stringBuilder = new StringBuilder();
            definition.WriteToStringBuilder(stringBuilder, 2, 0, JSONTextMode.Indent);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds a new object on each call: the version goes under one key, the flag under a
        /// second, and the entry array under a third.
        /// </summary>
        public JSONNode GetReportDefinition()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("Download Failed", Version);
            attributesParameters.Add("debug_report_launcher.txt", AllowDowngrade);

            var entriesParameters = new JSONArray();

            // Entries must be non-null here. Each Set method below leaves it at least an empty
            // array, and an empty array produces an empty JSON array rather than a missing member.
            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                // Array order is kept, so Entries[0] becomes the first element of the JSON array.
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("", entriesParameters);

            return attributesParameters;
        }

        /// <summary>
        /// Uses the same three-member shape as GetReportDefinition, with its own key names.
        /// </summary>
        public JSONNode GetBundleDefinition()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("RelativePath", Version);
            attributesParameters.Add("", AllowDowngrade);

            var entriesParameters = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("HandleBundleUpdate", entriesParameters);

            return attributesParameters;
        }

        /// <summary>
        /// Replaces all three fields from the node. Any member that is absent falls back to an
        /// empty version, a false flag or no entries, so no earlier value survives.
        /// </summary>
        public void SetDefinition(JSONNode node)
        {
            // The version is taken from the node only when the tested member exists. Otherwise it
            // is reset to empty rather than left as it was.
            if (node.HasKey("File {0}/{1}"))
            {
                Version = node["'\r\n            NEW_APP_PATH='"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // The && short-circuits, so a node without the tested member gives false without
            // reading anything. When the member is present, AsBool converts the value that is
            // read.
            AllowDowngrade = node.HasKey(".") && node["D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"].AsBool;

            // Without the entries member, the field becomes a fresh empty array, so Entries is
            // never null or stale after this call.
            if (!node.HasKey(" - Type: "))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // The parameter is reassigned to the child node, and nothing after this line reads the
            // outer node again.
            node = node["]"];
            // Only an array yields entries. Any other node, such as a string or an object, falls
            // through to the empty array at the end.
            if (node.IsArray)
            {
                var entryValueGroups = node.AsArray;
                // The array is sized to the element count. For example, three elements give
                // Entries[0] to Entries[2], each filled in order by a fresh entry's FromJSON.
                Entries = new UpdaterDefinitionEntry[entryValueGroups.Count];

                for (var i = 0; i < entryValueGroups.Count; i++)
                {
                    var entryValue = entryValueGroups[i];
                    var entryDefinition = new UpdaterDefinitionEntry();
                    entryDefinition.FromJSON(entryValue);
                    Entries[i] = entryDefinition;
                }

                return;
            }

            Entries = Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Follows the same steps as SetDefinition: an empty version, a false flag and an empty
        /// array are the defaults, but it uses its own member names.
        /// </summary>
        public void SetBuildDefinition(JSONNode node)
        {
            if (node.HasKey("GetBuildDefinition"))
            {
                Version = node["*/*"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = node.HasKey("D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs") && node["Update process failed due to a missing or corrupted file."].AsBool;

            if (!node.HasKey("OnStartLate"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            node = node["Verified {0} files. All good."];
            // A non-array child, for example a number, leaves Entries empty rather than failing.
            if (node.IsArray)
            {
                var entryValueGroups = node.AsArray;
                Entries = new UpdaterDefinitionEntry[entryValueGroups.Count];

                for (var i = 0; i < entryValueGroups.Count; i++)
                {
                    var entryValue = entryValueGroups[i];
                    var entryDefinition = new UpdaterDefinitionEntry();
                    entryDefinition.FromJSON(entryValue);
                    Entries[i] = entryDefinition;
                }

                return;
            }

            Entries = Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Has the same shape as the other Get methods: the version, the flag, and one array
        /// element per entry, each under this method's own keys.
        /// </summary>
        public JSONNode GetLongAttributesInformation()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("patch_tmp_safemode_lock", Version);
            attributesParameters.Add("The server does not support chunked downloading. Consider using a different downloader.", AllowDowngrade);

            var entriesParameters = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("{0,6}:{1,6} |{2,20}| {3}", entriesParameters);

            return attributesParameters;
        }

        /// <summary>
        /// The text follows GetReportDefinition's layout, not ToJson's, so its keys match that
        /// method.
        /// </summary>
        public string GetReportDefinitionString()
        {
            var definition = GetReportDefinition();
            var stringBuilder = new StringBuilder();
            definition.WriteToStringBuilder(stringBuilder, 5, 1, JSONTextMode.Indent);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds a new object each call with the same three values under different key names, so
        /// changing one Get method's keys leaves the others unaffected.
        /// </summary>
        public JSONNode GetAttributesInformation()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("Unable to start the Launcher at ", Version);
            attributesParameters.Add("The signature file uses a newer file format than this program can handle.", AllowDowngrade);

            var entriesParameters = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("[{0}] with expected attributes of [{1}]. Found [{2}]", entriesParameters);

            return attributesParameters;
        }

        /// <summary>
        /// A fresh object is returned on each call, so a caller may change it without altering the
        /// fields or any other result.
        /// </summary>
        public JSONNode GetCurrentInformation()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("start \"\" \"", Version);
            attributesParameters.Add("Context is set to dirty: updater restart required. The files ", AllowDowngrade);

            var entriesParameters = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("Launcher.UpdateFailed", entriesParameters);

            return attributesParameters;
        }

        public string GetCompactDefinitionString()
        {
            // The text is built from ToJsonNode, not ToJson, so it follows that layout.
            var information = ToJsonNode();
            var stringBuilder = new StringBuilder();
            // Compact mode writes the node without line breaks or indentation.
            information.WriteToStringBuilder(stringBuilder, 6, 0, JSONTextMode.Compact);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads a node like SetDefinition does, except that the flag defaults differently.
        /// </summary>
        public void SetErrorDefinition(JSONNode node)
        {
            if (node.HasKey("00:00"))
            {
                Version = node["https://api.vendor.example/emailerror"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Unlike SetDefinition, the flag defaults to true here. A missing tested member makes
            // the || short-circuit to true, and only a present member lets AsBool decide.
            AllowDowngrade = !node.HasKey(") is an invalid HTTP resource.") || node["Current version file cannot be read. Error: "].AsBool;

            if (!node.HasKey("The disk ran out of space while writing files.\n\nPlease free up some disk space and try again."))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            // The parameter now refers to the child, and the array check below applies to that
            // child alone.
            node = node["GetLogsFilePath() => "];
            if (node.IsArray)
            {
                var entryValueGroups = node.AsArray;
                Entries = new UpdaterDefinitionEntry[entryValueGroups.Count];

                for (var i = 0; i < entryValueGroups.Count; i++)
                {
                    var entryValue = entryValueGroups[i];
                    var entryDefinition = new UpdaterDefinitionEntry();
                    entryDefinition.FromJSON(entryValue);
                    Entries[i] = entryDefinition;
                }

                return;
            }

            Entries = Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Follows the same steps as SetErrorDefinition, including a flag that defaults to true
        /// when its tested member is absent.
        /// </summary>
        public void SetLogDefinition(JSONNode node)
        {
            if (node.HasKey("ValidateDownloadedResult"))
            {
                Version = node["Hash"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // A missing tested member gives true; a present one gives its AsBool value, so a
            // non-boolean value decides the result through that conversion.
            AllowDowngrade = !node.HasKey("[{0}] with expected size of [{1}]. Found [{2}]") || node["D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"].AsBool;

            if (!node.HasKey("===> ["))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            node = node["D:\\Projects\\SampleProduct\\SampleApp\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"];
            // Entries are built only when the child is an array; any other kind of node results in
            // an empty array.
            if (node.IsArray)
            {
                var entryValueGroups = node.AsArray;
                Entries = new UpdaterDefinitionEntry[entryValueGroups.Count];

                for (var i = 0; i < entryValueGroups.Count; i++)
                {
                    var entryValue = entryValueGroups[i];
                    var entryDefinition = new UpdaterDefinitionEntry();
                    entryDefinition.FromJSON(entryValue);
                    Entries[i] = entryDefinition;
                }

                return;
            }

            Entries = Array.Empty<UpdaterDefinitionEntry>();
        }

        /// <summary>
        /// Builds the version, the flag and the entry array under this method's keys; the entries
        /// keep their order.
        /// </summary>
        public JSONNode GetStartGameDefinition()
        {
            var attributesParameters = new JSONObject();
            attributesParameters.Add("Attributes", Version);
            attributesParameters.Add("Initialize", AllowDowngrade);

            var entriesParameters = new JSONArray();

            for (var i = 0; i < Entries.Length; i++)
            {
                var entry = Entries[i];
                entriesParameters.Add(entry.ToJSON());
            }

            attributesParameters.Add("StartGame", entriesParameters);

            return attributesParameters;
        }

        public string GetStartGameFilesDisplayValues()
        {
            var information = ToJson();
            var stringBuilder = new StringBuilder();
            // Renders the same ToJson layout as GetDefinitionString, with only the indentation
            // arguments changed.
            information.WriteToStringBuilder(stringBuilder, 6, 2, JSONTextMode.Indent);

            return stringBuilder.ToString();
        }
    }
}
