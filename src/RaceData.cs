/*
 * Row model for a live race table. Each instance carries one driver's position, lap, sector,
 * last-lap and best-lap times as preformatted strings, and each time has its own SolidColorBrush
 * for display. Tyre history is flattened into eight fixed slots, each pairing an image Uri with a
 * text field, instead of a collection.
 */
using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Implements no change notification, so a WPF binding will not pick up a property changed
    /// after the row is shown. The row must be replaced or the view refreshed.
    /// </summary>
    public class RaceData
    {
        /// <summary>
        /// Only the position, lap and grid fields are numeric. Sorting on the time fields compares
        /// strings, not durations.
        /// </summary>
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush ColorDriverName { get; set; }
        public string DriverTeam { get; set; }
        public int DriverLap { get; set; }
        public string DriverS1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string DriverS2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string DriverS3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string DriverLastLap { get; set; }
        public SolidColorBrush ColorLastLap { get; set; }
        public string DriverDiff { get; set; }
        public string DriverWarnings { get; set; }
        public string DriverPenalty { get; set; }
        public string DriverBestLap { get; set; }
        public SolidColorBrush ColorBestLap { get; set; }
        /// <summary>
        /// Slots 1 to 8 hold at most eight tyre entries, and slots that are never set stay null.
        /// </summary>
        public Uri DriverTyres1 { get; set; }
        public string DriverTyresHist1 { get; set; }
        public Uri DriverTyres2 { get; set; }
        public string DriverTyresHist2 { get; set; }
        public Uri DriverTyres3 { get; set; }
        public string DriverTyresHist3 { get; set; }
        public Uri DriverTyres4 { get; set; }
        public string DriverTyresHist4 { get; set; }
        public Uri DriverTyres5 { get; set; }
        public string DriverTyresHist5 { get; set; }
        public Uri DriverTyres6 { get; set; }
        public string DriverTyresHist6 { get; set; }
        public Uri DriverTyres7 { get; set; }
        public string DriverTyresHist7 { get; set; }
        public Uri DriverTyres8 { get; set; }
        public string DriverTyresHist8 { get; set; }
        public string DriverPit { get; set; }
        public int DriverGridPos { get; set; }
    }
}
