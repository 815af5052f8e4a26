using System;
using System.Globalization;

namespace Jalbebex.Common.DeviceIntergration
{
    /// <summary>
    /// Parses timestamps from device replies, turning blank or malformed input into null rather
    /// than an exception.
    /// </summary>
    public static class DateTimeHelper
    {
        public static DateTime? ParseUtcExact(string format, string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return null;
            }
            DateTime dateTime;
            // A string without an offset is read as UTC and kept in UTC, so the result has Kind
            // Utc; the format must match the input exactly under the invariant culture.
            if (!DateTime.TryParseExact(data, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dateTime))
            {
                return null;
            }
            return dateTime;
        }
    }
}
