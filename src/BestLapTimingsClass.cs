using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// One row of the qualifying best-lap table (window and tab); each time string has its own brush.
    /// </summary>
    public class BestLapTimingsClass
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush ColorDriverName { get; set; }
        public string DriverS1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string DriverS2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string DriverS3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string DriverDiff { get; set; }
        public string DriverLaps { get; set; }
        public string DriverBestLap { get; set; }
        public SolidColorBrush ColorBestLap { get; set; }
        public Uri DriverTyres { get; set; }
        public string DriverStatus { get; set; }
    }
}
