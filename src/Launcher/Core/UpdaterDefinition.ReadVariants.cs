/*
 * Fills and serializes an updater definition made of a version string, a downgrade flag and an
 * array of UpdaterDefinitionEntry items. The five ReadVariant methods each reset Version, set
 * AllowDowngrade and rebuild Entries from a JSONNode, each looking under its own keys. ToJson and
 * ToJsonVariant1 to ToJsonVariant3 write the same three values back under different key sets. The
 * ToJsonString methods turn one of those nodes into text. Every ReadVariant path assigns Entries a
 * non-null array, which the writers need because they read Entries.Length.
 */
using System;
using System.Text;

namespace Launcher.Core
{
	public partial class UpdaterDefinition : IJsonSerializable
	{
		/// <summary>
		/// Reads Version, AllowDowngrade and Entries from node, replacing whatever the instance
		/// held before.
		/// </summary>
		public void ReadVariant1(JSONNode node)
		{
			// Version is cleared first, so a node without the version key leaves it empty rather
			// than stale.
			this.Version = string.Empty;
			if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
			{
				this.Version = node["Update failed"].Value;
			}
			// The flag defaults to true: with the key absent the result is true, and with the key
			// holding false the result is false.
			this.AllowDowngrade = (!node.HasKey(", Found: ") || node["2.6.3"].AsBool);
			// A missing entries key yields an empty array, never null, so the serializers can loop
			// over it.
			if (!node.HasKey("PatcherUpdater.IsUpdateAvailable"))
			{
				this.Entries = Array.Empty<UpdaterDefinitionEntry>();
				return;
			}
			JSONNode entriesNode = node["Operation"];
			if (entriesNode.IsArray)
			{
				JSONArray array = entriesNode.AsArray;
				// The array is sized from the JSON count, so three elements in the node give
				// Entries.Length == 3, with element i stored at index i.
				this.Entries = new UpdaterDefinitionEntry[array.Count];
				for (int i = 0; i < array.Count; i++)
				{
					JSONNode item = array[i];
					UpdaterDefinitionEntry updaterDefinitionEntry = new UpdaterDefinitionEntry();
					// Each element is parsed by the entry's own FromJSON into a fresh instance, so
					// no entry objects are shared between reads.
					updaterDefinitionEntry.FromJSON(item);
					this.Entries[i] = updaterDefinitionEntry;
				}
				return;
			}
			// Reached when the entries key exists but holds a non-array value; that is treated the
			// same as a missing key.
			this.Entries = Array.Empty<UpdaterDefinitionEntry>();
		}

		/// <summary>
		/// Same steps as ReadVariant1, reading a different set of keys.
		/// </summary>
		public void ReadVariant2(JSONNode node)
		{
			this.Version = string.Empty;
			if (node.HasKey("[InternetShortcut]"))
			{
				this.Version = node["LastWriting"].Value;
			}
			// As in ReadVariant1, AllowDowngrade is true unless the key is present and its value
			// is false.
			this.AllowDowngrade = (!node.HasKey("Unable to set executing privileges on {FilePath}.") || node["Entries"].AsBool);
			if (!node.HasKey("Download Failed"))
			{
				this.Entries = Array.Empty<UpdaterDefinitionEntry>();
				return;
			}
			JSONNode entriesNode = node["00"];
			if (entriesNode.IsArray)
			{
				JSONArray array = entriesNode.AsArray;
				this.Entries = new UpdaterDefinitionEntry[array.Count];
				for (int i = 0; i < array.Count; i++)
				{
					JSONNode item = array[i];
					UpdaterDefinitionEntry updaterDefinitionEntry = new UpdaterDefinitionEntry();
					updaterDefinitionEntry.FromJSON(item);
					this.Entries[i] = updaterDefinitionEntry;
				}
				return;
			}
			this.Entries = Array.Empty<UpdaterDefinitionEntry>();
		}

