/*
 * Supplies the overlay widgets, race logic and persistence that MainWindow runs as telemetry
 * arrives. Everything works on shared static state: per-car packet arrays (m_car_data2, 4, 7 and
 * 10), per-lap history arrays (data_*) and flags such as triggerButton and reset_btn.
 * prepareFinish copies lap history into finishing-position order only once per session, guarded by
 * prepFinish, and then rebuilds finishList and finishClassification from that copy on every call.
 * messungStoppen reads the player's sample buffers up to m_zaehler. It writes a gzip measurement
 * file first, so that the database row it then inserts can name that file. GetMultiplayerNames
 * runs its MySQL query on a worker task and writes the names it finds straight into the shared
 * name arrays.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using MySql.Data.MySqlClient;

namespace TeamTelemetry_F1_2021
{
    // Widgets, race logic, measurement files and the online/file lookups of MainWindow.
    public partial class MainWindow : Window
    {
        // Rows of the final classification window (FinishWindow.LstFinish): row k holds the k-th best of every column.
        public static ObservableCollection<FinishValues> finishList = new ObservableCollection<FinishValues>();
        /// <summary>
        /// Classification rows for positions 1..rows, cleared and refilled by every prepareFinish
        /// call.
        /// </summary>
        public static ObservableCollection<RaceData> finishClassification = new ObservableCollection<RaceData>();

        // Table `database`: one row per valid lap of the player (messungStoppen). Readers use columns 1, 5-9, 15, 26, Track, Session.
        public const string DatabaseTableSql = "CREATE TABLE IF NOT EXISTS database (id INTEGER PRIMARY KEY AUTOINCREMENT, Date TEXT, SessionId TEXT, Track TEXT, " +
            "Session TEXT, Driver TEXT, LapTime REAL, S1 REAL, S2 REAL, S3 REAL, Lap INTEGER, Weather TEXT, TrackTemp INTEGER, AirTemp INTEGER, " +
            "TyreAge INTEGER, Car TEXT, Team TEXT, Tyre TEXT, TyreWear REAL, TopSpeed REAL, ErsDeployed REAL, FullLoad REAL, Coasting REAL, " +
            "FuelMix INTEGER, FuelInTank REAL, FuelLoad REAL, FuelPerLap REAL, SetupName TEXT, MeasurementFile TEXT);";

        // Table Career: one row per finished session (written at the final classification, read by the career tab).
        public const string CareerTableSql = "CREATE TABLE IF NOT EXISTS Career (id integer auto_increment primary key, Date varchar(20), SeasonId bigint(20), WeekendId bigint(20), SessionId bigint(20), SessionType INTEGER,Track varchar(20), WeatherWorst varchar(20), TrackTemp INTEGER, AirTemp INTEGER, BestLapTime FLOAT (6,3), BestS1 FLOAT (6,3), BestS2 FLOAT (6,3), BestS3 FLOAT (6,3), TopSpeed FLOAT (6,3), m_engineICEWear INTEGER, m_engineMGUHWear INTEGER, m_engineESWear INTEGER, m_engineCEWear INTEGER, m_engineMGUKWear INTEGER, m_engineTCWear INTEGER, AvgTyreWearSoft FLOAT (6,3), AvgTyreWearMedium FLOAT (6,3), AvgTyreWearHard FLOAT (6,3), AvgTyreWearSuperSoft FLOAT (6,3), AvgFuelCons FLOAT (6,3), SessionCar varchar(20), SessionPosition INTEGER, SessionGridPos INTEGER, OverAllBestLapTime FLOAT (6,3), OverAllBestLapTimeDriver varchar(50), LapsDriven INTEGER, numPenalty INTEGER, numPenaltyTime INTEGER, numPitstops INTEGER, numPoints INTEGER, DriverStatus varchar(20), BestLapMeasurementFile varchar(255),FormulaType INTEGER, Overtakes INTEGER, LeadershipMileage INTEGER, LeadershipLaps INTEGER, Team varchar(20), m_gearBoxDamage INTEGER, m_engineDamage INTEGER,RaceWinner varchar(20), pMaxPowerAvg FLOAT (6,3), startReactionTime, driverName varchar(50), AiLevel INTEGER, DistanceDriven INTEGER);";

        /// <summary>
        /// Size each widget window had the first time PlaceWidget saw it. Every later scaling
        /// starts from this size, so scales don't compound: a 400-px window set to 150 % and then
        /// 80 % ends at 320 px, not at 600 × 0.8 = 480 px.
        /// </summary>
        private static readonly Dictionary<Window, Size> widgetBaseSize = new Dictionary<Window, Size>();
        /// <summary>
        /// Session time at which DRS became allowed; DRS_Reaction subtracts it from m_sessionTime
        /// while waiting for the player to open DRS.
        /// </summary>
        private static double drsAllowedTime;
        /// <summary>
        /// Set while a background multiplayer-name query runs, so GetMultiplayerNames never starts
        /// a second one; the task's finally block clears it.
        /// </summary>
        private static bool multiNamesRunning;

        /// <summary>
        /// Adds a fixed 40-px-high label to the W2 grid, positioned only by its top-left margin,
        /// and returns it. Its text is centred vertically and aligned horizontally by align.
        /// </summary>
        private static Label W2Label(object content, double x, double y, double width, double fontSize, Brush foreground, HorizontalAlignment align)
        {
            Label label = new Label
            {
                Content = content, FontFamily = family, FontSize = fontSize, Height = 40, Width = width, Foreground = foreground,
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top,
                VerticalContentAlignment = VerticalAlignment.Center, HorizontalContentAlignment = align, Margin = new Thickness(x, y, 0, 0)
            };
            windowRace2.MyGrid1.Children.Add(label);
            return label;
        }

        // Gap text of the W2 table: laps behind above 999, nothing from 800 (placeholder times).
        private static string W2Gap(double timer)
        {
            // Above 999 the timer carries laps behind in its thousands, e.g. 2003.0 → (int)2.003 =
            // 2 → "+ 2 LAP".
            if (timer > 999.0) return "+ " + ((int)(timer / 1000.0)).ToString() + " LAP";
            // From 800 to 999 the value is treated as a placeholder and nothing is shown; below
            // that, a signed gap such as 2.3 becomes "+2.300".
            return timer > 800.0 ? "" : timeFormatDelta(timer);
        }

        // One row (50 px) of the W2 side table: position, team colour, name and the column chosen by displayCycle.
        public static void W2AddDriver(int pos, double topY, int car, double nameWidth)
        {
            // Left edge of the row; every other x position in the row is an offset from it.
            const double widthOffset = 42;
            var lap = m_car_data2[car];
            // The row text is 8 points larger than the side-table setting, and y places the 40-px
            // labels 5 px into the 50-px row.
            double fontSize = pSideTableFontSize + 8, y = topY + 5;
            bool player = car == m_playerCarIndex;
            // The player never counts as their own teammate; a teammate is any other car with the
            // player's team id.
            bool teammate = !player && m_car_data4[car].m_teamId == m_car_data4[m_playerCarIndex].m_teamId;
            // The highlight is added to the grid before the labels, so the labels, added later,
            // draw over it.
            if ((player && pTakeColor) || (teammate && pTakeColorTeammate))
            {
                windowRace2.MyGrid1.Children.Add(new Rectangle
                {
                    Width = 130 + nameWidth, Height = 50, Fill = Brushes.DarkGreen, Opacity = 0.8, HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(widthOffset - 2, topY, 0, 0)
                });
            }
            W2Label(pos.ToString(), widthOffset, y, 42, fontSize, Brushes.White, HorizontalAlignment.Right);
            // The 6-px team colour bar uses the player's own brush only when the overwrite option
            // is on, the car is the player's and m_networkGame is 0.
            windowRace2.MyGrid1.Children.Add(new Rectangle
            {
                Width = 6, Height = 34, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top,
                Fill = pTeamColorOverwrite && player && m_networkGame == 0 ? myTeamBrush : teamColorsArray[m_car_data4[car].m_teamId],
                Margin = new Thickness(widthOffset + 48, topY + 8, 0, 0)
            });
            // The name label is nameWidth + 16 px wide, with nameWidth supplied by the caller for
            // the whole table.
            W2Label(driverAbr[m_car_data4[car].m_driverId], widthOffset + 58, y, nameWidth + 16, fontSize, Brushes.White, HorizontalAlignment.Left);
            // The status column starts 18 px after the end of the name label, and the displayCycle
            // column starts 54 px after that.
            double statusX = widthOffset + 76 + nameWidth, cycleX = widthOffset + 130 + nameWidth;
            // A result status above 3 shows "OUT" and takes precedence over "PIT"; a car with
            // neither shows no status label.
            if (lap.m_resultStatus > 3) W2Label("OUT", statusX, y, 50, pSideTableFontSize, Brushes.Red, HorizontalAlignment.Center);
            else if (lap.m_pitStatus > 0) W2Label("PIT", statusX, y, 50, pSideTableFontSize, Brushes.Yellow, HorizontalAlignment.Center);

            // displayCycle selects the rightmost column; values without a case here (4 and
            // anything above 5) leave it empty.
            switch (displayCycle)
            {
                case 0:
                    // The leader shows its best lap when m_sessionType is below 10 and "Leader"
                    // otherwise; every other car shows its gap from W2Gap.
                    string gap = pos == 1 ? (m_sessionType < 10 ? timeFormat(lap.m_bestLapTime) : "Leader") : W2Gap(lap.m_timer);
                    W2Label(gap, cycleX, y, 150, fontSize, Brushes.White, HorizontalAlignment.Right);
                    break;
                case 1:
                    // Each part ends in spaces that the following Trim removes at the end, e.g. 5
                    // s of penalties plus 1 warning → "+5 s  W 1".
                    string penalty = (lap.m_penalties > 0 ? "+" + lap.m_penalties + " s  " : "") + (lap.m_driverWarnings > 0 ? "W " + lap.m_driverWarnings + "  " : "")
                        + (lap.m_numUnservedDriveThroughPens > 0 ? "DT  " : "") + (lap.m_numUnservedStopGoPens > 0 ? "SG" : "");
                    // The text turns orange only for time penalties; warnings and unserved
                    // drive-through or stop-go penalties alone stay white.
                    W2Label(penalty.Trim(), cycleX, y, 280, fontSize, lap.m_penalties > 0 ? Brushes.Orange : Brushes.White, HorizontalAlignment.Left);
                    break;
                case 2:
                    // Pit stop count, followed 50 px to the right by the image of the current
                    // visual tyre compound.
                    W2Label(lap.m_numPitStops.ToString(), cycleX, y, 40, fontSize, Brushes.White, HorizontalAlignment.Right);
                    windowRace2.MyGrid1.Children.Add(new Image
                    {
                        Source = new BitmapImage(mTyreImg[m_car_data7[car].m_tyreVisualCompound]), Width = 34, Height = 34, Stretch = Stretch.UniformToFill,
                        HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Margin = new Thickness(cycleX + 50, topY + 8, 0, 0)
                    });
                    // Setting 2 shows the tyre age in laps. Setting 3 estimates wear for cars
                    // whose m_yourTelemetry is 0. Any other case shows the worst wear percentage.
                    if (pW2TyreWear)
                    {
                        double wear = m_car_data10[car].m_tyreWearWorst;
                        string wearText = wear.ToString("0") + "%";
                        // With setting 2, wear keeps m_tyreWearWorst, so the lap-count text is
                        // still coloured by real wear.
                        if (pW2TyreWearSelect == 2)
                        {
                            wearText = m_car_data7[car].m_tyresAgeLaps + " L";
                        }
                        else if (pW2TyreWearSelect == 3 && m_car_data4[car].m_yourTelemetry == 0)
                        {
                            // Private telemetry: estimated from the compound's average wear.
                            wear = 0;
                            wearText = "";
                            // Without an average wear figure for this compound, the cell stays
                            // empty and wear stays 0.
                            if (data_tyreWearAvrg1[m_car_data7[car].m_tyreVisualCompound] > 0)
                            {
                                // TyreWearEstimation fills the four estimated wheel values; the
                                // highest of the four stands for the car.
                                TyreWearEstimation((byte)car);
                                var damage = m_car_data10[car];
                                wear = Math.Max(Math.Max(damage.m_tyresWearEst1, damage.m_tyresWearEst2), Math.Max(damage.m_tyresWearEst3, damage.m_tyresWearEst4));
                                // The "~" prefix marks the value as an estimate rather than
                                // telemetry.
                                wearText = "~" + wear.ToString("0") + "%";
                            }
                        }
                        // The colour uses a 0–100 scale: 25 % gives a green–yellow mix, 50 % pure
                        // yellow and 100 % red.
                        W2Label(wearText, cycleX + 90, y, 80, fontSize, new SolidColorBrush(GetColorForValue(wear, 100)), HorizontalAlignment.Right);
                    }
                    break;
                case 3:
                    // The interval to the car directly ahead (m_Platz[pos - 1]) is shown only when
                    // both timers are at most 800. Mixing in a laps-behind or placeholder value
                    // would give a meaningless difference; e.g. 12.5 − 10.2 → "+2.300".
                    string interval = "";
                    if (pos > 1 && lap.m_timer <= 800 && m_car_data2[m_Platz[pos - 1]].m_timer <= 800) interval = timeFormatDelta(lap.m_timer - m_car_data2[m_Platz[pos - 1]].m_timer);
                    W2Label(interval, cycleX, y, 150, fontSize, Brushes.White, HorizontalAlignment.Right);
                    break;
                case 5:
                    // Positive means places gained since the start, e.g. grid 8 and now 5 → "+3"
                    // in green; a loss shows in red and no change in white.
                    int gained = lap.m_gridPosition - lap.m_carPosition;
                    W2Label((gained > 0 ? "+" : "") + gained, cycleX, y, 90, fontSize, gained > 0 ? Brushes.LightGreen : gained < 0 ? Brushes.Red : Brushes.White, HorizontalAlignment.Center);
                    break;
            }
        }

        /// <summary>
        /// Moves, resizes and scales one widget window and shows or hides it. Size is a percentage
        /// of the first-seen size.
        /// </summary>
        private static void PlaceWidget(Window window, bool show, double x, double y, double size)
        {
            // The base size is recorded only on the first call, before any scaling has been
            // applied to the window.
            if (!widgetBaseSize.ContainsKey(window)) widgetBaseSize[window] = new Size(window.Width, window.Height);
            // pWidgetNSize is the size in percent of the designed size.
            double scale = size > 0 ? size / 100.0 : 1.0;
            window.Left = x;
            window.Top = y;
            window.Width = widgetBaseSize[window].Width * scale;
            window.Height = widgetBaseSize[window].Height * scale;
            // Scaling the content's layout keeps its inner layout designed for the base size while
            // it fills the resized window.
            if (window.Content is FrameworkElement content) content.LayoutTransform = new ScaleTransform(scale, scale);
            if (show)
            {
                window.Show();
                // Topmost is set after Show so the shown widget stays above the game window.
                window.Topmost = true;
            }
            else
            {
                window.Hide();
            }
        }

        // Shows, hides, places and scales the in-game widgets from the settings.
        public static void UpdateWidgets()
        {
            // W1 is shown when enabled, unless the race option disables it while m_sessionType is
            // 10 or above and not 13.
            bool w1 = pWidget1 && (!pW1RaceDisabled || m_sessionType < 10 || m_sessionType == 13);
            // Both speedometer styles share the pWidget4 position and size settings, so at most
            // one of the two windows is ever shown.
            bool speedo = pW4Selection == "Speedo_V1";
            PlaceWidget(windowRace0, pDisplayInGameWindow && pWidget0, pWidget0X, pWidget0Y, pWidget0Size);
            PlaceWidget(windowRace1, pDisplayInGameWindow && w1, pWidget1X, pWidget1Y, pWidget1Size);
            PlaceWidget(windowRace2, pDisplayInGameWindow && pWidget2, pWidget2X, pWidget2Y, pWidget2Size);
            PlaceWidget(windowRace3, pDisplayInGameWindow && pWidget3, pWidget3X, pWidget3Y, pWidget3Size);
            PlaceWidget(windowRace4, pDisplayInGameWindow && pWidget4 && !speedo, pWidget4X, pWidget4Y, pWidget4Size);
            PlaceWidget(windowRaceSpeedo_V1, pDisplayInGameWindow && pWidget4 && speedo, pWidget4X, pWidget4Y, pWidget4Size);
            PlaceWidget(windowRace5, pDisplayInGameWindow && pWidget5, pWidget5X, pWidget5Y, pWidget5Size);
            // Opacity settings are stored in percent; e.g. 75 becomes 0.75.
            windowRace4.RecBackGround.Opacity = pW4Opacity / 100d;
            windowRaceSpeedo_V1.rec_back.Opacity = pW4Opacity / 100d;
            // Raises the same triggerButton flag that UpdateFonts and ResetUDPData set.
            triggerButton = true;
        }

        // Side table font size and family; W2 is rebuilt on the next update.
        public static void UpdateFonts(double size)
        {
            // A size of 0 or below keeps the current side-table font size.
            if (size > 0) pSideTableFontSize = size;
            // With no font family chosen, the windows keep their current font.
            if (family != null)
            {
                windowRace1.FontFamily = family;
                windowRace2.FontFamily = family;
            }
            triggerButton = true;
        }

        // Wear of a car whose telemetry is private: the compound's average wear per lap times the tyre age.
        public static void TyreWearEstimation(byte car)
        {
            int compound = m_car_data7[car].m_tyreVisualCompound;
            // A compound index outside the average-wear table leaves the previous estimates
            // unchanged.
            if (compound >= data_tyreWearAvrg1.Length) return;
            double laps = m_car_data7[car].m_tyresAgeLaps;
            // The part of the current lap already driven is added. For example, 5 laps of age and
            // 2500 m into a 5000 m lap give 5.5 laps; at 2.0 % per lap that is an estimate of 11
            // %.
            if (m_trackLength > 0 && m_car_data2[car].m_lapDistance > 0) laps += m_car_data2[car].m_lapDistance / m_trackLength;
            var damage = m_car_data10[car];
            // Each wheel's estimate is capped at 100 % so that long stints don't exceed full wear.
            damage.m_tyresWearEst1 = (float)Math.Min(100, data_tyreWearAvrg1[compound] * laps);
            damage.m_tyresWearEst2 = (float)Math.Min(100, data_tyreWearAvrg2[compound] * laps);
            damage.m_tyresWearEst3 = (float)Math.Min(100, data_tyreWearAvrg3[compound] * laps);
            damage.m_tyresWearEst4 = (float)Math.Min(100, data_tyreWearAvrg4[compound] * laps);
        }

        // Player's DRS reaction: time from "DRS allowed" to DRS opened (m_drs_status 1 waiting, 2 measured, 3 zone over).
        public static void DRS_Reaction()
        {
            // Both conditions are read from the player's car on every call.
            bool allowed = m_car_data7[m_playerCarIndex].m_drsAllowed == 1, open = m_car_data6[m_playerCarIndex].m_drs == 1;
            // A new measurement is armed only from state 0 or 3. The waiting state (1) and the
            // measured state (2) are never restarted while DRS stays allowed.
            if (allowed && !open && m_drs_status != 1 && m_drs_status != 2)
            {
                m_drs_status = 1;
                drsAllowedTime = m_sessionTime;
                driverDRSreaction = 0;
            }
            else if (m_drs_status == 1 && allowed)
            {
                // While waiting, the reaction time grows with every packet, so the display shows a
                // running value until DRS opens.
                driverDRSreaction = m_sessionTime - drsAllowedTime;
                if (open)
                {
                    m_drs_status = 2;
                    // The first activation goes into m_drs1_sum, the second into m_drs2_sum, and
                    // every later one into m_drs3_sum.
                    m_drs_counter++;
                    if (m_drs_counter == 1) m_drs1_sum += driverDRSreaction;
                    else if (m_drs_counter == 2) m_drs2_sum += driverDRSreaction;
                    else m_drs3_sum += driverDRSreaction;
                }
            }
            else if (!allowed && !open)
            {
                // Only when DRS is both disallowed and closed does the state become 3, which lets
                // the next allowance start a new measurement.
                m_drs_status = 3;
            }
        }

        // Runs after every packet; acts only when a reset was requested (reset_btn): names are read again from the
        // next participants packet, which also clears the best times and tyre history.
        public static void ResetUDPData()
        {
            // The request is a one-shot: the flag is cleared at once, so the reset runs on only
            // one packet.
            if (!reset_btn) return;
            reset_btn = false;
            reset = true;
            resetTimeStamp = DateTime.Now;
            getNamesReady = false;
            getNamesReadyRead = false;
            multiPublish = true;
            fastestTimeOnShow = false;
            // "00:00.000" is the same text timeFormatS2 produces for "no time".
            nextTime = "00:00.000";
            triggerRaceTable = true;
            triggerButton = true;
            SimpleDebugText(resetTimeStamp.ToString() + ": Reset - driver names and best times are read again.");
        }

        // A new race weekend: the P1..Q3 history of the previous weekend is cleared.
        public static void ResetWeekEnd()
        {
            // Clears both the per-car times and the positions of all six practice and qualifying
            // sessions in place, keeping the array sizes.
            foreach (double[] times in new[] { m_bestLapP1, m_bestLapP2, m_bestLapP3, m_bestLapQ1, m_bestLapQ2, m_bestLapQ3 }) Array.Clear(times, 0, times.Length);
            foreach (int[] positions in new[] { m_bestPositionP1, m_bestPositionP2, m_bestPositionP3, m_bestPositionQ1, m_bestPositionQ2, m_bestPositionQ3 }) Array.Clear(positions, 0, positions.Length);
            // The overall-best texts are cleared along with the arrays.
            m_bestLapP1Overall = m_bestLapP2Overall = m_bestLapP3Overall = m_bestLapQ1Overall = m_bestLapQ2Overall = m_bestLapQ3Overall = "";
        }

        // Best valid sector time of a finisher from the copied laps; the fallback when no lap has one.
        private static double BestFinishTime(double[,] data, int pos, double fallback)
        {
            // A value of 0 means no valid time found yet; any valid time replaces it.
            double best = 0;
            // Lap index 0 is skipped; only columns 1 and above are scanned.
            for (int lap = 1; lap < data.GetLength(1); lap++)
            {
                double t = data[pos, lap];
                // Laps without a time, placeholders of 999 and above, and laps flagged invalid are
                // ignored. For example, 28.4, 27.9 (invalid) and 28.1 give 28.1.
                if (!NoTime(t) && t < 999 && finishDataInvalidLap[pos, lap] == 0 && (best == 0 || t < best)) best = t;
            }
            return best > 0 ? best : fallback;
        }

        // After the final classification: lap data by finishing position (once per session), then the ranking for FinishWindow.
        public static void prepareFinish()
        {
            // The copy, the autosave and the ini write happen once per session; later calls only
            // rebuild the two lists.
            if (prepFinish)
            {
                prepFinish = false;
                showFinish = true;
                // At most 22 cars are read, and never more than finishNumDrivers.
                for (int car = 0; car < finishNumDrivers && car < 22; car++)
                {
                    // Rows of the finish* arrays are finishing positions, so each car's history
                    // lands in the row of its final position; positions outside 1..Length-1 are
                    // skipped.
                    int pos = m_car_data8[car].m_position;
                    if (pos < 1 || pos >= finalBestLapTime.Length) continue;
                    // Every lap column is copied, including index 0, from the car-indexed data_*
                    // arrays.
                    for (int lap = 0; lap < data_lapTime.GetLength(1); lap++)
                    {
                        finishDataS1[pos, lap] = data_s1[car, lap];
                        finishDataS2[pos, lap] = data_s2[car, lap];
                        finishDataS3[pos, lap] = data_s3[car, lap];
                        finishDataLapTime[pos, lap] = data_lapTime[car, lap];
                        finishDataKPIsteer[pos, lap] = data_KPIsteer[car, lap];
                        finishDataInvalidLap[pos, lap] = data_invalid[car, lap];
                        finishDataTyre[pos, lap] = data_tyres[car, lap];
                        finishDataTyreWear[pos, lap] = data_tyresWear[car, lap];
                        finishDataFuel[pos, lap] = data_fuel[car, lap];
                        finishERSDeployed[pos, lap] = data_ersDeployed[car, lap];
                        finishDataFullLoad[pos, lap] = data_fullLoad[car, lap];
                        finishDataCoasting[pos, lap] = data_coasting[car, lap];
                        finishDataTopSpeed[pos, lap] = data_topSpeed[car, lap];
                    }
                }
                if (pAutoSaveResult) SaveFinalClassification();
                WriteIniFile();
            }

            finishList.Clear();
            // Row 0 of the final* arrays is unused, so at most Length − 1 positions are shown.
            int rows = Math.Min((int)finishNumDrivers, finalBestLapTime.Length - 1);
            finishClassification.Clear();
            for (int pos = 1; pos <= rows; pos++)
            {
                finishClassification.Add(new RaceData { DriverPos = pos, DriverGridPos = finalDriverGridPos[pos], DriverName = finalDriverName[pos], DriverBestLap = timeFormat(finalBestLapTime[pos]),
                    DriverDiff = timeFormat(finalTotalRaceTime[pos]), DriverPit = finalNumPitstops[pos].ToString(), DriverPenalty = finalPenaltyTime[pos] + " s" });
            }
            // One empty FinishValues per row; each Column call fills the k-th item with the k-th
            // ranked finisher.
            FinishValues[] items = Enumerable.Range(0, rows).Select(i => new FinishValues()).ToArray();
            SolidColorBrush bestBrush = new SolidColorBrush(Color.FromRgb(84, 63, 133));
            // Sorts the finishers by one value; the best is purple, the player's entry green.
            void Column(Func<int, double> value, bool highest, Action<FinishValues, string, double, SolidColorBrush> set)
            {
                // Values of 0 or below are dropped. For lowest-wins columns, values of 999 and
                // above are dropped as well; highest-wins columns sort in descending order.
                var ranked = Enumerable.Range(1, rows).Select(pos => (pos, v: value(pos))).Where(e => e.v > 0 && (highest || e.v < 999)).OrderBy(e => highest ? -e.v : e.v).ToList();
                // Items beyond the ranked count keep that column empty. The first entry is purple;
                // the player's finishing position is green unless it is also first; all others are
                // transparent.
                for (int k = 0; k < ranked.Count; k++)
                {
                    set(items[k], finalDriverName[ranked[k].pos], ranked[k].v, k == 0 ? bestBrush : ranked[k].pos == finish_playerPosition ? Brushes.DarkGreen : Brushes.Transparent);
                }
            }
            // The best valid sector time from the copied laps, or the classification's best sector
            // time when no lap has one.
            Func<int, double> s1 = pos => BestFinishTime(finishDataS1, pos, finalBestS1[pos]);
            Func<int, double> s2 = pos => BestFinishTime(finishDataS2, pos, finalBestS2[pos]);
            Func<int, double> s3 = pos => BestFinishTime(finishDataS3, pos, finalBestS3[pos]);
            Column(s1, false, (f, n, v, b) => { f.DriverNameS1 = n; f.DriverS1 = v; f.DriverS1Color = b; f.DriverS1TextColor = Brushes.White; });
            Column(s2, false, (f, n, v, b) => { f.DriverNameS2 = n; f.DriverS2 = v; f.DriverS2Color = b; f.DriverS2TextColor = Brushes.White; });
            Column(s3, false, (f, n, v, b) => { f.DriverNameS3 = n; f.DriverS3 = v; f.DriverS3Color = b; f.DriverS3TextColor = Brushes.White; });
            // The lap column ranks the classification's best lap time directly, without checking
            // lap validity.
            Column(pos => finalBestLapTime[pos], false, (f, n, v, b) => { f.DriverNameLap = n; f.DriverLap = v; f.DriverLapColor = b; f.DriverLapTextColor = Brushes.White; });
            // Theoretical lap: the sum of each finisher's three best sectors, or 0 (and so left
            // out) if any is missing. For example, 28.1 + 30.2 + 25.0 = 83.3 → "1:23.300".
            Column(pos => NoTime(s1(pos)) || NoTime(s2(pos)) || NoTime(s3(pos)) ? 0 : s1(pos) + s2(pos) + s3(pos), false,
                (f, n, v, b) => { f.DriverNameTheoryLap = n; f.DriverTheoryLap = timeFormat(v); f.DriverTheoryLapColor = b; f.DriverTheoryLapTextColor = Brushes.White; });
            Column(pos =>
            {
                // The highest of the classification's top speed and every lap's top speed,
                // multiplied by mph_factor unless pSpeed is 1.
                double top = finalTopSpeed[pos];
                for (int lap = 1; lap < finishDataTopSpeed.GetLength(1); lap++) top = Math.Max(top, finishDataTopSpeed[pos, lap]);
                return pSpeed == 1 ? top : top * mph_factor;
            }, true, (f, n, v, b) => { f.DriverNameSpeedTrap = n; f.DriverSpeedTrap = v; f.DriverSpeedTrapColor = b; f.DriverSpeedTrapTextColor = Brushes.White; });
            // Added only after all columns are filled, so the bound list receives the complete
            // rows.
            foreach (FinishValues item in items) finishList.Add(item);
        }

        // Autosave: the classification as CSV in telemetryDirectory.
        private static void SaveFinalClassification()
        {
            // The file name combines the save time, the track name and the session name.
            string file = System.IO.Path.Combine(telemetryDirectory, "FinalClassification_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + mTrack[finish_trackId] + "_" + mSession2[finish_session_type] + ".csv");
            // Semicolon-separated header whose 13 columns match the fields joined per row below.
            StringBuilder csv = new StringBuilder("Pos;Grid;Driver;RaceNumber;Team;Result;Laps;BestLap;TotalTime;PenaltyTime;Penalties;PitStops;Points" + Environment.NewLine);
            // Stops at finishNumDrivers or at the end of finalDriverPos, whichever comes first.
            for (int pos = 1; pos <= finishNumDrivers && pos < finalDriverPos.Length; pos++)
            {
                csv.AppendLine(string.Join(";", finalDriverPos[pos], finalDriverGridPos[pos], finalDriverName[pos], finalDriverRaceNumber[pos], mTeam[finalDriverTeam[pos]],
                    finalDriverResult[pos], finalDriverLaps[pos], timeFormat(finalBestLapTime[pos]), timeFormat(finalTotalRaceTime[pos]), finalPenaltyTime[pos],
                    finalNumPenalty[pos], finalNumPitstops[pos], finalNumPoints[pos]));
            }
            try
            {
                // Written in the system's default ANSI encoding; a failure is logged and not
                // raised.
                File.WriteAllText(file, csv.ToString(), Encoding.Default);
                SimpleDebugText(DateTime.Now.ToString() + ": Final classification saved to " + file);
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't save final classification: " + e.Message);
            }
        }

        /// <summary>
        /// Invariant culture with at most three decimals keeps "." as the separator and ";" free as
        /// the field delimiter, e.g. 12.34567 → "12.346" and 3.0 → "3".
        /// </summary>
        private static string F(double value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        // End of a player lap: the lap's samples as measurement file (the layout TabWindow.LoadMeasurement reads) and,
        // with the database option, the lap as a row of table `database`.
        public static void messungStoppen()
        {
            // The lap number is clamped to the last column of the lap arrays, so a long race
            // cannot index past them.
            int p = m_playerCarIndex, lap = Math.Min(data_lap[p], data_lapTime.GetLength(1) - 1);
            // Only samples that were both recorded and fit the buffers are used.
            long samples = Math.Min(m_zaehler[p], m_s_zeit.Length);
            var setup = m_car_data5[p];
            string track = mTrack[m_trackId], fileName = "";
            // Sector ends of this track from the lap just driven.
            for (long s = 1; s < samples; s++)
            {
                // The lap distance where the sector first changes from 0 to 1, or from 1 to 2, is
                // kept in m1_s1 and m1_s2. The loop starts at 1 so that each sample can be
                // compared with the one before it.
                if (m_s_sector[s] == 1 && m_s_sector[s - 1] == 0) m1_s1 = m_s_lapDistanceNew[s];
                if (m_s_sector[s] == 2 && m_s_sector[s - 1] == 1) m1_s2 = m_s_lapDistanceNew[s];
            }

            if (pMeasurement)
            {
                // Example name: date_time, session, "Lap07" and the track, compressed as .csv.gz.
                fileName = DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + mSession2[m_sessionType] + "_Lap" + lap.ToString("00") + "_" + track + ".csv.gz";
                try
                {
                    Directory.CreateDirectory(pathMeasString);
                    // The writer is disposed first, which flushes its text through the gzip stream
                    // before the file closes.
                    using (FileStream fs = File.Create(System.IO.Path.Combine(pathMeasString, fileName)))
                    using (GZipStream gz = new GZipStream(fs, CompressionMode.Compress))
                    using (StreamWriter w = new StreamWriter(gz))
                    {
                        // Key;value header lines come first, then the column header and the sample
                        // rows.
                        w.WriteLine("Measurement Format;V2.5");
                        w.WriteLine("Track;" + track);
                        w.WriteLine("Date;" + DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                        w.WriteLine("Weather;" + mWeather[m_weather]);
                        w.WriteLine("Air Temp;" + m_airTemperature + " °C");
                        w.WriteLine("Track Temp;" + m_trackTemperature + " °C");
                        w.WriteLine("Car;" + mF1Car[m_car_data4[p].m_teamId]);
                        w.WriteLine("Lap;" + lap);
                        w.WriteLine("Lap Time;" + timeFormat(data_lapTime[p, lap]));
                        w.WriteLine("Lap Valid;" + (data_invalid[p, lap] == 0 ? "valid" : "invalid"));
                        w.WriteLine("S1;" + timeFormatS(data_s1[p, lap]));
                        w.WriteLine("S2;" + timeFormatS(data_s2[p, lap]));
                        w.WriteLine("S3;" + timeFormatS(data_s3[p, lap]));
                        // Tyre compound name of this lap with the current tyre age in laps.
                        w.WriteLine("Tyre;" + mTyreLong[data_tyres[p, lap]] + " (" + m_car_data7[p].m_tyresAgeLaps + " laps)");
                        w.WriteLine("Setup;" + setupName);
                        w.WriteLine("Front Wing;" + setup.m_frontWing);
                        w.WriteLine("Rear Wing;" + setup.m_rearWing);
                        w.WriteLine("Diff On Throttle;" + setup.m_onThrottle);
                        w.WriteLine("Diff Off Throttle;" + setup.m_offThrottle);
                        w.WriteLine("Front Camber;" + F(setup.m_frontCamber));
                        w.WriteLine("Rear Camber;" + F(setup.m_rearCamber));
                        w.WriteLine("Front Toe;" + F(setup.m_frontToe));
                        w.WriteLine("Rear Toe;" + F(setup.m_rearToe));
                        w.WriteLine("Front Suspension;" + setup.m_frontSuspension);
                        w.WriteLine("Rear Suspension;" + setup.m_rearSuspension);
                        w.WriteLine("Front Anti-Roll Bar;" + setup.m_frontAntiRollBar);
                        w.WriteLine("Rear Anti-Roll Bar;" + setup.m_rearAntiRollBar);
                        w.WriteLine("Front Ride Height;" + setup.m_frontSuspensionHeight);
                        w.WriteLine("Rear Ride Height;" + setup.m_rearSuspensionHeight);
                        w.WriteLine("Brake Pressure;" + setup.m_brakePressure);
                        w.WriteLine("Front Brake Bias;" + setup.m_brakeBias);
                        w.WriteLine("Front Right Tyre Pressure;" + F(setup.m_frontRightTyrePressure));
                        w.WriteLine("Front Left Tyre Pressure;" + F(setup.m_frontLeftTyrePressure));
                        w.WriteLine("Rear Right Tyre Pressure;" + F(setup.m_rearRightTyrePressure));
                        w.WriteLine("Rear Left Tyre Pressure;" + F(setup.m_rearLeftTyrePressure));
                        w.WriteLine("Ballast;" + setup.m_ballast);
                        w.WriteLine("Fuel Load;" + F(setup.m_fuelLoad));
                        // Semicolons and line breaks are replaced so the comment stays a single
                        // field on a single line.
                        w.WriteLine("Comment;" + (setupComment ?? "").Replace(";", ",").Replace("\r", " ").Replace("\n", " "));
                        w.WriteLine("Samples;" + samples);
                        // Column header; the sample rows follow (46 columns, negative lap distances before the line are left out).
                        w.WriteLine("distance;time;rpm;gear;speed;throttle;brake;x;z;sector;susp_rl;susp_rr;susp_fl;susp_fr;suspVel_rl;suspVel_rr;suspVel_fl;suspVel_fr;" +
                            "gLat;gLon;gVert;yaw;pitch;roll;surface_rl;surface_rr;surface_fl;surface_fr;inner_rl;inner_rr;inner_fl;inner_fr;" +
                            "brake_rl;brake_rr;brake_fl;brake_fr;slip_rl;slip_rr;slip_fl;slip_fr;steer;sessionTime;wheelSpeed_rl;wheelSpeed_rr;wheelSpeed_fl;wheelSpeed_fr");
                        for (long s = 0; s < samples; s++)
                        {
                            // Samples taken before the start line (negative lap distance) are not
                            // written.
                            if (m_s_lapDistanceNew[s] < 0) continue;
                            w.WriteLine(string.Join(";", new[]
                            {
                                F(m_s_lapDistanceNew[s]), F(m_s_lapTime[p, s]), F(m_s_engineSpeed[s]), F(m_s_gear[s]), F(m_s_vehv[s]), F(m_s_app[p, s]), F(m_s_brk[p, s]),
                                F(m_s_x[s]), F(m_s_z[s]), F(m_s_sector[s]), F(m_s_susp_pos_rl[s]), F(m_s_susp_pos_rr[s]), F(m_s_susp_pos_fl[s]), F(m_s_susp_pos_fr[s]),
                                F(m_s_susp_pos_vel_rl[s]), F(m_s_susp_pos_vel_rr[s]), F(m_s_susp_pos_vel_fl[s]), F(m_s_susp_pos_vel_fr[s]),
                                F(m_s_gForceLateral[s]), F(m_s_gForceLongitudinal[s]), F(m_s_gForceVertical[s]), F(m_s_yaw[s]), F(m_s_pitch[s]), F(m_s_roll[s]),
                                F(m_s_tyresSurfaceTemperature_rl[s]), F(m_s_tyresSurfaceTemperature_rr[s]), F(m_s_tyresSurfaceTemperature_fl[s]), F(m_s_tyresSurfaceTemperature_fr[s]),
                                F(m_s_tyresInnerTemperature_rl[s]), F(m_s_tyresInnerTemperature_rr[s]), F(m_s_tyresInnerTemperature_fl[s]), F(m_s_tyresInnerTemperature_fr[s]),
                                F(m_s_brake_rl[s]), F(m_s_brake_rr[s]), F(m_s_brake_fl[s]), F(m_s_brake_fr[s]),
                                F(m_s_wheelSlip_rl[s]), F(m_s_wheelSlip_rr[s]), F(m_s_wheelSlip_fl[s]), F(m_s_wheelSlip_fr[s]), F(m_s_steer[p, s]), F(m_s_zeit[s]),
                                F(m_s_wheelSpeed_rl[s]), F(m_s_wheelSpeed_rr[s]), F(m_s_wheelSpeed_fl[s]), F(m_s_wheelSpeed_fr[s])
                            }));
                        }
                    }
                    SimpleDebugText(DateTime.Now.ToString() + ": Measurement written: " + fileName + " (" + samples + " samples)");
                }
                catch (Exception e)
                {
                    // After a failed write the database row gets an empty file name instead of a
                    // missing file.
                    fileName = "";
                    SimpleDebugText(DateTime.Now.ToString() + ": Can't write measurement file: " + e.Message);
                }
            }

            // Only valid laps go into the table, since LookupFastLap takes its fastest row as the personal best.
            if (pDatabase && data_invalid[p, lap] == 0 && !NoTime(data_lapTime[p, lap]) && data_lapTime[p, lap] < 999)
            {
                try
                {
                    // The connection string opens the existing database file set in
                    // pathDatabaseFile.
                    using (SQLiteConnection conn = new SQLiteConnection("Data Source =" + pathDatabaseFile + ";Version=3;New=False;Compress=True;"))
                    {
                        conn.Open();
                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            // The table is created if missing before every insert.
                            cmd.CommandText = DatabaseTableSql;
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "INSERT INTO database (Date, SessionId, Track, Session, Driver, LapTime, S1, S2, S3, Lap, Weather, TrackTemp, AirTemp, " +
                                "TyreAge, Car, Team, Tyre, TyreWear, TopSpeed, ErsDeployed, FullLoad, Coasting, FuelMix, FuelInTank, FuelLoad, FuelPerLap, SetupName, " +
                                "MeasurementFile) VALUES (@date, @session_id, @track, @session, @driver, @lap_time, @s1, @s2, @s3, @lap, @weather, @track_temp, " +
                                "@air_temp, @tyre_age, @car, @team, @tyre, @tyre_wear, @top_speed, @ers, @full_load, @coasting, @fuel_mix, @fuel_tank, @fuel_load, " +
                                "@fuel_lap, @setup, @file);";
                            var status = m_car_data7[p];
                            // The values must stay in the same order as the names array below;
                            // they are paired by index.
                            object[] values = { DateTime.Now.ToString("yyyyMMddHHmm"), m_sessionUID.ToString(), track, mSession2[m_sessionType],
                                driverName[m_car_data4[p].m_driverId], data_lapTime[p, lap], data_s1[p, lap], data_s2[p, lap], data_s3[p, lap], lap, mWeather[m_weather],
                                (int)m_trackTemperature, (int)m_airTemperature, (int)status.m_tyresAgeLaps, mF1Car[m_car_data4[p].m_teamId], mTeam[m_car_data4[p].m_teamId],
                                mTyreLong[data_tyres[p, lap]], (double)data_tyresWear[p, lap], (double)data_topSpeed[p, lap], (double)data_ersDeployed[p, lap],
                                (double)data_fullLoad[p, lap], (double)data_coasting[p, lap], (int)status.m_fuelMix, (double)status.m_fuelInTank, (double)setup.m_fuelLoad,
                                (double)status.fuelConsLastLap, setupName ?? "", fileName };
                            string[] names = { "@date", "@session_id", "@track", "@session", "@driver", "@lap_time", "@s1", "@s2", "@s3", "@lap", "@weather",
                                "@track_temp", "@air_temp", "@tyre_age", "@car", "@team", "@tyre", "@tyre_wear", "@top_speed", "@ers", "@full_load", "@coasting",
                                "@fuel_mix", "@fuel_tank", "@fuel_load", "@fuel_lap", "@setup", "@file" };
                            // Parameters are bound pairwise by position in the two arrays.
                            for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i], values[i]);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception e)
                {
                    SimpleDebugText(DateTime.Now.ToString() + ": Can't write lap to database: " + e.Message);
                }
            }
        }

        // Names other players published for this session (counterpart of Preferences' Button_UpdateMulti), off the UI thread.
        public static void GetMultiplayerNames()
        {
            // Runs only with the multiplayer SQL option on, when m_networkGame is 1, with a
            // connection string set, and when no query is already running.
            if (!pMultiSQL || m_networkGame != 1 || string.IsNullOrEmpty(connString) || multiNamesRunning) return;
            multiNamesRunning = true;
            // The session id is captured before the task starts, so the query uses the session
            // current at the time of the call.
            string session = m_sessionUID_private.ToString();
            Task.Run(() =>
            {
                try
                {
                    using (MySqlConnection cn = new MySqlConnection(connString))
                    {
                        cn.Open();
                        // The session value is passed as a parameter rather than placed into the
                        // SQL text.
                        using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM Multiplayer_V2 where session = @session;", cn))
                        {
                            cmd.Parameters.AddWithValue("@session", session);
                            using (MySqlDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    // Positions 1 to 22; m_Platz_ID gives the car id at each
                                    // position, and each database row is matched against those
                                    // ids.
                                    for (int k = 1; k < 23; k++)
                                    {
                                        int id = m_Platz_ID[k];
                                        // Names renamed by hand (1) stay.
                                        if (Convert.ToInt16(rdr[4]) != id || m_driverRen[id] == 1) continue;
                                        // Column 4 holds the car id, 5 the abbreviation and 6 the
                                        // full name. m_driverRen 2 marks the name as taken from
                                        // the database.
                                        driverAbr[id] = rdr[5].ToString();
                                        driverName[id] = rdr[6].ToString();
                                        m_driverRen[id] = 2;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // DebugText logs this only when the debug option is on.
                    DebugText(DateTime.Now.ToString() + ": Can't read multiplayer names: " + e.Message);
                }
                finally
                {
                    // The guard is cleared even after a failure, so a later call can try again.
                    multiNamesRunning = false;
                }
            });
        }

        // Saved multiplayer session ids ("id;name" lines of MultiplayerSessionID.csv); key "0" starts a new session.
        public static void getDirectorySessionId()
        {
            // The list is rebuilt from scratch on every call and always starts with the "0" entry.
            dirSessionId.Clear();
            dirSessionId.Add("0", "New Session");
            string file = System.IO.Path.Combine(telemetryDirectory, "MultiplayerSessionID.csv");
            if (!File.Exists(file)) return;
            try
            {
                foreach (string line in File.ReadAllLines(file, Encoding.Default))
                {
                    string[] items = line.Split(';');
                    // Lines with fewer than two fields or an empty id are skipped; for duplicate
                    // ids the first line wins.
                    if (items.Length >= 2 && items[0].Length > 0 && !dirSessionId.ContainsKey(items[0])) dirSessionId.Add(items[0], items[1]);
                }
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't read " + file + ": " + e.Message);
            }
        }

        // Part of an online name selected by a filter entry: "start*end" keeps what lies between, a plain entry what follows it
        // (e.g. "[TT]" turns "[TT]Max" into "Max"); "" when the name does not match.
        public static string getBetween(string source, string filter)
        {
            // Spaces are removed from the filter before matching.
            filter = (filter ?? "").Replace(" ", "");
            if (string.IsNullOrEmpty(source) || filter.Length == 0) return "";
            int star = filter.IndexOf('*');
            string start = star < 0 ? filter : filter.Substring(0, star), end = star < 0 ? "" : filter.Substring(star + 1);
            // An empty start matches at 0; matching ignores case.
            int from = start.Length == 0 ? 0 : source.IndexOf(start, StringComparison.OrdinalIgnoreCase);
            if (from < 0) return "";
            from += start.Length;
            // The end is searched only after the start match. For example, "[TT]*#" on "[tt]Max#1"
            // gives from 4 and to 7, so the result is "Max".
            int to = end.Length == 0 ? source.Length : source.IndexOf(end, from, StringComparison.OrdinalIgnoreCase);
            return to < 0 ? "" : source.Substring(from, to - from);
        }
    }
}
