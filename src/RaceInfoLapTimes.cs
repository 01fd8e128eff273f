/*
 * Per-lap row for one driver: lap number, top speed, lap time, tyre image and wear, plus a display
 * font size.
 */
using System;

namespace TeamTelemetry_F1_2021
{
    public class RaceInfoLapTimes
    {
        public int DriverLap { get; set; }
        public string DriverTopSpeed { get; set; }
        public string DriverLapTime { get; set; }
        public Uri DriverTyre { get; set; }
        public string DriverTyreWear { get; set; }
        public double DriverInfoFontSize { get; set; }
    }
}
