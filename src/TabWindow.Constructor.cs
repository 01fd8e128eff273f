/*
 * Builds the telemetry window's starting state. It loads the XAML controls, leaves the race-stats
 * list empty, blanks the timing and telemetry labels, and creates each LiveCharts series
 * collection with fixed titles, colors and literal sample values. Some of those samples are
 * cleared at once, so the engine-power and performance series start empty. The rest keep their
 * literal points when the window first shows. The fields beside the constructor hold 54
 * preallocated sample buffers, three scenario name lists with matching selection values, a color
 * palette and career query state. DataContext is set to the window only after every collection
 * exists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using MySql.Data.MySqlClient;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Each buffer holds 100000 doubles, which is 800,000 bytes, so each one goes on the .NET
        /// large object heap. All 54 are allocated by field initializers before the constructor
        /// body runs, about 43 MB in total for every TabWindow instance.
        /// </summary>
        private double[] mB1_GPU = new double[100000];
        /// <summary>
        /// Fields with the mB1_ and mB2_ prefixes come in matching pairs for six metric names: GPU,
        /// GPUPower, CPUUsage, FPS, GPUTemp and GPUTempH.
        /// </summary>
        private double[] mB2_GPU = new double[100000];
        private double[] mB1_GPUPower = new double[100000];
        private double[] mB2_GPUPower = new double[100000];
        private double[] mB1_CPUUsage = new double[100000];
        private double[] mB2_CPUUsage = new double[100000];
        private double[] mB1_FPS = new double[100000];
        private double[] mB2_FPS = new double[100000];
        private double[] mB1_GPUTemp = new double[100000];
        private double[] mB2_GPUTemp = new double[100000];
        private double[] mB1_GPUTempH = new double[100000];
        private double[] mB2_GPUTempH = new double[100000];
        /// <summary>
        /// Every mR_ and mRd_ buffer shares the same 100000 length, so an index that is in range
        /// for one is in range for all of them.
        /// </summary>
        private double[] mR_Lap_t = new double[100000];
        private double[] mR_engine = new double[100000];
        private double[] mR_veh = new double[100000];
        private double[] mR_app = new double[100000];
        private double[] mR_gear = new double[100000];
        private double[] mR_brk = new double[100000];
        private double[] mR_susFL = new double[100000];
        private double[] mR_susFR = new double[100000];
        private double[] mR_susVelRR = new double[100000];
        private double[] mR_susVelRL = new double[100000];
        private double[] mR_susVelFL = new double[100000];
        private double[] mR_susVelFR = new double[100000];
        private double[] mR_gLat = new double[100000];
        private double[] mR_gLon = new double[100000];
        private double[] mR_gVer = new double[100000];
        private double[] mR_yaw = new double[100000];
        private double[] mR_pitch = new double[100000];
        private double[] mR_roll = new double[100000];
        private double[] mR_gGes = new double[100000];
        private double[] mR_tempSurfaceRR = new double[100000];
        private double[] mR_tempSurfaceRL = new double[100000];
        private double[] mR_tempSurfaceFL = new double[100000];
        private double[] mR_tempSurfaceFR = new double[100000];
        private double[] mR_tempInnerRR = new double[100000];
        private double[] mR_tempInnerRL = new double[100000];
        private double[] mR_tempInnerFL = new double[100000];
        private double[] mR_tempInnerFR = new double[100000];
        private double[] mR_brakeRR = new double[100000];
        private double[] mR_brakeRL = new double[100000];
        private double[] mR_brakeFL = new double[100000];
        private double[] mR_brakeFR = new double[100000];
        private double[] mR_wheelSlipRR = new double[100000];
        private double[] mR_wheelSlipRL = new double[100000];
        private double[] mR_wheelSlipFL = new double[100000];
        private double[] mR_wheelSlipFR = new double[100000];
        private double[] mR_wheelSpeedRR = new double[100000];
        private double[] mR_wheelSpeedRL = new double[100000];
        private double[] mR_wheelSpeedFL = new double[100000];
        private double[] mR_wheelSpeedFR = new double[100000];
        private double[] mRd_susRR = new double[100000];
        private double[] mRd_susFL = new double[100000];
        private double[] mRd_susFR = new double[100000];
        /// <summary>
        /// These three public values are numbered like telemetryScenarios1 to telemetryScenarios3
        /// below, and all start at 1 rather than 0.
        /// </summary>
        public int telemetryScenariosSelection1 = 1;
        public int telemetryScenariosSelection2 = 1;
        public int telemetryScenariosSelection3 = 1;

        //Driver information table
        public Color[] colorArray = new[] {
            Colors.LightBlue,
            Colors.Red,
            Colors.Yellow,
            Colors.White,
            Colors.Violet,
            Colors.Aqua,
            Colors.DeepSkyBlue,
            Colors.Pink
        };
        /// <summary>
        /// Seven scenario names. Their wording mirrors the four-corner suspension, tyre
        /// temperature, brake, wheel slip, wheel speed and lap time buffers declared above.
        /// </summary>
        List<string> telemetryScenarios1 = new List<string>() {
                       "Suspension","Surface Tyre Temp","Inner TyreTemp","Brake Temperatures","Wheel Slip","Wheel Speed" ,"Lap Time"
                    };
        /// <summary>
        /// Nine entries: engine speed against gear first, then g against surface tyre temperature
        /// for FL, FR, RL and RR, then g against inner tyre temperature in the same corner order.
        /// </summary>
        List<string> telemetryScenarios2 = new List<string>() {
                        "Engine Speed vs Gear","g vs SurfaceTyreTemp FL","g vs SurfaceTyreTemp FR","g vs SurfaceTyreTemp RL","g vs SurfaceTyreTemp RR",
                        "g vs InnerTyreTemp FL","g vs InnerTyreTemp FR","g vs InnerTyreTemp RL","g vs InnerTyreTemp RR"
                    };
        /// <summary>
        /// Two entries whose wording matches the App and Brake line series and the
        /// engine-speed-by-gear scatter collection built in the constructor.
        /// </summary>
        List<string> telemetryScenarios3 = new List<string>() {
                        "App / Brake","Engine Speed / Gear"
                    };

        public TabWindow()
        {
            // This must run first, because the named controls used below, such as lst_raceStatsTab
            // and myChartEnginePower, are only assigned inside InitializeComponent.
            InitializeComponent();

            // A one-item collection is built with a sample driver and then emptied, so the list
            // control receives an empty ObservableCollection. Because ObservableCollection raises
            // change notifications, items added later appear in the list without rebinding.
            topSpeedInfoTable = new ObservableCollection<TopSpeed>
            {
                new TopSpeed
                {
                    DriverPos = 1,
                    DriverName = "NewTexyt",
                    topSpeed = "242"
                }
            };

            // The guard only skips Clear when the collection is already empty. With the single
            // sample item, Count is 1, so the item is removed.
            if (topSpeedInfoTable.Count > 0)
            {
                topSpeedInfoTable.Clear();
            }
            // Binding happens after the clear, so the sample driver never appears in
            // lst_raceStatsTab.
            lst_raceStatsTab.ItemsSource = topSpeedInfoTable;

            //Race Information Labels
            lb_m_sessionTimeLeft.Content = "Time remaining: ";

            //Timing tab Labels
            lb_bestLapTime.Content = "";
            // Each timing label starts with empty content so nothing shows until a value is
            // written. The labels cover the overall best lap and sectors, the player's own bests
            // and differences, a second personal-best group and the friend's bests.
            lb_bestLapTimeDriver.Content = "";
            lb_S1_VeryBest.Content = "";
            lb_S1_VeryBestDriver.Content = "";
            lb_S2_VeryBest.Content = "";
            lb_S2_VeryBestDriver.Content = "";
            lb_S3_VeryBest.Content = "";
            lb_S3_VeryBestDriver.Content = "";
            lb_PersonalTimeDiff.Content = "";
            lb_S1_YourVeryBestDiff.Content = "";
            lb_S2_YourVeryBestDiff.Content = "";
            lb_S3_YourVeryBestDiff.Content = "";
            lb_YourBestLapTime.Content = "";
            lb_S1_YourVeryBest.Content = "";
            lb_S2_YourVeryBest.Content = "";
            lb_S3_YourVeryBest.Content = "";
            lb_PersonalBest.Content = "";
            lb_HYourBestLapTime.Content = "";
            lb_S1_HYourVeryBest.Content = "";
            lb_S2_HYourVeryBest.Content = "";
            lb_S3_HYourVeryBest.Content = "";
            lb_FriendBest.Content = "";
            lb_FriendBestLapTime.Content = "";
            lb_S1_FriendVeryBest.Content = "";
            lb_S2_FriendVeryBest.Content = "";
            // This is the last timing label cleared. The telemetry labels that follow are handled
            // the same way.
            lb_S3_FriendVeryBest.Content = "";

            //Telemetry 1 tab Labels
            lb_temp0.Content = "";
            // The temperature labels are cleared in index order, continuing from lb_temp0 through
            // lb_temp7.
            lb_temp1.Content = "";
            lb_temp2.Content = "";
            lb_temp3.Content = "";
            lb_temp4.Content = "";
            lb_temp5.Content = "";
            lb_temp6.Content = "";
            lb_temp7.Content = "";

            //Telemetry 2 tab Labels
            lb_Telemetry1_label1.Content = "";
            // Only two labels exist for the second telemetry tab, and both start blank.
            lb_Telemetry1_label2.Content = "";

            // ENGINE POWER
            SeriesCollectionEnginePower = new SeriesCollection
            {
                new LineSeries
                {
                    // A flat yellow line with no point markers and no smoothing, so only the
                    // stroke is drawn. Its five literal values survive only until the clear below.
                    Title = "Engine Power",
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {780, 790 ,795, 889, 800}
                },
            };
            // Turning off LiveCharts animations makes each redraw immediate when points are
            // appended, instead of animating every update.
            myChartEnginePower.DisableAnimations = true;
            // Count is 5 here, so Clear runs. The engine-power series starts empty while keeping
            // its title and styling.
            if (SeriesCollectionEnginePower[0].Values.Count > 0)
            {
                SeriesCollectionEnginePower[0].Values.Clear();
            }

            // ENGINE TEMP
            SeriesCollectionEngineTemp = new SeriesCollection
            {
                new LineSeries
                {
                    // Styled like engine power, but this series is not cleared in the constructor.
                    // Its five sample values, 80, 90, 95, 89 and 120, remain when the window first
                    // shows.
                    Title = "Engine Temp",
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80, 90, 95, 89, 120}
                },
            };
            // Animations are disabled for the engine-temperature chart too. The fuel collection
            // below gets no chart setting in the constructor.
            myChartEngineTemp.DisableAnimations = true;
            // FUEL
            SeriesCollectionFuel = new SeriesCollection
            {
                new LineSeries
                {
                    // Unlike the flat lines above, this series draws 10-unit gray point markers
                    // and a green area fill at 40 percent opacity, built from RGB 55, 189, 99.
                    Title = "Fuel Consumption",
                    Stroke = Brushes.LightGreen,
                    StrokeThickness = 3,
                    PointForeground = Brushes.Gray,
                    PointGeometrySize = 10,
                    Fill = new SolidColorBrush {Color = Color.FromRgb(55,189,99),Opacity = .4},
                    Values = new ChartValues<double> {1.4, 1.6, 1.4, 1.5, 1.8}
                },
            };
            // Suspension
            SeriesCollectionTelemetry1 = new SeriesCollection
            {
                new LineSeries
                {
                    // The corners are in the order Rear Left, Rear Right, Front Left, Front Right.
                    // Indexed access into SeriesCollectionTelemetry1 gets Rear Left at 0, which
                    // differs from the tyre-temperature collection below.
                    Title = "Rear Left",
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.Green,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {4, 48, 45, 22, 12}
                },
                new LineSeries
                {
                    Title = "Rear Right",
                    Stroke = Brushes.LightGreen,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.LightGreen,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 57, 13, 24, 26}
                },
                new LineSeries
                {
                    Title = "Front Left",
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.CornflowerBlue,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 10, 43, 44, 26}
                },
                new LineSeries
                {
                    Title = "Front Right",
                    Stroke = Brushes.LightBlue,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.LightBlue,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 77, 33, 14, 6}
                }
            };
            // Only animations are switched off for the suspension chart. Its four series keep
            // their five sample points each.
            myTelemetry1.DisableAnimations = true;
            // Telemetry 2 - green, yellow , white , red
            // EPM
            SeriesCollectionTelemetry3 = new SeriesCollection
            {
                new LineSeries
                {
                    // App and Brake both use ScalesYAt 0, so they share the first Y axis and one
                    // scale. With App samples reaching 8400, Brake values such as -0.04 or 0.1
                    // plot as a nearly flat line at zero.
                    Title = "App",
                    ScalesYAt = 0,
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {8000,8400, 88, 120, 140, 160, 125}
                },
                new LineSeries
                {
                    Title = "Brake",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {120,60,360,-0.04,0.1,-0.1,0.02}
                },
            };
            // The App/Brake chart also redraws without animation, and its seven sample points per
            // series are not cleared here.
            myTelemetry3.DisableAnimations = true;
            // EPM X Gear
            SeriesCollectionTelemetryEPMGear = new SeriesCollection
            {
                new ScatterSeries
                {
                    // Eight scatter series titled 1 to 8, all starting with empty ScatterPoint
                    // lists. Min and max diameter are both 4, so every point draws at the same
                    // size whatever its weight. Fills run from blue through green and yellow to
                    // orange and red.
                    Title = "1",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.CornflowerBlue,
                },
                new ScatterSeries
                {
                    Title = "2",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.LightBlue
                },
                new ScatterSeries
                {
                    Title = "3",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.Green
                },
                new ScatterSeries
                {
                    Title = "4",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.LightGreen
                },
                new ScatterSeries
                {
                    Title = "5",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.Yellow
                },
                new ScatterSeries
                {
                    Title = "6",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.Orange
                },
                 new ScatterSeries
                {
                    Title = "7",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.OrangeRed
                },
                  new ScatterSeries
                {
                    Title = "8",
                    Values = new ChartValues<ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = Brushes.Red
                }

            };
            // Animations are disabled before the series are attached, so later point additions
            // redraw at once.
            myTelemetryEPMGear.DisableAnimations = true;
            // This is the only collection that the constructor assigns straight to a chart's
            // Series property. The others are only stored in properties here.
            myTelemetryEPMGear.Series = SeriesCollectionTelemetryEPMGear;
            // The same four corners as the suspension collection, but ordered Front Left, Front
            // Right, Rear Left, Rear Right. Each corner keeps the same color in both collections.
            SeriesCollectionTyreTemp = new SeriesCollection
            {
                new LineSeries
                {
                    Title = "Front Left",
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.CornflowerBlue,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 10, 43, 44, 26}
                },
                new LineSeries
                {
                    Title = "Front Right",
                    Stroke = Brushes.LightBlue,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.LightBlue,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 77, 33, 14, 6}
                },
                new LineSeries
                {
                    Title = "Rear Left",
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.Green,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {4, 48, 45, 22, 12}
                },
                new LineSeries
                {
                    Title = "Rear Right",
                    Stroke = Brushes.LightGreen,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.LightGreen,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {6, 57, 13, 24, 26}
                }
            };
            // TyreWear
            SeriesCollectionTyreWear = new SeriesCollection
            {
                new LineSeries
                {
                    // Four compound lines. Hard and Medium set stroke widths of 2 and 3, while
                    // Soft and SuperSoft leave StrokeThickness at the library default. Soft and
                    // SuperSoft share identical sample values.
                    Title = "Hard",
                    Stroke = Brushes.White,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.White,
                    StrokeThickness = 2,
                    Values = new ChartValues<double> {4, 48, 45, 22, 12}
                },
                new LineSeries
                {
                    Title = "Medium",
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    PointForeground = Brushes.Yellow,
                    StrokeThickness = 3,
                    Values = new ChartValues<double> {6, 57, 13, 24, 26}
                },
                new LineSeries
                {
                    Title = "Soft",
                    Stroke = Brushes.Red,
                    PointForeground = Brushes.Red,
                    Fill = Brushes.Transparent,
                    Values = new ChartValues<double> {6, 10, 43, 44, 26}
                },
                new LineSeries
                {
                    Title = "SuperSoft",
                    Stroke = Brushes.Purple,
                    PointForeground = Brushes.Purple,
                    Fill = Brushes.Transparent,
                    Values = new ChartValues<double> {6, 10, 43, 44, 26}
                },
            };
            //tyre temp
            SeriesCollectionHistogramFL = new SeriesCollection
            {
                new ColumnSeries
                {
                    // Each corner gets its own single-column collection with the same nine sample
                    // bars, which peak at 150 in the fifth position. Only the title and fill
                    // differ, and the fills reuse each corner's line-chart color.
                    Title = "FL",
                    Fill = Brushes.CornflowerBlue,
                    Values = new ChartValues<double> {10, 20, 50, 39, 150, 70, 40,8,5 }
                }
            };
            // The FR histogram uses light blue, matching Front Right in the line collections.
            SeriesCollectionHistogramFR = new SeriesCollection
            {
                new ColumnSeries
                {
                    Title = "FR",
                    Fill = Brushes.LightBlue,
                    Values = new ChartValues<double> {10, 20, 50, 39, 150, 70, 40,8,5 }
                }
            };
            // The RL histogram uses green, matching Rear Left.
            SeriesCollectionHistogramRL = new SeriesCollection
            {
                new ColumnSeries
                {
                    Title = "RL",
                    Fill = Brushes.Green,
                    Values = new ChartValues<double> {10, 20, 50, 39, 150, 70, 40,8,5 }
                }
            };
            // The RR histogram uses light green, matching Rear Right.
            SeriesCollectionHistogramRR = new SeriesCollection
            {
                new ColumnSeries
                {
                    Title = "RR",
                    Fill = Brushes.LightGreen,
                    Values = new ChartValues<double> {10, 20, 50, 39, 150, 70, 40,8,5 }
                }
            };
            // pace progress
            LabelsX = new[] { "0", "15", "30", "45", "60", "90", "120", "150", "180", "360" };
            // Formats with the N pattern, which groups thousands and uses the culture's default
            // decimal count, then appends C. Under en-US, 35 becomes "35.00C" and 1234.5 becomes
            // "1,234.50C". The LabelsX set just above holds ten unevenly spaced ticks from 0 to
            // 360.
            Formatter = value => value.ToString("N") + "C";
            // ComparisionSeries
            SeriesCollectionRivalComparison = new SeriesCollection
            {
                new LineSeries
                {
                    // Rival and Personal both sit on Y axis 0, so their sample ranges are drawn on
                    // one scale. Rival reaches 8400 and Personal 700.
                    Title = "Rival",
                    ScalesYAt = 0,
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {8000,8400, 88, 120, 140, 160, 125}
                },
                new LineSeries
                {
                    Title = "Personal",
                    ScalesYAt = 0,
                    Stroke = Brushes.LightBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {700,400, 188, 320, 40, 60, 25}
                }
            };
            // Six wear lines, each 3 units thick on axis 0, with no markers and no smoothing.
            SeriesCollectionCareerHistory = new SeriesCollection
            {
                new LineSeries
                {
                    // Colors run orange, red, yellow, cornflower blue, light green and pink for
                    // ICE, MGU-K, MGU-H, ES, TC and CE, in that order. None of these samples are
                    // cleared, and this chart keeps animations on.
                    Title = "ICE Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.DarkOrange,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {8000,8400, 88, 120, 140, 160, 125}
                },
                new LineSeries
                {
                    Title = "MGU-K Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {800,840, 88, 120, 140, 1600, 125}
                },
                new LineSeries
                {
                    Title = "MGU-H Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {8000,8400, 88, 120, 140, 160, 125}
                },
                new LineSeries
                {
                    Title = "ES Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {800,840, 88, 120, 140, 1600, 125}
                },
                new LineSeries
                {
                    Title = "TC Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.LightGreen,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {8000,8400, 88, 120, 140, 160, 125}
                },
                new LineSeries
                {
                    Title = "CE Wear",
                    ScalesYAt = 0,
                    Stroke = Brushes.Pink,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 8, 12, 140, 160, 425}
                }
            };
            // PREP ---------------- Prep 1
            SeriesCollectionRacePrepWeatherInfo1 = new SeriesCollection
            {
                new LineSeries
                {
                    // Track and air temperature share axis 0 with LineSmoothness 1, so they are
                    // drawn as curves, unlike the telemetry lines that use 0. Each has nine sample
                    // points.
                    Title = "Track Temperature",
                    ScalesYAt = 0,
                    Stroke = Brushes.Orange,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 1,
                    Values = new ChartValues<double> {33,35,36,36, 35, 41,39,35,34}
                },
                new LineSeries
                {
                    Title = "Air Temperature",
                    ScalesYAt = 0,
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 1,
                    Values = new ChartValues<double> {23,25,26,26, 20, 31,29,28,27}
                }
            };
            // PREP ---------------- Prep 2
            SeriesCollectionRacePrepWeatherInfo2 = new SeriesCollection
            {
                new LineSeries
                {
                    // A single smoothed rain line with nine sample values from 0 to 90, kept in
                    // its own collection apart from the temperatures.
                    Title = "Rain",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 1,
                    Values = new ChartValues<double> {40,60,55,90, 20, 0,15,20,15}
                }
            };
            // PERFORMANCE
            SeriesCollectionGPUUsage = new SeriesCollection
            {
                new LineSeries
                {
                    // Each performance collection pairs a cornflower-blue first series with a red
                    // second series, both on axis 0, using the same sample data as its sibling
                    // collections. All of these samples are cleared further down.
                    Title = "GPU Usage 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "GPU Usage 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
            };
            SeriesCollectionGPUPower = new SeriesCollection
            {
                new LineSeries
                {
                    // GPU power follows the same two-series layout as GPU usage, so index 0 is the
                    // first line and index 1 the second.
                    Title = "GPU Power 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "GPU Power 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
            };
            SeriesCollectionCPUUsage = new SeriesCollection
            {
                new LineSeries
                {
                    // CPU usage uses the same layout: index 0 is cornflower blue and index 1 is
                    // red.
                    Title = "CPU Usage 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "CPU Usage 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
            };
            SeriesCollectionFPS = new SeriesCollection
            {
                new LineSeries
                {
                    // FPS uses the same layout, and both lines start with seven sample points that
                    // are removed below.
                    Title = "FPS 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "FPS 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
            };
            // Four series in this collection. Indices 0 and 1 are the two GPU temperatures, and
            // indices 2 and 3 are the two hotspot temperatures in light blue and pink. All four
            // are cleared below.
            SeriesCollectionTempFan = new SeriesCollection
            {
                new LineSeries
                {
                    Title = "GPU Temp 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.CornflowerBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "GPU Temp 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
                new LineSeries
                {
                    Title = "GPU Temp Hotspot 1",
                    ScalesYAt = 0,
                    Stroke = Brushes.LightBlue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {40,34,28,72, 65,65,25}
                },
                new LineSeries
                {
                    Title = "GPU Temp Hotspot 2",
                    ScalesYAt = 0,
                    Stroke = Brushes.Pink,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new ChartValues<double> {80,84, 88, 12, 14, 16,15}
                },
            };

            // Career history is the only chart here that keeps animations on. The five performance
            // charts below all disable them.
            chart_CareerHistory.DisableAnimations = false;
            chart_CPUUsage.DisableAnimations = true;
            chart_FPS.DisableAnimations = true;
            chart_GPUUsage.DisableAnimations = true;
            chart_GPUPower.DisableAnimations = true;
            chart_TempFan.DisableAnimations = true;

            // Each check guards a Clear on one series. Every performance series holds seven sample
            // points at this point, so all twelve clears run and these charts start empty with
            // titles and colors intact.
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
            // Index 1 is the second, red series of each collection. The second-index clears empty
            // those red lines alongside the first.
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
            // All four TempFan series are cleared, indices 0 to 3, matching the four series
            // created above.
            if (SeriesCollectionTempFan[0].Values.Count > 0)
            {
                SeriesCollectionTempFan[0].Values.Clear();
            }
            if (SeriesCollectionTempFan[1].Values.Count > 0)
            {
                SeriesCollectionTempFan[1].Values.Clear();
            }
            if (SeriesCollectionTempFan[2].Values.Count > 0)
            {
                SeriesCollectionTempFan[2].Values.Clear();
            }
            if (SeriesCollectionTempFan[3].Values.Count > 0)
            {
                SeriesCollectionTempFan[3].Values.Clear();
            }
            // Setting DataContext last means any binding in the window's XAML without an explicit
            // source resolves against this window, which by then holds every collection built
            // above.
            DataContext = this;
        }

        /// <summary>
        /// Public, so code outside this class can read or set the selected season id.
        /// </summary>
        public string seasonIdSelected = "";

        /// <summary>
        /// Holds a query for every column and row of the Career table until it is reassigned.
        /// </summary>
        private string lastSQLCommand = "SELECT * FROM Career;";

        /// <summary>
        /// Starts as an empty list rather than null, so it can be iterated or added to before any
        /// career item is chosen.
        /// </summary>
        List<CareerHistory> selectedCareerItems = new List<CareerHistory>();
        /// <summary>
        /// T2min and T2minH both start at 100 rather than 0.
        /// </summary>
        private double T2min = 100;
        private double T2minH = 100;


        /// <summary>
        /// Kept separate from lastSQLCommand, so the season query and the last command can differ.
        /// </summary>
        private string careerSeasonQuery = "";
    }
}
