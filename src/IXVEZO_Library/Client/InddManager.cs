using System;
using System.Globalization;

namespace IXVEZO_Library.Client
{
    /// <summary>
    /// Helpers for the values exchanged with Indesign
    /// </summary>
    public static class InddManager
    {
        /// <summary>
        /// Reads a measurement, a number with an optional unit (pt, px, mm, cm or in; points when
        /// none is given), and returns it in the given unit, pixels being counted at the given dpi.
        /// </summary>
        public static double ConvertUnit(string measurement, string unit, int dpi)
        {
            var text = measurement.Trim();
            var unitOfMeasurement = "pt";
            if (text.Length > 2 && Char.IsLetter(text[text.Length - 1]))
            {
                unitOfMeasurement = text.Substring(text.Length - 2);
                text = text.Substring(0, text.Length - 2);
            }
            var value = Double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            return value * PointsPerUnit(unitOfMeasurement, dpi) / PointsPerUnit(unit, dpi);
        }

        private static double PointsPerUnit(string unit, int dpi)
        {
            switch (unit.ToLowerInvariant())
            {
                case "pt": return 1;
                case "px": return 72.0 / dpi;
                case "mm": return 72 / 25.4;
                case "cm": return 72 / 2.54;
                case "in": return 72;
                default: throw new ArgumentException(String.Format("Unknown unit '{0}'", unit));
            }
        }
    }
}
