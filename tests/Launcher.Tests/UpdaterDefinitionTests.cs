/*
 * Tests the JSON handling of UpdaterDefinition and its entries. It checks a full round trip,
 * defaults for missing keys, a partial update of an entry, and that every named reader and writer
 * variant handles all entries within ten seconds.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Core;
using Xunit;

public class UpdaterDefinitionTests
{
    /// <summary>
    /// Every entry shares the same operation, attributes, time and 1048576-byte (1 MiB) size, and
    /// differs only in path and hash.
    /// </summary>
    private static UpdaterDefinitionEntry Entry(string path, string hash)
    {
        return new UpdaterDefinitionEntry
        {
            Operation = (PatchOperation)1,
            RelativePath = path,
            Attributes = FileAttributes.Archive,
            LastWriting = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc),
            Size = 1048576,
            Hash = hash
        };
    }

    [Fact]
    public void RoundTripsThroughToJsonAndParse()
    {
        var definition = new UpdaterDefinition
        {
            Version = "1.4.2",
            AllowDowngrade = true,
            Entries = new[] { Entry("Launcher.exe", "aa11"), Entry("Data/app.dll", "bb22") }
        };

        var read = new UpdaterDefinition();
        // The ToJson output is parsed into a fresh instance, so every value read back must come
        // from the JSON.
        read.Parse(definition.ToJson());

        Assert.Equal("1.4.2", read.Version);
        Assert.True(read.AllowDowngrade);
        Assert.Equal(2, read.Entries.Length);
        for (int i = 0; i < 2; i++)
        {
            UpdaterDefinitionEntry expected = definition.Entries[i], actual = read.Entries[i];
            Assert.Equal(expected.Operation, actual.Operation);
            Assert.Equal(expected.RelativePath, actual.RelativePath);
            Assert.Equal(expected.Attributes, actual.Attributes);
            Assert.Equal(expected.LastWriting, actual.LastWriting);
            Assert.Equal(expected.Size, actual.Size);
            Assert.Equal(expected.Hash, actual.Hash);
        }
    }

    [Fact]
    public void MissingFlagAndEntriesReadAsFalseAndEmpty()
    {
        var node = new JSONObject();
        node.Add("Version", "2.0.0");
        // AllowDowngrade starts as true to prove that Parse resets it when the key is missing.
        var read = new UpdaterDefinition { AllowDowngrade = true };

        read.Parse(node);

        Assert.False(read.AllowDowngrade);
        Assert.Empty(read.Entries);

        // A non-array value under Entries still reads as empty.
        node.Add("Entries", "not an array");
        read.Parse(node);
        Assert.Empty(read.Entries);
    }

    [Fact]
    public void EntryKeepsFieldsWhoseKeyIsMissing()
    {
        UpdaterDefinitionEntry entry = Entry("Launcher.exe", "aa11");
        var node = new JSONObject();
        node.Add("Hash", "cc33");

        // Only the keys present are overwritten. Path and size keep the values set by Entry.
        entry.FromJSON(node);

        Assert.Equal("cc33", entry.Hash);
        Assert.Equal("Launcher.exe", entry.RelativePath);
        Assert.Equal(1048576, entry.Size);
    }

    [Theory]
    [InlineData("Read")]
    [InlineData("Verify")]
    [InlineData("Initialize")]
    [InlineData("Validate")]
    [InlineData("ReadVariant1")]
    [InlineData("ReadVariant3")]
    [InlineData("ReadVariant4")]
    [InlineData("ReadVariant5")]
    public void EveryReaderReadsEveryEntry(string method)
    {
        var entries = new JSONArray();
        entries.Add(Entry("Launcher.exe", "aa11").ToJSON());
        entries.Add(Entry("Data/app.dll", "bb22").ToJSON());
        var read = new UpdaterDefinition();

        // Each reader is invoked by name on a task with a 10-second wait, so a reader that loops
        // fails instead of stalling the run.
        var reading = System.Threading.Tasks.Task.Run(() => typeof(UpdaterDefinition).GetMethod(method).Invoke(read, new object[] { new NodeUnderEveryKey(entries) }));

        Assert.True(reading.Wait(TimeSpan.FromSeconds(10)), "the reader hangs");
        Assert.Equal(new[] { "Launcher.exe", "Data/app.dll" }, read.Entries.Select(e => e.RelativePath));
    }

    [Theory]
    [InlineData("GetStatusEntry")]
    [InlineData("ToJsonVariant1")]
    [InlineData("ToJsonVariant2")]
    [InlineData("ToJsonVariant3")]
    public void EveryWriterWritesEveryEntry(string method)
    {
        var definition = new UpdaterDefinition { Version = "1.4.2", Entries = new[] { Entry("Launcher.exe", "aa11"), Entry("Data/app.dll", "bb22") } };

        // Each writer returns a JSONNode, which is serialized compactly so both entry paths can be
        // found in the text.
        var writing = System.Threading.Tasks.Task.Run(() => typeof(UpdaterDefinition).GetMethod(method).Invoke(definition, null));

        Assert.True(writing.Wait(TimeSpan.FromSeconds(10)), "the writer hangs");
        var text = new System.Text.StringBuilder();
        ((JSONNode)writing.Result).WriteToStringBuilder(text, 0, 0, JSONTextMode.Compact);
        Assert.Contains("Launcher.exe", text.ToString());
        Assert.Contains("Data/app.dll", text.ToString());
    }
}
