/*
 * Loads two benchmark CSV captures into side-by-side chart series and summary labels, and drives
 * the career-history list from a SQLite Career table. Each benchmark handler asks for a file and
 * lets LoadBenchmark1 or LoadBenchmark2 fill the per-sample arrays and the sample counter. It then
 * clears its own series slot and refills it while computing max, average and min per metric. The
 * career menu items build a Career query from the selected rows and hand it to CareerDatabaseLoad,
 * and deletion runs a parameterised DELETE before reloading. The season combo box reads a
 * season-id CSV into the shared MainWindow.CareerSessionIdTable and maps the chosen display name
 * back to its key to filter the list.
 */
#nullable enable

using LiveCharts;
using LiveCharts.Wpf;

using Microsoft.Win32;

using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021;

/// <summary>
/// Interaction logic for TabWindow.xaml
/// </summary>
public partial class TabWindow
{
    /// <summary>
    /// Fills series slot 0 (temperature slots 0 and 2) and the lb_b1 labels for the first
    /// benchmark. The order matters: LoadBenchmark1 must fill the mB1_ arrays and benchmarkCounter1
    /// before the loops below read them. If the dialog is cancelled, the series are still cleared
    /// and rebuilt from whatever the arrays already hold.
    /// </summary>
    private void Click_LoadBench1(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new Microsoft.Win32.OpenFileDialog();
        var InitialDirectory_AMD = @"C:\%userprofile%\ExampleUser\AppData\Local\AMD\CN";
        openFileDialog.InitialDirectory = InitialDirectory_AMD;
        openFileDialog.Filter = "*.csv|*.csv";
        if (openFileDialog.ShowDialog() == true)
        {
            // Path.Combine returns the second path unchanged when it is rooted, and the dialog's
            // FileName is a full path, so filePath normally equals it.
            String filePath = System.IO.Path.Combine(InitialDirectory_AMD, openFileDialog.FileName);
            lb_benchmarkFile1.Content = filePath;
            LoadBenchmark1(filePath);
        }

        // Clearing first keeps a reload from appending new samples after the old ones. Only this
        // benchmark's slot is touched, so the second benchmark's curves stay on the chart.
        if (SeriesCollectionGPUUsage[0].Values.Count > 0)
        {
            SeriesCollectionGPUUsage[0].Values.Clear();
        }

        if (SeriesCollectionGPUPower[0].Values.Count > 0)
        {
            SeriesCollectionGPUPower[0].Values.Clear();
        }

        if (SeriesCollectionCPUUsage[0].Values.Count > 0)
        {
            SeriesCollectionCPUUsage[0].Values.Clear();
        }

        if (SeriesCollectionFPS[0].Values.Count > 0)
        {
            SeriesCollectionFPS[0].Values.Clear();
        }

        if (SeriesCollectionTempFan[0].Values.Count > 0)
        {
            SeriesCollectionTempFan[0].Values.Clear();
        }

        if (SeriesCollectionTempFan[2].Values.Count > 0)
        {
            SeriesCollectionTempFan[2].Values.Clear();
        }

        // Each statistic block seeds max with 0 and min with a ceiling (100, or 999 for power and FPS).
        // The shown max is therefore never below 0, and the shown min is never above that ceiling.
        double min;
        double max, sum, T1minH, T1maxH, T1avgSumH;
        max = 0;
        sum = 0;
        min = 100;
        // b95 counts samples strictly above 95, so a reading of exactly 95 is not counted.
        int b95 = 0;
        for (int i = 0; i < benchmarkCounter1; i++)
        {
            SeriesCollectionGPUUsage[0].Values.Add(mB1_GPU[i]);

            if (mB1_GPU[i] > max)
            {
                max = mB1_GPU[i];
            }

            if (mB1_GPU[i] < min)
            {
                min = mB1_GPU[i];
            }

            sum += mB1_GPU[i];

            if (mB1_GPU[i] > 95)
            {
                b95++;
            }
        }

        lb_b1GPUmax.Content = "Max: " + max.ToString() + " %";
        // Both ends are flagged: a max above 95 and a max below 80 both show red, and only 80 to
        // 95 inclusive shows white. For example, 97 is red, 70 is red and 88 is white.
        if (max > 95)
        {
            lb_b1GPUmax.Foreground = Brushes.Red;
        }
        else
        {
            if (max < 80)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b1GPUmax.Foreground = Brushes.White;
            }
        }

