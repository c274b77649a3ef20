/*
 * Tests PatchDefinition and PatchDefinitionEntry serialization: a full round trip, the exact
 * compact and indented text, and partial reads that keep missing scalar fields while replacing the
 * entry list. Reflection theories also run every alternate reader and writer by name. Entry and
 * Definition build fixtures with a fixed UTC time, Archive attributes, and operation codes cast
 * from plain ints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Launcher.Core;
using Xunit;

public class PatchDefinitionTests
{
    private static PatchDefinitionEntry Entry(int operation, string path, long size)
    {
        return new PatchDefinitionEntry
        {
            Operation = (PatchOperation)operation,
            RelativePath = path,
            Attributes = FileAttributes.Archive,
            LastWriting = new DateTime(2024, 5, 1, 10, 15, 30, DateTimeKind.Utc),
            Size = size
        };
    }

    private static PatchDefinition Definition(params PatchDefinitionEntry[] entries)
    {
        return new PatchDefinition
        {
            From = new Launcher.Core.Versioning.Version(1, 2, 0),
            To = new Launcher.Core.Versioning.Version(1, 3, 0),
            Hash = "abc",
            TotalSize = 10486784,
            Entries = new List<PatchDefinitionEntry>(entries)
        };
    }

    [Fact]
    public void RoundTripsEveryField()
    {
        PatchDefinition definition = Definition(Entry(1, "Game_Data/level0", 10485760), Entry(2, "Game_Data/old.dat", 1024));

        var read = new PatchDefinition();
        read.FromJson(definition.ToJSON());

        Assert.Equal("1.2.0", read.From.ToString());
        Assert.Equal("1.3.0", read.To.ToString());
        Assert.Equal("abc", read.Hash);
        Assert.Equal(10486784, read.TotalSize);
        Assert.Equal(2, read.Entries.Count);
        for (int i = 0; i < 2; i++)
        {
            PatchDefinitionEntry expected = definition.Entries[i], actual = read.Entries[i];
            Assert.Equal(expected.Operation, actual.Operation);
            Assert.Equal(expected.RelativePath, actual.RelativePath);
            Assert.Equal(expected.Attributes, actual.Attributes);
            Assert.Equal(expected.LastWriting, actual.LastWriting);
            Assert.Equal(expected.Size, actual.Size);
        }
    }

    [Fact]
    public void WritesTheExpectedText()
    {
        PatchDefinitionEntry entry = Entry(1, "Game_Data/level0", 10485760);

        // Archive is 32 in FileAttributes, and the date is written as date, space, time and Z.
        Assert.Equal("{\"Operation\":1,\"RelativePath\":\"Game_Data/level0\",\"Attributes\":32,\"LastWriting\":\"2024-05-01 10:15:30Z\",\"Size\":10485760}", entry.ToJsonString());
        Assert.Equal(
            "{\n      \"From\" : \"1.2.0\",\n      \"To\" : \"1.3.0\",\n      \"Hash\" : \"abc\",\n      \"TotalSize\" : 10486784,\n      \"Entries\" : [\n           "
            + "{\n                \"Operation\" : 1,\n                \"RelativePath\" : \"Game_Data/level0\",\n                \"Attributes\" : 32,\n                \"LastWriting\" : \"2024-05-01 10:15:30Z\",\n                \"Size\" : 10485760\n           }"
            + "\n      ]\n }",
            Definition(entry).ToEpicString());
    }

    [Fact]
    public void MissingScalarKeysKeepTheirValues()
    {
        var node = new JSONObject();
        node.Add("Hash", "new");
        PatchDefinition definition = Definition(Entry(1, "a", 1));

        // The node holds only Hash. From and TotalSize keep their values, Hash is replaced, and
        // Entries becomes empty even though the key is missing.
        definition.FromJson(node);

        Assert.Equal("1.2.0", definition.From.ToString());
        Assert.Equal(10486784, definition.TotalSize);
        Assert.Equal("new", definition.Hash);
        Assert.Empty(definition.Entries);

        PatchDefinitionEntry entry = Entry(2, "b", 7);
        var entryNode = new JSONObject();
        entryNode.Add("Size", new JSONNumber(9));
        // An entry node holding only Size changes Size to 9 and leaves the path and operation as
        // they were.
        entry.Deserialize(entryNode);
        Assert.Equal("b", entry.RelativePath);
        Assert.Equal((PatchOperation)2, entry.Operation);
        Assert.Equal(9, entry.Size);
    }

    /// <summary>
    /// Entries that also read as a version, for readers that take every value from one node.
    /// </summary>
    private sealed class EntriesReadingAsAVersion : JSONArray
    {
        /// <summary>
        /// Returning "1.2.0" lets a reader that also takes From or To from this same node parse a
        /// version instead of failing.
        /// </summary>
        public override string Value
        {
            get { return "1.2.0"; }
        }
    }

    [Theory]
    [InlineData("ReadFrom")]
    [InlineData("FromStageJson")]
    [InlineData("FromBackupJson")]
    public void EveryReaderReadsEveryEntry(string method)
    {
        var entries = new EntriesReadingAsAVersion();
        entries.Add(Entry(1, "Game_Data/level0", 10485760).ToJsonNode());
        entries.Add(Entry(2, "Game_Data/old.dat", 1024).ToJsonNode());
        var read = new PatchDefinition();

        // NodeUnderEveryKey returns the entries array for every key, so each reader finds them
        // whatever key it looks up.
        typeof(PatchDefinition).GetMethod(method).Invoke(read, new object[] { new NodeUnderEveryKey(entries) });

        // Both entries are expected to come back in their original order.
        Assert.Equal(new[] { "Game_Data/level0", "Game_Data/old.dat" }, read.Entries.ConvertAll(e => e.RelativePath));
    }

    [Theory]
    [InlineData("BuildNode")]
    [InlineData("CreateNode")]
    [InlineData("MakeNode")]
    [InlineData("ComposeNode")]
    [InlineData("ToStageJson")]
    [InlineData("ToEntriesJson")]
    public void EveryWriterWritesEveryEntry(string method)
    {
        // The writers take no arguments, so the methods are invoked with null, and each result is
        // rendered compactly at indent 0 to search its text.
        var node = (JSONNode)typeof(PatchDefinition).GetMethod(method).Invoke(Definition(Entry(1, "Game_Data/level0", 10485760), Entry(2, "Game_Data/old.dat", 1024)), null);

        var text = new System.Text.StringBuilder();
        node.WriteToStringBuilder(text, 0, 0, JSONTextMode.Compact);
        Assert.Contains("Game_Data/level0", text.ToString());
        Assert.Contains("Game_Data/old.dat", text.ToString());
    }

    [Theory]
    [InlineData("DeserializeVariant1")]
    [InlineData("ReadAlternateC")]
    [InlineData("ReadJson")]
    [InlineData("LoadJson")]
    [InlineData("ApplyJson")]
    [InlineData("DeserializeEntry")]
    [InlineData("ImportJson")]
    [InlineData("RestoreJson")]
    public void EveryEntryReaderTakesItsDateStyles(string method)
    {
        // Every key returns the same date text. Record.Exception gives null when nothing throws;
        // otherwise reflection wraps the error, so its inner exception is inspected. Only an
        // ArgumentException fails the test, meaning that failing to take the date text fails,
        // while other errors from reading that text into other fields are tolerated.
        Exception error = Record.Exception(() => typeof(PatchDefinitionEntry).GetMethod(method).Invoke(new PatchDefinitionEntry(), new object[] { new NodeUnderEveryKey(new JSONString("2024-05-01 10:15:30Z")) }));

        Assert.IsNotType<ArgumentException>(error?.InnerException);
    }
}
