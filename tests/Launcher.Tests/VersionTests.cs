/*
 * Checks the three-part Version type's parsing, ordering, in-place bumps and serialization round
 * trip, plus the factory's parse routes and how null orders.
 */
using Launcher.Core.Versioning;
using Xunit;

public class VersionTests
{
    [Fact]
    public void ParsesComparesBumpsAndSerializes()
    {
        Version v = Version.Parse("1.2.3");
        Assert.Equal("1.2.3", v.ToString());
        // Parts compare as numbers, so minor 2 sorts below minor 10.
        Assert.True(v < new Version(1, 10, 0));
        Assert.True(v > new Version(1, 2, 2));
        Assert.True(v == new Version("1.2.3"));
        Assert.True(v.IsLower(new Version(2, 0, 0)));

        // Bumps change v in place; a minor bump zeroes the patch, and a major bump zeroes both
        // lower parts.
        v.UpdatePatch();
        Assert.Equal("1.2.4", v.ToString());
        v.UpdateMinor();
        Assert.Equal("1.3.0", v.ToString());
        v.UpdateMajor();
        Assert.Equal("2.0.0", v.ToString());

        var copy = new Version();
        copy.Deserialize(v.Serialize());
        Assert.Equal(v, copy);
    }

    [Fact]
    public void FactoryParsesEveryWay()
    {
        IVersionFactory factory = new VersionFactory();
        Assert.Equal(new Version(1, 4, 2), factory.Parse("1.4.2"));
        Assert.Equal(new Version(1, 4, 2), factory.ParseExact("1.4.2"));
        Assert.Equal(new Version(1, 4, 2), factory.ParseLenient("1.4.2"));
        Assert.Equal(new Version(3, 0, 1), factory.Create(new Version(3, 0, 1)));
    }

    [Fact]
    public void NullSortsBelowAnyVersion()
    {
        Version none = null;
        // A null left operand sorts below even 0.0.0, and CompareTo(null) returns 1.
        Assert.True(none < new Version(0, 0, 0));
        Assert.False(new Version(0, 0, 0) < none);
        Assert.Equal(1, new Version(0, 0, 0).CompareTo(null));
    }
}
