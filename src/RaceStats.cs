/*
 * Row of per-lap statistics for one driver: sector and lap times, each with a highlight brush,
 * plus tyre, wear, fuel, ERS and driving figures.
 */
using System;
using System.Windows.Media;


namespace TeamTelemetry_F1_2021
{
    public class RaceStats
    {
        /// <summary>
        /// Only lap is numeric. Every other figure is preformatted text, so sorting or arithmetic
        /// on those needs parsing first.
        /// </summary>
        public int lap { get; set; }
        public string t_S1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string t_S2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string t_S3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string t_lapTime { get; set; }
        public SolidColorBrush ColorLapTime { get; set; }
        public Uri tyres { get; set; }
        public string wear { get; set; }
        public string fuel { get; set; }
        public string ers { get; set; }
        public string fullLoad { get; set; }
        public string coasting { get; set; }
        public string KPIsteer { get; set; }
        public string topSpeed { get; set; }
    }
}
