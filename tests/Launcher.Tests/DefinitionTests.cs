/*
 * Round-trip tests for the launcher's definition types: build index, build definition entry, patch
 * index, safe-mode definition, and settings override through INI sections. Each test writes an
 * object, reads it into a fresh one, and compares fields and often the exact text. Several tests
 * seed the reading object with a different value first, to show which fields a read overwrites and
 * which a missing key leaves alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Launcher.Core;
using Launcher.Core.Client;
using Xunit;

public class DefinitionTests
{
    /// <summary>
    /// Renders at indent 0 with step 2 in compact mode, so the result has no whitespace and can be
    /// compared as one line.
    /// </summary>
    private static string Compact(JSONNode node)
    {
        var builder = new System.Text.StringBuilder();
        node.WriteToStringBuilder(builder, 0, 2, JSONTextMode.Compact);
        return builder.ToString();
    }

    [Fact]
    public void BuildsIndexReadsWritesAndFindsBuilds()
    {
        var node = new JSONObject();
        var builds = new JSONArray();
        builds.Add("1.0.0");
        // The number 5 and "not a version" are expected to be dropped by LoadFromJSON, leaving
        // only the parseable versions in their given order.
        builds.Add(new JSONNumber(5));
        builds.Add("not a version");
        builds.Add("1.1.0");
        node.Add("AvailableBuilds", builds);

        var index = new BuildsIndex();
        index.LoadFromJSON(node);

        Assert.Equal(new[] { "1.0.0", "1.1.0" }, index.AvailableBuilds.Select(b => b.ToString()));
        // Here the latest and first builds are also the last and first in the list, so this test
        // does not tell ordering by position apart from ordering by version.
        Assert.Equal("1.1.0", index.GetLatestBuild().ToString());
        Assert.Equal("1.0.0", index.GetFirstBuild().ToString());
        Assert.True(index.HasBuild(new Launcher.Core.Versioning.Version(1, 1, 0)));
        Assert.False(index.HasBuild(new Launcher.Core.Versioning.Version(1, 2, 0)));
        // The written text contains only the two kept versions, so the invalid items do not
        // survive a round trip.
        Assert.Equal("{\"AvailableBuilds\":[\"1.0.0\",\"1.1.0\"]}", index.ToJSONString());

        var again = new BuildsIndex();
        again.LoadFromJSON(index.ToJSON());
        Assert.Equal(index.AvailableBuilds, again.AvailableBuilds);
    }

    [Fact]
    public void BuildDefinitionEntryRoundTripsWithAUtcTime()
    {
        var entry = new BuildDefinitionEntry
        {
            RelativePath = "Game/Data/a.dat",
            Size = 1048576,
            LastWriting = new DateTime(2024, 5, 1, 10, 15, 30, DateTimeKind.Utc),
            Hash = "0a1b",
            Attributes = FileAttributes.ReadOnly | FileAttributes.Archive
        };

        var read = new BuildDefinitionEntry();
        read.FromJsonNode(entry.ToJsonNode());

        Assert.Equal(entry.RelativePath, read.RelativePath);
        Assert.Equal(entry.Size, read.Size);
        Assert.Equal(entry.LastWriting, read.LastWriting);
        // Reading back is expected to restore the UTC kind, not only the clock value.
        Assert.Equal(DateTimeKind.Utc, read.LastWriting.Kind);
        Assert.Equal(entry.Hash, read.Hash);
        Assert.Equal(entry.Attributes, read.Attributes);
        // The expected text fixes the indented layout: four spaces before members, two before the
        // closing brace, and the date written as date, space, time and a trailing Z.
        Assert.Equal(
            "{\n    \"RelativePath\" : \"Game/Data/a.dat\",\n    \"Size\" : 1048576,\n    \"LastWriting\" : \"2024-05-01 10:15:30Z\",\n    \"Hash\" : \"0a1b\",\n    \"Attributes\" : 33\n  }",
            entry.ToJson());
    }

    [Fact]
    public void PatchIndexRoundTripsAndWritesText()
    {
        var index = new PatchIndex
        {
            Patches = new List<PatchIndexEntry>
            {
                new PatchIndexEntry { From = new Launcher.Core.Versioning.Version(1, 2, 0), To = new Launcher.Core.Versioning.Version(1, 3, 0) }
            }
        };

        var read = new PatchIndex();
        read.FromJsonObject(index.ToJsonObject());

        Assert.Single(read.Patches);
        Assert.Equal("1.2.0", read.Patches[0].From.ToString());
        Assert.Equal("1.3.0", read.Patches[0].To.ToString());
        Assert.Equal("{\n    \"Patches\" : [\n      {\n        \"From\" : \"1.2.0\",\n        \"To\" : \"1.3.0\"\n      }\n    ]\n  }", index.ToJson());
        // The two odd-named writers give a compact form and an indented form with its own spacing,
        // both for the same single entry.
        Assert.Equal("{\"From\":\"1.2.0\",\"To\":\"1.3.0\"}", index.Patches[0].ToJsonString23());
        Assert.Equal("{\n       \"From\" : \"1.2.0\",\n       \"To\" : \"1.3.0\"\n   }", index.Patches[0].ToJsonString9());

        var empty = new PatchIndex();
        // An object without a "Patches" key yields an empty list rather than null.
        empty.FromJsonObject(new JSONObject());
        Assert.Empty(empty.Patches);
    }

    [Fact]
    public void SafeModeDefinitionRoundTrips()
    {
        var definition = new UpdaterSafeModeDefinition { ArchiveName = "safe.zip", ExecutableToRun = "Launcher.exe" };

        JSONNode node = definition.ToJsonObject();
        var read = new UpdaterSafeModeDefinition { ArchiveName = "old" };
        read.FromJsonObject(node);

        // The compact text fixes the key order: ArchiveName first, then ExecutableToRun.
        Assert.Equal("{\"ArchiveName\":\"safe.zip\",\"ExecutableToRun\":\"Launcher.exe\"}", Compact(node));
        Assert.Equal("safe.zip", read.ArchiveName);
        Assert.Equal("Launcher.exe", read.ExecutableToRun);
    }

    [Fact]
    public void SettingsOverrideGoesToIniAndBack()
    {
        var settings = new SettingsOverride { DebugMode = true, PatcherUpdaterSafeMode = false };

        // The reader starts with safe mode on, so the false read from the INI file shows the value
        // is overwritten.
        var read = new SettingsOverride { PatcherUpdaterSafeMode = true };
        read.LoadIni(settings.GetIniFile());
        Assert.True(read.DebugMode);
        Assert.False(read.PatcherUpdaterSafeMode);

        // This section holds only DebugMode. LoadIni sets DebugMode to false but leaves the
        // missing PatcherUpdaterSafeMode at the true set just before.
        var onlyDebug = new IniSection();
        onlyDebug.Add("DebugMode", new IniValue(false));
        read.PatcherUpdaterSafeMode = true;
        read.LoadIni(onlyDebug);
        Assert.False(read.DebugMode);
        Assert.True(read.PatcherUpdaterSafeMode);
    }
}
