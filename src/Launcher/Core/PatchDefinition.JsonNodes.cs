/*
 * Converts a patch definition, made of a from-version, a to-version, a hash, a total size and an
 * ordered list of entries, to and from JSON nodes. Three readers fill the fields from a node, and
 * each entry is delegated to PatchDefinitionEntry.Deserialize. Five builders emit a JSONObject
 * with four scalar members plus one array built from the entries' own nodes. Four string writers
 * turn a node into compact text: three take their node from ToJSON and one from MakeNode. Builders
 * need From, To and Entries set beforehand, either by a reader or by the caller.
 */
using System.Collections.Generic;
using System.Text;
using Launcher.Core.Versioning;

namespace Launcher.Core
{
    public partial class PatchDefinition : IJsonSerializable
    {
        /// <summary>
        /// Fills the fields from a parsed node. Each scalar is guarded by its own key test, so a
        /// node that lacks a key leaves that field with whatever value it already had.
        /// </summary>
        public void LoadFrom(JSONNode node)
        {
            if (node.HasKey("Attributes"))
            {
                // The version text is handed to the Versioning Version constructor; what happens
                // on malformed text is up to that type.
                From = new Version(node["desktop.ini"].Value);
            }

            if (node.HasKey("Unable to start the application {0}. Reason: {1}"))
            {
                To = new Version(node["\nType: "].Value);
            }

            if (node.HasKey("Update"))
            {
                Hash = node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"].Value;
            }

            if (node.HasKey("00"))
            {
                // AsLong turns the node's value into the 64-bit size.
                TotalSize = node["\\n"].AsLong;
            }

            // Entries is replaced before the array check, so entries from an earlier load are
            // dropped even when the node has no array; in that case Entries ends up empty, not
            // null.
            Entries = new List<PatchDefinitionEntry>();

            if (node.HasKey("Initialize"))
            {
                // The loop below walks the array by index and adds entries in array order; an
                // empty array gives an empty list.
                JSONArray entries = node["Size"].AsArray;

                for (int i = 0; i < entries.Count; i++)
                {
                    JSONNode entryNode = entries[i];

                    // Each array element gets its own fresh entry object, filled by the entry's
                    // own Deserialize, and Entries keeps the array's order.
                    PatchDefinitionEntry e = new PatchDefinitionEntry();
                    e.Deserialize(entryNode);
                    Entries.Add(e);
                }
            }
        }

        /// <summary>
        /// Builds a new object node from the current fields. From and To are turned into text
        /// through ToString, so both must be non-null or the call throws before any member is
        /// added.
        /// </summary>
        public JSONNode BuildNode()
        {
            JSONObject writer = new JSONObject();
            writer.Add(".", new JSONString(From.ToString()));
            writer.Add("Launcher update SAFE MODE: ENABLED", new JSONString(To.ToString()));
            writer.Add("'.", new JSONString(Hash));
            // TotalSize is written as a numeric node rather than as text.
            writer.Add("Context is set to dirty: updater restart required. The files ", new JSONNumber(TotalSize));

            JSONArray list = new JSONArray();

            // Each entry turns itself into a node through ToJsonNode, and the array keeps the
            // order of Entries.
            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry entry = Entries[i];
                list.Add(entry.ToJsonNode());
            }

            // The array is added last, after the four scalar members.
            writer.Add("'\r\n            NEW_APP_PATH='", list);

            return writer;
        }

        /// <summary>
        /// Takes its node from ToJSON, not from a builder in this file, and writes it in compact
        /// mode into a fresh StringBuilder.
        /// </summary>
        public string ToJsonString()
        {
            JSONNode node = ToJSON();
            StringBuilder text = new StringBuilder();
            node.WriteToStringBuilder(text, 5, 1, JSONTextMode.Compact);
            return text.ToString();
        }

