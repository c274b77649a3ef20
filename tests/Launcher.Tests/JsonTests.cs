/*
 * Tests the JSON node classes: building a document, writing it in compact and indented form,
 * reading values back through the typed accessors, null and missing-key behaviour, number text
 * that ignores the current culture, the key/value enumerator, and JSONBool equality. Document
 * builds one object that covers a string needing escapes, integer and fractional numbers, both
 * booleans, a null, and a nested array of objects.
 */
using System.Linq;
using System.Text;
using Xunit;

public class JsonTests
{
    private static JSONObject Document()
    {
        var items = new JSONArray();
        foreach (int id in new[] { 1, 2 })
        {
            var item = new JSONObject();
            item.Add("id", new JSONNumber(id));
            items.Add(item);
        }
        var root = new JSONObject();
        // The quote, backslash and newline must come out as \", \\ and \n in the written text.
        root.Add("name", "say \"hi\" \\ now\n");
        root.Add("count", new JSONNumber(42));
        root.Add("ratio", new JSONNumber(0.25));
        root.Add("yes", true);
        root.Add("no", false);
        // Adding a null string is expected to store a null node, which is written as null.
        root.Add("none", (string)null);
        root.Add("items", items);
        return root;
    }

    private static string Write(JSONNode node, JSONTextMode mode)
    {
        var builder = new StringBuilder();
        node.WriteToStringBuilder(builder, 0, 2, mode);
        return builder.ToString();
    }

    [Fact]
    public void WritesCompactAndIndentedText()
    {
        Assert.Equal(
            "{\"name\":\"say \\\"hi\\\" \\\\ now\\n\",\"count\":42,\"ratio\":0.25,\"yes\":true,\"no\":false,\"none\":null,\"items\":[{\"id\":1},{\"id\":2}]}",
            Write(Document(), JSONTextMode.Compact));

        var small = new JSONObject();
        small.Add("a", new JSONArray());
        small["a"].Add(new JSONNumber(1));
        small.Add("b", new JSONObject());
        // Indent mode puts " : " between key and value, places each array element on its own line,
        // and writes an empty object as "{}".
        Assert.Equal("{\n  \"a\" : [\n    1\n  ],\n  \"b\" : {}\n}", Write(small, JSONTextMode.Indent));
    }

    [Fact]
    public void ReadsTheDocumentBack()
    {
        JSONNode root = Document();

        Assert.Equal("say \"hi\" \\ now\n", root["name"].Value);
        Assert.True(root["name"].IsString);
        Assert.True(root["count"].IsNumber);
        Assert.Equal(42, root["count"].AsInt);
        Assert.Equal(42L, root["count"].AsLong);
        Assert.Equal(42UL, root["count"].AsULong);
        Assert.Equal(0.25, root["ratio"].AsDouble);
        Assert.True(root["yes"].AsBool);
        Assert.False(root["no"].AsBool);
        Assert.Equal(JSONNodeType.Boolean, root["yes"].Tag);
        Assert.Equal(JSONNodeType.NullValue, root["none"].Tag);
        // The key is present (HasKey is true), yet the null node still compares equal to null with
        // ==.
        Assert.True(root["none"] == null);
        Assert.True(root.HasKey("none"));

        JSONArray items = root["items"].AsArray;
        Assert.True(items.IsArray);
        Assert.Equal(2, items.Count);
        Assert.Equal(2, items[1]["id"].AsInt);
        Assert.Equal(new[] { 1, 2 }, items.Children.Select(c => c["id"].AsInt));
        // An index past the end of the array is expected to yield null rather than throw.
        Assert.Null(items[5]);
    }

    [Fact]
    public void MissingKeyIsNull()
    {
        JSONNode root = Document();

        Assert.False(root.HasKey("missing"));
        Assert.True(root["missing"] == null);
        Assert.False(root["count"] == null);
        Assert.True(root["count"] != null);
        // Indexing a number by a key gives a real C# null, which Assert.Null accepts.
        Assert.Null(root["count"]["x"]);
    }

    [Fact]
    public void NumbersUseTheInvariantCulture()
    {
        System.Globalization.CultureInfo previous = System.Globalization.CultureInfo.CurrentCulture;
        // German culture uses a comma as the decimal separator, so "1.5" and "-0.125" prove the
        // invariant culture is used for writing and parsing. The finally block restores the
        // culture so later tests are unaffected.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Assert.Equal("1.5", new JSONNumber(1.5).Value);
            Assert.Equal("-0.125", Write(new JSONNumber(-0.125), JSONTextMode.Compact));
            Assert.Equal(2.5, new JSONNumber("2.5").AsDouble);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public void EnumeratesKeysAndValues()
    {
        JSONNode root = Document();
        var walker = new JSONNode.LinqEnumerator(root);

        Assert.Equal(new[] { "name", "count", "ratio", "yes", "no", "none", "items" }, walker.Select(pair => pair.Key));
        // Array children are enumerated with empty keys, one per element.
        Assert.Equal(new[] { "", "" }, new JSONNode.LinqEnumerator(root["items"]).Select(pair => pair.Key));
        // A number has no children, so the enumerator yields nothing.
        Assert.Empty(new JSONNode.LinqEnumerator(root["count"]));
    }

    [Fact]
    public void JSONBoolEqualsAJSONBoolOrABoolWithItsValue()
    {
        var node = new JSONBool(true);

        Assert.Equal(node, node.Clone());
        // A JSONBool built from the text "true" is expected to equal one built from the value
        // true.
        Assert.True(node.Equals(new JSONBool("true")));
        Assert.False(node.Equals(new JSONBool(false)));
        Assert.True(node.Equals(true));
    }
}
