using System.Globalization;

namespace CalviTor.Patch.Launcher
{
    public static class FormatUtility
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

        /// <summary>
        /// Formats a byte count in decimal units (1000 per step) with the given number of decimals,
        /// e.g. 1500000 with 2 decimals gives "1.50 MB".
        /// </summary>
        public static string FormatSizeDecimal(long bytes, int decimals)
        {
            double value = bytes;
            int unit = 0;
            while (System.Math.Abs(value) >= 1000 && unit < Units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture) + " " + Units[unit];
        }
    }
}
