/*
 * Holds a public array of entries in a runtime-serializable class.
 */
using System;

namespace Launcher.Core
{
    [Serializable]
    public class BuildDefinition
    {
        /// <summary>
        /// Defaults to null, not an empty array, until assigned.
        /// </summary>
        public BuildDefinitionEntry[] Entries;
    }
}