        // If benchmarkCounter1 is 0 the loops never run and these double divisions yield NaN, so
        // the average and percentage labels read NaN.
        lb_b1GPUavg.Content = "Avg: " + (sum / benchmarkCounter1).ToString("0") + " %";
        lb_b1GPUmin.Content = "Min: " + min.ToString() + " %";
        // The cast to double comes before the division; integer division would turn 450 / 600 into
        // 0. Traced: 450 of 600 samples above 95 gives 0.75 * 100, shown as "75.00 %".
        lb_b1GPU95.Content = ">95%: " + ((double)b95 / benchmarkCounter1 * 100).ToString("0.00") + " %";

        // The usage axis is pinned to 0 to 110, leaving room above 100 %; the power and FPS charts
        // below only pin their lower bound.
        chart_GPUUsage.AxisY[0].MaxValue = 110;
        chart_GPUUsage.AxisY[0].MinValue = 0;

        max = 0;
        sum = 0;
        min = 999;
        for (int i = 0; i < benchmarkCounter1; i++)
        {
            SeriesCollectionGPUPower[0].Values.Add(mB1_GPUPower[i]);

            if (mB1_GPUPower[i] > max)
            {
                max = mB1_GPUPower[i];
            }

            if (mB1_GPUPower[i] < min)
            {
                min = mB1_GPUPower[i];
            }

            sum += mB1_GPUPower[i];
        }

        lb_b1PowerMax.Content = "Max: " + max.ToString() + " W";
        lb_b1PowerAvg.Content = "Avg: " + (sum / benchmarkCounter1).ToString("0") + " W";
        lb_b1PowerMin.Content = "Min: " + min.ToString() + " W";

        chart_GPUPower.AxisY[0].MinValue = 0;

        max = 0;
        sum = 0;
        min = 100;
        for (int i = 0; i < benchmarkCounter1; i++)
        {
            SeriesCollectionCPUUsage[0].Values.Add(mB1_CPUUsage[i]);

            if (mB1_CPUUsage[i] > max)
            {
                max = mB1_CPUUsage[i];
            }

            if (mB1_CPUUsage[i] < min)
            {
                min = mB1_CPUUsage[i];
            }

            sum += mB1_CPUUsage[i];
        }

        lb_b1CPUMax.Content = "Max: " + max.ToString("0") + " %";
        lb_b1CPUAvg.Content = "Avg: " + (sum / benchmarkCounter1).ToString("0") + " %";
        lb_b1CPUMin.Content = "Min: " + min.ToString("0") + " %";

        chart_CPUUsage.AxisY[0].MaxValue = 110;
        chart_CPUUsage.AxisY[0].MinValue = 0;

        max = 0;
        sum = 0;
        min = 999;
        for (int i = 0; i < benchmarkCounter1; i++)
        {
            SeriesCollectionFPS[0].Values.Add(mB1_FPS[i]);

            if (mB1_FPS[i] > max)
            {
                max = mB1_FPS[i];
            }

            if (mB1_FPS[i] < min)
            {
                min = mB1_FPS[i];
            }

            sum += mB1_FPS[i];
        }

        lb_b1FPSMax.Content = "Max: " + max.ToString("0");
        lb_b1FPSAvg.Content = "Avg: " + (sum / benchmarkCounter1).ToString("0");
        lb_b1FPSMin.Content = "Min: " + min.ToString("0");

        chart_FPS.AxisY[0].MinValue = 0;



        max = 0;
        sum = 0;
        min = 100;

        T1maxH = 0;
        T1avgSumH = 0;
        T1minH = 100;

        // Edge and hotspot temperatures are gathered in one pass. Both curves share chart_TempFan,
        // so the axis range set after the loop must cover both.
        for (int i = 0; i < benchmarkCounter1; i++)
        {
            SeriesCollectionTempFan[0].Values.Add(mB1_GPUTemp[i]);
            SeriesCollectionTempFan[2].Values.Add(mB1_GPUTempH[i]);

            if (mB1_GPUTemp[i] > max)
            {
                max = mB1_GPUTemp[i];
            }

            if (mB1_GPUTemp[i] < min)
            {
                min = mB1_GPUTemp[i];
            }

            sum += mB1_GPUTemp[i];

            if (mB1_GPUTempH[i] > T1maxH)
            {
                T1maxH = mB1_GPUTempH[i];
            }

            if (mB1_GPUTempH[i] < T1minH)
            {
                T1minH = mB1_GPUTempH[i];
            }

            T1avgSumH += mB1_GPUTempH[i];
        }

