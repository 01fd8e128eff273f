/*
 * Display model for one driver entry in a race overview, bundling text with the brushes, font
 * sizes and heights used to lay it out.
 */
using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    public class RaceInfo
    {
        /// <summary>
        /// A string here, unlike the int DriverPos in RaceData.
        /// </summary>
        public string DriverPos { get; set; }
        public SolidColorBrush DriverPosColorForeground { get; set; }
        public SolidColorBrush DriverPosColor { get; set; }
        /// <summary>
        /// Typed as Brush, not SolidColorBrush, so gradient and other brush kinds can also be
        /// assigned.
        /// </summary>
        public System.Windows.Media.Brush DriverTeamColor { get; set; }
        public double DriverTeamHeight { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush DriverNameColor { get; set; }
        public double DriverNameFontSize { get; set; }
        public string DriverInfo { get; set; }
        public double DriverInfoFontSize { get; set; }
        /// <summary>
        /// Held as a double rather than text, so ordering on it compares numbers.
        /// </summary>
        public double DriverSort { get; set; }
        public Uri DriverPosSymbol { get; set; }
        public double DriverPosSymbolHeight { get; set; }
        public string DriverPosChange { get; set; }
        public string DriverStops { get; set; }
    }
}
