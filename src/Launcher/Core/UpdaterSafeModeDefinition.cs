/*
 * Holds an archive name and an executable to run, and converts both to and from a JSON object
 * whose keys match the field names.
 */
using UnityEngine;
using System;

namespace Launcher.Core
{
    [Serializable]
    public class UpdaterSafeModeDefinition : IJsonSerializable
    {
        public string ArchiveName;
        public string ExecutableToRun;
        
        public JSONNode ToJsonObject()
        {
            JSONObject x = new JSONObject();
            x.Add("ArchiveName", new JSONString(ArchiveName));
            x.Add("ExecutableToRun", new JSONString(ExecutableToRun));
            return x;
        }

        public void FromJsonObject(JSONNode data)
        {
            // Each field is assigned only when its key is present, so a missing key leaves the
            // current value unchanged.
            if (data.HasKey("ArchiveName"))
            {
                ArchiveName = data["ArchiveName"].Value;
            }
            if (data.HasKey("ExecutableToRun"))
            {
                ExecutableToRun = data["ExecutableToRun"].Value;
            }
        }
    }
}