        /// <summary>
        /// Same read pattern as LoadFrom: guarded scalar reads, then a rebuilt Entries list filled
        /// in array order from the entries' own Deserialize.
        /// </summary>
        public void ReadFrom(JSONNode node)
        {
            if (node.HasKey("Pending update!"))
            {
                From = new Version(node["Downloading file: "].Value);
            }

            if (node.HasKey("\nLauncherPath => "))
            {
                To = new Version(node["\nRemote URL => "].Value);
            }

            if (node.HasKey("Starting GalsaRix Virtual"))
            {
                Hash = node["Safe Mode file lock found. Deleting it and exiting Safe Mode."].Value;
            }

            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                TotalSize = node["PatcherUpdaterSafeMode"].AsLong;
            }

            // Resetting here means a second ReadFrom on the same object never appends to earlier
            // entries.
            Entries = new List<PatchDefinitionEntry>();

            if (node.HasKey("Entries"))
            {
                JSONArray entries = node["===> ["].AsArray;

                for (int i = 0; i < entries.Count; i++)
                {
                    JSONNode entryNode = entries[i];

                    PatchDefinitionEntry e = new PatchDefinitionEntry();
                    e.Deserialize(entryNode);
                    Entries.Add(e);
                }
            }
        }

        /// <summary>
        /// Same steps as ToJsonString; only the two integer arguments passed to
        /// WriteToStringBuilder differ.
        /// </summary>
        public string ToJson()
        {
            JSONNode node = ToJSON();
            StringBuilder text = new StringBuilder();
            node.WriteToStringBuilder(text, 2, 2, JSONTextMode.Compact);
            return text.ToString();
        }

        /// <summary>
        /// Same shape as BuildNode: four scalar members from From, To, Hash and TotalSize, then an
        /// array of ToJsonNode results in Entries order.
        /// </summary>
        public JSONNode CreateNode()
        {
            JSONObject writer = new JSONObject();
            writer.Add("])", new JSONString(From.ToString()));
            writer.Add("GPU: ", new JSONString(To.ToString()));
            writer.Add("The signature file uses a newer file format than this program can handle.", new JSONString(Hash));
            writer.Add("Found {0} applicable updates.", new JSONNumber(TotalSize));

            JSONArray list = new JSONArray();

            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry entry = Entries[i];
                list.Add(entry.ToJsonNode());
            }

            writer.Add(", Found: ", list);

            return writer;
        }

        /// <summary>
        /// A third ToJSON-based writer, again differing only in the integer arguments to
        /// WriteToStringBuilder.
        /// </summary>
        public string ToJsonText()
        {
            JSONNode node = ToJSON();
            StringBuilder text = new StringBuilder();
            node.WriteToStringBuilder(text, 2, 1, JSONTextMode.Compact);
            return text.ToString();
        }

        /// <summary>
        /// Leaves every field at its default, so Entries is null until a reader runs or the caller
        /// assigns it, and builders would throw on it.
        /// </summary>
        public PatchDefinition()
        {
        }

        /// <summary>
        /// Unlike the other builders, this one gets each entry's node from Serialize rather than
        /// ToJsonNode; ToCompactJson depends on this method.
        /// </summary>
        public JSONNode MakeNode()
        {
            JSONObject writer = new JSONObject();
            writer.Add("Update", new JSONString(From.ToString()));
            writer.Add("] cannot be moved back. There is a high chance that the Launcher is now corrupted and you need to re-download it from scratch.", new JSONString(To.ToString()));
            writer.Add(" is not valid.", new JSONString(Hash));
            writer.Add("StartCheckingForLauncherUpdates", new JSONNumber(TotalSize));

            JSONArray list = new JSONArray();

            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry entry = Entries[i];
                list.Add(entry.Serialize());
            }

            // With no entries, the member is still written, holding an empty array.
            writer.Add("Size", list);

            return writer;
        }

        /// <summary>
        /// Same layout as BuildNode: versions and hash as strings, the size as a number, and
        /// entries through ToJsonNode.
        /// </summary>
        public JSONNode ComposeNode()
        {
            JSONObject writer = new JSONObject();
            writer.Add("Updating process failed!", new JSONString(From.ToString()));
            writer.Add(" ", new JSONString(To.ToString()));
            writer.Add("v", new JSONString(Hash));
            writer.Add("Entries", new JSONNumber(TotalSize));

            JSONArray list = new JSONArray();

            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry entry = Entries[i];
                list.Add(entry.ToJsonNode());
            }

            writer.Add(".", list);

            return writer;
        }

        /// <summary>
        /// One more builder with the same four-scalars-then-array layout and the same need for
        /// non-null From, To and Entries.
        /// </summary>
        public JSONNode BuildFullNode()
        {
            JSONObject writer = new JSONObject();
            writer.Add("Size", new JSONString(From.ToString()));
            writer.Add("Processor: ", new JSONString(To.ToString()));
            writer.Add("path", new JSONString(Hash));
            writer.Add("Adding new file: {0}", new JSONNumber(TotalSize));

            JSONArray list = new JSONArray();

            for (int i = 0; i < Entries.Count; i++)
            {
                PatchDefinitionEntry entry = Entries[i];
                list.Add(entry.ToJsonNode());
            }

            writer.Add("LauncherError\nFatal: ", list);

            return writer;
        }

        /// <summary>
        /// Reads the same fields through each entry's Deserialize. A missing key leaves the field
        /// untouched, and Entries is always rebuilt.
        /// </summary>
        public void ParseFrom(JSONNode node)
        {
            if (node.HasKey("Entries"))
            {
                From = new Version(node["Not Enough Disk Space"].Value);
            }

            if (node.HasKey(""))
            {
                To = new Version(node["patch_tmp_safemode_lock"].Value);
            }

            if (node.HasKey("Update Failed"))
            {
                Hash = node["StartJobs"].Value;
            }

            if (node.HasKey("'\r\n\r\n            log() {\r\n                echo \"$(date): $1\" >> \"$LOG_PATH\"\r\n            }\r\n\r\n            log \"Starting launcher update helper script...\"\r\n\r\n            log \"Waiting for original app to quit...\"\r\n            attempts=0\r\n            while lsof -Fn \"$OLD_APP_PATH\" | grep -q \"$APP_NAME\"; do\r\n                sleep 1\r\n                ((attempts++))\r\n                if [ \"$attempts\" -ge 10 ]; then\r\n                    log \"ERROR: Timed out waiting for original app to quit.\"\r\n                    exit 1\r\n                fi\r\n            done\r\n            log \"Original app has quit.\"\r\n\r\n            log \"Moving old application to ${TRASHED_APP}\"\r\n            if ! mv \"$OLD_APP_PATH\" \"$TRASHED_APP\"; then\r\n                log \"ERROR: Failed to move old application to trash. Aborting.\"\r\n                exit 1\r\n            fi\r\n\r\n            # Use osascript to move the new app and relaunch.\r\n            log \"Requesting administrator privileges to move new application.\"\r\n            osascript -e 'do shell script \"mv \\\""))
            {
                TotalSize = node["==============================================================\n\n"].AsLong;
            }

            // As in the other readers, the list is recreated before the array test, so the result
            // never mixes old and new entries.
            Entries = new List<PatchDefinitionEntry>();

            if (node.HasKey("HandleBundleUpdate"))
            {
                JSONArray entries = node["\nRemote URL => "].AsArray;

                for (int i = 0; i < entries.Count; i++)
                {
                    JSONNode entryNode = entries[i];

                    PatchDefinitionEntry e = new PatchDefinitionEntry();
                    e.Deserialize(entryNode);
                    Entries.Add(e);
                }
            }
        }

        /// <summary>
        /// The only string writer here that skips ToJSON and builds its node with MakeNode, so its
        /// entries come from Serialize.
        /// </summary>
        public string ToCompactJson()
        {
            JSONNode node = MakeNode();
            StringBuilder text = new StringBuilder();
            // The text is written in compact mode; the two integers are WriteToStringBuilder's
            // indentation arguments.
            node.WriteToStringBuilder(text, 8, 5, JSONTextMode.Compact);
            return text.ToString();
        }
    }
}