        lb_b1TempMax.Content = "Max: " + max.ToString("0");
        lb_b1TempAvg.Content = "Avg: " + (sum / benchmarkCounter1).ToString("0");
        lb_b1TempMin.Content = "Min: " + min.ToString("0");

        lb_b1TempHMax.Content = "Max: " + T1maxH.ToString("0");
        lb_b1TempHAvg.Content = "Avg: " + (T1avgSumH / benchmarkCounter1).ToString("0");
        lb_b1TempHMin.Content = "Min: " + T1minH.ToString("0");

        // The range spans both curves with a margin. Max 85 and hotspot max 98 give a top of 108;
        // min 40 and hotspot min 45 give a bottom of 20.
        chart_TempFan.AxisY[0].MaxValue = Math.Max(max, T1maxH) + 10;
        chart_TempFan.AxisY[0].MinValue = Math.Min(min, T1minH) - 20;

    }

    /// <summary>
    /// Mirrors Click_LoadBench1 for the second benchmark, using series slot 1, temperature slots 1
    /// and 3 and the lb_b2 labels. Unlike the first handler it leaves the usage, power and FPS axis
    /// bounds as they are. It keeps its temperature figures in class fields rather than locals.
    /// </summary>
    private void Click_LoadBench2(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new OpenFileDialog();
        var InitialDirectory_AMD = @"C:\%userprofile%\ExampleUser\AppData\Local\AMD\CN";
        openFileDialog.InitialDirectory = InitialDirectory_AMD;
        openFileDialog.Filter = "*.csv|*.csv";
        if (openFileDialog.ShowDialog() == true)
        {
            String filePath = System.IO.Path.Combine(InitialDirectory_AMD, openFileDialog.FileName);
            lb_benchmarkFile2.Content = filePath;
            LoadBenchmark2(filePath);
        }

        if (SeriesCollectionGPUUsage[1].Values.Count > 0)
        {
            SeriesCollectionGPUUsage[1].Values.Clear();
        }

        if (SeriesCollectionGPUPower[1].Values.Count > 0)
        {
            SeriesCollectionGPUPower[1].Values.Clear();
        }

        if (SeriesCollectionCPUUsage[1].Values.Count > 0)
        {
            SeriesCollectionCPUUsage[1].Values.Clear();
        }

        if (SeriesCollectionFPS[1].Values.Count > 0)
        {
            SeriesCollectionFPS[1].Values.Clear();
        }

        if (SeriesCollectionTempFan[1].Values.Count > 0)
        {
            SeriesCollectionTempFan[1].Values.Clear();
        }

        if (SeriesCollectionTempFan[3].Values.Count > 0)
        {
            SeriesCollectionTempFan[3].Values.Clear();
        }

        double min;
        double max, sum;
        max = 0;
        sum = 0;
        min = 100;
        int b95 = 0;
        for (int i = 0; i < benchmarkCounter2; i++)
        {
            SeriesCollectionGPUUsage[1].Values.Add(mB2_GPU[i]);

            if (mB2_GPU[i] > max)
            {
                max = mB2_GPU[i];
            }

            if (mB2_GPU[i] < min)
            {
                min = mB2_GPU[i];
            }

            sum += mB2_GPU[i];

            if (mB2_GPU[i] > 95)
            {
                b95++;
            }
        }

        lb_b2GPUmax.Content = "Max: " + max.ToString() + " %";
        if (max > 95)
        {
            lb_b2GPUmax.Foreground = Brushes.Red;
        }
        else
        {
            if (max < 80)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b2GPUmax.Foreground = Brushes.White;
            }
        }

        lb_b2GPUavg.Content = "Avg: " + (sum / benchmarkCounter2).ToString("0") + " %";
        lb_b2GPUmin.Content = "Min: " + min.ToString() + " %";
        lb_b2GPU95.Content = ">95%: " + ((double)b95 / benchmarkCounter2 * 100).ToString("0.00") + " %";

        max = 0;
        sum = 0;
        min = 999;
        for (int i = 0; i < benchmarkCounter2; i++)
        {
            SeriesCollectionGPUPower[1].Values.Add(mB2_GPUPower[i]);

            if (mB2_GPUPower[i] > max)
            {
                max = mB2_GPUPower[i];
            }

            if (mB2_GPUPower[i] < min)
            {
                min = mB2_GPUPower[i];
            }

            sum += mB2_GPUPower[i];
        }

        lb_b2PowerMax.Content = "Max: " + max.ToString() + " W";
        lb_b2PowerAvg.Content = "Avg: " + (sum / benchmarkCounter2).ToString("0") + " W";
        lb_b2PowerMin.Content = "Min: " + min.ToString() + " W";

        max = 0;
        sum = 0;
        min = 100;
        for (int i = 0; i < benchmarkCounter2; i++)
        {
            SeriesCollectionCPUUsage[1].Values.Add(mB2_CPUUsage[i]);

            if (mB2_CPUUsage[i] > max)
            {
                max = mB2_CPUUsage[i];
            }

            if (mB2_CPUUsage[i] < min)
            {
                min = mB2_CPUUsage[i];
            }

            sum += mB2_CPUUsage[i];
        }

        lb_b2CPUMax.Content = "Max: " + max.ToString("0") + " %";
        lb_b2CPUAvg.Content = "Avg: " + (sum / benchmarkCounter2).ToString("0") + " %";
        lb_b2CPUMin.Content = "Min: " + min.ToString("0") + " %";

        max = 0;
        sum = 0;
        min = 999;
        for (int i = 0; i < benchmarkCounter2; i++)
        {
            SeriesCollectionFPS[1].Values.Add(mB2_FPS[i]);

            if (mB2_FPS[i] > max)
            {
                max = mB2_FPS[i];
            }

            if (mB2_FPS[i] < min)
            {
                min = mB2_FPS[i];
            }

            sum += mB2_FPS[i];
        }

        lb_b2FPSMax.Content = "Max: " + max.ToString("0");
        lb_b2FPSAvg.Content = "Avg: " + (sum / benchmarkCounter2).ToString("0");
        lb_b2FPSMin.Content = "Min: " + min.ToString("0");

        // T2max, T2avgSum, T2min and their hotspot counterparts are fields, reset here so each
        // load starts from fresh seeds. Their values remain on the window after this method
        // returns.
        T2max = 0;
        T2avgSum = 0;
        T2min = 100;

        T2maxH = 0;
        T2avgSumH = 0;
        T2minH = 100;

        for (int i = 0; i < benchmarkCounter2; i++)
        {
            SeriesCollectionTempFan[1].Values.Add(mB2_GPUTemp[i]);
            SeriesCollectionTempFan[3].Values.Add(mB2_GPUTempH[i]);

            if (mB2_GPUTemp[i] > T2max)
            {
                T2max = mB2_GPUTemp[i];
            }

            if (mB2_GPUTemp[i] < T2min)
            {
                T2min = mB2_GPUTemp[i];
            }

            T2avgSum += mB2_GPUTemp[i];

            if (mB2_GPUTempH[i] > T2maxH)
            {
                T2maxH = mB2_GPUTempH[i];
            }

            if (mB2_GPUTempH[i] < T2minH)
            {
                T2minH = mB2_GPUTempH[i];
            }

            T2avgSumH += mB2_GPUTempH[i];
        }

        lb_b2TempMax.Content = "Max: " + T2max.ToString("0");
        lb_b2TempAvg.Content = "Avg: " + (T2avgSum / benchmarkCounter2).ToString("0");
        lb_b2TempMin.Content = "Min: " + T2min.ToString("0");

        lb_b2TempHMax.Content = "Max: " + T2maxH.ToString("0");
        lb_b2TempHAvg.Content = "Avg: " + (T2avgSumH / benchmarkCounter2).ToString("0");
        lb_b2TempHMin.Content = "Min: " + T2minH.ToString("0");

        // Same margin rule as the first benchmark, but computed from this capture alone. Whichever
        // load handler runs last therefore sets the shared temperature axis.
        chart_TempFan.AxisY[0].MaxValue = Math.Max(T2max, T2maxH) + 10;
        chart_TempFan.AxisY[0].MinValue = Math.Min(T2min, T2minH) - 20;
    }

    /// <summary>
    /// Reloads the whole Career table, newest first. When MainWindow.pDatabase is not true, nothing
    /// happens and the list keeps its current rows.
    /// </summary>
    private void MenuItem_ShowAll(object sender, RoutedEventArgs e)
    {
        if (MainWindow.pDatabase == true)
        {
            CareerDatabaseLoad("SELECT * FROM Career ORDER BY Date DESC;");
        }
    }

    /// <summary>
    /// Each pass overwrites SQLCommand, so with several rows selected only the last row's SeasonId
    /// reaches CareerDatabaseLoad. With nothing selected the loop never runs, and
    /// CareerDatabaseLoad receives SQLCommand's initial value.
    /// </summary>
    private void MenuItem_ShowSeason(object sender, RoutedEventArgs e)
    {
        string selectedSeason = "";
        string SQLCommand = "";

        foreach (CareerHistory item in selectedCareerItems)
        {
            selectedSeason = Convert.ToString(item.SeasonId);
            MainWindow.Datenbank_Laden();
            MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
            // Doubling each single quote keeps the value inside the SQL string literal; for
            // example, it's becomes it''s.
            SQLCommand = "SELECT * FROM Career WHERE SeasonId = '" + (selectedSeason ?? "").Replace("'", "''") + "' ORDER BY Date DESC;";
            Console.WriteLine(SQLCommand);
            MainWindow.sqlite_cmd.CommandText = SQLCommand;
            // The query runs through ExecuteNonQuery on the shared MainWindow.sqlite_cmd, which
            // returns no rows; the list is filled by the CareerDatabaseLoad call after the loop.
            MainWindow.sqlite_cmd.ExecuteNonQuery();
        }
        CareerDatabaseLoad(SQLCommand);
    }

    /// <summary>
    /// Follows the season filter's pattern, keyed on the Track text. A null Track is turned into an
    /// empty match value by the ?? before quoting.
    /// </summary>
    private void MenuItem_ShowTrack(object sender, RoutedEventArgs e)
    {
        string selectedTrack = "";
        string SQLCommand = "";

        foreach (CareerHistory item in selectedCareerItems)
        {
            selectedTrack = item.Track;
            MainWindow.Datenbank_Laden();
            MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
            SQLCommand = "SELECT * FROM Career WHERE Track = '" + (selectedTrack ?? "").Replace("'", "''") + "' ORDER BY Date DESC;";
            Console.WriteLine(SQLCommand);
            MainWindow.sqlite_cmd.CommandText = SQLCommand;
            MainWindow.sqlite_cmd.ExecuteNonQuery();
        }
        CareerDatabaseLoad(SQLCommand);
    }

    /// <summary>
    /// Follows the season filter's pattern, keyed on WeekEndId, which Convert.ToString turns into
    /// text before quoting.
    /// </summary>
    private void MenuItem_ShowWeekend(object sender, RoutedEventArgs e)
    {
        string selectedWeekend = "";
        string SQLCommand = "";

        foreach (CareerHistory item in selectedCareerItems)
        {
            selectedWeekend = Convert.ToString(item.WeekEndId);
            MainWindow.Datenbank_Laden();
            MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
            SQLCommand = "SELECT * FROM Career WHERE WeekEndId = '" + (selectedWeekend ?? "").Replace("'", "''") + "' ORDER BY Date DESC;";
            Console.WriteLine(SQLCommand);
            MainWindow.sqlite_cmd.CommandText = SQLCommand;
            MainWindow.sqlite_cmd.ExecuteNonQuery();
        }
        CareerDatabaseLoad(SQLCommand);
    }

    /// <summary>
    /// Only an explicit No skips the deletion. Either way the list is rebuilt from the query held
    /// in lastSQLCommand.
    /// </summary>
    private void MenuItem_DeleteEntry(object sender, RoutedEventArgs e)
    {
        string selectedDate = "";
        // Setting up the message to be displayed
        string messageBoxText = "Do you really want to delete these items?";
        string caption = "Question";
        MessageBoxButton button = MessageBoxButton.YesNo;
        MessageBoxImage icon = MessageBoxImage.Warning;


        // Displaying message box
        if (MessageBox.Show(messageBoxText, caption, button, icon) != MessageBoxResult.No)
        {
            foreach (CareerHistory item in selectedCareerItems)
            {
                // Each selected row's Id, as text, is matched against the Date column. The logged
                // line shows the value inline, but the executed command binds it as the @date
                // parameter, so quotes in it need no escaping.
                selectedDate = Convert.ToString(item.Id);
                Console.WriteLine("DELETE FROM Career WHERE Date = '" + selectedDate + "';");

                // A new command is created for each row, so its parameter collection starts empty
                // and @date is added exactly once per statement.
                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                MainWindow.sqlite_cmd.CommandText = "DELETE FROM Career WHERE Date = @date;";
                var dateParameter = MainWindow.sqlite_cmd.CreateParameter();
                dateParameter.ParameterName = "@date";
                dateParameter.Value = selectedDate;
                MainWindow.sqlite_cmd.Parameters.Add(dateParameter);
                MainWindow.sqlite_cmd.ExecuteNonQuery();
            }
        }
        CareerDatabaseLoad(lastSQLCommand);
    }

    /// <summary>
    /// Static, so it needs no window instance. It merges the rows of CareerSeasonIDTable.csv in
    /// MainWindow.telemetryDirectory into the shared MainWindow.CareerSessionIdTable.
    /// FileShare.ReadWrite lets it open the file while another handle has it open for writing.
    /// </summary>
    public static void getSeasonIdTable()
    {
        var path = Path.Combine(MainWindow.telemetryDirectory, "CareerSeasonIDTable.csv");
        try
        {
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.Default))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Each line is split on ';' into a key and a display name. A line without ';'
                    // makes items[1] throw, which the catch turns into the error message box; rows
                    // added before that line stay in the table.
                    string[] items = line.Split(';');
                    Console.WriteLine("{0}:{1}", items[0], items[1]);
                    // The first occurrence of a key wins. Later duplicates, and keys already added
                    // by an earlier call, are skipped, so repeated calls do not grow the table.
                    if (!MainWindow.CareerSessionIdTable.ContainsKey(items[0]))
                    {
                        MainWindow.CareerSessionIdTable.Add(items[0], items[1]);
                    }
                }
                reader.Close();
            }
        }
        catch
        {
            MessageBox.Show($"Can't read file \n{path}");
        }
    }
    /// <summary>
    /// The "*" entry for All is added before the file is read, so a file row with key "*" cannot
    /// replace it. The items source is a list copied from Values, so keys added to the table later
    /// do not appear until this handler runs again.
    /// </summary>
    private void cmb_CareerSeasonID_Loaded(object sender, RoutedEventArgs e)
    {
        if (!MainWindow.CareerSessionIdTable.ContainsKey("*"))
        {
            MainWindow.CareerSessionIdTable.Add("*", "All");
        }

        getSeasonIdTable();

        (sender as ComboBox).ItemsSource = MainWindow.CareerSessionIdTable.Values.ToList();
    }


    /// <summary>
    /// The combo box holds display names, so the key is found by reverse lookup: the first entry
    /// whose value equals the selection. With no match, FirstOrDefault yields a default pair whose
    /// Key is null, and the query then filters on an empty SeasonId.
    /// </summary>
    private void cmb_CareerSessionId_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        ComboBox comboBox = sender as ComboBox;
        string selectedValue = comboBox.SelectedItem as string;
        string key = MainWindow.CareerSessionIdTable.FirstOrDefault(x => x.Value == selectedValue).Key;

        // "*" is the All entry added in cmb_CareerSeasonID_Loaded and maps to the unfiltered
        // query.
        if (key == "*")
        {
            careerSeasonQuery = "SELECT * FROM Career ORDER BY Date DESC;";
        }
        else
        {
            careerSeasonQuery = "SELECT * FROM Career WHERE SeasonId = '" + (key ?? "").Replace("'", "''") + "' ORDER BY Date DESC;";
        }

        // The query text is stored in careerSeasonQuery even when the database flag is
        // off; it is only executed when MainWindow.pDatabase is true.
        if (MainWindow.pDatabase == true)
        {
            CareerDatabaseLoad(careerSeasonQuery);
        }
    }
}
