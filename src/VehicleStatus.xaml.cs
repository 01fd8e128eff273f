/*
 * Shows vehicle telemetry charts and exports car setups in a window that is hidden instead of
 * closed, so one instance can be shown again. The constructor fills chart series with fixed values
 * and makes the window its own DataContext. Eval_Click replaces the damper velocity chart with one
 * lap of MainWindow.m_s_suspension3Velocity and counts those samples into nine histogram bins.
 * Load_Click plots every 30th row of a chosen measurement CSV on a four-wheel scatter chart.
 * ButtonExportSetupClick reads any earlier setups from the per-track CSV and rewrites the file
 * with the player car's current values added as a new column. All settings are shared with other
 * windows through static fields of MainWindow.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MahApps.Metro.IconPacks;
using Microsoft.Win32;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

using System.Windows.Forms;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using MySql.Data.MySqlClient;
using static System.Net.WebRequestMethods;



namespace TeamTelemetry_F1_2021
{
    public partial class VehicleStatus : Window
    {
        /// <summary>
        /// Four line series, one per wheel, filled with fixed values. The list order is rear left,
        /// rear right, front left, front right.
        /// </summary>
        public SeriesCollection SeriesCollection1 { get; set; }
        public SeriesCollection SeriesCollection2 { get; set; }

        public SeriesCollection SeriesCollection3 { get; set; }

        /// <summary>
        /// Keeps the first series for each distinct Stroke brush in SeriesCollection1. Brushes
        /// compare by reference, and each of the four strokes is its own brush object, so all four
        /// series end up here.
        /// </summary>
        private SeriesCollection AllSeriesGroupByStroke;

        public SeriesCollection SeriesCollection4 { get; set; }

        public SeriesCollection SeriesCollection { get; set; }

        /// <summary>
        /// Axis labels for the nine histogram bins. Index i labels the i-th count built in
        /// Eval_Click.
        /// </summary>
        public string[] Labels { get; set; }
        /// <summary>
        /// Formats chart axis values with the "N" format of the current culture. In an English
        /// culture, 1234.5 becomes "1,234.50".
        /// </summary>
        public Func<double, string> Formatter { get; set; }
        /// <summary>
        /// InitializeComponent must run first, because the steps after it use the named controls
        /// that it creates, such as TbAnalysis and the charts.
        /// </summary>
        public VehicleStatus()
        {
            InitializeComponent();

            TbAnalysis.IsEnabled = false;
            SeriesCollection1 = new SeriesCollection
            {
                new LineSeries                //RL
                {
                    Title = "Rear Left",
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,

                    Values = new ChartValues<double> {4, 48, 45, 22, 12 }
                },
                new LineSeries                //RR
                {
                    Title = "Rear Right",
                    Stroke = new SolidColorBrush(Color.FromRgb(251,202,20)),
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,

                    Values = new ChartValues<double> {6, 57, 13, 24, 26 }
                },
                new LineSeries                //FL
                {
                    Title = "Front Left",
                    Stroke = new SolidColorBrush(Color.FromRgb(86,185,208)),      //Cyan
                    Fill = Brushes.Transparent,

                    Values = new ChartValues<double> {6, 10, 43, 44, 26 }
                },
                new LineSeries                //FR
                {
                    Title = "Front Right",
                    Stroke = new SolidColorBrush(Color.FromRgb(242,48,28)),   //Red
                    Fill = Brushes.Transparent,

                    Values = new ChartValues<double> {6, 77, 33, 14, 6 }
                }
            };

            // Engine temperature uses the first Y axis. The four wheel slip series use ScalesYAt =
            // 1, which puts them on a second Y axis, so slip values near ±0.1 are not flattened
            // against a temperature scale that goes up to 160.
            SeriesCollection2 = new SeriesCollection                 //MyChart2
            {
                new LineSeries                                       //Engine Temperature
                {
                    // No point markers and zero smoothness draw each series as straight segments
                    // between samples, the same in every series of this collection.
                    Title = "Engine Temperature",
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,

                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> { 80, 84, 88, 120, 140, 160, 125 }
                },
                new LineSeries                                       //Wheel Slip RL
                {
                    Title = "Wheel Slip RL",
                    ScalesYAt = 1,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,

                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 }
                },
                new LineSeries                                       //Wheel Slip RR
                {
                    Title = "Wheel Slip RR",
                    ScalesYAt = 1,
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,

                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 }
                },
                new LineSeries                                       //Wheel Slip FL
                {
                    Title = "Wheel Slip FL",
                    ScalesYAt = 1,
                    Stroke = Brushes.Blue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,

                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 }
                },
                new LineSeries                                       //Wheel Slip FR
                {
                    Title = "Wheel Slip FR",
                    ScalesYAt = 1,
                    Stroke = Brushes.Cyan,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,

                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 }
                }
            };

            // Without animations, a chart redraws at once when its values change instead of
            // playing a transition.
            MyChart1.DisableAnimations = true;
            MyChart2.DisableAnimations = true;

            // Bindings in the XAML resolve against this window's public properties. The class
            // raises no property change notifications, so the bindings read those properties once,
            // here. Later changes reach the charts only through changes made inside the
            // collections themselves.
            this.DataContext = this;


            AllSeriesGroupByStroke = new SeriesCollection();
            // GroupBy keys on each LineSeries' Stroke, and First() keeps the earliest series in
            // each group, in SeriesCollection1 order.
            foreach (var series in SeriesCollection1.GroupBy(y => (y as LineSeries).Stroke).Select(p => p.First()))
            {
                AllSeriesGroupByStroke.Add(series);
            }
            // One column series with nine fixed counts, one per bin in Labels. Eval_Click adds a
            // series of real counts.
            SeriesCollection = new SeriesCollection                     //Histogramm
            {
                new ColumnSeries                                        
                {
                    Title = "FL",
                    Values = new ChartValues<double> {10, 20, 50, 39, 150, 70, 40, 8, 5}
                }
            };
            // Each label names the lower edge of its bin. "-100" marks samples below -100, "0"
            // marks samples from -10 up to 10, and "100" marks samples of 100 and above.
            Labels = new[] { "-100", "-50", "-25", "-10", "0", "10", "25", "50", "100" };
            Formatter = value => value.ToString("N");

            // Damper velocity line chart. Eval_Click replaces these fixed values with the samples
            // of the selected lap.
            SeriesCollection3 = new SeriesCollection
            {
                new LineSeries
                {
                Title = "Damper Velocity",
                Stroke = Brushes.Yellow,
                Fill = Brushes.Transparent,
                StrokeThickness = 1,

                PointGeometry = DefaultGeometries.None,
                PointGeometrySize = 0,
                LineSmoothness = 0,

                Values = new ChartValues<double> {80, 84, 88, 0, 0, 0, 120, 140, 160, 125} 
                }                
            };
            MyChart3.DisableAnimations = true;

            // Empty scatter series in the order RL, RR, FL, FR. Load_Click relies on that order
            // when it maps CSV columns 11 to 14 onto indexes 0 to 3.
            SeriesCollection4 = new SeriesCollection
            {
                new ScatterSeries                                   //RL
                {
                    Title = "RL",
                    Values = new ChartValues<ObservablePoint>(),
                    Fill = Brushes.Red,
                },
                new ScatterSeries                                   //RR
                {
                    Title = "RR",
                    Values = new ChartValues<ObservablePoint>(),
                    Fill = Brushes.Blue,
                },
                new ScatterSeries                                   //FL
                {
                    Title = "FL",
                    Values = new ChartValues<ObservablePoint>(),
                    Fill = Brushes.Yellow,
                },
                new ScatterSeries                                   //FR
                {
                    Title = "FR",
                    Values = new ChartValues<ObservablePoint>(),
                    Fill = Brushes.Green,
                }
            };
            MyTyreChart.DisableAnimations = true;
            // The scatter series are also set on the chart directly, not only through the
            // DataContext.
            MyTyreChart.Series = SeriesCollection4;
        }
        /// <summary>
        /// Marks the window as shown in MainWindow.pVehicleStatus and shows the setup folder and
        /// task interval. Setting the slider value raises ValueChanged if the value changes, and
        /// that handler writes 11 times the step back into pVehicleStatusTask.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.pVehicleStatus = true;
            LbSetupPath.Content = MainWindow.pathSetupString;
            LbVehicleStatusTask.Content = MainWindow.pVehicleStatusTask.ToString();
            SldVehicleStatusTask.Value = MainWindow.pVehicleStatusTask / 11;
            System.Console.WriteLine("VehicleStatus Window loaded");
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Closing is cancelled every time and the window is only hidden, because a WPF window that
        /// has been closed cannot be shown again. The scatter points are cleared so that the next
        /// showing starts with an empty chart, and the flag tells MainWindow that the window is no
        /// longer showing.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (SeriesCollection4[0].Values.Count > 0)
                SeriesCollection4[0].Values.Clear();    //RL
            if (SeriesCollection4[1].Values.Count > 0)
                SeriesCollection4[1].Values.Clear();    //RR
            if (SeriesCollection4[2].Values.Count > 0)
                SeriesCollection4[2].Values.Clear();    //FL
            if (SeriesCollection4[3].Values.Count > 0)
                SeriesCollection4[3].Values.Clear();    //FR
            MainWindow.pVehicleStatus = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Typed text that contains any non-digit is marked as handled, so it is dropped. This
        /// rejects a minus sign and a decimal point too. Pasted text does not pass through this
        /// text-input event.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }
        /// <summary>
        /// The threshold changes only when the box holds a valid int. Empty text, or a number
        /// beyond int.MaxValue, keeps the last value.
        /// </summary>
        private void tb_TyreWearThres1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int threshold = 0;
            if (int.TryParse(TbTyreWearThres1.Text, out threshold))
            {
                MainWindow.tyreThres1 = threshold;
            }
        }
        /// <summary>
        /// One CSV file per track holds all saved setups as columns. The rows are: the track name,
        /// "Setup No", "Setup Name", "Date", a blank ";" row, 21 parameter rows, and a comment row
        /// with an empty label. Field 0 of each row is its label, so setup n is field n.
        /// </summary>
        private void ButtonExportSetupClick(object sender, RoutedEventArgs e)
        {
            // The track name from mTrack at m_trackId gives the file name, so each track has its
            // own setup history.
            string ExportName = MainWindow.mTrack[MainWindow.m_trackId] + ".csv";

            string ExportPath = System.IO.Path.Combine(MainWindow.pathSetupString, ExportName);
            if (System.IO.Directory.Exists(MainWindow.pathSetupString))
            {
                System.Console.WriteLine("That path exists already.");
            }
            else
            {
                System.IO.Directory.CreateDirectory(MainWindow.pathSetupString);
            }
            try
            {
                // For a new file this stays 0, so the copy loop below adds nothing and only the
                // new setup column is written.
                int iSavedSetups = 0;
                string[] aSetupName = new string[500];
                string[] aSetupDate = new string[500];
                string[] aSetupFrontWing = new string[500];
                string[] aSetupRearWing = new string[500];
                string[] aSetupOnThrottle = new string[500];
                string[] aSetupOffThrottle = new string[500];
                string[] aSetupFrontCamber = new string[500];
                string[] aSetupRearCamber = new string[500];
                string[] aSetupFrontToe = new string[500];
                string[] aSetupRearToe = new string[500];
                string[] aSetupFrontSuspension = new string[500];
                string[] aSetupRearSuspension = new string[500];
                string[] aSetupFrontARB = new string[500];
                string[] aSetupRearARB = new string[500];
                string[] aSetupFrontRH = new string[500];
                string[] aSetupRearRH = new string[500];
                string[] aSetupBP = new string[500];
                string[] aSetupBB = new string[500];
                string[] aSetupFLTP = new string[500];
                string[] aSetupFRTP = new string[500];
                string[] aSetupRLTP = new string[500];
                string[] aSetupRRTP = new string[500];
                string[] aSetupBallast = new string[500];
                string[] aSetupFLoad = new string[500];
                string[] aSetupComment = new string[500];

                System.Console.WriteLine("Everything is prepared to write file:");
                // An existing file is read first so that its columns can be written back ahead of
                // the new one.
                if (System.IO.File.Exists(ExportPath))
                {
                    System.Windows.Forms.MessageBox.Show("Setup already exists. Data will be added.");
                    try
                    {
                        // FileShare.ReadWrite lets the file be opened even while another program
                        // holds it open for writing.
                        System.IO.FileStream fsSetup = new System.IO.FileStream(ExportPath, System.IO.FileMode.Open,
                                System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(fsSetup, Encoding.Default))
                        {
                            // The track name row is only echoed. The writer rebuilds it from
                            // mTrack.
                            System.Console.WriteLine(sr.ReadLine());                //Track
                            // The number of fields minus the label gives the setup count. For
                            // example, "Setup No;1;2;3" splits into 4 parts, which gives 3 saved
                            // setups.
                            iSavedSetups = sr.ReadLine().Split(';').Length - 1;               //Setup No
                            System.Console.WriteLine("Number of Setups: " + iSavedSetups.ToString());
                            aSetupName = sr.ReadLine()?.Split(';');                   //Setup Name
                            if (sr != null)
                            {
                                aSetupDate = sr.ReadLine().Split(';');                    //Date
                                // Skips the blank ";" row that the writer puts after the date.
                                sr.ReadLine();                                            //Blank line
                                // Rows are taken by position, not by label, so this order must
                                // match the order in which the rows are written below.
                                aSetupFrontWing = sr.ReadLine().Split(';');               //Front Wing Aero
                                aSetupRearWing = sr.ReadLine().Split(';');                //Rear Wing Aero
                                aSetupOnThrottle = sr.ReadLine().Split(';');              //Diff On Throttle
                                aSetupOffThrottle = sr.ReadLine().Split(';');             //Diff Off Throttle
                                aSetupFrontCamber = sr.ReadLine().Split(';');             //Front Camber
                                aSetupRearCamber = sr.ReadLine().Split(';');              //Rear Camber
                                aSetupFrontToe = sr.ReadLine().Split(';');                //Front Toe
                                aSetupRearToe = sr.ReadLine().Split(';');                 //Rear Toe
                                aSetupFrontSuspension = sr.ReadLine().Split(';');         //Front Suspension
                                aSetupRearSuspension = sr.ReadLine().Split(';');          //Rear Suspernsion
                                aSetupFrontARB = sr.ReadLine().Split(';');                //Front ANTI - ROLL BAR
                                aSetupRearARB = sr.ReadLine().Split(';');                 //Rear ARB
                                aSetupFrontRH = sr.ReadLine().Split(';');                 //Fron Ride Height
                                aSetupRearRH = sr.ReadLine().Split(';');                  //Rear Ride Height
                                aSetupBP = sr.ReadLine().Split(';');                      //Brake Pressure
                                aSetupBB = sr.ReadLine().Split(';');                      //Front Brake Bias
                                // In the file the tyre pressures come front right, front left,
                                // rear right, rear left. These reads follow that file order, not
                                // the order of the array declarations.
                                aSetupFRTP = sr.ReadLine().Split(';');                    //Front Right Tyre Pressure
                                aSetupFLTP = sr.ReadLine().Split(';');                    //Front Left Tyre Pressure
                                aSetupRRTP = sr.ReadLine().Split(';');                    //Rear Right Tyre Pressure
                                aSetupRLTP = sr.ReadLine().Split(';');                    //Rear Left Tyre Pressure
                                aSetupBallast = sr.ReadLine().Split(';');                 //Ballast
                                aSetupFLoad = sr.ReadLine().Split(';');                   //Fuel Load
                                // In a file without a fuel row, the line read as fuel load is
                                // really the comment row, whose first data field is text. It is
                                // then used as the comment, and every fuel value is set to "0".
                                // With "Fuel Load;10.5;12" (fuel loads are written as floats) the next
                                // line is read as the comment instead.
                                if (float.TryParse(aSetupFLoad[1], out float r)) 
                                {
                                    aSetupComment = sr.ReadLine().Split(';');                 //Comment
                                }
                                else
                                {
                                    // The clone keeps the comment text separate, because the loop
                                    // below overwrites the fuel array in place. Without it, both
                                    // arrays would be the same object and the comment would also
                                    // become "0".
                                    aSetupComment = (string[])aSetupFLoad.Clone();
                                    // Index 0, the label field, also becomes "0". This does no
                                    // harm, because the writer adds its own labels and copies only
                                    // from index 1.
                                    for(int a = 0; a < aSetupBallast.Length; a++)
                                    {
                                        aSetupFLoad[a] = "0";
                                    }
                                }                                    
                            }
                        }
                        // Disposing the reader has already closed this stream. Closing it again
                        // has no effect.
                        fsSetup.Close();
                        System.Console.WriteLine("File closed");
                    }
                    catch
                    {
                        // After a read failure the export stops, so the stored setups are not
                        // overwritten with the rows read before the error.
                        System.Windows.Forms.MessageBox.Show("Can't read file. " + ExportPath + " Is it corrupt? Please delete it and try again");
                        return;
                    }
                }

                // The hour uses the custom format " 00:", whose space and colon are copied
                // literally. Hour 9 and minute 7 give " 09:" and "07", so the time part reads "
                // 09:07".
                string exportDate = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");
                string s = MainWindow.mTrack[MainWindow.m_trackId];                     //export track name
                string s0 = "";
                string s1 = "";
                string s2 = "";
                string s3 = "";
                string s4 = "";
                string s5 = "";
                string s6 = "";
                string s7 = "";
                string s8 = "";
                string s9 = "";
                string s10 = "";
                string s11 = "";
                string s12 = "";
                string s13 = "";
                string s14 = "";
                string s15 = "";
                string s16 = "";
                string s17 = "";
                string s18 = "";
                string s19 = "";
                string s20 = "";
                string s21 = "";
                string s22 = "";
                string s23 = "";
                string s24 = "";
                string s25 = "";
                // For each saved setup c, field c + 1 of each row is copied, which skips the
                // label. Each part ends with ";" so the new value can follow directly. With 2
                // saved setups, s0 becomes "1;2;" and the Setup No row becomes "Setup No;1;2;3".
                for (int c = 0; c < iSavedSetups; c++)
                {
                    s0 = s0 + (c + 1).ToString() + ";";
                    s1 = s1 + aSetupName[c + 1] + ";";
                    s2 = s2 + aSetupDate[c + 1] + ";";
                    s3 = s3 + aSetupFrontWing[c + 1] + ";";
                    s4 = s4 + aSetupRearWing[c + 1] + ";";
                    s5 = s5 + aSetupOnThrottle[c + 1] + ";";
                    s6 = s6 + aSetupOffThrottle[c + 1] + ";";
                    s7 = s7 + aSetupFrontCamber[c + 1] + ";";
                    s8 = s8 + aSetupRearCamber[c + 1] + ";";
                    s9 = s9 + aSetupFrontToe[c + 1] + ";";
                    s10 = s10 + aSetupRearToe[c + 1] + ";";
                    s11 = s11 + aSetupFrontSuspension[c + 1] + ";";
                    s12 = s12 + aSetupRearSuspension[c + 1] + ";";
                    s13 = s13 + aSetupFrontARB[c + 1] + ";";
                    s14 = s14 + aSetupRearARB[c + 1] + ";";
                    s15 = s15 + aSetupFrontRH[c + 1] + ";";
                    s16 = s16 + aSetupRearRH[c + 1] + ";";
                    s17 = s17 + aSetupBP[c + 1] + ";";
                    s18 = s18 + aSetupBB[c + 1] + ";";
                    s19 = s19 + aSetupFLTP[c + 1] + ";";
                    s20 = s20 + aSetupFRTP[c + 1] + ";";
                    s21 = s21 + aSetupRLTP[c + 1] + ";";
                    s22 = s22 + aSetupRRTP[c + 1] + ";";
                    s23 = s23 + aSetupBallast[c + 1] + ";";
                    s24 = s24 + aSetupFLoad[c + 1] + ";";
                    s25 = s25 + aSetupComment[c + 1] + ";";

                }

                // This opens the file without append, so the whole history is rewritten, made up
                // of the old columns read above plus the new one. It is opened only once those are
                // copied, so a row that cannot be copied leaves the file as it was.
                StreamWriter sw = new StreamWriter(ExportPath);                         //Export setup file
                // The first row is the track name alone. The reader echoes it and skips it.
                sw.WriteLine(s);
                //Setup No
                s = "Setup No;" + s0 + (iSavedSetups + 1).ToString();
                // The new setup number is one more than the count read from the file. For a new
                // file it is 1.
                sw.WriteLine(s);
                //Setup Name
                s = "Setup Name;" + s1 + MainWindow.setupName;
                // MainWindow.setupName comes from tb_setupName_TextChanged, as the name text plus
                // "_" and the setup number label.
                sw.WriteLine(s);
                //Date
                s = "Date;" + s2 + exportDate;
                sw.WriteLine(s);                
                //BlankLine
                s = ";";
                sw.WriteLine(s);
                //Front Wing Aero
                s = "Front Wing Aero;" + s3 + MainWindow.frontWing[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Rear Wing Aero;
                s = "Rear Wing Aero;" + s4 + MainWindow.rearWing[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Differential Adjustment On Throttle
                s = "Differential Adjustment On Throttle;" + s5 + MainWindow.onThrottle[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Differential Adjustment Off Throttle
                s = "Differential Adjustment Off Throttle;" + s6 + MainWindow.offThrottle[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Front Camber
                s = "Front Camber;" + s7 + MainWindow.frontCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                // Camber and toe use "##.00": -2.5 becomes "-2.50", and 0.5 becomes ".50" because
                // "#" adds no leading zero. The decimal separator follows the current culture, and
                // rows are split only on ";", so a decimal comma still stays inside one field.
                sw.WriteLine(s);
                //Rear Camber
                s = "Rear Camber;" + s8 + MainWindow.rearCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(s);
                //Front Toe;
                s = "Front Toe;" + s9 + MainWindow.frontToe[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(s);
                //Rear Toe;
                s = "Rear Toe;" + s10 + MainWindow.rearToe[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(s);
                //Front Suspension;
                s = "Front Suspension;" + s11 + MainWindow.frontSuspension[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Rear Suspension;
                s = "Rear Suspension;" + s12 + MainWindow.rearSuspension[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Front Anti - Roll Bar;
                s = "Front Anti-Roll Bar;" + s13 + MainWindow.frontAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Rear Anti - Roll Bar;
                s = "Rear Anti-Roll Bar;" + s14 + MainWindow.rearAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Front Ride Height;
                s = "Front Ride Height;" + s15 + MainWindow.frontSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Rear Ride Height;
                s = "Rear Ride Height;" + s16 + MainWindow.rearSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Brake Pressure;
                s = "Brake Pressure;" + s17 + MainWindow.brakePressure[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Front Brake Bias;
                s = "Front Brake Bias;" + s18 + MainWindow.brakeBias[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Front Right Tyre Pressure;
                s = "Front Right Tyre Pressure;" + s20 + MainWindow.frontRightTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                // Tyre pressures use "##.0", which rounds to one decimal, so 23.46 becomes "23.5".
                sw.WriteLine(s);
                //Front Left Tyre Pressure;
                s = "Front Left Tyre Pressure;" + s19 + MainWindow.frontLeftTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(s);
                //Rear Right Tyre Pressure;
                s = "Rear Right Tyre Pressure;" + s22 + MainWindow.rearRightTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(s);
                //Rear Left Tyre Pressure;
                s = "Rear Left Tyre Pressure;" + s21 + MainWindow.rearLeftTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(s);
                //Ballast;
                s = "Ballast;" + s23 + MainWindow.ballast[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Fuel Load;
                s = "Fuel Load;" + s24 + MainWindow.fuelLoad[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(s);
                //Comment;
                s = ";" + s25 + Regex.Replace(TbSetupComment.Text, @"\t|\n|\r|;", "");
                // Tabs, line breaks and semicolons are removed from the comment, so it stays one
                // field in one row. Its empty label is what puts ";" first in the row.
                sw.WriteLine(s);

                sw.Close();
                System.Windows.Forms.MessageBox.Show("Export to " + ExportPath + ".");
            }
            catch
            {
                // Any exception in the export after the directory step ends here, including errors
                // while building rows, not only file access errors.
                System.Windows.Forms.MessageBox.Show(String.Format("Can't write file. {0} Is it open somewhere?", ExportPath));
            }
        }
        /// <summary>
        /// Opens the setup folder in Explorer. The quotes keep a path with spaces together as one
        /// argument.
        /// </summary>
        private void lb_SetupPath_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (System.IO.Directory.Exists(MainWindow.pathSetupString))
            {
                var ProcStartSetup = new ProcessStartInfo
                {
                    Arguments = "\"" + MainWindow.pathSetupString + "\"",
                    FileName = "explorer.exe"

                };
                Process.Start(ProcStartSetup);
            }
            else
            {
                System.Windows.MessageBox.Show(MainWindow.pathSetupString + " Directory does not exist!");
            }
        }

        /// <summary>
        /// Shows one lap of damper velocity samples, indexes 0 to m_s_TeleCntMax - 1, on MyChart3,
        /// and counts them into nine bins for the histogram. Bin edges are checked with "&lt;" from
        /// the lowest up, so a sample lands in the first bin whose upper edge it is below. For
        /// example, -30 is counted in sum2 (-50 to -25), 10 in sum5 (10 to 25), and exactly -100 in
        /// sum1.
        /// </summary>
        private void Eval_Click(object sender, RoutedEventArgs e)                                       //Histogramm evaluation
        {
            int lap = 0;
            // The lap index comes from TbSamplesLap. When the text does not parse or names no
            // stored lap (below 0, or beyond the rows of m_s_suspension3Velocity), lap 0 is used.
            if (int.TryParse(TbSamplesLap.Text, out int result) && result >= 0 && result < MainWindow.m_s_suspension3Velocity.GetLength(0)) 
                lap = result;
            
            int sum0 = 0, sum1 = 0, sum2 = 0, sum3 = 0, sum4 = 0, sum5 = 0, sum6 = 0, sum7 = 0, sum8 = 0;

            // The previous lap's samples are removed first, so the chart shows a single lap.
            if (SeriesCollection3[0].Values.Count > 0)
                SeriesCollection3[0].Values.Clear();    //MyChart3
            for (int j = 0; j < MainWindow.m_s_TeleCntMax; j++)
            {
                SeriesCollection3[0].Values.Add((double)MainWindow.m_s_suspension3Velocity[lap, j]);

                if (MainWindow.m_s_suspension3Velocity[lap, j] < -100)
                    sum0++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < -50)
                    sum1++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < -25)
                    sum2++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < -10)
                    sum3++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < 10)
                    sum4++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < 25)
                    sum5++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < 50)
                    sum6++;
                else if (MainWindow.m_s_suspension3Velocity[lap, j] < 100)
                    sum7++;
                else
                    sum8++;
            }
            // Forces the chart to redraw without resetting the view.
            MyChart3.Update(false, true);

            // A new column series with the nine counts is added to SeriesCollection, in the same
            // bin order as Labels.
            if (MyHistogramm.Series.Count > 0)
                MyHistogramm.Series.Clear();            //Histogramm
            SeriesCollection.Add(new ColumnSeries                                        
            {
                Title = "FL",
                Values = new ChartValues<double> { sum0, sum1, sum2, sum3, sum4, sum5, sum6, sum7, sum8 }
            });
            Labels = new[] { "-100", "-50", "-25", "-10", "0", "10", "25", "50", "100" };
            Formatter = value => value.ToString("N");
        }

        /// <summary>
        /// The scatter series are cleared before the dialog opens, so cancelling it also leaves an
        /// empty chart.
        /// </summary>
        private void Load_Click(object sender, RoutedEventArgs e)
        {
            int i = 0;

            if (SeriesCollection4[0].Values.Count > 0)
                SeriesCollection4[0].Values.Clear();    //RL
            if (SeriesCollection4[1].Values.Count > 0)
                SeriesCollection4[1].Values.Clear();    //RR
            if (SeriesCollection4[2].Values.Count > 0)
                SeriesCollection4[2].Values.Clear();    //FL
            if (SeriesCollection4[3].Values.Count > 0)
                SeriesCollection4[3].Values.Clear();    //FR

            Microsoft.Win32.OpenFileDialog fileDlg = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = MainWindow.telemetryDirectory,
                Filter = "*.csv|*.csv"
            };
            if (fileDlg.ShowDialog() == true)
            {
                string selectedReadFile = fileDlg.FileName;
                // OpenFileDialog returns a full path, and Path.Combine returns a rooted second
                // path unchanged, so this is the selected file even when it lies outside
                // telemetryDirectory.
                string pathMeasFile = System.IO.Path.Combine(MainWindow.telemetryDirectory, selectedReadFile);
                System.Console.WriteLine("Load measurement file: " + pathMeasFile);
                try
                {
                    FileStream sourceFile = new FileStream(pathMeasFile, FileMode.Open,
                        FileAccess.Read, FileShare.ReadWrite);
                    using (StreamReader sr = new StreamReader(sourceFile, Encoding.Default))
                    {
                        // The first two lines of the measurement file are headers and are skipped.
                        sr.ReadLine();
                        sr.ReadLine();
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] a = line.Split(';');

                            // Only every 30th data row is plotted. i counts rows after the
                            // headers, so 95 rows give rows 0, 30, 60 and 90, which is 4 points
                            // per wheel.
                            if (i % 30 == 0)
                            {
                                SeriesCollection4[0].Values.Add(new ObservablePoint(Convert.ToDouble(a[11]), Math.Abs(Convert.ToDouble(a[10]))));    //RL Speed and Slip ratio
                                SeriesCollection4[1].Values.Add(new ObservablePoint(Convert.ToDouble(a[12]), Math.Abs(Convert.ToDouble(a[10]))));    //RR Speed and Slip ratio
                                SeriesCollection4[2].Values.Add(new ObservablePoint(Convert.ToDouble(a[13]), Math.Abs(Convert.ToDouble(a[10]))));    //FL Speed and Slip ratio
                                SeriesCollection4[3].Values.Add(new ObservablePoint(Convert.ToDouble(a[14]), Math.Abs(Convert.ToDouble(a[10]))));    //FR Speed and Slip ratio
                            }
                            i++;
                        }
                    }
                }
                catch
                {
                    // The points added before a parse or read error stay on the chart.
                    System.Windows.MessageBox.Show("Can't open measurement-file.");
                }
            }
        }

        private void Sld_VehicleStatusTask_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged can fire while InitializeComponent is still building the window, before
            // LbVehicleStatusTask is set. This check skips that call.
            if(LbVehicleStatusTask == null) { return; }
            // Slider steps 1 to 9 become 11 to 99 ms (never 0, the divisor of UpdateText). For example, step 5 becomes 55.
            MainWindow.pVehicleStatusTask = 11 * (int)SldVehicleStatusTask.Value;
            // The "#" format shows the interval as a whole number, for example 55 becomes "55".
            LbVehicleStatusTask.Content = (MainWindow.pVehicleStatusTask).ToString("#");
        }

        private void Sld_VehicleStatusTask_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the slider from the shared interval divided by 11. The cast in the ValueChanged
            // handler drops any fraction of the slider value.
            SldVehicleStatusTask.Value = MainWindow.pVehicleStatusTask / 11;
        }

        private void tb_setupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The setup name is the text plus "_" and the setup number label. For example, "Dry"
            // with label 3 gives "Dry_3". The export writes this value into the Setup Name row.
            MainWindow.setupName = TbSetupName.Text + "_" + LbSetupNumber.Content.ToString();
            Console.WriteLine(MainWindow.setupName);
        }

        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the box from the shared comment. Setting Text raises TextChanged, which writes
            // the same value back.
            TbSetupComment.Text = MainWindow.setupComment;
        }

        private void tb_setupComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps MainWindow.setupComment in step with the box on every change. The export
            // itself reads TbSetupComment.Text directly.
            MainWindow.setupComment = TbSetupComment.Text;
        }
    }
}
