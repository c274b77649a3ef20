using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Version = Launcher.Core.Versioning.Version;

namespace Launcher.Core
{
    /// <summary>
    /// Game Client Builds Index
    /// </summary>
    [Serializable]
    public class BuildsIndex : IJsonSerializable
    {

        /// <summary>
        /// Available Builds
        /// </summary>
        public List<Version> AvailableBuilds;

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild()
        {
            // "Latest" means the last entry in list order; nothing here sorts, so this holds only
            // if the source JSON lists builds oldest first. A null or empty list gives null rather
            // than throwing.
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// To JSON under the debug mode key
        /// </summary>
        public JSONNode ToDebugJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            // Throws if AvailableBuilds is null. Each build is written through its ToString, so
            // reloading the output works only if the Version constructor accepts that text.
            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // The key is written exactly as given; none of the load methods read this key, so this
            // form does not round-trip through them.
            json.Add("===> Debug Mode: ENABLED <===", builds);

            return json;
        }

        /// <summary>
        /// Load the Builds Index from a JSON
        /// </summary>
        public void LoadFromJSON(JSONNode json)
        {
            // The list is replaced before the key is read, so a missing key, a non-array value or
            // an array with no valid entries leaves an empty list rather than the previous one.
            AvailableBuilds = new List<Version>();

            JSONNode buildsNode = json["AvailableBuilds"];
            if (buildsNode != null && buildsNode.IsArray)
            {
                foreach (JSONNode buildNode in buildsNode.AsArray.Children)
                {
                    // Check if build string is valid before attempting to process
                    if (buildNode != null && buildNode.IsString)
                    {
                        // A string the Version constructor rejects is dropped silently; the method
                        // never throws for a bad entry, and the list keeps the order of the
                        // entries that parsed.
                        try
                        {
                            Version version = new Version(buildNode.Value);
                            AvailableBuilds.Add(version);
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild()
        {
            // "First" is the first entry in list order, not the lowest version. A null or empty
            // list gives null rather than throwing.
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Write the empty key JSON to a string
        /// </summary>
        public string ToEmptyKeyString()
        {
            JSONNode json = ToEmptyKeyJSON();
            StringBuilder builder = new StringBuilder();
            // The two numeric arguments are passed to the JSON writer together with the text mode;
            // each string method uses its own pair, so outputs of the same JSON differ in layout.
            json.WriteToStringBuilder(builder, 7, 8, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Write the debug JSON to a string
        /// </summary>
        public string ToDebugString()
        {
            JSONNode json = ToDebugJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 3, 4, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Leaves AvailableBuilds null until a load method runs; the getters return null in that
        /// state, while the JSON builders and the check methods throw.
        /// </summary>
        public BuildsIndex()
        {

        }

        /// <summary>
        /// To JSON under the wildcard key
        /// </summary>
        public JSONNode ToWildcardJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // None of the load methods read the "*" key, so this form does not round-trip through
            // them.
            json.Add("*", builds);

            return json;
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild2()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild3()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Check if Build Version exists
        /// </summary>
        public bool HasBuild(Version version)
        {
            // Unlike the getters, this has no null check: calling it before any load, while
            // AvailableBuilds is still null, throws. Matching uses each listed build's Equals, so
            // a null argument is compared rather than rejected.
            foreach (Version build in this.AvailableBuilds)
            {
                if (build.Equals(version))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Load the Builds Index from a JSON
        /// </summary>
        public void LoadFromValidationJSON(JSONNode json)
        {
            AvailableBuilds = new List<Version>();

            // Reads the "ValidateLocalFiles" array with the same rules as LoadFromJSON.
            JSONNode buildsNode = json["ValidateLocalFiles"];
            if (buildsNode != null && buildsNode.IsArray)
            {
                foreach (JSONNode buildNode in buildsNode.AsArray.Children)
                {
                    // Check if build string is valid before attempting to process
                    if (buildNode != null && buildNode.IsString)
                    {
                        try
                        {
                            Version version = new Version(buildNode.Value);
                            AvailableBuilds.Add(version);
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild4()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Write the empty key JSON to a string
        /// </summary>
        public string ToEmptyKeyString2()
        {
            JSONNode json = ToEmptyKeyJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 4, 1, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// To JSON
        /// </summary>
        public JSONNode ToJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // This key matches the one LoadFromJSON reads, so output of ToJSON can be loaded back,
            // keeping only the builds whose ToString text parses again.
            json.Add("AvailableBuilds", builds);

            return json;
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild2()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Always false
        /// </summary>
        public bool HasLaterBuild(Version version)
        {
            // Starts at index 1, so the first build is never compared. Both the match branch and
            // the fall-through return false, so the result is false for any input that does not
            // throw.
            for (int i = 1; i < this.AvailableBuilds.Count; i++)
            {
                if (this.AvailableBuilds[i].Equals(version))
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild5()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Write the JSON to a string
        /// </summary>
        public string ToJSONString()
        {
            JSONNode json = ToJSON();
            StringBuilder builder = new StringBuilder();
            // ToJSONString through ToJSONString4 all serialize ToJSON and differ only in these
            // writer arguments and the text mode.
            json.WriteToStringBuilder(builder, 0, 6, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild6()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild3()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Write the update check JSON to a string
        /// </summary>
        public string ToUpdateCheckString()
        {
            JSONNode json = ToUpdateCheckJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 3, 3, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Write the debug JSON to a string
        /// </summary>
        public string ToDebugString2()
        {
            JSONNode json = ToDebugJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 2, 2, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Write the JSON to a string
        /// </summary>
        public string ToJSONString2()
        {
            JSONNode json = ToJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 2, 2, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// Always true
        /// </summary>
        public bool CheckBuild(Version version)
        {
            // Both the match branch and the fall-through return true, so the loop only matters for
            // throwing on a null list or a null entry.
            for (int i = 0; i < this.AvailableBuilds.Count; i++)
            {
                if (this.AvailableBuilds[i].Equals(version))
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if Build Version exists
        /// </summary>
        public bool ContainsBuild(Version version)
        {
            // Same check as HasBuild, written with an index; it throws on a null list and returns
            // false for an empty one.
            for (int i = 0; i < this.AvailableBuilds.Count; i++)
            {
                if (this.AvailableBuilds[i].Equals(version))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Always true
        /// </summary>
        public bool CheckBuild2(Version version)
        {
            for (int i = 0; i < this.AvailableBuilds.Count; i++)
            {
                if (this.AvailableBuilds[i].Equals(version))
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild4()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild7()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }

        /// <summary>
        /// Write the JSON to a string
        /// </summary>
        public string ToJSONString3()
        {
            JSONNode json = ToJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 5, 4, JSONTextMode.Compact);
            return builder.ToString();
        }

        /// <summary>
        /// To JSON under the disk space error key
        /// </summary>
        public JSONNode ToDiskSpaceErrorJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // The key is a fixed message text; none of the load methods read it back.
            json.Add("Update process failed due to insufficient disk space.", builds);

            return json;
        }

        /// <summary>
        /// Check that no build after the first matches
        /// </summary>
        public bool LacksLaterBuild(Version version)
        {
            // Starts at index 1: a version that appears only as the first entry still counts as
            // lacking, so this returns true for it. An empty or one-entry list also returns true.
            for (int i = 1; i < this.AvailableBuilds.Count; i++)
            {
                if (this.AvailableBuilds[i].Equals(version))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// To JSON under the cleanup key
        /// </summary>
        public JSONNode ToCleanupJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // The "{0}" in the key is kept as literal text; nothing formats it here.
            json.Add("Workspace cleaned. Removed {0} files", builds);

            return json;
        }

        /// <summary>
        /// Write the JSON to a string
        /// </summary>
        public string ToJSONString4()
        {
            JSONNode json = ToJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 0, 6, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// To JSON under the empty key
        /// </summary>
        public JSONNode ToEmptyKeyJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // None of the load methods read this key, so this form does not round-trip through
            // them.
            json.Add("", builds);

            return json;
        }

        /// <summary>
        /// To JSON under the update check key
        /// </summary>
        public JSONNode ToUpdateCheckJSON()
        {
            JSONObject json = new JSONObject();
            JSONArray builds = new JSONArray();

            foreach (Version build in this.AvailableBuilds)
            {
                builds.Add(new JSONString(build.ToString()));
            }

            // None of the load methods read this key, so this form does not round-trip through
            // them.
            json.Add("StartCheckingForLauncherUpdates", builds);

            return json;
        }

        /// <summary>
        /// Write the cleanup JSON to a string
        /// </summary>
        public string ToCleanupString()
        {
            JSONNode json = ToCleanupJSON();
            StringBuilder builder = new StringBuilder();
            json.WriteToStringBuilder(builder, 6, 2, JSONTextMode.Indent);
            return builder.ToString();
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild5()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Load the Builds Index from a JSON
        /// </summary>
        public void LoadFromEscapedKeyJSON(JSONNode json)
        {
            AvailableBuilds = new List<Version>();

            // The C# literal is a backslash followed by "u", looked up as that two-character key.
            JSONNode buildsNode = json["\\u"];
            if (buildsNode != null && buildsNode.IsArray)
            {
                foreach (JSONNode buildNode in buildsNode.AsArray.Children)
                {
                    // Check if build string is valid before attempting to process
                    if (buildNode != null && buildNode.IsString)
                    {
                        try
                        {
                            Version version = new Version(buildNode.Value);
                            AvailableBuilds.Add(version);
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild6()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Get the first build version
        /// </summary>
        public Version GetFirstBuild7()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.First();
        }

        /// <summary>
        /// Load the Builds Index from a JSON
        /// </summary>
        public void LoadFromBracketKeyJSON(JSONNode json)
        {
            AvailableBuilds = new List<Version>();

            // The key is the single character "]".
            JSONNode buildsNode = json["]"];
            if (buildsNode != null && buildsNode.IsArray)
            {
                foreach (JSONNode buildNode in buildsNode.AsArray.Children)
                {
                    // Check if build string is valid before attempting to process
                    if (buildNode != null && buildNode.IsString)
                    {
                        try
                        {
                            Version version = new Version(buildNode.Value);
                            AvailableBuilds.Add(version);
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the latest build version
        /// </summary>
        public Version GetLatestBuild8()
        {
            if (this.AvailableBuilds == null || this.AvailableBuilds.Count == 0)
            {
                return null;
            }
            return this.AvailableBuilds.Last();
        }
    }
}
