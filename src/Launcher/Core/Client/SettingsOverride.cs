/*
 * Reads and writes two boolean launcher flags as INI data: LoadIni copies whichever keys are
 * present into the properties, and GetIniFile builds a section from their current values.
 */
using System;

namespace Launcher.Core.Client
{
#pragma warning disable 649

    [Serializable]
    public class SettingsOverride : AbstractIniFile
    {
        bool debugMode;
        public bool DebugMode { get => debugMode; set => debugMode = value; }

        bool patcherUpdaterSafeMode;
        public bool PatcherUpdaterSafeMode { get => patcherUpdaterSafeMode; set => patcherUpdaterSafeMode = value; }

        public void LoadIni(IniFile iniFile)
        {
            // A missing key leaves the property unchanged, which is false on a fresh instance.
            if (iniFile.KeyExists("DebugMode"))
            {
                DebugMode = iniFile["DebugMode"].AsBoolean;
            }
            if (iniFile.KeyExists("PatcherUpdaterSafeMode"))
            {
                PatcherUpdaterSafeMode = iniFile["PatcherUpdaterSafeMode"].AsBoolean;
            }
        }

        public IniFile GetIniFile()
        {
            var result = new IniSection();

            // Both keys are written even when false, so the output always holds both flags.
            result.Add("DebugMode", new IniValue(DebugMode));
            result.Add("PatcherUpdaterSafeMode", new IniValue(PatcherUpdaterSafeMode));

            return result;
        }
    }
#pragma warning restore 649
}
