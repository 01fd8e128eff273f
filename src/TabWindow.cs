/*
 * Holds static state shared by every TabWindow: one season-finishing dialog created at load,
 * fixed-length sample buffers for lap distance, suspension and world position, and the rival lap
 * choices.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Defaults;
using System.Windows.Media.Animation;
using System.Data.SQLite;
using System.Windows.Documents;
using MaterialDesignThemes.Wpf;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using RestSharp;

namespace TeamTelemetry_F1_2021
{
    public partial class TabWindow : Window
    {
        public static FinishSeasonDialog windowSaveSeasonId = new FinishSeasonDialog();
        /// <summary>
        /// Each buffer has exactly 100000 slots, allocated once; an index of 100000 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static double[] mR_lapDistance = new double[100000];
        private static double[] mR_susRR = new double[100000];
        private static double[] mR_susRL = new double[100000];
        public static double[] m_world_x = new double[100000];
        public static double[] m_world_z = new double[100000];
        private static double[] mRd_susRL = new double[100000];
        /// <summary>
        /// Starts with two choices; being public and static, any change is seen by all windows.
        /// </summary>
        public static List<string> rivalLapSelection = new List<string>() { "Lap Times", "Fastest Lap" };
    }
}
