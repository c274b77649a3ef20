/*
 * Holds one manifest entry (an operation, a relative path, file attributes, a last-write time and
 * a size) and converts it to and from SimpleJSON-style nodes. Two writer methods build a new
 * JSONObject holding all five fields, each under its own set of keys. Four reader methods take a
 * node and assign a field only when the key they check is present, so fields that aren't matched
 * keep whatever the instance already held. The string helpers render the node returned by
 * ToJsonNode, either compact or indented.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Launcher.Core
{
    /// <summary>
    /// Class that represents an entry in the patch definition manifest.
    /// </summary>
    [Serializable]
    public partial class PatchDefinitionEntry : IJsonSerializable
    {
        /// <summary>
        /// Written as its integer value; readers cast any integer back, including ones that match
        /// no named PatchOperation member.
        /// </summary>
        public PatchOperation Operation;
        public string RelativePath;
        /// <summary>
        /// Stored in JSON as the integer form of the flag bits, so a combination such as ReadOnly
        /// plus Hidden round-trips as one number.
        /// </summary>
        public FileAttributes Attributes;
        /// <summary>
        /// Readers set this to DateTime.MinValue when they find the date key but the text does not
        /// match the expected pattern.
        /// </summary>
        public DateTime LastWriting;
        /// <summary>
        /// Goes out through JSONNumber, which holds a double, so sizes above 2^53 bytes are no
        /// longer exact after a round trip.
        /// </summary>
        public long Size;

        /// <summary>
        /// Builds a new object on each call, and nothing in the instance is changed.
        /// </summary>
        public JSONNode ToJson()
        {
            JSONObject json = new JSONObject();
            json.Add("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs", new JSONNumber((int)Operation));
            json.Add("HandleBundleUpdate", new JSONString(RelativePath));
            json.Add("IsUpdateAvailable", new JSONNumber((int)Attributes));
            // No format provider is passed, so the current culture applies to any
            // culture-sensitive parts of the pattern; readers parse with InvariantCulture.
            json.Add("mac_update_helper.sh", new JSONString(LastWriting.ToString("\\\" \" with prompt \"")));
            json.Add("The following files are not valid after validation: ", new JSONNumber(Size));
            return json;
        }

        /// <summary>
        /// Serializes the node from ToJsonNode in compact mode, so no line breaks are written and
        /// the indent arguments have no visible effect.
        /// </summary>
        public string ToJsonString()
        {
            JSONNode node = ToJsonNode();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 7, 0, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Each field is assigned only when its key is present, so calling this on a fresh instance
        /// leaves absent fields at their defaults (0, null, MinValue).
        /// </summary>
        public void FromJson(JSONNode node)
        {
            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"))
            {
                Operation = (PatchOperation)node["u"].AsInt;
            }

            if (node.HasKey("All retries have been tried for "))
            {
                RelativePath = node["mainswitch"].Value;
            }

            if (node.HasKey("Downloading file: "))
            {
                Attributes = (FileAttributes)node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\SmartDownloader.cs"].AsInt;
            }

            // Because of the short-circuit &&, when the key is missing TryParseExact never runs
            // and LastWriting keeps its previous value.
            if (node.HasKey("BravoZo") && !DateTime.TryParseExact(
                node["[{0}] [{1}] [{2}::{3}@{4}] {5}"].Value,
                ".zip",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                out LastWriting
            ))
            {
                // TryParseExact already outputs MinValue when it fails; this line states the
                // fallback outright.
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("==============================================================\n"))
            {
                Size = node["] process INCOMPLETE: restart is needed! <==="].AsLong;
            }
        }

        /// <summary>
        /// Puts the same five values as ToJson into a new object, but under different keys and a
        /// different date pattern.
        /// </summary>
        public JSONNode ToJsonObject()
        {
            JSONObject json = new JSONObject();
            json.Add(", Found: ", new JSONNumber((int)Operation));
            json.Add("IsUpdateAvailable", new JSONString(RelativePath));
            json.Add("Unable to read launcher log snapshot: ", new JSONNumber((int)Attributes));
            json.Add("The disk ran out of space while writing files.\n\nPlease free up some disk space and try again.", new JSONString(LastWriting.ToString("Version")));
            json.Add("StartGame", new JSONNumber(Size));
            return json;
        }

        /// <summary>
        /// Like FromJson, but NoCurrentDateDefault makes time-only text fall on 0001-01-01 rather
        /// than today's date.
        /// </summary>
        public void ReadJson(JSONNode node)
        {
            if (node.HasKey("MB - Shader: "))
            {
                Operation = (PatchOperation)node["Current version file cannot be read. Error: "].AsInt;
            }

            if (node.HasKey("100%"))
            {
                RelativePath = node["UpdateRestartNeeded"].Value;
            }

            if (node.HasKey("\nLauncherPath => "))
            {
                Attributes = (FileAttributes)node["*/*"].AsInt;
            }

            if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs") && !DateTime.TryParseExact(
                node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.cs"].Value,
                "chmod",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault,
                out LastWriting
            ))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("2.6.3"))
            {
                Size = node["macOS Updater: Decompressed folder does not contain .app bundle '"].AsLong;
            }
        }

        /// <summary>
        /// Same pattern of conditional assignment; a missing key here also leaves the field
        /// untouched.
        /// </summary>
        public void LoadJson(JSONNode node)
        {
            if (node.HasKey("."))
            {
                Operation = (PatchOperation)node["PatcherUpdater.IsUpdateAvailable"].AsInt;
            }

            if (node.HasKey("The URL "))
            {
                RelativePath = node["[{0}] with expected size of [{1}]. Found [{2}]"].Value;
            }

            if (node.HasKey("Creating chunk map"))
            {
                Attributes = (FileAttributes)node["System Memory: "].AsInt;
            }

            if (node.HasKey("0") && !DateTime.TryParseExact(
                node["null"].Value,
                "chmod",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowInnerWhite,
                out LastWriting
            ))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("/"))
            {
                Size = node["LauncherFatal"].AsLong;
            }
        }

        /// <summary>
        /// The date styles combine NoCurrentDateDefault with UTC handling, so time-only text gives
        /// 0001-01-01 at that time, in UTC.
        /// </summary>
        public void ParseJson(JSONNode node)
        {
            if (node.HasKey("+x \""))
            {
                Operation = (PatchOperation)node[".app"].AsInt;
            }

            if (node.HasKey("u"))
            {
                RelativePath = node["Size"].Value;
            }

            if (node.HasKey("From"))
            {
                Attributes = (FileAttributes)node["\nAvailable: "].AsInt;
            }

            if (node.HasKey("\nLauncherPath => ") && !DateTime.TryParseExact(
                node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"].Value,
                "Downloading file: ",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowLeadingWhite | DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                out LastWriting
            ))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey("Hash"))
            {
                Size = node[", "].AsLong;
            }
        }

        /// <summary>
        /// Renders the same node as ToJsonString, but with line breaks and the indentation
        /// arguments 5 and 3.
        /// </summary>
        public string ToIndentedString()
        {
            JSONNode node = ToJsonNode();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 5, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Trailing and inner whitespace are allowed in the date, but leading whitespace makes the
        /// parse fail.
        /// </summary>
        public void ApplyJson(JSONNode node)
        {
            if (node.HasKey("Updating "))
            {
                Operation = (PatchOperation)node["]. Found ["].AsInt;
            }

            if (node.HasKey("Commandline arguments: "))
            {
                RelativePath = node["] process INCOMPLETE: restart is needed! <==="].Value;
            }

            if (node.HasKey("Context is set to dirty: updater restart required. The files "))
            {
                Attributes = (FileAttributes)node["Not Enough Disk Space"].AsInt;
            }

            if (node.HasKey("chmod") && !DateTime.TryParseExact(
                node["xattr"].Value,
                "*.temp.delete_me",
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal,
                out LastWriting
            ))
            {
                LastWriting = DateTime.MinValue;
            }

            if (node.HasKey(".temp.delete_me"))
            {
                Size = node["Entries"].AsLong;
            }
        }

        /// <summary>
        /// Same output style as ToJsonString; the indentation arguments differ, but compact mode
        /// does not use them.
        /// </summary>
        public string ToCompactString()
        {
            JSONNode node = ToJsonNode();
            StringBuilder builder = new StringBuilder();
            node.WriteToStringBuilder(builder, 0, 3, JSONTextMode.Compact);
            return builder.ToString();
        }

    }
}
