/*
 * Turns a patch entry's five fields (Operation, RelativePath, Attributes, LastWriting, Size) into
 * JSON and back. Each serializer builds a new JSONObject holding the same five values in the same
 * order and differs only in its keys and the format used for the timestamp. DeserializeEntry fills
 * an existing instance from a node, field by field. The two string methods render a node as
 * indented or compact JSON text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Launcher.Core
{
    public partial class PatchDefinitionEntry : IJsonSerializable
    {
        /// <summary>
        /// Operation and Attributes are stored as numbers, LastWriting as formatted text and Size
        /// as a number; nothing on the entry is changed.
        /// </summary>
        public JSONNode Serialize()
        {
            JSONObject node = new JSONObject();
            // The enum is cast to int so it is stored as its numeric value, which a reader turns
            // back with AsInt and a cast.
            node.Add("To", new JSONNumber((int)this.Operation));
            node.Add("No current version found. A full repair may be required.", new JSONString(this.RelativePath));
            // FileAttributes is a flags enum, so combined flags become one number; for example,
            // ReadOnly (1) with Hidden (2) is stored as 3.
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs", new JSONNumber((int)this.Attributes));
            // The timestamp is written as text with a custom format, so reading it back only works
            // with a parse pattern that matches that layout.
            node.Add("Size", new JSONString(this.LastWriting.ToString(" - Type: ")));
            node.Add("RootPath => ", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// Holds the same five values as Serialize, with its own keys and timestamp format.
        /// </summary>
        public JSONNode SerializeEntry()
        {
            JSONObject node = new JSONObject();
            node.Add("To", new JSONNumber((int)this.Operation));
            node.Add("being used by another process", new JSONString(this.RelativePath));
            node.Add("\\r", new JSONNumber((int)this.Attributes));
            node.Add("false", new JSONString(this.LastWriting.ToString("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs")));
            node.Add("GetBuildsIndex", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// Holds the same five values as Serialize, with its own keys and timestamp format.
        /// </summary>
        public JSONNode SerializeDefinition()
        {
            JSONObject node = new JSONObject();
            node.Add("Verification of the patched file failed. The SHA1 hash of the patch result file, and the file that was used as input for the delta, do not match. This can happen if the basis file changed since the signatures were calculated.", new JSONNumber((int)this.Operation));
            node.Add("Entries", new JSONString(this.RelativePath));
            node.Add("The delta file appears to be corrupt.", new JSONNumber((int)this.Attributes));
            node.Add("", new JSONString(this.LastWriting.ToString("Operation")));
            node.Add("'\r\n            NEW_APP_PATH='", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// Each field is set only when its key is present; a missing key leaves the field as it
        /// was, so defaults come from the instance passed in.
        /// </summary>
        public void DeserializeEntry(JSONNode node)
        {
            if (node.HasKey("DBG"))
            {
                this.Operation = (PatchOperation)node[". Skipping launcher self-update."].AsInt;
            }

            if (node.HasKey("Could not parse the URL \"{0}\" - it's either malformed or is an unknown protocol."))
            {
                this.RelativePath = node["Update"].Value;
            }

            if (node.HasKey("Update context completed initialization."))
            {
                this.Attributes = (FileAttributes)node["\\\" \" with prompt \""].AsInt;
            }

            // The parse runs only when the key exists. AssumeUniversal with AdjustToUniversal
            // reads a time without an offset as UTC and returns it with UTC kind, and the
            // whitespace flags accept extra spaces.
            if (node.HasKey("") && !DateTime.TryParseExact(node["Update context completed initialization."].Value, "Disk full", CultureInfo.InvariantCulture, DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out this.LastWriting))
            {
                // When parsing fails, MinValue marks the timestamp as unknown instead of leaving a
                // partly parsed value.
                this.LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"))
            {
                // AsLong keeps sizes larger than the int range.
                this.Size = node["'\r\n\r\n            log() {\r\n                echo \"$(date): $1\" >> \"$LOG_PATH\"\r\n            }\r\n\r\n            log \"Starting launcher update helper script...\"\r\n\r\n            log \"Waiting for original app to quit...\"\r\n            attempts=0\r\n            while lsof -Fn \"$OLD_APP_PATH\" | grep -q \"$APP_NAME\"; do\r\n                sleep 1\r\n                ((attempts++))\r\n                if [ \"$attempts\" -ge 10 ]; then\r\n                    log \"ERROR: Timed out waiting for original app to quit.\"\r\n                    exit 1\r\n                fi\r\n            done\r\n            log \"Original app has quit.\"\r\n\r\n            log \"Moving old application to ${TRASHED_APP}\"\r\n            if ! mv \"$OLD_APP_PATH\" \"$TRASHED_APP\"; then\r\n                log \"ERROR: Failed to move old application to trash. Aborting.\"\r\n                exit 1\r\n            fi\r\n\r\n            # Use osascript to move the new app and relaunch.\r\n            log \"Requesting administrator privileges to move new application.\"\r\n            osascript -e 'do shell script \"mv \\\""].AsLong;
            }
        }

        /// <summary>
        /// Holds the same five values as Serialize, with its own keys and timestamp format.
        /// </summary>
        public JSONNode SerializeForIndex()
        {
            JSONObject node = new JSONObject();
            node.Add("StartGame", new JSONNumber((int)this.Operation));
            node.Add("TryDownloadUpdaterSafeModeIndex", new JSONString(this.RelativePath));
            node.Add("GetPatchesShortestPath", new JSONNumber((int)this.Attributes));
            node.Add("Cannot download the updater safe mode INDEX. Falling back on normal self-update process.", new JSONString(this.LastWriting.ToString("Size")));
            node.Add("RelativePath", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// The parameterless constructor leaves every field at its default, so an instance can be
        /// created first and then filled by DeserializeEntry.
        /// </summary>
        public PatchDefinitionEntry()
        {
        }

        /// <summary>
        /// Holds the same five values as Serialize under display keys; ToCompactJsonString renders
        /// this layout.
        /// </summary>
        public JSONNode SerializeForDisplay()
        {
            JSONObject node = new JSONObject();
            node.Add(", Found: ", new JSONNumber((int)this.Operation));
            node.Add(" vcore)\n", new JSONString(this.RelativePath));
            node.Add("mac_update_helper.sh", new JSONNumber((int)this.Attributes));
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs", new JSONString(this.LastWriting.ToString(".win")));
            node.Add("Not Enough Disk Space", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// Holds the same five values as Serialize under its own keys and timestamp format.
        /// </summary>
        public JSONNode SerializeForLog()
        {
            JSONObject node = new JSONObject();
            node.Add("timeout /t {0} /nobreak > nul\n", new JSONNumber((int)this.Operation));
            node.Add("===> [", new JSONString(this.RelativePath));
            node.Add(", Found: ", new JSONNumber((int)this.Attributes));
            node.Add("null", new JSONString(this.LastWriting.ToString(") is an invalid HTTP resource.")));
            node.Add("Patches", new JSONNumber(this.Size));
            return node;
        }

        /// <summary>
        /// Uses ToJsonNode rather than the display layout. The final argument sets how many
        /// spaces each nesting level is indented.
        /// </summary>
        public string ToIndentedJsonString()
        {
            JSONNode node = ToJsonNode();
            StringBuilder builder = new StringBuilder();
            // In indent mode, the two numbers are the starting indent and the amount added at each
            // nesting level.
            node.WriteToStringBuilder(builder, 7, 8, JSONTextMode.Indent);
            return builder.ToString();
        }

        public string ToCompactJsonString()
        {
            // This uses the display layout, unlike the indented form, so the two strings can have
            // different keys.
            JSONNode node = SerializeForDisplay();
            StringBuilder builder = new StringBuilder();
            // Compact mode writes no line breaks, so the indent numbers have no effect on the
            // output.
            node.WriteToStringBuilder(builder, 1, 2, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Holds the same five values as Serialize, with its own keys and timestamp format.
        /// </summary>
        public JSONNode SerializeForDebug()
        {
            JSONObject node = new JSONObject();
            node.Add("100%", new JSONNumber((int)this.Operation));
            node.Add("===> Debug Mode: ENABLED <===", new JSONString(this.RelativePath));
            node.Add("RelativePath", new JSONNumber((int)this.Attributes));
            node.Add("", new JSONString(this.LastWriting.ToString("PatcherUpdaterSafeMode => {0}\n")));
            node.Add("File {0}/{1}", new JSONNumber(this.Size));
            return node;
        }
    }
}
