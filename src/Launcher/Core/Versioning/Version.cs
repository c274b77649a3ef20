/*
 * Represents a three-part major.minor.patch version that can be built from defaults, from
 * components, from another instance or from a dotted string, then compared, hashed, bumped and
 * turned back into a string. CompareTo does the ordering, and the relational operators and the
 * IsLower/IsHigher helpers delegate to it. ParseInput is shared by the string constructor, Parse
 * and Deserialize, and Serialize writes the same dotted form as ToString, so Deserialize can read
 * it back.
 */
using System;


namespace Launcher.Core.Versioning
{
    [Serializable]
    public class Version : IVersion, IComparable<IVersion>, IEquatable<IVersion>, IDataSerializable
    {
        public int Major;
        public int Minor;
        public int Patch;

        public Version()
        {
            Major = 0;
            Minor = 1;
            Patch = 0;
        }

        public Version(int major, int minor, int patch)
        {
            if (major < 0) { throw new ArgumentOutOfRangeException("major"); }
            if (minor < 0) { throw new ArgumentOutOfRangeException("minor"); }
            if (patch < 0) { throw new ArgumentOutOfRangeException("patch"); }

            Major = major;
            Minor = minor;
            Patch = patch;
        }

        /// <summary>
        /// Copies fields only from a concrete Version; null or any other IVersion implementation
        /// gives the default 0.1.0.
        /// </summary>
        public Version(IVersion version)
        {
            Version other = version as Version;
            if (other != null)
            {
                Major = other.Major;
                Minor = other.Minor;
                Patch = other.Patch;
                return;
            }

            Major = 0;
            Minor = 1;
            Patch = 0;
        }

        public Version(string version)
        {
            ParseInput(version);
        }

        /// <summary>
        /// The &gt; and &gt;= operators swap their operands and reuse &lt; and &lt;=, so null
        /// handling exists only in those two.
        /// </summary>
        public static bool operator >(Version a, Version b)
        {
            return b < a;
        }

        public static bool operator >=(Version a, Version b)
        {
            return b <= a;
        }

        public static bool operator <(Version a, Version b)
        {
            // A null left side is lower than any non-null version, and two nulls are not less than
            // each other.
            if ((object)a == null) { return (object)b != null; }
            return a.CompareTo(b) < 0;
        }

        public static bool operator <=(Version a, Version b)
        {
            // A null left side is lower than or equal to anything, including another null.
            if ((object)a == null) { return true; }
            return a.CompareTo(b) <= 0;
        }

        public static bool operator ==(Version a, Version b)
        {
            if ((object)b == null) { return (object)a == null; }
            return ((object)b == (object)a) || b.Equals((IVersion)a);
        }

        public static bool operator !=(Version a, Version b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Checks Major, then Minor, then Patch, and returns 1 or -1 at the first difference. For
        /// example, 1.2.9 against 1.3.0 returns -1 at Minor. A null or non-Version argument makes
        /// this instance rank higher.
        /// </summary>
        public int CompareTo(IVersion other)
        {
            Version b = other as Version;
            if ((object)b == (object)this) { return 0; }
            if ((object)b == null) { return 1; }

            if (Major != b.Major)
            {
                if (Major > b.Major) { return 1; }
                return -1;
            }

            if (Minor != b.Minor)
            {
                if (Minor > b.Minor) { return 1; }
                return -1;
            }

            if (Patch != b.Patch)
            {
                if (Patch > b.Patch) { return 1; }
                return -1;
            }

            return 0;
        }

        public bool Equals(IVersion other)
        {
            var b = other as Version;
            return ((object)b == (object)this) || (((object)b != null) && Major == b.Major && Minor == b.Minor && Patch == b.Patch);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Version);
        }

        public override int GetHashCode()
        {
            // Packs the low 4 bits of Major, the low 8 bits of Minor and the low 12 bits of Patch
            // into separate bit ranges, so 1.2.3 gives 1048576 + 8192 + 3 = 1056771. Equal
            // versions hash equally, while larger components can collide.
            return 0 | (Major & 15) << 20 | (Minor & 255) << 12 | Patch & 4095;
        }

        public bool IsLower(IVersion other)
        {
            return CompareTo(other) < 0;
        }

        public bool IsLowerOrEqual(IVersion other)
        {
            // A CompareTo result below 1 means -1 or 0, which is lower or equal.
            return CompareTo(other) < 1;
        }

        public bool IsHigher(IVersion other)
        {
            return CompareTo(other) > 0;
        }

        public void UpdatePatch()
        {
            Patch++;
        }

        public void UpdateMinor()
        {
            // Bumping a component resets every lower one, so UpdateMinor turns 1.4.7 into 1.5.0.
            Minor++;
            Patch = 0;
        }

        public void UpdateMajor()
        {
            Major++;
            Minor = 0;
            Patch = 0;
        }

        private void ParseInput(string input)
        {
            // Null or whitespace input throws. Fewer than three dot-separated parts throws
            // IndexOutOfRangeException, non-numeric parts throw FormatException, and extra parts
            // are ignored.
            if (string.IsNullOrWhiteSpace(input)){ throw new ArgumentNullException("input"); }
            var collection = input.Split('.');
            Major = int.Parse(collection[0]);
            Minor = int.Parse(collection[1]);
            Patch = int.Parse(collection[2]);
        }

        public static Version Parse(string input)
        {
            // The default fields are overwritten by ParseInput or left as they are if it throws.
            var version = new Version();
            version.ParseInput(input);
            return version;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Patch);
        }

        public ISerializedData Serialize()
        {
            return new SerializedData(string.Format("{0}.{1}.{2}", Major, Minor, Patch));
        }

        public void Deserialize(ISerializedData data)
        {
            ParseInput(data.Data);
        }
    }
}
