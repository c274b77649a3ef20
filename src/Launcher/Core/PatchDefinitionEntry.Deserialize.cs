/*
 * Reads and writes a patch entry's five fields (Operation, RelativePath, Attributes, LastWriting
 * and Size) as SimpleJSON nodes and as text. The Deserialize methods update the entry in place and
 * copy a field only when the node has the key they test, so absent keys leave the current value
 * untouched. Enum fields travel as integers and are cast back on reading. The Serialize methods
 * build a new JSONObject holding all five values. The ToJsonText methods turn a node from
 * ToJsonNode or SerializeVariant2 into a string through WriteToStringBuilder, and they vary in
 * their indent arguments and text mode.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Launcher.Core
{
    public partial class PatchDefinitionEntry
    {
        /// <summary>
        /// Each block tests one key and then reads the value under the key given to the indexer. An
        /// empty node changes no field.
        /// </summary>
        public void DeserializeVariant1(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
            {
                // The AsInt result is cast straight to PatchOperation, so an integer with no
                // matching enum member is still stored without error.
                Operation = (PatchOperation)node["EnsureExecutePrivileges"].AsInt;
            }

            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"))
            {
                RelativePath = node["Starting GalsaRix Virtual"].Value;
            }

            if (node.HasKey("'\r\n\r\n            log \"Update process finished.\"\r\n\r\n            exit 0\r\n            "))
            {
                Attributes = (FileAttributes)node["*"].AsInt;
            }

            // The && order matters here. TryParseExact runs only when the key is present, so a
            // missing key leaves LastWriting as it was, while a present but unparsable value ends
            // as DateTime.MinValue. AssumeUniversal treats text without an offset as UTC, and
            // NoCurrentDateDefault gives time-only text the default date instead of today's.
            if (node.HasKey("File {0}/{1}") && !DateTime.TryParseExact(node["RollbackSafeModeUpdate"].Value,
                "To", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AllowTrailingWhite,
                out LastWriting))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("path"))
            {
                // AsLong fills Size, the one 64-bit field, so sizes beyond int range fit.
                Size = node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs"].AsLong;
            }
        }

        /// <summary>
        /// Same guarded pattern as DeserializeVariant1 with different keys and parse styles.
        /// </summary>
        public void DeserializeVariant2(JSONNode node)
        {
            if (node.HasKey("Updated file: {0}"))
            {
                Operation = (PatchOperation)node["Deleting old file: "].AsInt;
            }

            if (node.HasKey("The URL "))
            {
                RelativePath = node["\\r"].Value;
            }

            if (node.HasKey("To"))
            {
                Attributes = (FileAttributes)node["DebugMode"].AsInt;
            }

            // AdjustToUniversal converts any parsed offset to UTC. Without AllowTrailingWhite,
            // trailing spaces make the parse fail and LastWriting becomes MinValue.
            if (node.HasKey("Cannot decompress the SAFE MODE archive.") && !DateTime.TryParseExact(node["hyper-v"].Value,
                "Downloading single file: ", CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.NoCurrentDateDefault, out LastWriting))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("\\\" \\\""))
            {
                Size = node["*/*"].AsLong;
            }
        }

        /// <summary>
        /// Writes every field with no condition. Enums become numbers and LastWriting becomes text
        /// in the given custom format. JSONNumber holds a double, so a Size above 2^53 loses
        /// precision: 9007199254740993 is stored as 9007199254740992.
        /// </summary>
        public JSONNode SerializeVariant1()
        {
            var node = new JSONObject();
            node.Add("\n", new JSONNumber((int)Operation));
            node.Add("Attributes", new JSONString(RelativePath));
            node.Add("HandleBundleUpdate", new JSONNumber((int)Attributes));
            node.Add("Update", new JSONString(LastWriting.ToString("LastWriting")));
            node.Add("Cannot decompress the SAFE MODE archive.", new JSONNumber(Size));
            return node;
        }

        /// <summary>
        /// In Compact mode SimpleJSON writes no line breaks or indentation, so the 8 and 5 do not
        /// change the output.
        /// </summary>
        public string ToJsonText1()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 8, 5, JSONTextMode.Compact);
            return sb.ToString();
        }

        public string ToJsonText2()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 4, 8, JSONTextMode.Compact);
            return sb.ToString();
        }

        public string ToJsonText3()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            // In Indent mode each member is written at the start indent plus the increment, which
            // is 1 + 5 = 6 spaces, and the closing brace at 1 space.
            node.WriteToStringBuilder(sb, 1, 5, JSONTextMode.Indent);
            return sb.ToString();
        }

        public string ToJsonText4()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            // Members are indented 1 + 2 = 3 spaces.
            node.WriteToStringBuilder(sb, 1, 2, JSONTextMode.Indent);
            return sb.ToString();
        }

        /// <summary>
        /// Guarded like the other readers. Its date styles differ: AssumeLocal reads text with no
        /// offset as local time, and AdjustToUniversal then shifts it to UTC.
        /// </summary>
        public void DeserializeVariant3(JSONNode node)
        {
            if (node.HasKey("Updating file: {0}"))
            {
                Operation = (PatchOperation)node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Launcher.cs"].AsInt;
            }

            if (node.HasKey(" have been replaced."))
            {
                RelativePath = node["*"].Value;
            }

            if (node.HasKey("Entries"))
            {
                Attributes = (FileAttributes)node["pro"].AsInt;
            }

            if (node.HasKey("The available disk space is -1, which is an invalid value. Probably this feature is not supported by your OS. Proceeding anyway...") && !DateTime.TryParseExact(node["="].Value,
                "Chunk size cannot be less than {0}", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AllowInnerWhite, out LastWriting))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"))
            {
                Size = node["Unable to parse launcher version for comparison (remote=["].AsLong;
            }
        }

        /// <summary>
        /// Reads each field from the key named after it. An entry written with those key names
        /// round-trips through this method.
        /// </summary>
        public void Deserialize(JSONNode node)
        {
            if (node.HasKey("Operation"))
            {
                Operation = (PatchOperation)node["Operation"].AsInt;
            }

            if (node.HasKey("RelativePath"))
            {
                RelativePath = node["RelativePath"].Value;
            }

            if (node.HasKey("Attributes"))
            {
                Attributes = (FileAttributes)node["Attributes"].AsInt;
            }

            // "u" is the universal sortable pattern, whose text ends in Z. AdjustToUniversal keeps
            // the result in UTC. Any other shape of text yields MinValue.
            if (node.HasKey("LastWriting") && !DateTime.TryParseExact(node["LastWriting"].Value,
                "u", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out LastWriting))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("Size"))
            {
                // Size keeps its old value when the key is absent, so callers that reuse an entry
                // must reset it themselves.
                Size = node["Size"].AsLong;
            }
        }

        public string ToJsonText5()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            // Members are indented 2 + 1 = 3 spaces.
            node.WriteToStringBuilder(sb, 2, 1, JSONTextMode.Indent);
            return sb.ToString();
        }

        public string ToJsonText6()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 6, 4, JSONTextMode.Compact);
            return sb.ToString();
        }

        public string ToJsonText7()
        {
            // Starts from SerializeVariant2 instead of ToJsonNode, so its output carries that
            // method's keys and date format.
            var node = SerializeVariant2();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 5, 6, JSONTextMode.Compact);
            return sb.ToString();
        }

        public string ToJsonText8()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            node.WriteToStringBuilder(sb, 7, 4, JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Builds a fresh object on each call with the same value types as SerializeVariant1 and
        /// different key strings.
        /// </summary>
        public JSONNode SerializeVariant2()
        {
            var node = new JSONObject();
            node.Add("], local=[", new JSONNumber((int)Operation));
            node.Add("pro", new JSONString(RelativePath));
            node.Add("SetCurrentVersion", new JSONNumber((int)Attributes));
            node.Add("Error trying to save file \"{0}\": {1}", new JSONString(LastWriting.ToString("timeout /t {0} /nobreak > nul\n")));
            node.Add("Chunk size cannot be exceed {0}", new JSONNumber(Size));
            return node;
        }

        /// <summary>
        /// Uses the same value conversions as the other Serialize methods: enums as integers,
        /// LastWriting as formatted text, Size as a double-backed number.
        /// </summary>
        public JSONNode SerializeVariant3()
        {
            var node = new JSONObject();
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONNumber((int)Operation));
            node.Add("=", new JSONString(RelativePath));
            node.Add("Entries", new JSONNumber((int)Attributes));
            node.Add("'\r\n\r\n            log() {\r\n                echo \"$(date): $1\" >> \"$LOG_PATH\"\r\n            }\r\n\r\n            log \"Starting launcher update helper script...\"\r\n\r\n            log \"Waiting for original app to quit...\"\r\n            attempts=0\r\n            while lsof -Fn \"$OLD_APP_PATH\" | grep -q \"$APP_NAME\"; do\r\n                sleep 1\r\n                ((attempts++))\r\n                if [ \"$attempts\" -ge 10 ]; then\r\n                    log \"ERROR: Timed out waiting for original app to quit.\"\r\n                    exit 1\r\n                fi\r\n            done\r\n            log \"Original app has quit.\"\r\n\r\n            log \"Moving old application to ${TRASHED_APP}\"\r\n            if ! mv \"$OLD_APP_PATH\" \"$TRASHED_APP\"; then\r\n                log \"ERROR: Failed to move old application to trash. Aborting.\"\r\n                exit 1\r\n            fi\r\n\r\n            # Use osascript to move the new app and relaunch.\r\n            log \"Requesting administrator privileges to move new application.\"\r\n            osascript -e 'do shell script \"mv \\\"", new JSONString(LastWriting.ToString("Entries")));
            node.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs", new JSONNumber(Size));
            return node;
        }

        public string ToJsonText9()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            // Compact output, so the 3 and 1 add no indentation.
            node.WriteToStringBuilder(sb, 3, 1, JSONTextMode.Compact);
            return sb.ToString();
        }

        public string ToJsonText10()
        {
            var node = ToJsonNode();
            var sb = new StringBuilder();
            // The widest layout: members at 8 + 8 = 16 spaces and the closing brace at 8.
            node.WriteToStringBuilder(sb, 8, 8, JSONTextMode.Indent);
            return sb.ToString();
        }
    }
}