		/// <summary>
		/// Same steps as ReadVariant1, with AllowDowngrade again defaulting to true when its key is
		/// absent.
		/// </summary>
		public void ReadVariant3(JSONNode node)
		{
			this.Version = string.Empty;
			if (node.HasKey("Update"))
			{
				this.Version = node["Remote URL => "].Value;
			}
			this.AllowDowngrade = (!node.HasKey("\nRemote URL => ") || node["Checked {0}"].AsBool);
			if (!node.HasKey("], local=["))
			{
				this.Entries = Array.Empty<UpdaterDefinitionEntry>();
				return;
			}
			JSONNode entriesNode = node["%"];
			if (entriesNode.IsArray)
			{
				JSONArray array = entriesNode.AsArray;
				this.Entries = new UpdaterDefinitionEntry[array.Count];
				for (int i = 0; i < array.Count; i++)
				{
					JSONNode item = array[i];
					UpdaterDefinitionEntry updaterDefinitionEntry = new UpdaterDefinitionEntry();
					updaterDefinitionEntry.FromJSON(item);
					this.Entries[i] = updaterDefinitionEntry;
				}
				return;
			}
			this.Entries = Array.Empty<UpdaterDefinitionEntry>();
		}

		/// <summary>
		/// Same steps as the earlier readers, except that AllowDowngrade defaults to false.
		/// </summary>
		public void ReadVariant4(JSONNode node)
		{
			this.Version = string.Empty;
			if (node.HasKey("."))
			{
				this.Version = node["ArchiveName"].Value;
			}
			// With && the flag is true only when the key exists and its value is true; a missing
			// key gives false.
			this.AllowDowngrade = (node.HasKey("Reading signature") && node["StartJobs"].AsBool);
			if (!node.HasKey("]"))
			{
				this.Entries = Array.Empty<UpdaterDefinitionEntry>();
				return;
			}
			JSONNode entriesNode = node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.IDownloader.cs"];
			if (entriesNode.IsArray)
			{
				JSONArray array = entriesNode.AsArray;
				this.Entries = new UpdaterDefinitionEntry[array.Count];
				for (int i = 0; i < array.Count; i++)
				{
					JSONNode item = array[i];
					UpdaterDefinitionEntry updaterDefinitionEntry = new UpdaterDefinitionEntry();
					updaterDefinitionEntry.FromJSON(item);
					this.Entries[i] = updaterDefinitionEntry;
				}
				return;
			}
			this.Entries = Array.Empty<UpdaterDefinitionEntry>();
		}

