/*
 * Loads career session rows from the SQLite database into the career list, the engine-wear chart
 * and the statistics labels, and handles the tab control, three telemetry scenario pickers, the
 * setup comment box, gzip unpacking and two CSV benchmark readers. CareerDatabaseLoad stores its
 * query in lastSQLCommand, so reselecting the career tab reruns that query, while the refresh
 * button runs careerSeasonQuery. Database access goes through MainWindow's static connection,
 * command and reader fields, which the load closes when it ends. The scenario pickers and the
 * setup box keep their values in shared fields, so a reloaded control gets back its earlier value.
 * The benchmark readers fill their own arrays and row counters from a CSV file whose first line
 * names the columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using static TeamTelemetry_F1_2021.MainWindow;
using System.Globalization;
using LiveCharts;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1_2021 {
    public partial class TabWindow : Window {
        /// <summary>
        /// Runs the given query and makes one pass over its rows: each row becomes a CareerHistory
        /// entry, adds its positive engine-wear values to the chart, and updates the running
        /// counters. The labels are written from those counters at the end.
        /// </summary>
        public void CareerDatabaseLoad(string commandText) {
            // The query is stored before anything runs, so a query that fails is still the one the
            // career tab reruns the next time it is selected.
            lastSQLCommand = commandText;

            // Statistics
            int countPole = 0;
            // Running totals for the labels. Rows of session types 7, 8 and 9 feed the qualifying
            // figures, and rows of type 10 and above feed the race figures.
            double accumQualifyGrid = 0;
            int countQualifyGrid = 0;
            int countQ3 = 0;
            double avgQualifyPos = 0;
            int countPlaceChange = 0;
            int countWin = 0;
            double avgFinishPos = 0;
            int accumFinishPos = 0;
            int countRaceStarts = 0;
            int minFinishPos = 22;
            int accumPenalty = 0;
            int countFL = 0;
            int countPodium = 0;
            int accumPoints = 0;
            int countRetirement = 0;
            int countDisqualification = 0;
            int countDnF = 0;
            int accumLapsDriven = 0;
            int accumMileage = 0;
            int accumLeaderLaps = 0;
            try {
                MainWindow.Datenbank_Laden();
                // The command is created on the shared MainWindow connection, and the finally
                // block closes that connection.
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                MainWindow.sqlite_cmd.CommandText = commandText;
                System.Console.WriteLine(MainWindow.sqlite_cmd.CommandText);

                MainWindow.sqlite_cmd.ExecuteNonQuery();
                // Columns are read by ordinal from here on, except Date, which is read by name.
                // The query must return the career columns in the order the indices below expect,
                // for example track at 6, position at 27 and status at 36.
                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                System.Console.WriteLine("Database Career contains {0} fields.", MainWindow.sqlite_datareader.FieldCount);
                MainWindow.DebugText(System.DateTime.Now.ToString() + "Database Career contains " + MainWindow.sqlite_datareader.FieldCount.ToString() + " fields.");

                // A new collection is bound on every load. The placeholder row is removed by Clear
                // before any data row is added, so the list shows only rows from this query.
                careerHistoryData = new ObservableCollection<CareerHistory> { new CareerHistory { Track = "Melbourne" } };

                LstCareerHistory.ItemsSource = careerHistoryData;
                careerHistoryData.Clear();
                // The six chart series hold one engine-part wear each and are refilled from
                // scratch on every load, so repeated refreshes do not stack old points.
                if (SeriesCollectionCareerHistory[0].Values.Count > 0)
                    SeriesCollectionCareerHistory[0].Values.Clear();
                if (SeriesCollectionCareerHistory[1].Values.Count > 0)
                    SeriesCollectionCareerHistory[1].Values.Clear();
                if (SeriesCollectionCareerHistory[2].Values.Count > 0)
                    SeriesCollectionCareerHistory[2].Values.Clear();
                if (SeriesCollectionCareerHistory[3].Values.Count > 0)
                    SeriesCollectionCareerHistory[3].Values.Clear();
                if (SeriesCollectionCareerHistory[4].Values.Count > 0)
                    SeriesCollectionCareerHistory[4].Values.Clear();
                if (SeriesCollectionCareerHistory[5].Values.Count > 0)
                    SeriesCollectionCareerHistory[5].Values.Clear();

                while (MainWindow.sqlite_datareader.Read()) {
                    // The raw Date value is parsed to a long and becomes the row Id. Column 1 is
                    // passed through convertDatum to give the shown date text.
                    long m_Date = long.Parse(MainWindow.sqlite_datareader["Date"].ToString());
                    string m_DateText = MainWindow.convertDatum(MainWindow.sqlite_datareader.GetString(1));

                    long seasonId = MainWindow.sqlite_datareader.GetInt64(2);
                    long weekEndId = MainWindow.sqlite_datareader.GetInt64(3);
                    long sessionId = MainWindow.sqlite_datareader.GetInt64(4);

                    int sessionType = MainWindow.sqlite_datareader.GetInt16(5);
                    string m_Track = MainWindow.sqlite_datareader.GetString(6);

                    double m_lapMS = MainWindow.sqlite_datareader.GetDouble(10);
                    string m_Car = MainWindow.sqlite_datareader.GetString(26);
                    int m_Pos = MainWindow.sqlite_datareader.GetInt16(27);
                    // Counts as a pole only when position 1 comes from a qualifying row. A race
                    // win is counted separately below.
                    if (m_Pos == 1) {
                        if (sessionType == 7 || sessionType == 8 || sessionType == 9) {
                            countPole += 1;
                        }
                    }
                    // The average is recomputed on each qualifying row. For grid positions 3, 5
                    // and 4, accum becomes 12 and count 3, giving 4.0. It stays 0 when there are
                    // no qualifying rows.
                    if (sessionType == 7 || sessionType == 8 || sessionType == 9) {
                        countQualifyGrid += 1;
                        accumQualifyGrid += m_Pos;
                        avgQualifyPos = accumQualifyGrid / countQualifyGrid;
                    }
                    // Only type 7 counts toward Q3, while types 7 to 9 all count toward the
                    // average.
                    if (sessionType == 7) {
                        countQ3 += 1;
                    }
                    // Non-race rows show "x" for the grid, and column 28 is read only for race
                    // rows.
                    string driverGridPos = "x";
                    if (sessionType >= 10)
                        driverGridPos = MainWindow.sqlite_datareader.GetInt16(28).ToString();
                    string driverStatus = MainWindow.sqlite_datareader.GetString(36);
                    double engineICEWear = MainWindow.sqlite_datareader.GetDouble(15);
                    double engineMGUHWear = MainWindow.sqlite_datareader.GetDouble(16);
                    double engineESWear = MainWindow.sqlite_datareader.GetDouble(17);
                    double engineCEWear = MainWindow.sqlite_datareader.GetDouble(18);
                    double engineMGUKWear = MainWindow.sqlite_datareader.GetDouble(19);
                    double engineTCWear = MainWindow.sqlite_datareader.GetDouble(20);
                    double avgTyreWearSoft = MainWindow.sqlite_datareader.GetDouble(21);
                    double avgTyreWearMedium = MainWindow.sqlite_datareader.GetDouble(22);
                    double avgTyreWearHard = MainWindow.sqlite_datareader.GetDouble(23);
                    double m_lapFastestMS = MainWindow.sqlite_datareader.GetDouble(29);
                    // A fastest lap is counted for a race row when column 29 exactly equals the
                    // row's column 10 time, using double equality.
                    if (sessionType >= 10 && m_lapFastestMS == m_lapMS)
                        countFL += 1;
                    // Laps driven, leadership distance, leader laps, place changes and points are
                    // summed over all session types, not only races.
                    int driverLapsDriven = MainWindow.sqlite_datareader.GetInt16(31);
                    accumLapsDriven += driverLapsDriven;
                    int driverNumPenalty = MainWindow.sqlite_datareader.GetInt16(32);
                    int driverPenaltyTime = MainWindow.sqlite_datareader.GetInt16(33);
                    int driverNumPitStops = MainWindow.sqlite_datareader.GetInt16(34);
                    int driverPoints = MainWindow.sqlite_datareader.GetInt16(35);
                    int driverPlaceChange = MainWindow.sqlite_datareader.GetInt16(39);
                    int driverLeadershipDistance = MainWindow.sqlite_datareader.GetInt16(40);
                    // Column 40 is summed as it is, and the label adds " km" without any
                    // conversion.
                    accumMileage += driverLeadershipDistance;
                    int driverLeaderLaps = MainWindow.sqlite_datareader.GetInt16(41);
                    accumLeaderLaps += driverLeaderLaps;
                    countPlaceChange += driverPlaceChange;

                    if (sessionType >= 10 && m_Pos == 1) {
                        countWin += 1;
                    }
                    // Podiums include wins, so a position-1 race row adds to both counters.
                    if (sessionType >= 10 && m_Pos <= 3) {
                        countPodium += 1;
                    }
                    if (sessionType >= 10) {
                        // minFinishPos starts at 22; with no race rows the label shows "-" as
                        // the best result.
                        if (m_Pos < minFinishPos)
                            minFinishPos = m_Pos;
                        countRaceStarts += 1;
                        accumFinishPos += m_Pos;
                        // The cast to double keeps the fraction. For finishes 1, 2 and 4 the
                        // result is 7 / 3.0 = 2.33, and the "0" format shows it as "2".
                        avgFinishPos = accumFinishPos / (double)countRaceStarts;
                        // Status is compared as text against three entries of mResultStatus. A row
                        // matches at most one of them, so each race row adds to retirements,
                        // disqualifications or DNFs, or to none.
                        if (driverStatus == MainWindow.mResultStatus[7]) {
                            countRetirement += 1;
                        }
                        if (driverStatus == MainWindow.mResultStatus[5]) {
                            countDisqualification += 1;
                        }
                        if (driverStatus == MainWindow.mResultStatus[4]) {
                            countDnF += 1;
                        }
                        // Only race rows add their column 33 penalty time to the sum. Column 32,
                        // the penalty count, is only shown in the list.
                        accumPenalty += driverPenaltyTime;
                    }
                    accumPoints += driverPoints;
                    // Only values above zero become chart points, so series can differ in length.
                    // The series order is ICE, MGU-K, MGU-H, ES, TC, CE, which differs from the
                    // column order 15 to 20 read above.
                    if (engineICEWear > 0.0) {
                        SeriesCollectionCareerHistory[0].Values.Add(engineICEWear);
                    }
                    if (engineMGUKWear > 0.0) {
                        SeriesCollectionCareerHistory[1].Values.Add(engineMGUKWear);
                    }
                    if (engineMGUHWear > 0.0) {
                        SeriesCollectionCareerHistory[2].Values.Add(engineMGUHWear);
                    }
                    if (engineESWear > 0.0) {
                        SeriesCollectionCareerHistory[3].Values.Add(engineESWear);
                    }
                    if (engineTCWear > 0.0) {
                        SeriesCollectionCareerHistory[4].Values.Add(engineTCWear);
                    }
                    if (engineCEWear > 0.0) {
                        SeriesCollectionCareerHistory[5].Values.Add(engineCEWear);
                    }

                    // SessionType is shown as the text from mSession2 at the type index. Tyre wear
                    // is rounded to two decimals, so 12.3456 becomes 12.35.
                    careerHistoryData.Add(
                    new CareerHistory {
                        Id = m_Date,
                        Date = m_DateText,
                        SeasonId = seasonId,
                        SessionId = sessionId,
                        WeekEndId = weekEndId,
                        SessionType = MainWindow.mSession2[sessionType],
                        Track = m_Track,
                        Pos = m_Pos,
                        DriverGridPos = driverGridPos,
                        Car = m_Car,
                        DriverBestLapTime = MainWindow.timeFormat(m_lapMS),
                        DriverNumPenalty = driverNumPenalty,
                        DriverPenaltyTime = driverPenaltyTime,
                        DriverNumPitStops = driverNumPitStops,
                        DriverPoints = driverPoints,
                        DriverStatus = driverStatus,
                        TyreWearSoft = Math.Round(avgTyreWearSoft, 2),
                        TyreWearMedium = Math.Round(avgTyreWearMedium, 2),
                        TyreWearHard = Math.Round(avgTyreWearHard, 2)
                });
                }
                MainWindow.sqlite_datareader.Close();

                // This label is set inside the try, so after an error it keeps its old text. The
                // labels after the finally block are always rewritten, using whatever totals had
                // built up before the error.
                lb_Overtakes.Content = "Overtakes: " + countPlaceChange.ToString("0");
            }
            catch (Exception m_ex) {
                // Any failure, such as a column type that does not match its Get call, ends up
                // here. Rows already added stay in the list.
                MessageBox.Show("Database has an error. " + m_ex.Message);
            }
            finally {
                // The reader and the connection are closed even on error.
                MainWindow.sqlite_datareader?.Close();
                // The shared connection is closed after every load, so the next load reopens it
                // through Datenbank_Laden.
                MainWindow.sqlite_conn.Close();
            }

            lb_Pole.Content = "Pole Positions: " + countPole.ToString();
            lb_AvgQualPos.Content = "Avg Qualifying Position: " + avgQualifyPos.ToString("0");
            // The tooltip count is countQualifyGrid, which covers every row of types 7, 8 and 9.
            lb_AvgQualPos.ToolTip = countQualifyGrid.ToString() + " Q3 sessions attended.";
            lb_Q3Achieved.Content = "Q3 Achieved: " + countQ3.ToString();
            lb_Wins.Content = "Wins: " + countWin.ToString("0");
            lb_Podiums.Content = "Podiums: " + countPodium.ToString("0");
            lb_AvgRacePos.Content = "Avg Race Position: " + avgFinishPos.ToString("0");
            lb_BestResult.Content = "Best Result: " + (countRaceStarts > 0 ? minFinishPos.ToString() : "-");
            lb_FastestLaps.Content = "Fastest Lap: " + countFL.ToString();
            lb_Starts.Content = "Starts: " + countRaceStarts.ToString("0");
            lb_Points.Content = "Points: " + accumPoints.ToString("0");
            lb_DnF.Content = "Did not Finish: " + countDnF.ToString("0");
            lb_Retirements.Content = "Retirements: " + countRetirement.ToString("0");
            lb_Disqualifications.Content = "Disqualifications: " + countDisqualification.ToString("0");
            lb_PenSum.Content = "Penalty time accumulated: " + accumPenalty.ToString("0");
            lb_LapsDriven.Content = "Laps Driven: " + accumLapsDriven.ToString("0");
            // The summed column 40 values are shown with " km" added.
            lb_LeadershipDistance.Content = "Leadership Mileage: " + accumMileage.ToString("0") + " km";
            lb_LeadershipLaps.Content = "Leadership Laps: " + accumLeaderLaps.ToString("0") + " laps";
        }

        /// <summary>
        /// Unpacks a gzip file next to itself, naming the output after the full path minus the last
        /// extension, so "run.csv.gz" gives "run.csv".
        /// </summary>
        public static void Decompress(FileInfo fileToDecompress) {
            using (FileStream originalFileStream = fileToDecompress.OpenRead()) {
                string currentFileName = fileToDecompress.FullName;
                string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

                // If a file with that name already exists, nothing is written and the existing
                // file is kept.
                if (!File.Exists(newFileName))
                {
                    using (FileStream decompressedFileStream = File.Create(newFileName)) {
                        using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress)) {
                            decompressionStream.CopyTo(decompressedFileStream);
                            Console.WriteLine("Decompressed: {0}", fileToDecompress.Name);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Binds the shared scenario list, then restores the saved index. When that index differs
        /// from the current selection, SelectionChanged fires and redraws diagram 1.
        /// </summary>
        private void Cmd_TelemetryScenario1_Loaded(object sender, RoutedEventArgs e) {
            (sender as ComboBox).ItemsSource = telemetryScenarios1;
            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
        }

        private void Cmd_TelemetryScenario1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The index is saved in a shared field so that the next Loaded restores it, then
            // diagram 1 is redrawn for it.
            telemetryScenariosSelection1 = cmd_TelemetryScenario1.SelectedIndex;
            updateDiagram1();
        }

        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e) {
            // Setting Text here raises TextChanged, which writes the same value back to the shared
            // comment.
            tb_setupComment.Text = MainWindow.setupComment;
        }

        private void tb_setupComment_TextChanged(object sender, TextChangedEventArgs e) {
            // The comment is kept in MainWindow.setupComment and copied into the vehicle status
            // window's box, so both views show the same text.
            MainWindow.setupComment = tb_setupComment.Text;
            MainWindow.windowVehicleStatus.TbSetupComment.Text = MainWindow.setupComment;
        }
        /// <summary>
        /// Same restore pattern as scenario 1, for the second picker and diagram 2.
        /// </summary>
        private void Cmd_TelemetryScenario2_Loaded(object sender, RoutedEventArgs e) {
            (sender as ComboBox).ItemsSource = telemetryScenarios2;
            cmd_TelemetryScenario2.SelectedIndex = telemetryScenariosSelection2;
        }
        private void Cmd_TelemetryScenario2_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            telemetryScenariosSelection2 = cmd_TelemetryScenario2.SelectedIndex;
            updateDiagram2();
        }
        /// <summary>
        /// Same restore pattern as scenario 1, for the third picker and diagram 3.
        /// </summary>
        private void Cmd_TelemetryScenario3_Loaded(object sender, RoutedEventArgs e) {
            (sender as ComboBox).ItemsSource = telemetryScenarios3;
            cmd_TelemetryScenario3.SelectedIndex = telemetryScenariosSelection3;
        }
        private void Cmd_TelemetryScenario3_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            telemetryScenariosSelection3 = cmd_TelemetryScenario3.SelectedIndex;
            updateDiagram3();
        }

        private void ButtonRefresh_Click(object sender, RoutedEventArgs e) {
            // Refresh always runs careerSeasonQuery, which replaces lastSQLCommand with that
            // query.
            CareerDatabaseLoad(careerSeasonQuery);
        }

        private void tab_info_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // displayTabCycle remembers the tab last handled, so reselecting the same tab does not
            // reload; career reloads reuse the last query text. The career grid's own SelectionChanged
            // bubbles here while the load replaces its rows: the tab is marked first, so the load does not run again inside itself.
            if (tb_career.IsSelected && MainWindow.displayTabCycle != 6) {
                MainWindow.displayTabCycle = 6;
                // UpdateTabCareer runs on every newly selected career tab. The database load runs
                // only when MainWindow.pDatabase is set.
                UpdateTabCareer();
                if (MainWindow.pDatabase)
                    CareerDatabaseLoad(lastSQLCommand);
            }
            if (tb_setup.IsSelected && MainWindow.displayTabCycle != 5) {
                // The setup tab is filled for the player's car index. Here the update runs before
                // the cycle value is set, the opposite of the career branch.
                MainWindow.UpdateWindowTabSetup(MainWindow.m_playerCarIndex);
                MainWindow.displayTabCycle = 5;
            }
            if (tb_racePrep.IsSelected && MainWindow.displayTabCycle != 7) {
                UpdateRacePrep();
                MainWindow.displayTabCycle = 7;
            }
        }

        private void lst_careerHistory_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // A list copy of the selected rows is stored, so it does not change until the next
            // selection event.
            selectedCareerItems = LstCareerHistory.SelectedItems.Cast<CareerHistory>().ToList();
        }

        /// <summary>
        /// Reads a CSV benchmark log into the mB1_ arrays. The first line is the header, and its
        /// column names are matched in English or German forms to find each index. Columns that are
        /// not found stay at -1, and their arrays are not written.
        /// </summary>
        void LoadBenchmark1(string filename) {
            Console.WriteLine("Measurement path: {0}", filename);
            int idxGPU = -1;
            int idxGPUPower = -1;
            int idxCPUUsage = -1;
            int idxFPS = -1;
            int idxGPUTemp = -1;
            int idxGPUHotspot = -1;
            try {
                using (var reader = new StreamReader(filename)) {
                    // An empty file gives a null line, so Split throws. The catch below reports
                    // it.
                    string line = reader.ReadLine();
                    var values = line.Split(',');
                    // Matching is exact and case-sensitive. If a name appears twice, the later
                    // column wins.
                    for (int i = 0; i < values.Count(); i++) {
                        if (values[i] == "GPU UTIL" || values[i] == "GPU-AUSLASTUNG") {
                            idxGPU = i;
                        }
                        if (values[i] == "GPU PWR" || values[i] == "GPU-LEISTUNG") {
                            idxGPUPower = i;
                        }
                        if (values[i] == "CPU UTIL" || values[i] == "CPU-AUSLASTUNG") {
                            idxCPUUsage = i;
                        }
                        if (values[i] == "FPS") {
                            idxFPS = i;
                        }
                        if (values[i] == "GPU TEMP" || values[i] == "GPU-TEMP") {
                            idxGPUTemp = i;
                        }
                        if (values[i] == "GPU Hotspot") {
                            idxGPUHotspot = i;
                        }
                    }
                    // The counter restarts at 0, so a new file overwrites from the start of the
                    // arrays. Entries beyond the new row count keep their values from earlier
                    // loads.
                    benchmarkCounter1 = 0;
                    while (true) {
                        line = reader.ReadLine();
                        Console.WriteLine(line);
                        // A null line marks the end of the file. The counter then equals the
                        // number of data rows read.
                        if (line == null)
                            break;
                        values = line.Split(',');
                        // Numbers are parsed with the invariant culture, so they must use a dot as
                        // the decimal sign. A short row or a bad number throws to the catch below.
                        if (idxGPU >= 0)
                            mB1_GPU[benchmarkCounter1] = double.Parse(values[idxGPU], CultureInfo.InvariantCulture);
                        if (idxGPUPower >= 0)
                            mB1_GPUPower[benchmarkCounter1] = double.Parse(values[idxGPUPower], CultureInfo.InvariantCulture);
                        if (idxCPUUsage >= 0)
                            mB1_CPUUsage[benchmarkCounter1] = double.Parse(values[idxCPUUsage], CultureInfo.InvariantCulture);
                        if (idxFPS >= 0)
                            mB1_FPS[benchmarkCounter1] = double.Parse(values[idxFPS], CultureInfo.InvariantCulture);
                        if (idxGPUTemp >= 0)
                            mB1_GPUTemp[benchmarkCounter1] = double.Parse(values[idxGPUTemp], CultureInfo.InvariantCulture);
                        if (idxGPUHotspot >= 0)
                            mB1_GPUTempH[benchmarkCounter1] = double.Parse(values[idxGPUHotspot], CultureInfo.InvariantCulture);
                        benchmarkCounter1++;
                        // Reading stops after 100000 data rows, even if the file has more.
                        if (benchmarkCounter1 == 100000)
                            break;
                    }
                }
            }
            catch (Exception e) {
                // Rows parsed before the error stay in the arrays, and benchmarkCounter1 counts
                // them.
                MessageBox.Show("Can't open benchmark-file. Reason: " + e.Message);
            }
        }
        /// <summary>
        /// Same parsing as LoadBenchmark1, writing into the mB2_ arrays and benchmarkCounter2.
        /// There is no try block, so a missing or empty file or a bad value is thrown to the
        /// caller.
        /// </summary>
        void LoadBenchmark2(string filename) {
            Console.WriteLine("Measurement path: {0}", filename);
            int idxGPU = -1;
            int idxGPUPower = -1;
            int idxCPUUsage = -1;
            int idxFPS = -1;
            int idxGPUTemp = -1;
            int idxGPUHotspot = -1;
            using (var reader = new StreamReader(filename)) {
                string line = reader.ReadLine();
                var values = line.Split(',');
                for (int i = 0; i < values.Count(); i++) {
                    if (values[i] == "GPU UTIL" || values[i] == "GPU-AUSLASTUNG") {
                        idxGPU = i;
                    }
                    if (values[i] == "GPU PWR" || values[i] == "GPU-LEISTUNG") {
                        idxGPUPower = i;
                    }
                    if (values[i] == "CPU UTIL" || values[i] == "CPU-AUSLASTUNG") {
                        idxCPUUsage = i;
                    }
                    if (values[i] == "FPS") {
                        idxFPS = i;
                    }
                    if (values[i] == "GPU TEMP" || values[i] == "GPU-TEMP") {
                        idxGPUTemp = i;
                    }
                    if (values[i] == "GPU Hotspot") {
                        idxGPUHotspot = i;
                    }
                }
                // The counter is reset for the new file, in the same way as benchmarkCounter1.
                benchmarkCounter2 = 0;
                while (true) {
                    line = reader.ReadLine();
                    Console.WriteLine(line);
                    if (line == null)
                        break;
                    values = line.Split(',');
                    // Values are parsed with the invariant culture. Columns whose index stayed at
                    // -1 are skipped.
                    if (idxGPU >= 0)
                        mB2_GPU[benchmarkCounter2] = double.Parse(values[idxGPU], CultureInfo.InvariantCulture);
                    if (idxGPUPower >= 0)
                        mB2_GPUPower[benchmarkCounter2] = double.Parse(values[idxGPUPower], CultureInfo.InvariantCulture);
                    if (idxCPUUsage >= 0)
                        mB2_CPUUsage[benchmarkCounter2] = double.Parse(values[idxCPUUsage], CultureInfo.InvariantCulture);
                    if (idxFPS >= 0)
                        mB2_FPS[benchmarkCounter2] = double.Parse(values[idxFPS], CultureInfo.InvariantCulture);
                    if (idxGPUTemp >= 0)
                        mB2_GPUTemp[benchmarkCounter2] = double.Parse(values[idxGPUTemp], CultureInfo.InvariantCulture);
                    if (idxGPUHotspot >= 0)
                        mB2_GPUTempH[benchmarkCounter2] = double.Parse(values[idxGPUHotspot], CultureInfo.InvariantCulture);
                    benchmarkCounter2++;
                    // As in LoadBenchmark1, at most 100000 data rows are read.
                    if (benchmarkCounter2 == 100000)
                        break;
                }
            }
        }

    }
}
