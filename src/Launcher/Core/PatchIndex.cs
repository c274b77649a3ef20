/*
 * Holds a list of patch entries and converts it to and from a JSON tree, with each entry
 * converting itself through PatchIndexEntry. FromJsonObject replaces the whole list, and ToJson
 * builds text from ToJsonObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Launcher.Core {
    [Serializable]
    public class PatchIndex : IJsonSerializable
    {
        public List<PatchIndexEntry> Patches;

        public void FromJsonObject(JSONNode node) {
                // With no "Patches" key, the list becomes empty instead of staying null.
                if (node.HasKey("Patches")) 
                {
                    JSONArray data = node["Patches"].AsArray;
                    
                    // The capacity is preset to the array length, so the adds below never resize
                    // the list.
                    this.Patches = new List<PatchIndexEntry>(data.Count);

                    for (int i = 0; i < data.Count; i++) 
                    {
                        JSONNode patchEntry1 = data[i];
                        PatchIndexEntry patchEntry2 = new PatchIndexEntry();
                        patchEntry2.FromJsonObject(patchEntry1);

                        this.Patches.Add(patchEntry2);
                    }
                    
                    return;
                }   
                
                // Setup empty update index
                this.Patches = new List<PatchIndexEntry>();
        }

        public JSONNode ToJsonObject()
        {
            var obj   = new JSONObject();
            var array = new JSONArray();

            // Patches must be set first, for example by FromJsonObject, since a null list throws
            // here.
            foreach (var patchIndexEntry in Patches)
            {
                array.Add(patchIndexEntry.ToJsonObject());
            }

            obj.Add("Patches", array);
            return obj;
        }

        public string ToJson()
        {
            var node = ToJsonObject();

            var sb = new System.Text.StringBuilder();

            // Indent mode writes multi-line text instead of a single compact line.
            node.WriteToStringBuilder(sb, 2, 2, JSONTextMode.Indent);
            return sb.ToString();
        }
    }
}