		/// <summary>
		/// Same steps as ReadVariant4, with AllowDowngrade false unless its key is present and
		/// true.
		/// </summary>
		public void ReadVariant5(JSONNode node)
		{
			this.Version = string.Empty;
			if (node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\UpdatingContext.cs"))
			{
				this.Version = node["D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\Core\\IO\\Advanced\\Chunked\\ChunkedDownloader.cs"].Value;
			}
			this.AllowDowngrade = (node.HasKey("Context is set to dirty: updater restart required. The files ") && node["To"].AsBool);
			if (!node.HasKey("D:\\Projects\\GalsaRixVirtual\\BravoZo\\Launcher\\Assets\\CalviTor\\Patch\\Launcher\\Scripts\\LauncherBase.cs"))
			{
				this.Entries = Array.Empty<UpdaterDefinitionEntry>();
				return;
			}
			JSONNode entriesNode = node["Attributes"];
			if (entriesNode.IsArray)
			{
				JSONArray array = entriesNode.AsArray;
				this.Entries = new UpdaterDefinitionEntry[array.Count];
				for (int i = 0; i < array.Count; i++)
				{
					JSONNode item = array[i];
					UpdaterDefinitionEntry updaterDefinitionEntry = new UpdaterDefinitionEntry();
					updaterDefinitionEntry.FromJSON(item);
					this.Entries[i] = updaterDefinitionEntry;
				}
				return;
			}
			this.Entries = Array.Empty<UpdaterDefinitionEntry>();
		}

		/// <summary>
		/// Serializes the ToJson layout in Compact mode.
		/// </summary>
		public string ToJsonString1()
		{
			JSONNode node = this.ToJson();
			StringBuilder stringBuilder = new StringBuilder();
			// The two numbers are the starting indent and the per-level increment, which only take
			// effect in Indent mode.
			node.WriteToStringBuilder(stringBuilder, 3, 3, JSONTextMode.Compact);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The only string method that serializes the ToJsonVariant3 layout instead of ToJson.
		/// </summary>
		public string ToJsonString2()
		{
			JSONNode node = this.ToJsonVariant3();
			StringBuilder stringBuilder = new StringBuilder();
			// Indent mode puts each value on its own line, starting at indent 8 and adding 7 per
			// nesting level.
			node.WriteToStringBuilder(stringBuilder, 8, 7, JSONTextMode.Indent);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Same ToJson layout as ToJsonString1, but indented, starting at 5 and stepping 7 per
		/// level.
		/// </summary>
		public string ToJsonString3()
		{
			JSONNode node = this.ToJson();
			StringBuilder stringBuilder = new StringBuilder();
			node.WriteToStringBuilder(stringBuilder, 5, 7, JSONTextMode.Indent);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Builds a JSONObject with keys Version, AllowDowngrade and Entries, in that order. Each
		/// entry is converted by its own ToJSON.
		/// </summary>
		public JSONNode ToJson()
		{
			JSONObject dictionary = new JSONObject();
			dictionary.Add("Version", this.Version);
			dictionary.Add("AllowDowngrade", this.AllowDowngrade);
			JSONArray entriesArray = new JSONArray();
			// Throws if Entries is null, so at least one ReadVariant call must run on the instance
			// before any writer.
			for (int i = 0; i < this.Entries.Length; i++)
			{
				UpdaterDefinitionEntry updaterDefinitionEntry = this.Entries[i];
				entriesArray.Add(updaterDefinitionEntry.ToJSON());
			}
			dictionary.Add("Entries", entriesArray);
			return dictionary;
		}

		/// <summary>
		/// Same shape as ToJson, with the three values stored under other keys.
		/// </summary>
		public JSONNode ToJsonVariant1()
		{
			JSONObject dictionary = new JSONObject();
			dictionary.Add(", ", this.Version);
			dictionary.Add("RelativePath", this.AllowDowngrade);
			JSONArray entriesArray = new JSONArray();
			for (int i = 0; i < this.Entries.Length; i++)
			{
				UpdaterDefinitionEntry updaterDefinitionEntry = this.Entries[i];
				entriesArray.Add(updaterDefinitionEntry.ToJSON());
			}
			dictionary.Add("From", entriesArray);
			return dictionary;
		}

		/// <summary>
		/// Keeps the Entries key from ToJson but renames the version and flag keys.
		/// </summary>
		public JSONNode ToJsonVariant2()
		{
			JSONObject dictionary = new JSONObject();
			dictionary.Add("X4", this.Version);
			dictionary.Add("Downloading single file: ", this.AllowDowngrade);
			JSONArray entriesArray = new JSONArray();
			for (int i = 0; i < this.Entries.Length; i++)
			{
				UpdaterDefinitionEntry updaterDefinitionEntry = this.Entries[i];
				entriesArray.Add(updaterDefinitionEntry.ToJSON());
			}
			dictionary.Add("Entries", entriesArray);
			return dictionary;
		}

		/// <summary>
		/// Compact output of ToJson; here the indent arguments are 0 and 1.
		/// </summary>
		public string ToJsonString4()
		{
			JSONNode node = this.ToJson();
			StringBuilder stringBuilder = new StringBuilder();
			node.WriteToStringBuilder(stringBuilder, 0, 1, JSONTextMode.Compact);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Same shape as ToJson under a third key set; ToJsonString2 uses this layout.
		/// </summary>
		public JSONNode ToJsonVariant3()
		{
			JSONObject dictionary = new JSONObject();
			dictionary.Add("DownloadPatch", this.Version);
			dictionary.Add("false", this.AllowDowngrade);
			JSONArray entriesArray = new JSONArray();
			for (int i = 0; i < this.Entries.Length; i++)
			{
				UpdaterDefinitionEntry updaterDefinitionEntry = this.Entries[i];
				entriesArray.Add(updaterDefinitionEntry.ToJSON());
			}
			dictionary.Add("Cleaning up old files for ", entriesArray);
			return dictionary;
		}

		/// <summary>
		/// Compact output of ToJson with indent arguments 7 and 7.
		/// </summary>
		public string ToJsonString5()
		{
			JSONNode node = this.ToJson();
			StringBuilder stringBuilder = new StringBuilder();
			node.WriteToStringBuilder(stringBuilder, 7, 7, JSONTextMode.Compact);
			return stringBuilder.ToString();
		}
	}
}
