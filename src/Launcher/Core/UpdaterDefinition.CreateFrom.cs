/*
 * Fills an UpdaterDefinition's Version, AllowDowngrade and Entries from a parsed JSON node, and
 * turns the definition back into JSON text. The seven fill methods share one shape. They differ
 * only in the keys they read and in how a missing downgrade flag is treated: with `!HasKey ||
 * AsBool` a missing flag allows downgrades, and with `HasKey && AsBool` it denies them. Every path
 * of every fill method assigns all three properties, so a later fill fully replaces an earlier one
 * and Entries is never left null. ToJsonNode and GetDescription read those properties back.
 */
using System;
using System.Text;

namespace Launcher.Core
{
    public partial class UpdaterDefinition
    {
        /// <summary>
        /// Nests the entries check inside an if/else instead of returning early as the other fills
        /// do. The outcome is the same: an empty Entries array whenever the gate key is missing or
        /// the list node is not an array.
        /// </summary>
        public void UpdaterRestartNeeded(JSONNode arg)
        {
            // Version is never null after this step: it holds either the string value read from
            // the node or an empty string.
            if (arg.HasKey("Operation"))
            {
                Version = arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // When the checked key is absent, the left operand is true and the || short-circuits,
            // so downgrades are allowed. Only when that key is present does the boolean read from
            // the second key decide. Example: an empty object {} gives true.
            AllowDowngrade = !arg.HasKey("null") || arg["===> ["].AsBool;

            if (arg.HasKey("Operation"))
            {
                var aBNode = arg["\nAvailable: "];

                // A list node of another type, such as an object or a string, is treated like no
                // list at all rather than raising an error.
                if (aBNode.IsArray)
                {
                    var array = aBNode.AsArray;

                    // The array is sized from the JSON count and filled index by index, so entry
                    // order matches the source. A JSON list of 3 items gives Entries of length 3,
                    // with Entries[0] built from item 0.
                    Entries = new UpdaterDefinitionEntry[array.Count];
                    for (var i = 0; i < array.Count; ++i)
                    {
                        var node = array[i];
                        var entry = new UpdaterDefinitionEntry();
                        // Each item gets its own new UpdaterDefinitionEntry, which parses itself
                        // from that item, so no two entries share an instance.
                        entry.FromJSON(node);
                        Entries[i] = entry;
                    }
                }
                else
                {
                    // Array.Empty returns a shared zero-length instance, so the empty case
                    // allocates nothing and Entries.Length reads 0 rather than failing on null.
                    Entries = Array.Empty<UpdaterDefinitionEntry>();
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Same shape as the other fills, but each entry is built with FromJSON. The
        /// variant decides how each build is parsed.
        /// </summary>
        public void CreateFromFullVerificationResult(JSONNode arg)
        {
            if (arg.HasKey("Repairing process completed. Checked {0} files, repaired {1} files, skipped {2} files."))
            {
                Version = arg["u"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // The && makes the result false whenever the checked key is absent; AsBool is
            // consulted only once that key is present.
            AllowDowngrade = arg.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs") && arg["Entries"].AsBool;

            // The early return still leaves all three properties assigned, because Version and
            // AllowDowngrade were set above.
            if (!arg.HasKey("AvailableBuilds"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var node = arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"];
            // An empty JSON array passes this check and produces a new zero-length Entries, which
            // matches the missing-key case in length.
            if (node.IsArray)
            {
                var array = node.AsArray;

                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var child = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(child);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Safe-mode variant. Entries go through FromJSON, and downgrades default to
        /// denied through the &amp;&amp;.
        /// </summary>
        public void CreateFromSafeMode(JSONNode arg)
        {
            if (arg.HasKey("The URL "))
            {
                Version = arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            AllowDowngrade = arg.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs") && arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\BackgroundLauncherUpdater.cs"].AsBool;

            // Without the gate key the method stops here with an empty list, while Version may
            // already hold a non-empty value.
            if (!arg.HasKey("\n"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var items = arg["0B/s"];
            if (items.IsArray)
            {
                var array = items.AsArray;

                // A new array replaces any previous Entries rather than merging with it, so
                // refilling the same definition keeps only the items from this node.
                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var node = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(node);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Follows the same three-step fill; here a missing downgrade flag means allowed, as in
        /// UpdaterRestartNeeded and CreateFromUpdateCheck.
        /// </summary>
        public void CreateFromDownload(JSONNode arg)
        {
            if (arg.HasKey(""))
            {
                Version = arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\SmartDownloader.cs"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // A node lacking the checked key yields true regardless of any other field; a present
            // key hands the decision to the second key's boolean.
            AllowDowngrade = !arg.HasKey("] process FAILED! <=== - ") || arg["\\b"].AsBool;

            if (!arg.HasKey("To"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var items = arg["[{0}] with expected attributes of [{1}]. Found [{2}]"];
            if (items.IsArray)
            {
                var array = items.AsArray;

                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var node = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(node);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Serializes ToJson, not ToJsonNode, with indented output. Changes to ToJsonNode do
        /// not alter this text.
        /// </summary>
        public string GetReportForProcessor()
        {
            var form = ToJson();
            var builder = new StringBuilder();
            // Indentation starts at 2 and grows by 2 per nesting level, and Indent mode puts
            // members on separate lines, so the report spans several lines.
            form.WriteToStringBuilder(builder, 2, 2, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Parses entries with FromJSON, the same as CreateFromDownload, so both
        /// variants must share one entry layout.
        /// </summary>
        public void WaitingRestartNeeded(JSONNode arg)
        {
            if (arg.HasKey("/"))
            {
                Version = arg["UpdateRestartNeeded"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Denied by default: the result is true only when the checked key exists and the flag
            // read from the other key is true.
            AllowDowngrade = arg.HasKey("The following files are not valid after validation: ") && arg["+x \""].AsBool;

            if (!arg.HasKey("TryDownloadUpdaterSafeModeArchive"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var items = arg["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs"];
            if (items.IsArray)
            {
                var array = items.AsArray;

                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var node = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(node);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Writes the three properties into a new object under fixed keys, with the entries as an
        /// array built from each entry's ToJSON in index order. It reads Entries.Length, so Entries
        /// must be non-null; every fill method guarantees this. The empty case gives an empty JSON
        /// array.
        /// </summary>
        public JSONNode ToJsonNode()
        {
            var node = new JSONObject();
            node.Add("Processor: ", Version);
            // The boolean is stored as a JSON boolean value, not as text.
            node.Add("application/x-www-form-urlencoded", AllowDowngrade);

            var entries = new JSONArray();
            for (var i = 0; i < Entries.Length; ++i)
            {
                var entry = Entries[i];
                // ToJSON is called on each element, so a null element would throw here; the fill
                // methods only ever store newly created entries.
                entries.Add(entry.ToJSON());
            }

            node.Add("desktop.ini", entries);
            return node;
        }

        public void CreateFromUpdateCheck(JSONNode arg)
        {
            if (arg.HasKey("\nRemote URL => "))
            {
                Version = arg["macOS Updater: Downloaded .app bundle zip hash mismatch. Expected: "].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Downgrades are allowed unless the checked key is present and the flag read from the
            // other key is false.
            AllowDowngrade = !arg.HasKey("StartGame") || arg["] process FAILED! <=== - "].AsBool;

            if (!arg.HasKey("+x \""))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var items = arg[""];
            if (items.IsArray)
            {
                var array = items.AsArray;

                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var node = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(node);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }

        /// <summary>
        /// Serializes ToJsonNode, so edits to ToJsonNode change this description, whereas
        /// GetReportForProcessor goes through ToJson instead.
        /// </summary>
        public string GetDescription()
        {
            var webForm = ToJsonNode();
            var builder = new StringBuilder();
            // In compact mode no line breaks or indentation are added, so the whole description
            // comes out on one line.
            webForm.WriteToStringBuilder(builder, 1, 4, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Entries here are built with FromJSON, and downgrades default to allowed.
        /// </summary>
        public void CreateFromUpdateCompleted(JSONNode arg)
        {
            if (arg.HasKey(""))
            {
                Version = arg["UpdateCompleted"].Value;
            }
            else
            {
                Version = string.Empty;
            }

            // Example: a node without the checked key gives true; when that key is present, the
            // flag read from the other key decides.
            AllowDowngrade = !arg.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\PatcherUpdater.cs") || arg["\n\nPlease free up some disk space and try again."].AsBool;

            // Version and AllowDowngrade are set before this check, so an early return can leave a
            // non-empty Version alongside an empty Entries.
            if (!arg.HasKey("127.0.0.1"))
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
                return;
            }

            var items = arg["Size"];
            if (items.IsArray)
            {
                var array = items.AsArray;

                Entries = new UpdaterDefinitionEntry[array.Count];
                for (var i = 0; i < array.Count; ++i)
                {
                    var node = array[i];
                    var entry = new UpdaterDefinitionEntry();
                    entry.FromJSON(node);
                    Entries[i] = entry;
                }
            }
            else
            {
                Entries = Array.Empty<UpdaterDefinitionEntry>();
            }
        }
    }
}
