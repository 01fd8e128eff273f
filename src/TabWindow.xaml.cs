/*
 * Declares the chart data for one part of this window class: LiveCharts series collections, two
 * label arrays and a value formatter, all as public properties that can be read and replaced. None
 * has an initializer, so each is null until something assigns it.
 */
using System;
using System.IO.Pipes;
using System.Deployment.Application;
using System.Windows;
using System.Windows.Controls;
using System.Data.SQLite;
using System.Net.Http;
using System.Windows.Threading;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Management;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using MySql.Data;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using RestSharp;
using MathNet.Numerics.Statistics;

namespace TeamTelemetry_F1_2021 {
    public partial class TabWindow : System.Windows.Window {

        public SeriesCollection SeriesCollectionFuel { get; set; }
        public SeriesCollection SeriesCollectionTyreWear { get; set; }
        public SeriesCollection SeriesCollectionTyreTemp { get; set; }
        public SeriesCollection SeriesCollectionEngineTemp { get; set; }
        public SeriesCollection SeriesCollectionEnginePower { get; set; }
        public SeriesCollection SeriesCollectionTelemetry1 { get; set; }
        /// <summary>
        /// Unlike its neighbours, this collection is static. A single collection is shared by every
        /// window of this type, so assigning it from one instance replaces it for all of them.
        /// </summary>
        public static SeriesCollection SeriesCollectionTelemetry3 { get; set; }
        public SeriesCollection SeriesCollectionTelemetryEPMGear { get; set; }
        public SeriesCollection SeriesCollectionHistogramFL { get; set; }
        public SeriesCollection SeriesCollectionHistogramFR { get; set; }
        public SeriesCollection SeriesCollectionHistogramRL { get; set; }
        public SeriesCollection SeriesCollectionHistogramRR { get; set; }
        public string[] Labels { get; set; }
        public string[] LabelsX { get; set; }
        /// <summary>
        /// Turns a chart value into display text. A Func&lt;double, string&gt; is the form
        /// LiveCharts takes for formatting axis labels.
        /// </summary>
        public Func<double, string> Formatter { get; set; }
        public SeriesCollection SeriesCollectionRivalComparison { get; set; }
        /// <summary>
        /// This collection and the next are static, so both weather series are shared by every
        /// window rather than held per instance.
        /// </summary>
        public static SeriesCollection SeriesCollectionRacePrepWeatherInfo1 { get; set; }
        public static SeriesCollection SeriesCollectionRacePrepWeatherInfo2 { get; set; }
        public SeriesCollection SeriesCollectionCareerHistory { get; set; }
        public SeriesCollection SeriesCollectionGPUUsage { get; set; }
        public SeriesCollection SeriesCollectionGPUPower { get; set; }
        public SeriesCollection SeriesCollectionCPUUsage { get; set; }
        public SeriesCollection SeriesCollectionFPS { get; set; }
        public SeriesCollection SeriesCollectionTempFan { get; set; }
    }
}
