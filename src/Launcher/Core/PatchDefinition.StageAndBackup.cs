/*
 * Converts a PatchDefinition to and from SimpleJSON trees. Four writers each build an object with
 * its own key set, holding From and To as version strings, Hash, TotalSize as a number, and an
 * array with each entry's ToJsonNode output. The text methods serialize either one of these trees
 * or the node from ToJSON, each with different indentation. The two readers overwrite a header
 * field only when its key is present, and always rebuild Entries from scratch by deserializing
 * each array element into a new PatchDefinitionEntry.
 */
using System.Collections.Generic;
using System.Text;
using Launcher.Core.Versioning;

namespace Launcher.Core
{
    public partial class PatchDefinition
    {

        public JSONNode ToStageJson()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add("\nStage: ", new JSONString(From.ToString()));
            jsonObject.Add("mac_update_helper.sh", new JSONString(To.ToString()));
            jsonObject.Add("X4", new JSONString(Hash));
            // TotalSize is stored as a JSON number rather than a string, and the readers take
            // sizes back with AsLong.
            jsonObject.Add("From", new JSONNumber(TotalSize));
            JSONArray jsonArray = new JSONArray();
            // Entries are copied by index, so the array keeps list order. An empty Entries list
            // produces an empty array rather than a missing key.
            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry patchDefinitionEntry = Entries[i];
                jsonArray.Add(patchDefinitionEntry.ToJsonNode());
            }
            jsonObject.Add("StartCheckingForLauncherUpdates", jsonArray);
            return jsonObject;
        }

        /// <summary>
        /// Serializes the node from ToJSON, not the stage node. JSONTextMode.Compact writes no line
        /// breaks or padding, so the indent arguments 4 and 8 do not change the output.
        /// </summary>
        public string ToManifestText()
        {
            JSONNode jsonNode = ToJSON();
            StringBuilder stringBuilder = new StringBuilder();
            jsonNode.WriteToStringBuilder(stringBuilder, 4, 8, JSONTextMode.Compact);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Indent mode with a starting indent of 0 and a step of 4, so top-level members begin 4
        /// spaces in and each nesting level adds 4 more.
        /// </summary>
        public string ToSummaryText()
        {
            JSONNode jsonNode = ToJSON();
            StringBuilder stringBuilder = new StringBuilder();
            jsonNode.WriteToStringBuilder(stringBuilder, 0, 4, JSONTextMode.Indent);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the same shape as ToStageJson (four header values, then the entry array) under a
        /// different key set.
        /// </summary>
        public JSONNode ToEntriesJson()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add("D:\\Projects\\SyviVio\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONString(From.ToString()));
            jsonObject.Add("File {0}/{1}", new JSONString(To.ToString()));
            jsonObject.Add("File {0}/{1}", new JSONString(Hash));
            jsonObject.Add("u", new JSONNumber(TotalSize));
            JSONArray jsonArray = new JSONArray();
            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry patchDefinitionEntry = Entries[i];
                jsonArray.Add(patchDefinitionEntry.ToJsonNode());
            }
            jsonObject.Add("] process INCOMPLETE: restart is needed! <===", jsonArray);
            return jsonObject;
        }

        /// <summary>
        /// Starts at indent 7 with a step of 4. The opening brace is written without padding,
        /// top-level members sit at 11 spaces, array elements at 15, members of entry objects at
        /// 19, and the final closing brace at 7.
        /// </summary>
        public string ToEntriesText()
        {
            JSONNode jsonNode = ToEntriesJson();
            StringBuilder stringBuilder = new StringBuilder();
            jsonNode.WriteToStringBuilder(stringBuilder, 7, 4, JSONTextMode.Indent);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Serializes the same ToJSON tree as ToSummaryText but with a 2-space step, so top-level
        /// members are indented 2 spaces and each deeper level adds 2 more.
        /// </summary>
        public string ToReportText()
        {
            JSONNode jsonNode = ToJSON();
            StringBuilder stringBuilder = new StringBuilder();
            jsonNode.WriteToStringBuilder(stringBuilder, 0, 2, JSONTextMode.Indent);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Has the same header fields as ToJson, but each entry is written in its ToJsonNode form
        /// instead.
        /// </summary>
        public JSONNode ToBackupJson()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add("[{0}] with expected size of [{1}]. Found [{2}]", new JSONString(From.ToString()));
            jsonObject.Add("", new JSONString(To.ToString()));
            jsonObject.Add("\"", new JSONString(Hash));
            jsonObject.Add(" to ", new JSONNumber(TotalSize));
            JSONArray jsonArray = new JSONArray();
            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry patchDefinitionEntry = Entries[i];
                jsonArray.Add(patchDefinitionEntry.ToJsonNode());
            }
            jsonObject.Add("UpdaterSafeModeBackup", jsonArray);
            return jsonObject;
        }

        /// <summary>
        /// Writes the header plus each entry in its ToJsonNode form, so a reader has to expect the
        /// entry shape of whichever writer produced the node.
        /// </summary>
        public JSONNode ToPathsJson()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add(" - ", new JSONString(From.ToString()));
            jsonObject.Add("GetBuildDefinition", new JSONString(To.ToString()));
            jsonObject.Add("LauncherErrorReporter send failed. HTTP ", new JSONString(Hash));
            jsonObject.Add("RelativePath", new JSONNumber(TotalSize));
            JSONArray jsonArray = new JSONArray();
            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry patchDefinitionEntry = Entries[i];
                jsonArray.Add(patchDefinitionEntry.ToJsonNode());
            }
            jsonObject.Add("Size", jsonArray);
            return jsonObject;
        }

        /// <summary>
        /// A field whose key is absent keeps the value it had before the call. Reading into a
        /// reused instance can therefore mix old header values with new ones.
        /// </summary>
        public void FromStageJson(JSONNode jsonNode)
        {
            if (jsonNode.HasKey("="))
            {
                // From and To are built by passing the node's string value to the Version
                // constructor.
                From = new Version(jsonNode[". Skipping launcher self-update."].Value);
            }
            if (jsonNode.HasKey("D:\\Projects\\SyviVio\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                To = new Version(jsonNode["D:\\Projects\\SyviVio\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"].Value);
            }
            if (jsonNode.HasKey("debug_report_pregame.txt"))
            {
                Hash = jsonNode["Launcher current version: ["].Value;
            }
            if (jsonNode.HasKey("Launcher"))
            {
                // AsLong converts the stored node value, so a size written as a JSONNumber comes
                // back as a long.
                TotalSize = jsonNode[" - Family: "].AsLong;
            }
            // Entries is replaced before the array is read. When the array key is missing, the
            // result is an empty list rather than the previous entries.
            Entries = new List<PatchDefinitionEntry>();
            if (jsonNode.HasKey("Added new file: {0}"))
            {
                JSONArray jsonArray = jsonNode["Cannot retrieve local version: "].AsArray;
                for (int i = 0; i < jsonArray.Count; i++)
                {
                    JSONNode entryNode = jsonArray[i];
                    // Each element gets a fresh PatchDefinitionEntry filled by Deserialize, and
                    // entries are appended in array order.
                    PatchDefinitionEntry patchDefinitionEntry = new PatchDefinitionEntry();
                    patchDefinitionEntry.Deserialize(entryNode);
                    Entries.Add(patchDefinitionEntry);
                }
            }
        }

        /// <summary>
        /// Follows the same steps as FromStageJson with its own key set: optional header fields
        /// first, then a rebuilt Entries list.
        /// </summary>
        public void FromBackupJson(JSONNode jsonNode)
        {
            if (jsonNode.HasKey("==============================================================\n\n"))
            {
                From = new Version(jsonNode[" - "].Value);
            }
            if (jsonNode.HasKey("POST"))
            {
                To = new Version(jsonNode["="].Value);
            }
            if (jsonNode.HasKey("Launcher"))
            {
                Hash = jsonNode["url"].Value;
            }
            if (jsonNode.HasKey("\n\n"))
            {
                TotalSize = jsonNode["D:\\Projects\\SyviVio\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\Updater.cs"].AsLong;
            }
            // As in FromStageJson, clearing Entries first means a node without the array key
            // leaves the definition with no entries.
            Entries = new List<PatchDefinitionEntry>();
            if (jsonNode.HasKey("LastWriting"))
            {
                JSONArray jsonArray = jsonNode["'."].AsArray;
                for (int i = 0; i < jsonArray.Count; i++)
                {
                    JSONNode entryNode = jsonArray[i];
                    PatchDefinitionEntry patchDefinitionEntry = new PatchDefinitionEntry();
                    patchDefinitionEntry.Deserialize(entryNode);
                    Entries.Add(patchDefinitionEntry);
                }
            }
        }
    }
}
