using System;
using System.Globalization;
using Dot.StreamObject;
namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Converts between the text of the page and the entity's values, in the invariant culture.
    /// Empty or bad text gives 0 or false.
    /// </summary>
    public class XConvert
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        public string ToString(string value) { return value ?? ""; }
        public string ToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }
        public string ToString(decimal value) { return value.ToString(CultureInfo.InvariantCulture); }
        public string ToString(bool value) { return value ? "True" : "False"; }

        public int ToInt(string value)
        {
            int objValue;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out objValue) ? objValue : 0;
        }

        public decimal ToDecimal(string value)
        {
            decimal objValue;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out objValue) ? objValue : 0;
        }

        /// <summary>True for True (any case), 1, Y, YES and on.</summary>
        public bool ToBoolean(string value)
        {
            switch ((value ?? "").Trim().ToUpperInvariant())
            {
                case "TRUE": case "1": case "Y": case "YES": case "ON": return true;
                default: return false;
            }
        }

        /// <summary>yyyy-MM-dd HH:mm:ss, or "" for DateTime.MinValue.</summary>
        public string ToDateTimeString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
