/*
 * Refreshes every telemetry window from shared MainWindow fields that other code fills, by
 * queueing one large update onto the WPF dispatcher each time UpdateText is called. Inside that
 * update the sections run in a fixed order: a one-time reset when the track or session changes,
 * the throttled track map and lap-timing widget, the side standings table, the news ticker and
 * race table, the best-lap list, the timing header with the tab, vehicle, stream and widget
 * windows, the debug window, and finally the stats and widget show or hide checks. Which sections
 * run is chosen by the counters counterUDP and counterUDP_DisplayMap taken modulo fixed or
 * configured periods, and by trigger flags that other code sets and these sections clear. A pass
 * that redraws the map sets mapUpdated, and most later sections then skip that pass, which spreads
 * the heavy UI work over successive calls.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Data;
using MySql.Data.MySqlClient;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using MahApps.Metro.IconPacks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using MaterialDesignThemes.Wpf;
using Color = System.Windows.Media.Color;
using LiveCharts;
using LiveCharts.Wpf;
using System.Media;
using RestSharp;
using System.Data.SQLite;
using Image = System.Windows.Controls.Image;
using System.Collections.ObjectModel;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {


        /// <summary>
        /// Updates all visible windows for the car at tempPlayerIndex, which indexes every per-car
        /// array such as m_car_data2, m_car_data4, m_car_data6, m_car_data7 and m_car_data10. The
        /// method returns as soon as the work is queued, so callers get no result and cannot rely
        /// on the labels being updated when it returns. Everything except the index is read from
        /// fields at the moment the queued delegate runs, not at the moment of the call.
        /// </summary>
        public void UpdateText(int tempPlayerIndex)
        {
            // BeginInvoke queues the delegate on the window's dispatcher and returns at once; this
            // is what makes it allowed to touch the WPF controls below, since they belong to the
            // dispatcher thread. If calls arrive faster than the dispatcher drains them, several
            // passes can queue up, and each one reads the newest field values when it finally
            // runs.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {

                // Copying m_driverFront and m_driverBehind once keeps one value for the whole
                // pass, so the delta labels and the debug labels further down refer to the same
                // cars even if the fields change meanwhile. A value of -1 is treated below as no
                // car in that direction.
                int tempFront = m_driverFront;
                
                int tempBehind = m_driverBehind;
                
                // Lap number snapshot used later as tempLapNum - 1 to read the last completed lap
                // from the per-lap arrays; those reads are guarded by tempLapNum > 0, so lap 0
                // never yields index -1.
                int tempLapNum = m_car_data2[tempPlayerIndex].m_currentLapNum;
                
                byte tempDriverSector;
                
                // Sector snapshot used by the lap-timing widget and the news ticker; the code
                // treats 0 as the first sector, 1 as the second and any other value as the last.
                // Reading it once keeps the sector labels, the progress bar and nextTime
                // consistent within a pass.
                tempDriverSector = m_car_data2[tempPlayerIndex].m_sector;

                // Set to true when this pass redraws the track map; the standings, news, best-lap,
                // header and debug sections all test !mapUpdated and skip that pass, so a map
                // redraw never shares a pass with them.
                bool mapUpdated = false;

                // prepareFinish runs on every pass while prepFinish is true; nothing in this
                // method clears the flag.
                if (prepFinish)
                {
                    prepareFinish();
                    
                }

                // Enters the track reset when the track id differs from the last one handled or
                // from trackLoadedId, but only once getNamesReady is set; newSession forces entry
                // on its own. Example: m_trackId 5 with m_trackId_old 5 and trackLoadedId 3 still
                // enters, because the loaded track differs from the current one.
                if (((m_trackId != m_trackId_old || trackLoadedId != m_trackId) && getNamesReady) || newSession)
                {
                    // Cleared first so the next pass does not redo the reset; the block is entered
                    // again only when a track comparison fails again or newSession is set anew.
                    newSession = false;
                    // Map origin, scale and raster come from per-track tables indexed by the track
                    // id, so every table needs an entry for each id the game can send. The scale
                    // table holds hundredths: a stored 150 becomes 1.5 here.
                    zx_start = track_x[(int)m_trackId];
                    zy_start = track_y[(int)m_trackId];
                    f_scale = Convert.ToDouble(track_scale[(int)m_trackId] / 100.0f);
                    f_raster = track_raster[(int)m_trackId];
                    // LoadTrack is called before the three map drawings below and before
                    // m_trackId_old is updated, so the drawings for the new id follow the load.
                    LoadTrack(m_trackId);
                    // The combo box is selected by position, so its item order has to match the
                    // track id numbering.
                    windowRaceTrack.cmb_track.SelectedIndex = m_trackId;
                    // Recording the handled id makes the first comparison of the entry condition
                    // false on later passes for the same track.
                    m_trackId_old = m_trackId;
                    DrawRaceTrackWindow(m_trackId);
                    DrawRaceTrackTab(m_trackId);
                    windowRace5.DrawRaceTrack(m_trackId);
                    // 99 is the news code handled in the ticker switch further down, which writes
                    // the track and session line, clears the radio list and the W1 labels and
                    // refreshes the tab; setting it here queues that announcement for the next
                    // time the ticker section runs, which can be later in this same pass.
                    triggerW1 = 99;

                    // Delete Laptime
                    windowTab.lb_HYourBestLapTime.Content = "";
                    // All stored best-time labels are cleared before the database lookups, so a
                    // track or session type without stored laps shows blanks instead of the
                    // previous track's times.
                    windowTab.lb_S1_HYourVeryBest.Content = "";
                    windowTab.lb_S2_HYourVeryBest.Content = "";
                    windowTab.lb_S3_HYourVeryBest.Content = "";

                    windowTab.lb_FriendBestLapTime.Content = "";
                    windowTab.lb_S1_FriendVeryBest.Content = "";
                    windowTab.lb_S2_FriendVeryBest.Content = "";
                    windowTab.lb_S3_FriendVeryBest.Content = "";
                    windowTab.lb_PersonalBest.Content = "";
                    windowTab.lb_FriendBest.Content = "";
                    // Length is shown in metres and in miles at 1609.34 metres per mile. Example:
                    // 5303 m gives 5303 / 1609.34 = 3.295 miles; the "#.###" format drops a
                    // leading zero, so 1000 m shows as ".621".
                    windowTab.lb_trackLength.Content = mTrack[m_trackId] + " Track length " + m_trackLength.ToString("0") + " m / " + (Convert.ToDouble(m_trackLength) / 1609.34).ToString("#.###") + " miles";
                    LbVersion.Content = "Version: " + teamtelemetry_version + "  SessionId: " + m_sessionUID.ToString();

                    // The stored personal and friend bests and the fuel history are only read when
                    // pDatabase is on; otherwise the labels stay cleared.
                    if (pDatabase)
                    {
                        // Session types 10 and 11 look up with the category value 2 and types up
                        // to 9 with 1; any other type, for example 12 or 13, leaves the best-time
                        // labels blank. Each lookup returns a tuple whose Item1 is the lap time,
                        // Item2 and Item7 are shown together, and Item4 to Item6 hold sector
                        // seconds as strings.
                        if (m_sessionType == 10 || m_sessionType == 11)
                        {
                            var myTime = LookupFastLap(m_trackId, 2);
                            windowTab.lb_PersonalBest.Content = myTime.Item2 + " " + myTime.Item7;
                            windowTab.lb_HYourBestLapTime.Content = myTime.Item1;
                            if (myTime.Item4 != "")
                            {
                                windowTab.lb_S1_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item4));
                            }
                            if (myTime.Item5 != "")
                            {
                                windowTab.lb_S2_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item5));
                            }
                            if (myTime.Item6 != "")
                            {
                                windowTab.lb_S3_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item6));
                            }
                            // The friend's best on the same track uses the same tuple layout and
                            // the same empty-string rule as the personal lookup above.
                            var HisTime = LookupFriendFastLap(m_trackId, 2);
                            windowTab.lb_FriendBest.Content = HisTime.Item2 + " " + HisTime.Item7;
                            windowTab.lb_FriendBestLapTime.Content = HisTime.Item1;
                            if (HisTime.Item4 != "")
                            {
                                windowTab.lb_S1_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item4));
                            }
                            if (HisTime.Item5 != "")
                            {
                                windowTab.lb_S2_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item5));
                            }
                            if (HisTime.Item6 != "")
                            {
                                windowTab.lb_S3_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item6));
                            }

                        }
                        // Session types up to 9 use category 1 for both the personal and the
                        // friend lookup; the label filling is the same as in the branch for types
                        // 10 and 11.
                        if (m_sessionType <= 9)
                        {
                            var myTime = LookupFastLap(m_trackId, 1);
                            windowTab.lb_PersonalBest.Content = myTime.Item2 + " " + myTime.Item7;
                            windowTab.lb_HYourBestLapTime.Content = myTime.Item1;
                            if (myTime.Item4 != "")
                            {
                                windowTab.lb_S1_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item4));
                            }
                            if (myTime.Item5 != "")
                            {
                                windowTab.lb_S2_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item5));
                            }
                            if (myTime.Item6 != "")
                            {
                                windowTab.lb_S3_HYourVeryBest.Content = timeFormatS(Convert.ToDouble(myTime.Item6));
                            }
                            var HisTime = LookupFriendFastLap(m_trackId, 1);
                            windowTab.lb_FriendBest.Content = HisTime.Item2 + " " + HisTime.Item7;
                            windowTab.lb_FriendBestLapTime.Content = HisTime.Item1;
                            if (HisTime.Item4 != "")
                            {
                                windowTab.lb_S1_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item4));
                            }
                            if (HisTime.Item5 != "")
                            {
                                windowTab.lb_S2_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item5));
                            }
                            if (HisTime.Item6 != "")
                            {
                                windowTab.lb_S3_FriendVeryBest.Content = timeFormatS(Convert.ToDouble(HisTime.Item6));
                            }
                        }

                        // The fuel history is read inside a try so that a missing database, table
                        // or column only skips the average label instead of stopping the rest of
                        // the update.
                        try
                        {
                            // Datenbank_Laden runs before CreateCommand, which needs sqlite_conn
                            // to be ready.
                            Datenbank_Laden();
                            sqlite_cmd = sqlite_conn.CreateCommand();
                            Console.WriteLine("Database for RaceTrack loaded!");
                            // Rows are always filtered on Session 'Race', whatever the current
                            // session type is, so every session shows the same race-based average.
                            // The track name goes in as a parameter taken from mTrack by id, so it
                            // must match the Track column text exactly.
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE Track=@track AND Session='Race';";
                            sqlite_cmd.Parameters.AddWithValue("@track", mTrack[m_trackId]);
                            // ExecuteNonQuery runs the SELECT once and discards its result; the
                            // rows are read through the ExecuteReader call that follows.
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_datareader = sqlite_cmd.ExecuteReader();
                            double fuelConsCounter = 0.0;
                            double fuelConsSum = 0.0;
                            while (sqlite_datareader.Read())
                            {
                                // Column 26 is read by position, so the table's column order must
                                // keep the fuel value there, and GetDouble needs that column to
                                // hold a real number.
                                double fuelConsDB = sqlite_datareader.GetDouble(26);
                                // Only values strictly between 0 and 10 count toward the average.
                                // Example: rows 1.8, 0, 12.5 and 2.2 give a sum of 4.0 and a
                                // counter of 2.
                                if ((fuelConsDB > 0) && (fuelConsDB < 10))
                                {
                                    fuelConsSum = fuelConsSum + fuelConsDB;
                                    fuelConsCounter = fuelConsCounter + 1;
                                }
                            }
                            // Example continued: 4.0 / 2 = 2.0 kg per lap. With no qualifying rows
                            // this is 0.0 / 0.0, which for doubles gives NaN rather than an
                            // exception, and the label then shows that NaN text.
                            fuelConsAvg = fuelConsSum / fuelConsCounter;
                            windowTab.lb_AvrgFuelConsTrack.Content = "Average Fuel Consumption based on Database History: " + fuelConsAvg.ToString("0.##") + " kg / lap";
                            // The tooltip reports how many rows passed the range filter, so the
                            // user can see how many laps the average rests on.
                            windowTab.lb_AvrgFuelConsTrack.ToolTip = "Average calculation based on " + fuelConsCounter.ToString() + " values.";
                            sqlite_datareader.Close();
                        }
                        catch (Exception ex)
                        {
                            // On any exception the average labels keep what they showed before,
                            // and the reason goes to the debug text with a timestamp.
                            Console.WriteLine("Can't read data..");
                            SimpleDebugText(DateTime.Now.ToString() + ": Trackmap / can't load history data. Reason: " + ex.Message);
                        }
                    }

                    // Still inside the track reset: the charts are cleared when the player's
                    // current lap is 1 or greater than myChartFuel for that car, and myChartFuel
                    // is then set to 1. Example: current lap 6 with myChartFuel 1 gives 6 > 1, so
                    // the charts clear; on lap 1 they clear whatever myChartFuel holds.
                    if (m_car_data2[tempPlayerIndex].m_currentLapNum == 1 || m_car_data2[tempPlayerIndex].m_currentLapNum > myChartFuel[tempPlayerIndex])
                    {
                        // Zeroes the point counters of the rolling engine-temperature and
                        // vehicle-status charts, so their 50-point windows are counted again from
                        // the start.
                        myChartEngineTemp = 0;
                        myChart_cnt = 0;
                        myChartFuel[tempPlayerIndex] = 1;
                        // Each series is cleared only when it holds values; the same check repeats
                        // for every series of the five tab charts.
                        if (windowTab.SeriesCollectionFuel[0].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionFuel[0].Values.Clear();
                        }

                        if (windowTab.SeriesCollectionTyreWear[0].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreWear[0].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreWear[1].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreWear[1].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreWear[2].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreWear[2].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreWear[3].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreWear[3].Values.Clear();
                        }


                        if (windowTab.SeriesCollectionEngineTemp[0].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionEngineTemp[0].Values.Clear();
                        }

                        if (windowTab.SeriesCollectionTyreTemp[0].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreTemp[0].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreTemp[1].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreTemp[1].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreTemp[2].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreTemp[2].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionTyreTemp[3].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionTyreTemp[3].Values.Clear();
                        }
                        if (windowTab.SeriesCollectionEnginePower[0].Values.Count > 0)
                        {
                            windowTab.SeriesCollectionEnginePower[0].Values.Clear();
                        }


                        // The per-car minimum and maximum wear values for every compound are reset
                        // for all CARS entries; the tyre-wear chart axis further down treats 0 as
                        // no value and falls back to its defaults.
                        for (var i = 0; i < CARS; ++i)
                        {
                            m_car_data10[i].tyreWearSoftMin = 0.0;
                            m_car_data10[i].tyreWearMediumMin = 0.0;
                            m_car_data10[i].tyreWearHardMin = 0.0;
                            m_car_data10[i].tyreWearSuperSoftMin = 0.0;
                            m_car_data10[i].tyreWearSoftMax = 0.0;
                            m_car_data10[i].tyreWearMediumMax = 0.0;
                            m_car_data10[i].tyreWearHardMax = 0.0;
                            m_car_data10[i].tyreWearSuperSoftMax = 0.0;
                        }

                        // The charts are redrawn after their series were emptied so the cleared
                        // state shows at once.
                        windowTab.myChartEnginePower.Update();
                        windowTab.myChartFuel.Update();
                        windowTab.myChartEngineTemp.Update();
                        windowTab.myChartTyreWear.Update();
                        windowTab.myChartTyreTemp.Update();
                    }


                }

                // The map block runs only when triggerMapDisplay is set and counterUDP_DisplayMap
                // is a multiple of pRaceTrackTask. Example: with pRaceTrackTask 3 it can run at
                // counts 3, 6, 9 and so on, provided the trigger was set again since the last run;
                // pRaceTrackTask must not be 0, since the modulo would then throw.
                if (triggerMapDisplay && (counterUDP_DisplayMap % pRaceTrackTask) == 0)
                {

                    // Nothing is drawn unless at least one user of the map is on: the track
                    // window, the tab's track page, widget 5 in game, or widget 1 while the
                    // widgets are shown.
                    if (pRaceTrack || (pTab && pTabRaceTrack) || (pWidget5 && pDisplayInGameWindow) || (statusWidget && pWidget1 && pDisplayInGameWindow))
                    {
                        if (pRaceTrack)
                        {
                            DrawRaceTrackWindowPosition(m_trackId);
                        }
                        // The tab's map is only redrawn while the tab shows page 1, so hidden tab
                        // pages cost nothing.
                        if (pTab && displayTabCycle == 1)
                        {
                            DrawRaceTrackTabPosition(m_trackId);
                        }
                        if (pWidget5 && pDisplayInGameWindow)
                        {
                            windowRace5.DrawRaceTrackPosition(m_trackId);
                        }
                        // Clearing the trigger makes the next map redraw wait until the trigger is
                        // set again, and mapUpdated makes the later sections skip this pass.
                        triggerMapDisplay = false;
                        mapUpdated = true;

                        // Widget 1 updates on every fourth map count inside the map block, so the
                        // count must be a multiple of both 4 and pRaceTrackTask; with
                        // pRaceTrackTask 3 it runs at map counts 12, 24, 36.
                        if (statusWidget && pWidget1 && pDisplayInGameWindow && counterUDP_DisplayMap % 4 == 0)
                        {
                            // When pW1RaceDisabled is set, the widget is frozen in session types
                            // 10 and above, except type 13, which keeps updating.
                            if (!(pW1RaceDisabled && m_sessionType >= 10 && m_sessionType != 13))
                            {
                                // The slower-changing parts (race number, position, name, tyre,
                                // flag and team colour) refresh only on every 40th map count,
                                // since each refresh creates new bitmap images.
                                if (counterUDP_DisplayMap % 40 == 0)
                                {
                                    SolidColorBrush tempColorPos = posColorsArray[0];
                                    // CheckColorPosChange receives the first colour of
                                    // posColorsArray as its starting value and returns the fill
                                    // for the position badge.
                                    tempColorPos = CheckColorPosChange(tempPlayerIndex, tempColorPos);
                                    windowRace1.pol_NumPos.Fill = tempColorPos;
                                    windowRace1.lb_racenumber.Content = m_car_data4[tempPlayerIndex].m_raceNumber.ToString();
                                    windowRace1.lb_PosNumber.Content = m_car_data2[tempPlayerIndex].m_carPosition.ToString();
                                    windowRace1.lb_DriverName.Content = driverName[(int)m_car_data4[tempPlayerIndex].m_driverId];
                                    // Both images are looked up by index, the tyre by visual
                                    // compound and the flag by nationality, so mTyreImg and mFlag
                                    // need an entry for every value the game sends.
                                    windowRace1.Im_Tyre.Source = new BitmapImage(mTyreImg[m_car_data7[tempPlayerIndex].m_tyreVisualCompound]);
                                    windowRace1.Im_Flag.Source = new BitmapImage(mFlag[(int)m_car_data4[tempPlayerIndex].m_nationality]);
                                    // The user's own team brush replaces the game's team colour
                                    // only in offline sessions (m_networkGame 0); online, the
                                    // colours from teamColorsArray are always used.
                                    if (pTeamColorOverwrite && m_networkGame == 0)
                                    {
                                        windowRace1.rec_W1TeamColor.Fill = myTeamBrush;
                                        windowRace1.lb_racenumber.Foreground = myTeamBrush;
                                    }
                                    else
                                    {
                                        windowRace1.rec_W1TeamColor.Fill = teamColorsArray[(int)m_car_data4[tempPlayerIndex].m_teamId];
                                        windowRace1.lb_racenumber.Foreground = teamColorsArray[(int)m_car_data4[tempPlayerIndex].m_teamId];
                                    }

                                }

                                // triggerW1Display is set elsewhere and selects what the widget
                                // shows: 1 after a completed lap, 2 after sector 1, 3 after sector
                                // 2 and 10 for a plain redraw; each branch resets it to 0. The lap
                                // branch also needs a fastest lap time and a positive last lap
                                // time, so a lap finished before any time exists is not announced.
                                if (triggerW1Display == 1 && m_bestLap_DriverID != 0 && temp_FastestLapTime != 999.9f && m_car_data2[tempPlayerIndex].m_lastLapTime > 0)
                                {
                                    // Setting timeStampNews starts the 5-second display window
                                    // checked further down, after which the label slides away and
                                    // returns to the running lap time.
                                    Update_W1(0, tempPlayerIndex);
                                    timeStampNews = m_sessionTime;
                                    // Delta of the finished lap against the fastest lap as it
                                    // stood before this lap. Example: last lap 91.200 s against an
                                    // old fastest of 90.800 s gives +0.400 and a yellow label;
                                    // 90.500 s gives -0.300 and light green.
                                    double temp_delta = (m_car_data2[tempPlayerIndex].m_lastLapTime - temp_FastestLapTime_old);

                                    // Trace line comparing the game's last lap time with the sum
                                    // of the three shown sectors and with the old and current
                                    // fastest times.
                                    Console.WriteLine("current LapTime: {0} / current LapTime: {1} / Fastest LapTime: old / temp {2} / {3}", timeFormat(m_car_data2[tempPlayerIndex].m_lastLapTime), timeFormat(m_car_data2[tempPlayerIndex].m_sector1TimeShow + m_car_data2[tempPlayerIndex].m_sector2TimeShow + m_car_data2[tempPlayerIndex].m_sector3Time), timeFormat(temp_FastestLapTime_old), timeFormat(temp_FastestLapTime));

                                    windowRace1.lb_LapTime.Content = timeFormatDeltaW1(temp_delta);
                                    windowRace1.lb_w1_S3.Content = "SECTOR 3";
                                    windowRace1.lb_w1_S1.Foreground = Brushes.Black;
                                    windowRace1.lb_w1_S2.Foreground = Brushes.Black;
                                    windowRace1.lb_w1_S3.Foreground = Brushes.Black;
                                    // 999.9000244140625 is the float 999.9 widened to double, the
                                    // value the fastest-lap fields hold while no time exists. In
                                    // that case the label shows the new fastest time itself
                                    // instead of a delta, and in white.
                                    if (temp_FastestLapTime_old == 999.9000244140625)
                                    {
                                        windowRace1.lb_LapTime.Content = timeFormat(temp_FastestLapTime);
                                    }

                                    if (temp_delta > 0)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.Yellow;
                                    }
                                    else
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.LightGreen;
                                    }

                                    if (temp_FastestLapTime_old == 999.9000244140625)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.White;
                                    }

                                    // The current fastest becomes the reference for the next
                                    // completed lap, so this must come after the delta above has
                                    // been computed.
                                    temp_FastestLapTime_old = temp_FastestLapTime;
                                    triggerW1Display = 0;
                                }
                                else if (triggerW1Display == 2 && m_bestLap_DriverID != 0 && m_car_data2[tempPlayerIndex].m_sector1TimeShow > 0 && m_car_data2[tempPlayerIndex].m_sector1TimeShow < 999.0)
                                {
                                    // Sector 1 branch; it needs a first sector time above 0 and
                                    // below 999, so an unset or placeholder sector does not
                                    // produce a delta.
                                    Update_W1(1, tempPlayerIndex);
                                    timeStampNews = m_sessionTime;
                                    // The reference is the sector-1 time stored for the car
                                    // holding the fastest lap (m_bestLap_DriverIndex), not the
                                    // quickest sector 1 of the session.
                                    double temp_delta = (m_car_data2[tempPlayerIndex].m_sector1TimeShow - m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS1Q);
                                    // On lap 0 the delta is computed but not shown.
                                    if (m_car_data2[tempPlayerIndex].m_currentLapNum > 0)
                                    {
                                        windowRace1.lb_LapTime.Content = timeFormatDeltaW1(temp_delta);
                                    }
                                    windowRace1.lb_w1_S1.Content = "SECTOR 1";
                                    windowRace1.lb_w1_S1.Foreground = Brushes.Black;
                                    // Completed sectors get black text and pending ones white:
                                    // after sector 1 only S1 is black.
                                    windowRace1.lb_w1_S2.Foreground = Brushes.White;
                                    windowRace1.lb_w1_S3.Foreground = Brushes.White;
                                    if (temp_delta > 0)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.Yellow;
                                    }
                                    else
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.LightGreen;
                                    }

                                    if (temp_FastestLapTime_old == 999.9000244140625)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.White;
                                    }

                                    triggerW1Display = 0;
                                }
                                else if (triggerW1Display == 3 && m_bestLap_DriverID != 0 && m_car_data2[tempPlayerIndex].m_sector2TimeShow > 0 && m_car_data2[tempPlayerIndex].m_sector2TimeShow < 999.0)
                                {
                                    Update_W1(2, tempPlayerIndex);
                                    timeStampNews = m_sessionTime;
                                    // Sector 2 compares cumulative time to the end of sector 2.
                                    // Example: the player's 30.1 + 28.4 = 58.5 s against the
                                    // fastest-lap car's 29.9 + 28.3 = 58.2 s gives +0.3, shown
                                    // yellow.
                                    double temp_delta = ((m_car_data2[tempPlayerIndex].m_sector1TimeShow + m_car_data2[tempPlayerIndex].m_sector2TimeShow) - (m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS2Q + m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS1Q));

                                    // Trace of the player's cumulative time to sector 2 and the
                                    // fastest-lap car's sector-2 value.
                                    Console.WriteLine("current S2 LapTime: {0} / Fastest S2 LapTime: {1}", (m_car_data2[tempPlayerIndex].m_sector1TimeShow + m_car_data2[tempPlayerIndex].m_sector2TimeShow), (m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS2Q));

                                    if (m_car_data2[tempPlayerIndex].m_currentLapNum > 0)
                                    {
                                        windowRace1.lb_LapTime.Content = timeFormatDeltaW1(temp_delta);
                                    }

                                    if (temp_delta > 0)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.Yellow;
                                    }
                                    else
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.LightGreen;
                                    }

                                    // While no fastest lap exists, the delta is shown in white, as
                                    // in the other branches.
                                    if (temp_FastestLapTime_old == 999.9000244140625)
                                    {
                                        windowRace1.lb_LapTime.Foreground = Brushes.White;
                                    }
                                    windowRace1.lb_w1_S2.Content = "SECTOR 2";
                                    windowRace1.lb_w1_S1.Foreground = Brushes.Black;
                                    windowRace1.lb_w1_S2.Foreground = Brushes.Black;
                                    windowRace1.lb_w1_S3.Foreground = Brushes.White;

                                    triggerW1Display = 0;

                                }
                                else if (triggerW1Display == 10 && m_bestLap_DriverID != 0)
                                {
                                    // A plain redraw for the current sector; timeStampNews is not
                                    // touched, so the 5-second window does not restart.
                                    Update_W1(tempDriverSector, tempPlayerIndex);
                                    triggerW1Display = 0;
                                }
                                if (triggerW1SectorDisplay)
                                {
                                    // Update_W1_Sektor redraws the sector display for the player's
                                    // current sector; the flag is cleared so each request is
                                    // handled once.
                                    Update_W1_Sektor(tempDriverSector, tempPlayerIndex);
                                    triggerW1SectorDisplay = false;
                                }

                                if (triggerW1SectorDisplayEnemy)
                                {
                                    // The same redraw call as above, but with 99 passed in the
                                    // car-index position of Update_W1; the flag is cleared after
                                    // one use.
                                    Update_W1(tempDriverSector, 99);
                                    triggerW1SectorDisplayEnemy = false;
                                }

                                // Between 5 and 5.5 seconds after the last news the label slides
                                // up once, and windowRaceAnim stops it from restarting within that
                                // half second. Because this block runs only every few map counts,
                                // a pass may miss that half second; the slide is then skipped and
                                // the reset below still happens.
                                if (m_sessionTime - timeStampNews > 5 && m_sessionTime - timeStampNews < 5.5 && !windowRaceAnim)
                                {
                                    // The label moves from a top margin of -5 to -45 pixels. The
                                    // animation lasts 1 second at a SpeedRatio of 3, so it plays
                                    // in about a third of a second, easing in and out over a third
                                    // of its length each.
                                    Thickness origin = new Thickness(0, -5.0, 0, 0);
                                    ThicknessAnimation animation;
                                    animation = new ThicknessAnimation();
                                    animation.From = origin;
                                    animation.To = new Thickness(0, origin.Top - 40.0, 0, 0);
                                    animation.SpeedRatio = 3;
                                    animation.BeginTime = TimeSpan.Parse("0:0:0");
                                    animation.Duration = new Duration(TimeSpan.Parse("0:0:1"));
                                    animation.DecelerationRatio = 0.33;
                                    animation.AccelerationRatio = 0.33;
                                    windowRace1.lb_LapTime.BeginAnimation(FrameworkElement.MarginProperty, animation);
                                    windowRaceAnim = true;

                                }
                                // After 5.5 seconds the animation is detached, which releases the
                                // animated margin so the local value set next applies again. From
                                // then on every pass writes the running lap time, so the label
                                // follows the clock until the next news.
                                if (m_sessionTime - timeStampNews > 5.5)
                                {
                                    windowRace1.lb_LapTime.BeginAnimation(FrameworkElement.MarginProperty, null);
                                    windowRace1.lb_LapTime.Margin = new Thickness(0, -5, 0, 0);
                                    windowRace1.lb_LapTime.Content = timeFormatW1(m_car_data2[tempPlayerIndex].m_currentLapTime);
                                    windowRace1.lb_LapTime.Foreground = Brushes.White;
                                    // In the first sector the three sector fills are made
                                    // transparent; the same reset happens again after the
                                    // best-time labels below.
                                    if (tempDriverSector == 0)
                                    {
                                        windowRace1.Rec_S1.Fill = myVerticalGradientTransparent;
                                        windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                                        windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
                                    }
                                    // Sector label colours after the news window: black text marks
                                    // completed sectors, so sector value 1 shows S1 black, value 2
                                    // shows S1 and S2 black, and 0 or any other value leaves all
                                    // three white.
                                    if (tempDriverSector == 1)
                                    {
                                        windowRace1.lb_w1_S1.Content = "S1";
                                        windowRace1.lb_w1_S2.Content = "S2";
                                        windowRace1.lb_w1_S3.Content = "S3";
                                        windowRace1.lb_w1_S1.Foreground = Brushes.Black;
                                        windowRace1.lb_w1_S2.Foreground = Brushes.White;
                                        windowRace1.lb_w1_S3.Foreground = Brushes.White;

                                    }
                                    else if (tempDriverSector == 2)
                                    {
                                        windowRace1.lb_w1_S1.Content = "S1";
                                        windowRace1.lb_w1_S2.Content = "S2";
                                        windowRace1.lb_w1_S3.Content = "S3";
                                        windowRace1.lb_w1_S1.Foreground = Brushes.Black;
                                        windowRace1.lb_w1_S2.Foreground = Brushes.Black;
                                        windowRace1.lb_w1_S3.Foreground = Brushes.White;
                                    }
                                    else
                                    {
                                        windowRace1.lb_w1_S1.Content = "S1";
                                        windowRace1.lb_w1_S2.Content = "S2";
                                        windowRace1.lb_w1_S3.Content = "S3";
                                        windowRace1.lb_w1_S1.Foreground = Brushes.White;
                                        windowRace1.lb_w1_S2.Foreground = Brushes.White;
                                        windowRace1.lb_w1_S3.Foreground = Brushes.White;
                                    }
                                    // The fastest driver's name is shown while fastestTimeOnShow
                                    // is set; nextTime is written only when it holds a real time,
                                    // so the placeholder "00:00.000" never replaces a previous
                                    // value.
                                    if (fastestTimeOnShow)
                                    {
                                        windowRace1.lb_BestTimeDriver.Content = driverName[m_bestLap_DriverID];
                                        if (nextTime != "00:00.000")
                                        {
                                            windowRace1.lb_BestTime.Content = nextTime;
                                        }

                                    }
                                    else
                                    {
                                        windowRace1.lb_BestTimeDriver.Content = "";
                                        windowRace1.lb_BestTime.Content = "";
                                    }
                                    if (tempDriverSector == 0)
                                    {
                                        windowRace1.Rec_S1.Fill = myVerticalGradientTransparent;
                                        windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                                        windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
                                    }
                                    windowRaceAnim = false;
                                }

                                // The progress bar is three 100-pixel segments. In sector 0 the
                                // width is distance / m1_s1 * 100: with m1_s1 1800 m and 900 m
                                // driven it is 50. In sector 1 it is 100 + (distance - m1_s1) /
                                // (m1_s2 - m1_s1) * 100: with m1_s2 3600 m and 2700 m driven it is
                                // 150. In the last sector it is distance / track length * 300:
                                // 4500 m of 5000 m gives 270.
                                if (m_car_data2[tempPlayerIndex].m_lapDistance > 0)
                                {
                                    if (tempDriverSector == 0)
                                    {
                                        windowRace1.Rec_STrack.Width = (double)((m_car_data2[tempPlayerIndex].m_lapDistance / m1_s1) * 100.0f);
                                    }
                                    else if (tempDriverSector == 1)
                                    {
                                        double tempWidth = 100.0f + ((m_car_data2[tempPlayerIndex].m_lapDistance - m1_s1) / (m1_s2 - m1_s1)) * 100.0f;
                                        // The sector-1 width is only applied when positive; a
                                        // distance still below m1_s1 gives a negative value, which
                                        // WPF does not accept as a Width.
                                        if (tempWidth > 0)
                                        {
                                            windowRace1.Rec_STrack.Width = tempWidth;
                                        }
                                    }
                                    else
                                    {
                                        windowRace1.Rec_STrack.Width = (double)((m_car_data2[tempPlayerIndex].m_lapDistance / m_trackLength) * 300.0f);
                                    }

                                }
                                else
                                {
                                    // A lap distance of zero or less empties the bar.
                                    windowRace1.Rec_STrack.Width = 0;
                                }



                                // A new-lap request redraws the widget for sector 0 and restarts
                                // the 5-second news window.
                                if (triggerNewLapW1)
                                {
                                    Update_W1(0, tempPlayerIndex);
                                    timeStampNews = m_sessionTime;
                                    triggerNewLapW1 = false;
                                }

                                // These checks run after all lap-time updates above, so they take
                                // precedence: an invalid lap turns the text red, and driver status
                                // 3 then overrides both text and colour with "OUT LAP".
                                if (m_car_data2[tempPlayerIndex].m_currentLapInvalid == 1)
                                {
                                    windowRace1.lb_LapTime.Foreground = Brushes.Red;
                                }

                                if (m_car_data2[tempPlayerIndex].m_driverStatus == 3)
                                {
                                    windowRace1.lb_LapTime.Foreground = Brushes.White;
                                    windowRace1.lb_LapTime.Content = "OUT LAP";
                                    // On an out lap the fastest time is shown directly from
                                    // temp_FastestLapTime rather than from nextTime.
                                    if (fastestTimeOnShow)
                                    {
                                        windowRace1.lb_BestTimeDriver.Content = driverName[m_bestLap_DriverID];
                                        windowRace1.lb_BestTime.Content = timeFormat(temp_FastestLapTime);
                                    }
                                }

                                // With no fastest lap at all, the best-time labels are cleared
                                // last, so no earlier step in this pass can leave stale text.
                                if (temp_FastestLapTime == 999.9000244140625)
                                {
                                    windowRace1.lb_BestTimeDriver.Content = "";
                                    windowRace1.lb_BestTime.Content = "";
                                }
                            }
                        }
                    }
                }

                // The side standings table (windowRace2) is rebuilt when no map was drawn this
                // pass and either the player changed, a button was pressed, or counterUDP is a
                // multiple of pW2Update, which must not be 0.
                if (!mapUpdated && (triggerPlayerChange || triggerButton || (counterUDP % pW2Update) == 0))
                {
                    if (statusWidget)
                    {
                        // The session name is written whenever the widgets are shown, even if the
                        // table itself is not rebuilt.
                        windowRace2.LbWindowRace2Session.Content = mSession[m_sessionType];
                        double widthOffset = 42;

                        // The table is built when widget 2 is shown in game, or when a button was
                        // pressed and widget 2 is enabled. Both triggers are cleared only inside,
                        // so when the table is not built they stay set and the rebuild happens as
                        // soon as it can.
                        if ((pWidget2 && pDisplayInGameWindow) || (triggerButton && pWidget2))
                        {

                            triggerButton = false;
                            triggerPlayerChange = false;
                            // Rows are 50 pixels apart, and every rectangle height below is a row
                            // count times this value.
                            double rowHeight = 50.0;
                            double maxNameWidth = 0;

                            //Get the MaxWidth for the whole table
                            for (int i = 1; i <= m_num_cars_calc; i++)
                            {
                                // m_Platz maps a race position to a car index, with positions from
                                // 1 to m_num_cars_calc. Each abbreviation is measured at the table
                                // font size plus 8, and the widest one sets the name column so all
                                // rows line up.
                                int idx = m_Platz[i];
                                double txtWidth = PrintedSize(driverAbr[(int)m_car_data4[idx].m_driverId], family, pSideTableFontSize + 8).Width;
                                if (txtWidth > maxNameWidth)
                                {
                                    maxNameWidth = txtWidth;
                                }
                            }

                            // Every header element gets the same width: 130 pixels for the fixed
                            // columns plus the widest name. Example: a widest name of 60 pixels
                            // gives 190.
                            windowRace2.LbWindowRace2Session.Width = 130 + maxNameWidth;
                            windowRace2.ElWindowRace2Info.Width = 130 + maxNameWidth;
                            windowRace2.LbWindowRace2Best.Width = 130 + maxNameWidth;
                            windowRace2.LbWindowRace2Info.Width = 130 + maxNameWidth;

                            // All rows of the previous build are removed; the table is recreated
                            // from scratch on every rebuild rather than updated in place.
                            windowRace2.MyGrid1.Children.Clear();

                            windowRace2.RecBack.Fill = Brushes.Black;
                            windowRace2.RecBack.Opacity = 0.9;

                            // Black background behind all rows: its height is rows times 50, and
                            // its margin starts two pixels left of widthOffset.
                            Rectangle rec_all = new Rectangle();
                            rec_all.Height = m_num_cars_calc * rowHeight;
                            rec_all.Fill = Brushes.Black;
                            rec_all.Opacity = 0.9;
                            rec_all.HorizontalAlignment = HorizontalAlignment.Left;
                            rec_all.VerticalAlignment = VerticalAlignment.Top;
                            rec_all.Margin = new Thickness(widthOffset - 2, 0, 0, 0);

                            // Semi-transparent strip placed right of the name column, behind the
                            // extra column chosen by displayCycle; its width is set per mode
                            // below.
                            Rectangle rec_Cycle = new Rectangle();
                            rec_Cycle.Height = m_num_cars_calc * rowHeight;
                            rec_Cycle.Fill = Brushes.Black;
                            rec_Cycle.Opacity = 0.3;
                            rec_Cycle.HorizontalAlignment = HorizontalAlignment.Left;
                            rec_Cycle.VerticalAlignment = VerticalAlignment.Top;
                            rec_Cycle.Margin = new Thickness(widthOffset + 130 + maxNameWidth, 0, 0, 0);

                          

                            // Mode 4 replaces the standings with the player's own recent laps.
                            if (displayCycle == 4)
                            {
                                // At most 22 laps are listed. The running lap is not listed, so
                                // the height is one row less than the lap number: on lap 8 there
                                // are 7 rows, 350 pixels. From lap 22 on, tempNumLaps is 22 and
                                // all 22 rows (1100 pixels) are used.
                                double tempNumLaps = Math.Min(22, m_car_data2[tempPlayerIndex].m_currentLapNum);

                                rec_all.Height = (tempNumLaps - 1) * rowHeight;
                                rec_Cycle.Height = (tempNumLaps - 1) * rowHeight;
                                if (tempNumLaps == 22)
                                {
                                    rec_all.Height = tempNumLaps * rowHeight;
                                    rec_Cycle.Height = tempNumLaps * rowHeight;
                                }
                                rec_all.Width = 462;
                                windowRace2.MyGrid1.Children.Add(rec_all);
                                windowRace2.LbWindowRace2Info.Content = "Last Lap Times";


                                int tempTopY = 0;
                                // The listed laps run from max(1, current - 22) to current - 1.
                                // Example: on lap 30 laps 8 to 29 are listed, 22 rows; on lap 8
                                // laps 1 to 7.
                                int tempFirstLap = Math.Max(1, m_car_data2[tempPlayerIndex].m_currentLapNum - 22);
                                string tempWear = "";
                                string tempTopSpeed = "";
                                for (int i = tempFirstLap; i < m_car_data2[tempPlayerIndex].m_currentLapNum; i++)
                                {
                                    // Wear and top speed are read from per-car, per-lap arrays
                                    // indexed [car, lap]; the "###" format prints nothing for a
                                    // top speed of 0.
                                    tempWear = data_tyresWear[tempPlayerIndex, i].ToString("0") + "%";
                                    if (pSpeed == 1)
                                    {
                                        tempTopSpeed = data_topSpeed[tempPlayerIndex, i].ToString("###") + " km/h";
                                    }
                                    else
                                    {
                                        // Miles per hour are the stored km/h value times
                                        // mph_factor.
                                        tempTopSpeed = (data_topSpeed[tempPlayerIndex, i] * mph_factor).ToString("###") + " mph";
                                    }

                                    // Each row places the lap number at widthOffset, the lap time
                                    // 40 pixels right of it, the tyre image at 200, wear at 240
                                    // and top speed at 310, all at the row's top offset.
                                    Label LapL = new Label();
                                    LapL.FontFamily = family;
                                    LapL.FontSize = pSideTableFontSize + 7;
                                    LapL.Height = 40;
                                    LapL.Width = 50;
                                    LapL.HorizontalAlignment = HorizontalAlignment.Left;
                                    LapL.VerticalAlignment = VerticalAlignment.Top;
                                    LapL.VerticalContentAlignment = VerticalAlignment.Center;
                                    LapL.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    LapL.Content = i.ToString();
                                    LapL.Foreground = Brushes.White;
                                    LapL.Margin = new Thickness(widthOffset, tempTopY, 0, 0);
                                    windowRace2.MyGrid1.Children.Add(LapL);
                                    Label lapTime = new Label();
                                    lapTime.FontFamily = family;
                                    lapTime.FontSize = pSideTableFontSize + 7;
                                    lapTime.Height = 40;
                                    lapTime.Width = 140;
                                    lapTime.HorizontalAlignment = HorizontalAlignment.Left;
                                    lapTime.VerticalAlignment = VerticalAlignment.Top;
                                    lapTime.VerticalContentAlignment = VerticalAlignment.Center;
                                    lapTime.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    lapTime.Content = timeFormat(data_lapTime[tempPlayerIndex, i]);
                                    lapTime.Foreground = Brushes.White;
                                    lapTime.Margin = new Thickness(widthOffset + 40, tempTopY, 0, 0);
                                    windowRace2.MyGrid1.Children.Add(lapTime);
                                    Image imageTyre = new Image();
                                    // A BitmapImage takes its UriSource between BeginInit and
                                    // EndInit; the image shows the compound stored for that lap.
                                    BitmapImage imageSourceTyre = new BitmapImage();
                                    imageSourceTyre.BeginInit();
                                    imageSourceTyre.UriSource = mTyreImg[data_tyres[tempPlayerIndex, i]];
                                    imageSourceTyre.EndInit();
                                    imageTyre.Source = imageSourceTyre;
                                    imageTyre.Width = 34;
                                    imageTyre.Height = 34;
                                    imageTyre.HorizontalAlignment = HorizontalAlignment.Left;
                                    imageTyre.VerticalAlignment = VerticalAlignment.Top;
                                    imageTyre.Stretch = Stretch.UniformToFill;
                                    imageTyre.Margin = new Thickness(widthOffset + 200, tempTopY + 3, 0, 0);
                                    windowRace2.MyGrid1.Children.Add(imageTyre);
                                    Label wearL = new Label();
                                    wearL.FontFamily = family;
                                    wearL.FontSize = pSideTableFontSize + 7;
                                    wearL.Height = 40;
                                    wearL.Width = 70;
                                    wearL.HorizontalAlignment = HorizontalAlignment.Left;
                                    wearL.VerticalAlignment = VerticalAlignment.Top;
                                    wearL.VerticalContentAlignment = VerticalAlignment.Center;
                                    wearL.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    wearL.Content = tempWear;
                                    wearL.Foreground = Brushes.White;
                                    wearL.Margin = new Thickness(widthOffset + 240, tempTopY, 0, 0);
                                    windowRace2.MyGrid1.Children.Add(wearL);
                                    Label speedL = new Label();
                                    speedL.FontFamily = family;
                                    speedL.FontSize = pSideTableFontSize + 7;
                                    speedL.Height = 40;
                                    speedL.Width = 140;
                                    speedL.HorizontalAlignment = HorizontalAlignment.Left;
                                    speedL.VerticalAlignment = VerticalAlignment.Top;
                                    speedL.VerticalContentAlignment = VerticalAlignment.Center;
                                    speedL.HorizontalContentAlignment = HorizontalAlignment.Right;
                                    speedL.Content = tempTopSpeed;
                                    speedL.Foreground = Brushes.White;
                                    speedL.Margin = new Thickness(widthOffset + 310, tempTopY, 0, 0);
                                    windowRace2.MyGrid1.Children.Add(speedL);
                                    // Each lap row sits 50 pixels below the previous one, matching
                                    // the background height above.
                                    tempTopY = tempTopY + 50;
                                }
                            }
                            else
                            {
                                // Standings modes: the background width matches the header width,
                                // and the strip starts right after the name column.
                                rec_all.Width = 130 + maxNameWidth;
                                windowRace2.RecSession.Width = 130 + maxNameWidth;
                                rec_Cycle.Margin = new Thickness(widthOffset + 130 + maxNameWidth, 0, 0, 0);
                                double tempTopY = 0;
                                // Mode 6 gives the strip zero width; it stays so, since the mode
                                // checks below set no width for mode 6.
                                if (displayCycle == 6)
                                {
                                    rec_Cycle.Width = 0;
                                }

                                // The background rectangles are added before the rows so they are
                                // drawn behind them.
                                windowRace2.MyGrid1.Children.Add(rec_all);
                                windowRace2.MyGrid1.Children.Add(rec_Cycle);
                                //Add all the Driver Information
                                for (int i = 1; i <= m_num_cars_calc; i++)
                                {
                                    // W2AddDriver draws the row for position i at tempTopY, using
                                    // the car index from m_Platz and the shared name width.
                                    int idx = m_Platz[i];
                                    W2AddDriver(i, tempTopY, idx, maxNameWidth);
                                    tempTopY = tempTopY + 50;
                                }

                                // Strip width and header by mode: 5 uses 100 pixels and keeps the
                                // previous header, 6 clears the header, 1 is Penalty and 2 is
                                // Stops at 290 pixels, 3 is Interval at 215, and any other mode is
                                // 290 wide with the header unchanged.
                                if (displayCycle == 5)
                                {
                                    rec_Cycle.Width = 100;
                                }
                                else if (displayCycle == 6)
                                {
                                    windowRace2.LbWindowRace2Info.Content = "";
                                }
                                else if (displayCycle == 1)
                                {
                                    rec_Cycle.Width = 290;
                                    windowRace2.LbWindowRace2Info.Content = "Penalty";
                                }
                                else if (displayCycle == 2)
                                {
                                    rec_Cycle.Width = 290;
                                    windowRace2.LbWindowRace2Info.Content = "Stops";
                                }
                                else if (displayCycle == 3)
                                {
                                    windowRace2.LbWindowRace2Info.Content = "Interval";
                                    rec_Cycle.Width = 215;
                                }
                                else
                                {
                                    rec_Cycle.Width = 290;
                                }
                            }
                        }
                    }
                }
          
                // The news ticker and race table run only on every 97th packet, when no map was
                // drawn this pass and triggerRaceTable is set.
                if (!mapUpdated && (counterUDP % 97) == 0 && triggerRaceTable)
                {
                    // && binds before ||, so this reads as (widget 0 shown in game) or (tab
                    // enabled).
                    if (pWidget0 && pDisplayInGameWindow || pTab)
                    {
                        // triggerW1 holds a news code set elsewhere; each case copies it to
                        // triggerW1_old and resets it, so each piece of news is handled once.
                        if (triggerW1 > 0)
                        {
                            string tempNewsText = "";
                            switch (triggerW1)
                            {
                                case 1:
                                    // Best sector 1 news uses the driver and time at
                                    // m_bestS1_DriverIndex. The background turns purple only when
                                    // the player's own sector 1 equals the overall best exactly,
                                    // so it marks the player's own record.
                                    tempNewsText = driverName[(int)m_car_data4[m_bestS1_DriverIndex].m_driverId] + " new best S1! " + timeFormatS2(temp_bestS1R[m_bestS1_DriverIndex]);
                                    if (m_car_data2[tempPlayerIndex].m_sector1TimeShow == temp_verybestS1R)
                                    {
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(84, 63, 133));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.White;
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                case 2:
                                    // Same rule as for sector 1, applied to the second sector.
                                    tempNewsText = driverName[(int)m_car_data4[m_bestS2_DriverIndex].m_driverId] + " new best S2! " + timeFormatS2(temp_bestS2R[m_bestS2_DriverIndex]);
                                    if (m_car_data2[tempPlayerIndex].m_sector2TimeShow == temp_verybestS2R)
                                    {
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(84, 63, 133));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.White;
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                case 3:
                                    tempNewsText = driverName[(int)m_car_data4[m_bestS3_DriverIndex].m_driverId] + " new best S3! " + timeFormatS2(temp_bestS3R[m_bestS3_DriverIndex]);
                                    // For sector 3 the player's m_sector3Time is compared, as
                                    // there is no separate shown value for it.
                                    if (m_car_data2[tempPlayerIndex].m_sector3Time == temp_verybestS3R)
                                    {
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(84, 63, 133));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.White;
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                case 11:
                                    // A fastest-lap code without a fastest time produces no text,
                                    // but still updates the old fastest and clears the code.
                                    if (temp_FastestLapTime != 999.9000244140625)
                                    {
                                        tempNewsText = driverName[(int)m_bestLap_DriverID] + " new fastest lap time " + timeFormat(temp_FastestLapTime);
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(84, 63, 133));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.White;
                                        // When another car holds the fastest lap, nextTime becomes
                                        // that car's time to the end of the player's current
                                        // sector: sector 0 gives its S1, sector 1 gives S1 + S2,
                                        // otherwise the full lap. Example: S1 29.9 and S2 28.3
                                        // while the player is in sector 1 gives 58.2 s.
                                        if (m_bestLap_DriverIndex != tempPlayerIndex)
                                        {
                                            if (tempDriverSector == 0)
                                            {
                                                nextTime = timeFormatS2(m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS1);
                                            }
                                            else if (tempDriverSector == 1)
                                            {
                                                nextTime = timeFormatS2(m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS2 + m_car_data2[(int)m_bestLap_DriverIndex].m_bestLapS1);
                                            }
                                            else
                                            {
                                                nextTime = timeFormat(temp_FastestLapTime);
                                            }
                                        }
                                        
                                    }
                                    // Updating the old fastest here keeps the W1 lap delta, which
                                    // compares against temp_FastestLapTime_old, in step with the
                                    // announced time.
                                    temp_FastestLapTime_old = temp_FastestLapTime;

                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                case 20:
                                    // Penalty news: m_penalty_Text is built elsewhere, and the
                                    // car's current penalty count is copied into m_penalties_old,
                                    // marking this count as reported.
                                    tempNewsText = m_penalty_Text;
                                    windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(165, 40, 46));
                                    windowRace0.lb_RaceNews.Foreground = Brushes.White;
                                    m_car_data2[m_penalty_DriverIndex].m_penalties_old = m_car_data2[m_penalty_DriverIndex].m_penalties;
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                // Announced only in session type 10. The blue channel comes from
                                // _cntRaceDriverSession cast to byte: a count of 20 gives the
                                // colour (169, 149, 20).
                                case 30:
                                    if (m_sessionType == 10)
                                    {
                                        tempNewsText = m_penalty_Text;
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(169, 149, (byte)_cntRaceDriverSession));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.Black;
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;

                                case 31:
                                    // Pit news is announced only in session type 10 and once the
                                    // car has spent more than one second in the pit area.
                                    if (m_car_data2[m_pitDriverIndex].m_time_inPitArea > 1.0 && m_sessionType == 10)
                                    {
                                        tempNewsText = m_penalty_Text;
                                        windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(169, 149, (byte)_cntRaceDriverSession));
                                        windowRace0.lb_RaceNews.Foreground = Brushes.Black;
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;
                                case 35:
                                    tempNewsText = m_penalty_Text;
                                    windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(165, 40, 46));
                                    windowRace0.lb_RaceNews.Foreground = Brushes.Black;
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;
                                case 80:
                                    // The start reaction time is shown only when positive and in
                                    // session type 10; otherwise the code is consumed without
                                    // text.
                                    if (driver_launchTime > 0 && m_sessionType == 10)
                                    {
                                        tempNewsText = "Start reaction time:  " + driver_launchTime.ToString("0.###") + " s";
                                    }
                                    triggerW1_old = triggerW1; triggerW1 = 0;
                                    break;
                                case 99:
                                    // Session start news with the track, the session name and
                                    // today's date in short format.
                                    tempNewsText = "We are racing in " + mTrack[m_trackId] + " / " + mSession2[m_sessionType] + " on " + DateTime.Now.ToShortDateString();
                                    if (windowTab.lb_radioMsg.Items.Count > 0)
                                    {
                                        windowTab.lb_radioMsg.Items.Clear();
                                    }
                                    // Both track length labels get the same metres and miles text
                                    // as in the track reset.
                                    windowTab.lb_trackLength.Content = mTrack[m_trackId] + " Track length " + m_trackLength.ToString("0") + " m / " + (Convert.ToDouble(m_trackLength) / 1609.34).ToString("#.###") + " miles";
                                    windowRaceTrack.lb_trackLength.Content = mTrack[m_trackId] + " Track length " + m_trackLength.ToString("0") + " m / " + (Convert.ToDouble(m_trackLength) / 1609.34).ToString("#.###") + " miles";
                                    // The transparent background is set first and replaced a few
                                    // statements later by the green one, so green is what remains.
                                    windowRace0.lb_RaceNews.Background = Brushes.Transparent;
                                    windowRace1.lb_LapTime.Content = "";
                                    windowRace1.lb_BestTime.Content = "";
                                    windowRace1.lb_BestTimeDriver.Content = "";

                                    windowRace0.lb_RaceNews.Background = new SolidColorBrush(Color.FromRgb(63, 134, 58));
                                    windowRace0.lb_RaceNews.Foreground = Brushes.White;

                                    triggerW1_old = triggerW1; triggerW1 = 0;

                                    // UpdateTab refreshes the tab window, and raceStats is emptied
                                    // so statistics from the previous session do not carry over.
                                    windowTab.UpdateTab();
                                    if (raceStats.Count > 0)
                                    {
                                        raceStats.Clear();
                                    }
                                    break;
                            }
                            // Every code that produced text shows it padded with three spaces,
                            // adds it with the time of day to the radio list and starts the ticker
                            // animation; codes that produced no text are dropped silently.
                            if (tempNewsText != "")
                            {
                                windowRace0.lb_RaceNews.Text = "   " + tempNewsText + "   ";
                                windowTab.lb_radioMsg.Items.Add(DateTime.Now.ToLongTimeString() + ": " + tempNewsText);
                                // The radio list scrolls to the newest message only while the tab
                                // shows page 0, so a user reading another page is not moved.
                                if (windowTab.tab_info.SelectedIndex == 0)
                                {
                                    windowTab.lb_radioMsg.SelectedIndex = windowTab.lb_radioMsg.Items.Count - 1;
                                    windowTab.lb_radioMsg.ScrollIntoView(windowTab.lb_radioMsg.SelectedItem);
                                }
                                triggerW1 = 0;
                                RaceNews_Animation();
                            }
                        }
                    }

                    // The race timing table is refreshed when the table window or the tab is
                    // enabled; triggerRaceTable is already true here, since the section condition
                    // requires it.
                    if (pRaceTableTiming || pTab)
                    {
                        if (triggerRaceTable)
                        {
                            RaceTableTiming(tempPlayerIndex);
                        }
                    }
                }

                // Best-lap list, skipped on map passes; it is rebuilt only in session types below
                // 10, once names are known and when counterUDP has moved past counterUDP_old.
                if (!mapUpdated && (pBestLapTimings || pTab))
                {
                    if (triggerQLapTime && getNamesReady && m_sessionType < 10 && counterUDP > counterUDP_old)
                    {
                        // Both flags are cleared before the rebuild, so one request leads to one
                        // rebuild.
                        triggerQLapTime = false;
                        triggerQLapTimeStage1 = false;
                        // The theoretical best is the sum of the three best sector times; it is
                        // shown only once the sector-1 best holds a real time, otherwise the label
                        // keeps just its caption.
                        if (temp_verybestS1Q != 999.9000244140625)
                        {
                            windowBestLapTimings.LbTheoryBestTime.Content = "THEORECTICAL BEST TIME:" + timeFormat(temp_verybestS1Q + temp_verybestS2Q + temp_verybestS3Q);
                            windowTab.lb_theoBestTime.Content = "THEORECTICAL BEST TIME:" + timeFormat(temp_verybestS1Q + temp_verybestS2Q + temp_verybestS3Q);

                        }
                        else
                        {
                            windowBestLapTimings.LbTheoryBestTime.Content = "THEORECTICAL BEST TIME:";
                            windowTab.lb_theoBestTime.Content = "THEORECTICAL BEST TIME:";

                        }

                        // The collection is emptied and refilled in position order on every
                        // rebuild.
                        if (bestLapTime.Count > 0)
                        {
                            bestLapTime.Clear();
                        }
                        for (int i = 1; i <= m_num_cars_calc; i++)
                        {
                            int idx = m_Platz[i];

                            string tempDiff = "";
                            string tempLap = "";
                            string tempStatus = "";
                            // Rows alternate colours by position parity, even positions getting
                            // background_Color. A teammate's row turns dark green when
                            // pTakeColorTeammate is on and the player's own row when pTakeColor is
                            // on; the player check comes last, so it wins.
                            if (m_car_data2[idx].m_carPosition % 2 == 0)
                            {
                                colorDriver = background_Color;
                            }
                            else
                            {
                                colorDriver = Brushes.Black;
                            }
                            if ((m_car_data4[tempPlayerIndex].m_teamId == m_car_data4[idx].m_teamId) && tempPlayerIndex != idx && pTakeColorTeammate)
                            {
                                colorDriver = Brushes.DarkGreen;
                            }

                            if (idx == tempPlayerIndex && pTakeColor)
                            {
                                colorDriver = Brushes.DarkGreen;
                            }

                            // A sector is shown magenta when the car's best equals the session
                            // best exactly; as this is exact equality, it matches the car whose
                            // value became the best.
                            if (temp_verybestS1Q == m_car_data2[idx].m_bestLapS1Q)
                            {
                                temp_bestS1Color = Brushes.Magenta;
                            }
                            else
                            {
                                temp_bestS1Color = Brushes.White;
                            }

                            if (temp_verybestS2Q == m_car_data2[idx].m_bestLapS2Q)
                            {
                                temp_bestS2Color = Brushes.Magenta;
                            }
                            else
                            {
                                temp_bestS2Color = Brushes.White;
                            }
                            if (temp_verybestS3Q == m_car_data2[idx].m_bestLapS3Q)
                            {
                                temp_bestS3Color = Brushes.Magenta;
                            }
                            else
                            {
                                temp_bestS3Color = Brushes.White;
                            }
                            // m_timer chooses the gap text: above 999 it is shown as laps, the
                            // value divided by 1000, so 2000 gives "+ 2 LAP"; between 800 and 999
                            // the gap is left blank; anything lower is shown as a time gap.
                            if (m_car_data2[idx].m_timer > 999.0)
                            {
                                tempDiff = "+ " + ((m_car_data2[idx].m_timer / 1000.0)).ToString() + " LAP";
                            }
                            else if (m_car_data2[idx].m_timer > 800.0)
                            {
                                tempDiff = "";
                            }
                            else
                            {
                                tempDiff = timeFormatDelta(m_car_data2[idx].m_timer);
                            }
                            // Laps completed are the current lap number minus one, so a car on lap
                            // 1 shows 0.
                            tempLap = (m_car_data2[idx].m_currentLapNum - 1).ToString();


                            // Magenta marks the car whose best lap equals the session fastest, as
                            // long as a fastest time exists.
                            if (temp_FastestLapTime == m_car_data2[idx].m_bestLapTime && temp_FastestLapTime != 999.9000244140625)
                            {
                                m_bestLapColor = Brushes.Magenta;
                            }
                            else
                            {
                                m_bestLapColor = Brushes.White;
                            }

                            // A pit status above 0 or a driver status of 0 counts as in the pit
                            // and also sets m_LastLapColor to yellow; driver status 3 is shown as
                            // an out lap.
                            if (m_car_data2[idx].m_pitStatus > 0 || m_car_data2[idx].m_driverStatus == 0)
                            {
                                tempStatus = "IN PIT";
                                m_LastLapColor = Brushes.Yellow;
                            }
                            else if (m_car_data2[idx].m_driverStatus == 3)
                            {
                                tempStatus = "OUT LAP";
                            }
                            else
                            {
                                tempStatus = "";
                            }

                            // One row per position with its sector, gap, lap and tyre values;
                            // DriverTyres is the image of the compound used on the car's best lap.
                            bestLapTime.Add(new BestLapTimingsClass
                            {
                                DriverPos = m_car_data2[idx].m_carPosition,
                                DriverName = driverName[(int)m_car_data4[idx].m_driverId],
                                ColorDriverName = colorDriver,
                                DriverS1 = timeFormatS(m_car_data2[idx].m_bestLapS1Q),
                                ColorS1 = temp_bestS1Color,
                                DriverS2 = timeFormatS(m_car_data2[idx].m_bestLapS2Q),
                                ColorS2 = temp_bestS2Color,
                                DriverS3 = timeFormatS(m_car_data2[idx].m_bestLapS3Q),
                                ColorS3 = temp_bestS3Color,
                                DriverDiff = tempDiff,
                                DriverLaps = tempLap,
                                DriverBestLap = timeFormat(m_car_data2[idx].m_bestLapTime),
                                ColorBestLap = m_bestLapColor,
                                DriverTyres = mTyreImg[(int)m_car_data2[idx].m_bestLapTyre],
                                DriverStatus = tempStatus
                            });
                            // Both lists are bound to the same collection object on every pass of
                            // the loop.
                            windowBestLapTimings.LstBestLapTimings.ItemsSource = bestLapTime;
                            windowTab.lst_BestLapTimings.ItemsSource = bestLapTime;
                        }

                    }
                }

                // The timing header runs every 11th packet, or at once after triggerButton2, and
                // never on a map pass; the tab, vehicle, stream and widget updates below are
                // nested inside it.
                if (!mapUpdated && (((counterUDP % 11) == 0 || triggerButton2)))
                {
                    if (pSpeed == 1)
                    {
                        // The lap count shown is the leader's current lap, read with
                        // m_leader_DriverID as a car index.
                        windowRaceTimingTable.LbMSessionTimeLeft.Content = mSession2[m_sessionType] + "  LAP: " + m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0") + "   " + timeRemaining(m_sessionTimeLeft) + " Pit Speed Limit " + (m_pitSpeedLimit).ToString() + " km/h " + RainForeCast();
                        windowTab.lb_m_session_time_left2.Content = "LAP: " + m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0") + "   " + timeRemaining(m_sessionTimeLeft) + " Pit Speed Limit " + (m_pitSpeedLimit).ToString() + " km/h";
                    }
                    else
                    {
                        // The pit speed limit is converted with mph_factor and formatted "##",
                        // which rounds to whole miles per hour.
                        windowRaceTimingTable.LbMSessionTimeLeft.Content = mSession2[m_sessionType] + "  LAP: " + m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0") + "   " + timeRemaining(m_sessionTimeLeft) + " Pit Speed Limit " + (m_pitSpeedLimit * mph_factor).ToString("##") + " mph " + RainForeCast();
                        windowTab.lb_m_session_time_left2.Content = "LAP: " + m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0") + "   " + timeRemaining(m_sessionTimeLeft) + " Pit Speed Limit " + (m_pitSpeedLimit * mph_factor).ToString("##") + " mph";
                    }

                    // counterSafety counts header refreshes while a safety car is out; even counts
                    // turn the background yellow and odd ones transparent, so the header blinks
                    // every refresh. Status 1 appends "Safety Car" and status 2 "Virtual Safety
                    // car".
                    if (m_safetyCarStatus > 0)
                    {
                        counterSafety = counterSafety + 1;
                        if (m_safetyCarStatus == 1)
                        {
                            windowRaceTimingTable.LbMSessionTimeLeft.Content = windowRaceTimingTable.LbMSessionTimeLeft.Content + "  Safety Car";
                            windowTab.lb_m_session_time_left2.Content = windowTab.lb_m_session_time_left2.Content + "  Safety Car";
                            if (counterSafety % 2 == 0)
                            {
                                windowRaceTimingTable.LbMSessionTimeLeft.Background = Brushes.Yellow;
                                windowTab.lb_m_session_time_left2.Background = Brushes.Yellow;
                            }
                            else
                            {
                                windowRaceTimingTable.LbMSessionTimeLeft.Background = Brushes.Transparent;
                                windowTab.lb_m_session_time_left2.Background = Brushes.Transparent;
                            }
                        }
                        else if (m_safetyCarStatus == 2)
                        {
                            windowRaceTimingTable.LbMSessionTimeLeft.Content = windowRaceTimingTable.LbMSessionTimeLeft.Content + "   Virtual Safety car";
                            windowTab.lb_m_session_time_left2.Content = windowTab.lb_m_session_time_left2.Content + "  Virtual Safety car";
                            if (counterSafety % 2 == 0)
                            {
                                windowRaceTimingTable.LbMSessionTimeLeft.Background = Brushes.Yellow;
                                windowTab.lb_m_session_time_left2.Background = Brushes.Yellow;
                            }
                            else
                            {
                                windowRaceTimingTable.LbMSessionTimeLeft.Background = Brushes.Transparent;
                                windowTab.lb_m_session_time_left2.Background = Brushes.Transparent;
                            }
                        }
                    }
                    else
                    {
                        // Without a safety car the counter restarts at 0 and the backgrounds
                        // return to transparent.
                        counterSafety = 0;
                        windowRaceTimingTable.LbMSessionTimeLeft.Background = Brushes.Transparent;
                        windowTab.lb_m_session_time_left2.Background = Brushes.Transparent;

                    }

                    // The "##" format prints nothing for a temperature of 0, so 0 °C shows without
                    // a number.
                    windowRaceTimingTable.LbCarsOnTrack.Content = "Air: " + m_airTemperature.ToString("##") + "°C  / Track: " + m_trackTemperature.ToString("##") + "°C";
                    windowTab.lb_carsOnTrack2.Content = "Air: " + m_airTemperature.ToString("##") + "°C  / Track: " + m_trackTemperature.ToString("##") + "°C";

                    // Session types 10 and above are labelled as a race session; below that the
                    // cars on track are the calculated car count minus those in the pit.
                    if (m_sessionType >= 10)
                    {
                        windowBestLapTimings.LbCarsOnTrack.Content = "RACE SESSION";
                    }
                    else
                    {
                        windowBestLapTimings.LbCarsOnTrack.Content = "CARS ON TRACK: " + (m_num_cars_calc - inPit).ToString();
                    }
                    windowTab.lb_carsOnTrack.Content = "CARS ON TRACK: " + (m_num_cars_calc - inPit).ToString();

                    windowBestLapTimings.LbSessionTimeLeft.Content = "TIME REMAINING: " + timeRemaining(m_sessionTimeLeft);
                    windowTab.lb_m_session_time_left.Content = "TIME REMAINING: " + timeRemaining(m_sessionTimeLeft);
                    // For types below 10 the standings header shows the time left, and from type
                    // 10 the leader's lap against the total; the below-10 case is written twice
                    // with the same text.
                    if (m_sessionType < 10)
                    {
                        windowRace2.LbWindowRace2Best.Content = timeRemaining(m_sessionTimeLeft);
                    }



                    if (m_sessionType >= 10)
                    {
                        windowRace2.LbWindowRace2Best.Content = m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0");
                    }
                    if (m_sessionType < 10)
                    {
                        windowRace2.LbWindowRace2Best.Content = timeRemaining(m_sessionTimeLeft);
                    }


                    // The rain forecast text is appended after five spaces.
                    string timeLeft = "Session Time Left: " + timeRemaining(m_sessionTimeLeft);
                    timeLeft += "     " + RainForeCast();
                    windowTab.lb_m_sessionTimeLeft.Content = timeLeft;
                    if (m_sessionType >= 10)
                    {
                        // In races the tab title adds the lap count and the player's progress
                        // through the lap as lap distance / track length * 100, so 2500 m of 5000
                        // m shows 50%.
                        windowTab.lb_Track.Content = mTrack[m_trackId] + " " + mSession2[m_sessionType] + " " + timeRemaining(m_sessionTimeLeft) + "  " + m_car_data2[m_leader_DriverID].m_currentLapNum.ToString() + " | " + m_totalLaps.ToString("#0") + " | " + (((m_car_data2[tempPlayerIndex].m_lapDistance / m_trackLength) * 100.0f)).ToString("0") + "%";
                    }
                    else
                    {
                        windowTab.lb_Track.Content = mTrack[m_trackId] + " " + mSession2[m_sessionType] + " " + timeRemaining(m_sessionTimeLeft);
                    }

                    // 121 is 11 times 11, so every multiple of 121 is also a multiple of 11; this
                    // block therefore runs on every 121st packet inside the 11-packet header
                    // block, or at once after triggerButton2.
                    if ((pTab && ((counterUDP % 121) == 0)) || triggerButton2)
                    {
                        windowTab.lb_kmDriven.Content = "Tt Driven km: " + (TT_DistanceDriven / 1000.0).ToString("0.0") + " km";
                        windowTab.lb_bestLapTime.Content = timeFormat(temp_FastestLapTime);
                        // The lap and driver of the fastest lap are shown only for a real time,
                        // neither the 999.9 placeholder nor 0.
                        if (temp_FastestLapTime != 999.9000244140625 && temp_FastestLapTime != 0)
                        {
                            windowTab.lb_bestLapTimeLap.Content = "Lap: " + temp_FastestLapTimeLap.ToString();
                            windowTab.lb_bestLapTimeDriver.Content = driverName[m_bestLap_DriverID];
                        }
                        else
                        {
                            windowTab.lb_bestLapTimeLap.Content = "";
                            windowTab.lb_bestLapTimeDriver.Content = "";
                        }
                        // Each overall best sector is shown with its driver only when it holds a
                        // real time; otherwise the driver label is blank.
                        windowTab.lb_S1_VeryBest.Content = timeFormatS(temp_verybestS1R);
                        if (temp_verybestS1R != 999.9000244140625 && temp_verybestS1R != 0)
                        {
                            windowTab.lb_S1_VeryBestDriver.Content = driverName[m_bestS1_DriverID];
                        }
                        else
                        {
                            windowTab.lb_S1_VeryBestDriver.Content = "";
                        }
                        windowTab.lb_S2_VeryBest.Content = timeFormatS(temp_verybestS2R);
                        if (temp_verybestS2R != 999.9000244140625 && temp_verybestS2R != 0)
                        {
                            windowTab.lb_S2_VeryBestDriver.Content = driverName[m_bestS2_DriverID];
                        }
                        else
                        {
                            windowTab.lb_S2_VeryBestDriver.Content = "";
                        }
                        windowTab.lb_S3_VeryBest.Content = timeFormatS(temp_verybestS3R);
                        if (temp_verybestS3R != 999.9000244140625 && temp_verybestS3R != 0)
                        {
                            windowTab.lb_S3_VeryBestDriver.Content = driverName[m_bestS3_DriverID];
                        }
                        else
                        {
                            windowTab.lb_S3_VeryBestDriver.Content = "";
                        }
                        // m_driverIdAbr gives, per car index, the value used to index driverName.
                        windowTab.lb_PersonalBestSession.Content = driverName[(int)m_driverIdAbr[tempPlayerIndex]];
                        windowTab.lb_YourBestLapTime.Content = timeFormat(m_car_data2[tempPlayerIndex].m_bestLapTime);
                        // Deltas of the player's bests against the session bests, for the lap and
                        // each sector: a personal lap of 91.2 against a fastest of 90.8 shows
                        // +0.4.
                        windowTab.lb_PersonalTimeDiff.Content = timeFormatDelta(m_car_data2[tempPlayerIndex].m_bestLapTime - temp_FastestLapTime);
                        windowTab.lb_S1_YourVeryBest.Content = timeFormatS(temp_bestS1R[tempPlayerIndex]);
                        windowTab.lb_S1_YourVeryBestDiff.Content = timeFormatDelta(temp_bestS1R[tempPlayerIndex] - temp_verybestS1R);
                        windowTab.lb_S2_YourVeryBest.Content = timeFormatS(temp_bestS2R[tempPlayerIndex]);
                        windowTab.lb_S2_YourVeryBestDiff.Content = timeFormatDelta(temp_bestS2R[tempPlayerIndex] - temp_verybestS2R);
                        windowTab.lb_S3_YourVeryBest.Content = timeFormatS(temp_bestS3R[tempPlayerIndex]);
                        windowTab.lb_S3_YourVeryBestDiff.Content = timeFormatDelta(temp_bestS3R[tempPlayerIndex] - temp_verybestS3R);

                        // The forecast rows use samples 1 to 7 and the icons samples 0 to 7, so
                        // m_weatherForecastSample must hold at least eight entries.
                        windowTab.lb_WeatherTime1.Content = m_weatherForecastSample[1].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime2.Content = m_weatherForecastSample[2].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime3.Content = m_weatherForecastSample[3].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime4.Content = m_weatherForecastSample[4].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime5.Content = m_weatherForecastSample[5].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime6.Content = m_weatherForecastSample[6].m_timeOffset.ToString() + " min";
                        windowTab.lb_WeatherTime7.Content = m_weatherForecastSample[7].m_timeOffset.ToString() + " min";


                        windowTab.iconWeather0.Kind = weatherSelect(m_weatherForecastSample[0].m_weather);
                        windowTab.iconWeather1.Kind = weatherSelect(m_weatherForecastSample[1].m_weather);
                        windowTab.iconWeather2.Kind = weatherSelect(m_weatherForecastSample[2].m_weather);
                        windowTab.iconWeather3.Kind = weatherSelect(m_weatherForecastSample[3].m_weather);
                        windowTab.iconWeather4.Kind = weatherSelect(m_weatherForecastSample[4].m_weather);
                        windowTab.iconWeather5.Kind = weatherSelect(m_weatherForecastSample[5].m_weather);
                        windowTab.iconWeather6.Kind = weatherSelect(m_weatherForecastSample[6].m_weather);
                        windowTab.iconWeather7.Kind = weatherSelect(m_weatherForecastSample[7].m_weather);
                        // Icons 3 to 7 are first made visible in white; the row checks below hide
                        // those that do not apply.
                        windowTab.iconWeather7.Foreground = Brushes.White;
                        windowTab.iconWeather6.Foreground = Brushes.White;
                        windowTab.iconWeather5.Foreground = Brushes.White;
                        windowTab.iconWeather4.Foreground = Brushes.White;
                        windowTab.iconWeather3.Foreground = Brushes.White;

                        windowTab.lb_WeatherAcc1.Content = m_weatherForecastSample[1].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc2.Content = m_weatherForecastSample[2].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc3.Content = m_weatherForecastSample[3].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc4.Content = m_weatherForecastSample[4].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc5.Content = m_weatherForecastSample[5].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc6.Content = m_weatherForecastSample[6].m_rainPercentage.ToString() + "%";
                        windowTab.lb_WeatherAcc7.Content = m_weatherForecastSample[7].m_rainPercentage.ToString() + "%";

                        // Row 0 shows the current track and air temperature; rows 1 to 7 show the
                        // forecast samples.
                        windowTab.lb_temp0.Content = m_trackTemperature.ToString() + "°C / " + m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp1.Content = m_weatherForecastSample[1].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[1].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp2.Content = m_weatherForecastSample[2].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[2].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp3.Content = m_weatherForecastSample[3].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[3].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp4.Content = m_weatherForecastSample[4].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[4].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp5.Content = m_weatherForecastSample[5].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[5].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp6.Content = m_weatherForecastSample[6].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[6].m_airTemperature.ToString() + "°C";
                        windowTab.lb_temp7.Content = m_weatherForecastSample[7].m_trackTemperature.ToString() + "°C / " + m_weatherForecastSample[7].m_airTemperature.ToString() + "°C";

                        //Some row are not used, so hide it
                        if (m_numWeatherForecastSamples < 7 || m_weatherForecastSample[7].m_timeOffset == 0 || weatherArraySession2 < 7)
                        {
                            // Row 7 is blanked when fewer than 7 samples exist, its offset is 0,
                            // or weatherArraySession2 is below 7.
                            windowTab.lb_WeatherTime7.Content = "";
                            windowTab.lb_temp7.Content = "";
                            windowTab.iconWeather7.Foreground = Brushes.Transparent;
                            windowTab.lb_WeatherAcc7.Content = "";
                        }
                        // Rows 6, 5 and 4 follow the same rule with their own number: fewer
                        // samples than the row number, a zero offset, or weatherArraySession2
                        // below that number hides the row. Row 3 uses <= on the sample count
                        // instead. Example: with 5 samples, weatherArraySession2 7 and non-zero
                        // offsets, rows 1 to 5 stay visible and rows 6 and 7 are blanked.
                        if (m_numWeatherForecastSamples < 6 || m_weatherForecastSample[6].m_timeOffset == 0 || weatherArraySession2 < 6)
                        {
                            windowTab.lb_WeatherTime6.Content = "";
                            windowTab.lb_temp6.Content = "";
                            windowTab.iconWeather6.Foreground = Brushes.Transparent;
                            windowTab.lb_WeatherAcc6.Content = "";
                        }
                        if (m_numWeatherForecastSamples < 5 || m_weatherForecastSample[5].m_timeOffset == 0 || weatherArraySession2 < 5)
                        {
                            windowTab.lb_WeatherTime5.Content = "";
                            windowTab.lb_temp5.Content = "";
                            windowTab.iconWeather5.Foreground = Brushes.Transparent;
                            windowTab.lb_WeatherAcc5.Content = "";
                        }
                        if (m_numWeatherForecastSamples < 4 || m_weatherForecastSample[4].m_timeOffset == 0 || weatherArraySession2 < 4)
                        {
                            windowTab.lb_WeatherTime4.Content = "";
                            windowTab.lb_temp4.Content = "";
                            windowTab.iconWeather4.Foreground = Brushes.Transparent;
                            windowTab.lb_WeatherAcc4.Content = "";
                        }
                        if (m_numWeatherForecastSamples <= 3 || m_weatherForecastSample[3].m_timeOffset == 0 || weatherArraySession2 < 3)
                        {
                            windowTab.lb_WeatherTime3.Content = "";
                            windowTab.lb_temp3.Content = "";
                            windowTab.iconWeather3.Foreground = Brushes.Transparent;
                            windowTab.lb_WeatherAcc3.Content = "";
                        }

                        // The next-session block shows three icons from samples
                        // weatherArraySession2, +1 and +2 with that sample's session name. It is
                        // shown when weatherArraySession2 is above 0 and differs from the sample
                        // count, and the two samples after it are read as well.
                        if (weatherArraySession2 > 0 && weatherArraySession2 != m_numWeatherForecastSamples)
                        {
                            windowTab.lb_WeatherSession.Content = mSession2[m_weatherForecastSample[weatherArraySession2].m_sessionType];
                            windowTab.iconWeather8.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2].m_weather);
                            windowTab.iconWeather9.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2 + 1].m_weather);
                            windowTab.iconWeather10.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession2 + 2].m_weather);
                            windowTab.iconWeather8.Foreground = Brushes.White;
                            windowTab.iconWeather9.Foreground = Brushes.White;
                            windowTab.iconWeather10.Foreground = Brushes.White;
                        }
                        else
                        {
                            windowTab.lb_WeatherSession.Content = "";
                            windowTab.iconWeather8.Foreground = Brushes.Transparent;
                            windowTab.iconWeather9.Foreground = Brushes.Transparent;
                            windowTab.iconWeather10.Foreground = Brushes.Transparent;
                        }
                        // The following sessions use the same layout with their own start index;
                        // an index of 0 hides the block.
                        if (weatherArraySession3 > 0)
                        {
                            windowTab.lb_WeatherSession2.Content = mSession2[m_weatherForecastSample[weatherArraySession3].m_sessionType];
                            windowTab.iconWeather11.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3].m_weather);
                            windowTab.iconWeather12.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3 + 1].m_weather);
                            windowTab.iconWeather13.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession3 + 2].m_weather);
                            windowTab.iconWeather11.Foreground = Brushes.White;
                            windowTab.iconWeather12.Foreground = Brushes.White;
                            windowTab.iconWeather13.Foreground = Brushes.White;
                        }
                        else
                        {
                            windowTab.lb_WeatherSession2.Content = "";
                            windowTab.iconWeather11.Foreground = Brushes.Transparent;
                            windowTab.iconWeather12.Foreground = Brushes.Transparent;
                            windowTab.iconWeather13.Foreground = Brushes.Transparent;
                        }
                        if (weatherArraySession4 > 0)
                        {
                            windowTab.lb_WeatherSession3.Content = mSession2[m_weatherForecastSample[weatherArraySession4].m_sessionType];
                            windowTab.iconWeather14.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4].m_weather);
                            windowTab.iconWeather15.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4 + 1].m_weather);
                            windowTab.iconWeather16.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession4 + 2].m_weather);
                            windowTab.iconWeather14.Foreground = Brushes.White;
                            windowTab.iconWeather15.Foreground = Brushes.White;
                            windowTab.iconWeather16.Foreground = Brushes.White;
                        }
                        else
                        {
                            windowTab.lb_WeatherSession3.Content = "";
                            windowTab.iconWeather14.Foreground = Brushes.Transparent;
                            windowTab.iconWeather15.Foreground = Brushes.Transparent;
                            windowTab.iconWeather16.Foreground = Brushes.Transparent;
                        }
                        if (weatherArraySession5 > 0)
                        {
                            windowTab.lb_WeatherSession4.Content = mSession2[m_weatherForecastSample[weatherArraySession5].m_sessionType];
                            windowTab.iconWeather17.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5].m_weather);
                            windowTab.iconWeather18.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5 + 1].m_weather);
                            windowTab.iconWeather19.Kind = weatherSelect(m_weatherForecastSample[weatherArraySession5 + 2].m_weather);
                            windowTab.iconWeather17.Foreground = Brushes.White;
                            windowTab.iconWeather18.Foreground = Brushes.White;
                            windowTab.iconWeather19.Foreground = Brushes.White;
                        }
                        else
                        {
                            windowTab.lb_WeatherSession4.Content = "";
                            windowTab.iconWeather17.Foreground = Brushes.Transparent;
                            windowTab.iconWeather18.Foreground = Brushes.Transparent;
                            windowTab.iconWeather19.Foreground = Brushes.Transparent;
                        }

                        // The nine race-time icons take their kinds from weatherRaceTime0 to
                        // weatherRaceTime8 cast to byte; only the first three get a foreground
                        // here.
                        windowTab.iconWeather20.Foreground = Brushes.White;
                        windowTab.iconWeather21.Foreground = Brushes.White;
                        windowTab.iconWeather22.Foreground = Brushes.White;
                        windowTab.iconWeather20.Kind = weatherSelect((byte)weatherRaceTime0);
                        windowTab.iconWeather21.Kind = weatherSelect((byte)weatherRaceTime1);
                        windowTab.iconWeather22.Kind = weatherSelect((byte)weatherRaceTime2);
                        windowTab.iconWeather23.Kind = weatherSelect((byte)weatherRaceTime3);
                        windowTab.iconWeather24.Kind = weatherSelect((byte)weatherRaceTime4);
                        windowTab.iconWeather25.Kind = weatherSelect((byte)weatherRaceTime5);
                        windowTab.iconWeather26.Kind = weatherSelect((byte)weatherRaceTime6);
                        windowTab.iconWeather27.Kind = weatherSelect((byte)weatherRaceTime7);
                        windowTab.iconWeather28.Kind = weatherSelect((byte)weatherRaceTime8);


                        //Radio
                        if (windowTab.tab_info.SelectedIndex == 0)
                        {
                            // While page 0 is shown, the radio list is kept scrolled to the newest
                            // entry.
                            windowTab.lb_radioMsg.SelectedIndex = windowTab.lb_radioMsg.Items.Count - 1;
                            windowTab.lb_radioMsg.ScrollIntoView(windowTab.lb_radioMsg.SelectedItem);
                        }

                        //Setup
                        if (windowTab.tab_info.SelectedIndex == 6)
                        {
                            // Page 6 of the tab shows the setup and is only refreshed while it is
                            // selected.
                            UpdateWindowTabSetup(tempPlayerIndex);
                        }
                        // A button press switches the tab to the page in displayTabCycle,
                        // refreshes it and clears the flag; nowhere else in this method is
                        // triggerButton2 cleared.
                        if (triggerButton2)
                        {
                            windowTab.tab_info.SelectedIndex = displayTabCycle;
                            if (windowTab.tab_info.SelectedIndex == 0)
                            {
                                windowTab.lb_radioMsg.SelectedIndex = windowTab.lb_radioMsg.Items.Count - 1;
                                windowTab.lb_radioMsg.ScrollIntoView(windowTab.lb_radioMsg.SelectedItem);
                            }
                            windowTab.UpdateTab();
                            triggerButton2 = false;
                        }
                        // triggerTabStat requests one tab refresh and is cleared afterwards.
                        if (triggerTabStat)
                        {
                            windowTab.UpdateTab();
                            triggerTabStat = false;
                        }

                    }

                    // The vehicle-status charts get a point when counterUDP is also a multiple of
                    // pVehicleStatusTask; since this sits inside the 11-packet block,
                    // pVehicleStatusTask 2 gives a point every 22 packets. The task value must not
                    // be 0.
                    if (counterUDP % pVehicleStatusTask == 0 && pVehicleStatus)
                    {
                        
                        // myChart_cnt counts the points in the window; when it passes 50 the
                        // oldest point of every series is removed and the count returns to 50, so
                        // each chart shows the last 50 samples. The count checks keep RemoveAt
                        // from running on an empty series.
                        myChart_cnt = myChart_cnt + 1;
                        windowVehicleStatus.SeriesCollection1[0].Values.Add((double)m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1);
                        windowVehicleStatus.SeriesCollection1[1].Values.Add((double)m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2);
                        windowVehicleStatus.SeriesCollection1[2].Values.Add((double)m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3);
                        windowVehicleStatus.SeriesCollection1[3].Values.Add((double)m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4);
                        windowVehicleStatus.SeriesCollection2[0].Values.Add((double)m_car_data6[tempPlayerIndex].m_engineTemperature);
                        windowVehicleStatus.SeriesCollection2[1].Values.Add((double)m_wheelSlip1);
                        windowVehicleStatus.SeriesCollection2[2].Values.Add((double)m_wheelSlip2);
                        windowVehicleStatus.SeriesCollection2[3].Values.Add((double)m_wheelSlip3);
                        windowVehicleStatus.SeriesCollection2[4].Values.Add((double)m_wheelSlip4);



                        if (myChart_cnt > 50)
                        {
                            myChart_cnt = myChart_cnt - 1;
                            if (windowVehicleStatus.SeriesCollection1[0].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection1[0].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection1[1].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection1[1].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection1[2].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection1[2].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection1[3].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection1[3].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection2[0].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection2[0].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection2[1].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection2[1].Values.RemoveAt(0);

                            }
                            if (windowVehicleStatus.SeriesCollection2[2].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection2[2].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection2[3].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection2[3].Values.RemoveAt(0);
                            }
                            if (windowVehicleStatus.SeriesCollection2[4].Values.Count > 0)
                            {
                                windowVehicleStatus.SeriesCollection2[4].Values.RemoveAt(0);
                            }

                        }
                        // Both charts are redrawn after the add and the possible removal.
                        windowVehicleStatus.MyChart1.Update();
                        windowVehicleStatus.MyChart2.Update();
                    }
                    // The stream window is updated only while the player has a position, since its
                    // gap and front-car parts depend on it.
                    if (pStreamWindow && m_car_data2[tempPlayerIndex].m_carPosition > 0)
                    {
                        // The corner order in the car arrays is 1 rear left, 2 rear right, 3 front
                        // left, 4 front right; every brake, tyre and wear display in this method
                        // maps them the same way.
                        windowStream.rec_wStream_FL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
                        windowStream.rec_wStream_FR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
                        windowStream.rec_wStream_RL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
                        windowStream.rec_wStream_RR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));

                        // Each tyre's colour uses the larger of wear and damage, while the label
                        // shows wear only, so a damaged tyre can look worse than its wear number.
                        float tempTyreWear1 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear1, m_car_data10[tempPlayerIndex].m_tyresDamage1);
                        float tempTyreWear2 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear2, m_car_data10[tempPlayerIndex].m_tyresDamage2);
                        float tempTyreWear3 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear3, m_car_data10[tempPlayerIndex].m_tyresDamage3);
                        float tempTyreWear4 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear4, m_car_data10[tempPlayerIndex].m_tyresDamage4);

                        // With public telemetry (m_yourTelemetry 1) the real wing damage and wear
                        // are shown; without it, estimated wear is shown when an average for the
                        // current compound exists, and otherwise the fields are blanked.
                        if (m_car_data4[tempPlayerIndex].m_yourTelemetry == 1)
                        {

                            windowStream.lb_wStream_FLW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString("0") + "%";
                            windowStream.lb_wStream_FRW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString("0") + "%";
                            windowStream.rec_wStream_FLW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontLeftWingDamage, 100));
                            windowStream.rec_wStream_FRW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontRightWingDamage, 100));

                            windowStream.lb_wStream_FL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear3.ToString("0") + "%";
                            windowStream.lb_wStream_FR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear4.ToString("0") + "%";
                            windowStream.lb_wStream_RL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear1.ToString("0") + "%";
                            windowStream.lb_wStream_RR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear2.ToString("0") + "%";
                            windowStream.rec_wStream_FL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear3, 100));
                            windowStream.rec_wStream_FR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear4, 100));
                            windowStream.rec_wStream_RL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear1, 100));
                            windowStream.rec_wStream_RR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear2, 100));

                            windowStream.lb_wStream_Est.Content = "";
                        }
                        else if (data_tyreWearAvrg1[m_car_data7[tempPlayerIndex].m_tyreVisualCompound] > 0)
                        {
                            windowStream.lb_wStream_FLW_Damage.Content = "";
                            windowStream.lb_wStream_FRW_Damage.Content = "";
                            windowStream.rec_wStream_FLW_Damage.Fill = Brushes.Transparent;
                            windowStream.rec_wStream_FRW_Damage.Fill = Brushes.Transparent;

                            // TyreWearEstimation fills the m_tyresWearEst fields for this car
                            // before they are read.
                            TyreWearEstimation((byte)tempPlayerIndex);
                            windowStream.lb_wStream_FL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWearEst3.ToString("0") + "%";
                            windowStream.lb_wStream_FR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWearEst4.ToString("0") + "%";
                            windowStream.lb_wStream_RL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWearEst1.ToString("0") + "%";
                            windowStream.lb_wStream_RR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWearEst2.ToString("0") + "%";
                            windowStream.rec_wStream_FL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_tyresWearEst3, 100));
                            windowStream.rec_wStream_FR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_tyresWearEst4, 100));
                            windowStream.rec_wStream_RL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_tyresWearEst1, 100));
                            windowStream.rec_wStream_RR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_tyresWearEst2, 100));

                            windowStream.lb_wStream_Est.Content = "(Values are estimated)";
                        }
                        else
                        {
                            windowStream.lb_wStream_FLW_Damage.Content = "";
                            windowStream.lb_wStream_FRW_Damage.Content = "";
                            windowStream.rec_wStream_FLW_Damage.Fill = Brushes.Transparent;
                            windowStream.rec_wStream_FRW_Damage.Fill = Brushes.Transparent;
                            windowStream.lb_wStream_FL_tyreWear.Content = "";
                            windowStream.lb_wStream_FR_tyreWear.Content = "";
                            windowStream.lb_wStream_RL_tyreWear.Content = "";
                            windowStream.lb_wStream_RR_tyreWear.Content = "";
                            windowStream.rec_wStream_FL_TyreWear.Fill = Brushes.Transparent;
                            windowStream.rec_wStream_FR_TyreWear.Fill = Brushes.Transparent;
                            windowStream.rec_wStream_RL_TyreWear.Fill = Brushes.Transparent;
                            windowStream.rec_wStream_RR_TyreWear.Fill = Brushes.Transparent;
                            windowStream.lb_wStream_Est.Content = "";
                        }

                        // A new BitmapImage of the current visual compound is built on each
                        // refresh with the BeginInit and EndInit pattern.
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.UriSource = mTyreImg[m_car_data7[tempPlayerIndex].m_tyreVisualCompound];
                        bitmapImage.EndInit();
                        windowStream.Im_wStream_TyreType.Source = bitmapImage;
                        windowStream.lb_wStream_TyreType.Content = mTyreLong[m_car_data7[tempPlayerIndex].m_tyreVisualCompound].ToUpper();
                        windowStream.lb_wStream_TyreLaps.Content = m_car_data7[tempPlayerIndex].m_tyresAgeLaps.ToString() + " LAPS";

                        // The "battle for" position is one place ahead of the player, so P1 shows
                        // "P0".
                        windowStream.lb_wStream_battleFor.Content = "P" + (m_car_data2[tempPlayerIndex].m_carPosition - 1).ToString("0");

                        if (m_car_data2[tempPlayerIndex].m_carPosition > 0)
                        {
                            // timeFormatTimeDiff2 formats the player's m_timeDistance value as the
                            // interval.
                            windowStream.lb_wStream_intervalTime.Content = timeFormatTimeDiff2(m_car_data2[tempPlayerIndex].m_timeDistance);
                        }
                        else
                        {
                            windowStream.lb_wStream_intervalTime.Content = "";
                        }

                        // The gap is compared with the last different value: a larger gap turns
                        // the interval and dots red, a smaller one light green, and the stored
                        // value is updated only on a change. gapGrowing makes each animation start
                        // once per change of direction instead of on every pass.
                        if (m_car_data2[tempPlayerIndex].m_timeDistance > m_car_data2[tempPlayerIndex].m_timeDistance_old)
                        {
                            m_car_data2[tempPlayerIndex].m_timeDistance_old = m_car_data2[tempPlayerIndex].m_timeDistance;
                            windowStream.lb_wStream_intervalTime.Foreground = Brushes.Red;
                            windowStream.lb_wStream_FrontDots.Foreground = Brushes.Red;
                            windowStream.lb_wStream_BehindDots.Foreground = Brushes.Red;
                            if (!windowStream.gapGrowing)
                            {
                                windowStream.BattleAnimNegative();
                            }
                        }
                        if (m_car_data2[tempPlayerIndex].m_timeDistance < m_car_data2[tempPlayerIndex].m_timeDistance_old)
                        {
                            m_car_data2[tempPlayerIndex].m_timeDistance_old = m_car_data2[tempPlayerIndex].m_timeDistance;
                            windowStream.lb_wStream_intervalTime.Foreground = Brushes.LightGreen;
                            windowStream.lb_wStream_FrontDots.Foreground = Brushes.LightGreen;
                            windowStream.lb_wStream_BehindDots.Foreground = Brushes.LightGreen;

                            if (windowStream.gapGrowing)
                            {
                                windowStream.BattleAnimPositive();
                            }
                        }

                        // The car ahead is m_Platz[position - 1]; its tyre colour, team name and
                        // team colour go on the front side and the player's on the behind side.
                        if (m_car_data2[tempPlayerIndex].m_carPosition > 0)
                        {
                            windowStream.cir_wStream_FrontFrontTyres.Stroke = colorTyreBrushes[m_car_data7[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition - 1]].m_tyreVisualCompound];
                            windowStream.cir_wStream_FrontRearTyres.Stroke = colorTyreBrushes[m_car_data7[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition - 1]].m_tyreVisualCompound];
                            windowStream.cir_wStream_BehindFrontTyres.Stroke = colorTyreBrushes[m_car_data7[tempPlayerIndex].m_tyreVisualCompound];
                            windowStream.cir_wStream_BehindRearTyres.Stroke = colorTyreBrushes[m_car_data7[tempPlayerIndex].m_tyreVisualCompound];
                            windowStream.cir_wStream_FrontTeam.Content = mTeam[(int)m_car_data4[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition - 1]].m_teamId];
                            windowStream.cir_wStream_RearTeam.Content = mTeam[(int)m_car_data4[tempPlayerIndex].m_teamId];
                            windowStream.pol_DriverFront.Fill = teamColorsArray[(int)m_car_data4[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition - 1]].m_teamId];
                            windowStream.pol_DriverBehind.Fill = teamColorsArray[(int)m_car_data4[tempPlayerIndex].m_teamId];

                        }

                        // A DRS animation starts only when the window's state flag differs from
                        // the car's DRS value, so each change fires one animation.
                        if (m_car_data6[tempPlayerIndex].m_drs == 1)
                        {
                            if (!windowStream.DRSBehindOn)
                            {
                                windowStream.BattleAnimBehindDRS_On();
                            }
                        }
                        else
                        {
                            if (windowStream.DRSBehindOn)
                            {
                                windowStream.BattleAnimBehindDRS_Off();
                            }
                        }

                        // The DRS value of the car ahead is found through the same
                        // m_Platz[position - 1] mapping.
                        if ((m_car_data6[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition - 1]].m_drs == 1))
                        {
                            if (!windowStream.DRSFrontOn)
                            {
                                windowStream.BattleAnimFrontDRS_On();
                            }
                        }
                        else
                        {
                            if (windowStream.DRSFrontOn)
                            {
                                windowStream.BattleAnimFrontDRS_Off();
                            }
                        }

                        windowStream.wStream_iconWeather0.Kind = weatherSelect(m_weatherForecastSample[0].m_weather);
                        windowStream.wStream_iconWeather1.Kind = weatherSelect(m_weatherForecastSample[1].m_weather);
                        windowStream.wStream_iconWeather2.Kind = weatherSelect(m_weatherForecastSample[2].m_weather);
                        windowStream.wStream_iconWeather3.Kind = weatherSelect(m_weatherForecastSample[3].m_weather);
                        // Weather icon colours come from weatherColorsArray indexed by the weather
                        // value, so it needs an entry for every weather code.
                        windowStream.wStream_iconWeather0.Foreground = weatherColorsArray[m_weatherForecastSample[0].m_weather];
                        windowStream.wStream_iconWeather1.Foreground = weatherColorsArray[m_weatherForecastSample[1].m_weather];
                        windowStream.wStream_iconWeather2.Foreground = weatherColorsArray[m_weatherForecastSample[2].m_weather];
                        windowStream.wStream_iconWeather3.Foreground = weatherColorsArray[m_weatherForecastSample[3].m_weather];

                        windowStream.wStream_currTempC.Content = m_airTemperature.ToString() + "°C";
                        // Fahrenheit is Celsius * 1.8 + 32: 25 °C gives 77 °F, and the "00" format
                        // pads 5 °F to "05".
                        windowStream.wStream_currTempF.Content = ((m_airTemperature * 1.8) + 32).ToString("00") + "°F";
                        windowStream.wStream_currTrackTempC.Content = m_trackTemperature.ToString() + "°C";
                        windowStream.wStream_currTrackTempF.Content = ((m_trackTemperature * 1.8) + 32).ToString("00")  + "°F";
                        windowStream.wStream_tempC1.Content = m_weatherForecastSample[1].m_airTemperature.ToString() + "°C";
                        windowStream.wStream_tempC2.Content = m_weatherForecastSample[2].m_airTemperature.ToString() + "°C";
                        windowStream.wStream_tempC3.Content = m_weatherForecastSample[3].m_airTemperature.ToString() + "°C";
                        windowStream.wStream_tempF1.Content = ((m_weatherForecastSample[1].m_airTemperature * 1.8) + 32).ToString("00") + "°F";
                        windowStream.wStream_tempF2.Content = ((m_weatherForecastSample[2].m_airTemperature * 1.8) + 32).ToString("00") + "°F";
                        windowStream.wStream_tempF3.Content = ((m_weatherForecastSample[3].m_airTemperature * 1.8) + 32).ToString("00") + "°F";

                    }


                    // Shared section for the vehicle-status window and the tab; the laps-to-go
                    // value is computed once and used by both.
                    if (pVehicleStatus || pTab)
                    {
                        double tyreLapsToGo = 0;

                        // m_car_data_lap_old serves as the last completed lap. Laps left on the
                        // tyres are (tyreThres1 - wear recorded at that lap) / wear of the last
                        // lap. Example: threshold 70, wear 40 and 3 per lap give 10 laps; without
                        // a positive last-lap wear the value stays 0 and "calculating..." is
                        // shown.
                        int tempLapNumNoLap = m_car_data2[tempPlayerIndex].m_car_data_lap_old;
                        if (tempLapNumNoLap > 0)
                        {
                            if (m_car_data10[tempPlayerIndex].tyreWearLastLap > 0)
                            {
                                tyreLapsToGo = (tyreThres1 - (data_tyresWear[tempPlayerIndex, tempLapNumNoLap - 1])) / m_car_data10[tempPlayerIndex].tyreWearLastLap;
                            }
                        }

                        if (pVehicleStatus)
                        {
                            // The status rectangle's colour comes from colorFiaFlags indexed by
                            // the car's FIA flag value.
                            windowVehicleStatus.RecTrackStatus.Fill = new SolidColorBrush(colorFiaFlags[(int)m_car_data7[tempPlayerIndex].m_vehicleFiaFlags]);

                            // The safety-car delta is shown with one decimal, and the status text
                            // is "SC" for status 1 and "VSC" for status 2.
                            if (m_safetyCarStatus > 0)
                            {
                                windowVehicleStatus.LbDeltaSc.Content = m_car_data2[tempPlayerIndex].m_safetyCarDelta.ToString("0.#") + " secs";
                                if (m_safetyCarStatus == 1)
                                {
                                    windowVehicleStatus.LbTrackStatus.Content = "SC";
                                }
                                if (m_safetyCarStatus == 2)
                                {
                                    windowVehicleStatus.LbTrackStatus.Content = "VSC";
                                }
                            }
                            else
                            {
                                windowVehicleStatus.LbDeltaSc.Content = "";
                                windowVehicleStatus.LbTrackStatus.Content = "";
                            }

                            // DRS colour: blue while DRS is allowed, else green while it is open,
                            // else grey; a DRS fault then turns it red over any of these.
                            if (m_car_data7[tempPlayerIndex].m_drsAllowed == 1)
                            {
                                windowVehicleStatus.RecDrs.Fill = new SolidColorBrush(Colors.Blue);
                            }
                            else
                            {
                                if (m_car_data6[tempPlayerIndex].m_drs == 1)
                                {
                                    windowVehicleStatus.RecDrs.Fill = new SolidColorBrush(Colors.Green);
                                }
                                else
                                {
                                    windowVehicleStatus.RecDrs.Fill = new SolidColorBrush(Colors.DarkGray);
                                }
                            }

                            if (m_car_data10[tempPlayerIndex].m_drsFault == 1)
                            {
                                windowVehicleStatus.RecDrs.Fill = new SolidColorBrush(Colors.Red);
                            }



                            if (m_car_data7[tempPlayerIndex].m_pitLimiterStatus == 1)
                            {
                                windowVehicleStatus.RecPit.Fill = new SolidColorBrush(Colors.Blue);
                            }
                            else
                            {
                                windowVehicleStatus.RecPit.Fill = new SolidColorBrush(Colors.DarkGray);
                            }

                            // Fuel mix and ERS mode colours come from arrays indexed by those
                            // values; the fuel mix is shown one higher than stored, so a stored 0
                            // shows as "FUEL(1)".
                            windowVehicleStatus.RecFuelMix.Fill = new SolidColorBrush(colorFuelMix[m_car_data7[tempPlayerIndex].m_fuelMix]);
                            windowVehicleStatus.RecErs.Fill = new SolidColorBrush(colorERS[m_car_data7[tempPlayerIndex].m_ersDeployMode]);
                            windowVehicleStatus.LbErs.Content = "ERS(" + m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString() + ")";
                            windowVehicleStatus.LbFuelMix.Content = "FUEL(" + (m_car_data7[tempPlayerIndex].m_fuelMix + 1).ToString() + ")";

                            windowVehicleStatus.LbTyreWearLastLap.Content = "Tyre wear last lap: " + m_car_data10[tempPlayerIndex].tyreWearLastLap.ToString("0.#") + "%";
                            if (tyreLapsToGo > 0)
                            {
                                // The number in brackets is the lap at which the threshold would
                                // be reached: 10 laps to go after lap 12 shows "(22)".
                                windowVehicleStatus.LbTyreLapsToGo.Content = "laps to go: " + tyreLapsToGo.ToString("0.#") + " (" + (tyreLapsToGo + tempLapNumNoLap).ToString("0") + ")";
                            }
                            else
                            {
                                windowVehicleStatus.LbTyreLapsToGo.Content = "laps to go: calculating...";
                            }

                            windowVehicleStatus.LbDriverName.Content = driverName[(int)m_driverIdAbr[tempPlayerIndex]] + " (" + m_car_data4[tempPlayerIndex].m_raceNumber.ToString() + ")";
                            windowVehicleStatus.LbWeather.Content = "Weather: " + mWeather[(int)m_weather];
                            windowVehicleStatus.LbAirTemp.Content = "Air temp: " + m_airTemperature.ToString() + "°C";
                            windowVehicleStatus.LbTrackTemp.Content = "Track temp: " + m_trackTemperature.ToString() + "°C";
                            windowVehicleStatus.LbFuel.Content = "Fuel in tank: " + m_car_data7[tempPlayerIndex].m_fuelInTank.ToString("0.#") + " kg";
                            if (m_car_data7[tempPlayerIndex].fuelConsLastLap > 0)
                            {
                                windowVehicleStatus.LbFuelLastLap.Content = "Fuel last lap: " + m_car_data7[tempPlayerIndex].fuelConsLastLap.ToString("#0.##") + " l";

                            }
                            else
                            {
                                windowVehicleStatus.LbFuelLastLap.Content = "Fuel last lap: --.- l";
                            }




                            windowVehicleStatus.LbExtraFuel.Content = m_car_data7[tempPlayerIndex].m_fuelRemainingLaps.ToString("0.#") + " Laps";
                            // ERS energies arrive in joules and are shown in kJ, divided by 1000.
                            windowVehicleStatus.LbErsmguk.Content = "ERS MGU-K: " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUK / 1000.0).ToString("0") + " kJ";
                            windowVehicleStatus.LbErsmguh.Content = "ERS MGU-H: " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUH / 1000.0).ToString("0") + " kJ";
                            windowVehicleStatus.LbErsd.Content = "ERS Deployed: " + (m_car_data7[tempPlayerIndex].m_ersDeployedThisLap / 1000.0).ToString("0") + " kJ";
                            // Stored energy as a share of 4,000,000 J: dividing joules by 40000
                            // equals dividing by 4,000,000 and multiplying by 100, so 2,000,000 J
                            // shows "2000 kJ (50.0 %)".
                            windowVehicleStatus.LbErss.Content = "ERS Stored: " + (m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 1000.0).ToString("0") + " kJ (" + (m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 40000.0).ToString("##0.0") + " %)";
                            windowVehicleStatus.LbFlTempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature3.ToString("0") + "°C";
                            windowVehicleStatus.LbFrTempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature4.ToString("0") + "°C";
                            windowVehicleStatus.LbRlTempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature1.ToString("0") + "°C";
                            windowVehicleStatus.LbRrTempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature2.ToString("0") + "°C";
                            // Brake temperatures are coloured through GetColorForTValue with 1100,
                            // tyre temperatures below with 120; icons and rectangles share the
                            // same colour.
                            windowVehicleStatus.IcFlTempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
                            windowVehicleStatus.IcFrTempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
                            windowVehicleStatus.IcRlTempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
                            windowVehicleStatus.IcRrTempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));

                            windowVehicleStatus.RecFlBrake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
                            windowVehicleStatus.RecFrBrake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
                            windowVehicleStatus.RecRlBrake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
                            windowVehicleStatus.RecRrBrake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));

                            windowVehicleStatus.LbFlTempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3.ToString("0") + "°C";
                            windowVehicleStatus.LbFrTempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4.ToString("0") + "°C";
                            windowVehicleStatus.LbRlTempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1.ToString("0") + "°C";
                            windowVehicleStatus.LbRrTempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2.ToString("0") + "°C";
                            windowVehicleStatus.IcFlTempInner.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 120));
                            windowVehicleStatus.IcFrTempInner.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 120));
                            windowVehicleStatus.IcRlTempInner.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 120));
                            windowVehicleStatus.IcRrTempInner.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 120));

                            windowVehicleStatus.LbFlTempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3.ToString("0") + "°C";
                            windowVehicleStatus.LbFrTempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4.ToString("0") + "°C";
                            windowVehicleStatus.LbRlTempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1.ToString("0") + "°C";
                            windowVehicleStatus.LbRrTempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2.ToString("0") + "°C";
                            windowVehicleStatus.IcFlTempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3, 120));
                            windowVehicleStatus.IcFrTempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4, 120));
                            windowVehicleStatus.IcRlTempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1, 120));
                            windowVehicleStatus.IcRrTempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2, 120));

                            windowVehicleStatus.LbEngineTemp.Content = m_car_data6[tempPlayerIndex].m_engineTemperature.ToString("0") + "°C";

                            // Tyre damage, wear, engine wear and component damage are shown only
                            // for packet format 2021.
                            if (m_packetFormat == 2021)
                            {
                                float tempTyreWear1 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear1, m_car_data10[tempPlayerIndex].m_tyresDamage1);
                                float tempTyreWear2 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear2, m_car_data10[tempPlayerIndex].m_tyresDamage2);
                                float tempTyreWear3 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear3, m_car_data10[tempPlayerIndex].m_tyresDamage3);
                                float tempTyreWear4 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear4, m_car_data10[tempPlayerIndex].m_tyresDamage4);
                                // A yellow icon marks any tyre with damage above 0; otherwise the
                                // icon is transparent.
                                if (m_car_data10[tempPlayerIndex].m_tyresDamage4 > 0)
                                {
                                    windowVehicleStatus.IcFrTyreDamage.Foreground = Brushes.Yellow;
                                }
                                else
                                {
                                    windowVehicleStatus.IcFrTyreDamage.Foreground = Brushes.Transparent;
                                }
                                if (m_car_data10[tempPlayerIndex].m_tyresDamage3 > 0)
                                {
                                    windowVehicleStatus.IcFlTyreDamage.Foreground = Brushes.Yellow;
                                }
                                else
                                {
                                    windowVehicleStatus.IcFlTyreDamage.Foreground = Brushes.Transparent;
                                }
                                if (m_car_data10[tempPlayerIndex].m_tyresDamage2 > 0)
                                {
                                    windowVehicleStatus.IcRrTyreDamage.Foreground = Brushes.Yellow;
                                }
                                else
                                {
                                    windowVehicleStatus.IcRrTyreDamage.Foreground = Brushes.Transparent;
                                }
                                if (m_car_data10[tempPlayerIndex].m_tyresDamage1 > 0)
                                {
                                    windowVehicleStatus.IcRlTyreDamage.Foreground = Brushes.Yellow;
                                }
                                else
                                {
                                    windowVehicleStatus.IcRlTyreDamage.Foreground = Brushes.Transparent;
                                }
                                windowVehicleStatus.LbFlTyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear3.ToString("0") + "%";
                                windowVehicleStatus.LbFrTyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear4.ToString("0") + "%";
                                windowVehicleStatus.LbRlTyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear1.ToString("0") + "%";
                                windowVehicleStatus.LbRrTyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear2.ToString("0") + "%";
                                windowVehicleStatus.RecFlTyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear3, 100));
                                windowVehicleStatus.RecFrTyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear4, 100));
                                windowVehicleStatus.RecRlTyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear1, 100));
                                windowVehicleStatus.RecRrTyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear2, 100));

                                // Engine part wear and component damage are shown as whole
                                // percentages and coloured with GetColorForValue against 100.
                                windowVehicleStatus.LbMguhWear.Content = "Engine wear MGU-H: " + m_car_data10[tempPlayerIndex].m_engineMGUHWear.ToString("0") + "%";
                                windowVehicleStatus.LbEsWear.Content = "Engine wear ES: " + m_car_data10[tempPlayerIndex].m_engineESWear.ToString("0") + "%";
                                windowVehicleStatus.LbCeWear.Content = "Engine wear CE: " + m_car_data10[tempPlayerIndex].m_engineCEWear.ToString("0") + "%";
                                windowVehicleStatus.LbIceWear.Content = "Engine wear ICE: " + m_car_data10[tempPlayerIndex].m_engineICEWear.ToString("0") + "%";
                                windowVehicleStatus.LbMgukWear.Content = "Engine wear MGU-K: " + m_car_data10[tempPlayerIndex].m_engineMGUKWear.ToString("0") + "%";
                                windowVehicleStatus.LbTcWear.Content = "Engine wear TC: " + m_car_data10[tempPlayerIndex].m_engineTCWear.ToString("0") + "%";
                                windowVehicleStatus.LbFlwDamage.Content = m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString("0") + "%";
                                windowVehicleStatus.LbFrwDamage.Content = m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString("0") + "%";
                                windowVehicleStatus.RecFlwDamage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontLeftWingDamage, 100));
                                windowVehicleStatus.RecFrwDamage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontRightWingDamage, 100));
                                windowVehicleStatus.LbRwDamage.Content = m_car_data10[tempPlayerIndex].m_rearWingDamage.ToString("0") + "%";
                                windowVehicleStatus.RecRwDamage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_rearWingDamage, 100));
                                windowVehicleStatus.LbFloorDamage.Content = m_car_data10[tempPlayerIndex].m_floorDamage.ToString("0") + "%";
                                windowVehicleStatus.LbSidepodDamage.Content = m_car_data10[tempPlayerIndex].m_sidepodDamage.ToString("0") + "%";
                                windowVehicleStatus.LbDiffuserDamage.Content = m_car_data10[tempPlayerIndex].m_diffuserDamage.ToString("0") + "%";
                                windowVehicleStatus.LbFloorDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_floorDamage, 100));
                                windowVehicleStatus.LbSidepodDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_sidepodDamage, 100));
                                windowVehicleStatus.LbDiffuserDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_diffuserDamage, 100));
                                windowVehicleStatus.LbIceDamage.Content = m_car_data10[tempPlayerIndex].m_engineDamage.ToString("0") + "%";
                                windowVehicleStatus.LbGbDamage.Content = m_car_data10[tempPlayerIndex].m_gearBoxDamage.ToString("0") + "%";
                                windowVehicleStatus.LbIceDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
                                windowVehicleStatus.LbGbDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));

                                windowVehicleStatus.RecIceDamage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
                                windowVehicleStatus.RecGearboxDamage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));



                            }

                            if (pSpeed == 1)
                            {
                                windowVehicleStatus.LbTopSpeed.Content = "Top Speed " + m_car_data6[tempPlayerIndex].top_speed.ToString("###") + " km/h";
                            }
                            else
                            {
                                windowVehicleStatus.LbTopSpeed.Content = "Top Speed " + (m_car_data6[tempPlayerIndex].top_speed * mph_factor).ToString("###") + " mph";
                            }

                            // Per-lap average inner tyre temperatures use the "###" format, which
                            // prints nothing for 0.
                            windowVehicleStatus.LbFlAvg.Content = "Tyre FL Temp Avg: " + m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap.ToString("###") + "°C";
                            windowVehicleStatus.LbFrAvg.Content = "Tyre FR Temp Avg: " + m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap.ToString("###") + "°C";
                            windowVehicleStatus.LbRlAvg.Content = "Tyre RL Temp Avg: " + m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap.ToString("###") + "°C";
                            windowVehicleStatus.LbRrAvg.Content = "Tyre RR Temp Avg: " + m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap.ToString("###") + "°C";

                            // The last lap's full-load, coasting and steering figures need a lap
                            // number above 0 and a car index below _cntRaceDriverSession. Any
                            // exception while reading them is caught and only the car index is
                            // logged, and labels not yet written keep their old text.
                            if (tempLapNum > 0 && tempPlayerIndex < _cntRaceDriverSession)
                            {
                                try
                                {
                                    windowVehicleStatus.LbFullLoad.Content = "FullLoad last Lap: " + data_fullLoad[tempPlayerIndex, tempLapNum - 1].ToString("0.00") + " %";
                                    windowVehicleStatus.LbCoasting.Content = "Coasting last Lap: " + data_coasting[tempPlayerIndex, tempLapNum - 1].ToString("0.00") + " %";
                                    windowVehicleStatus.LbKpeSteer.Content = "KPISteer last lap: " + data_KPIsteer[tempPlayerIndex, tempLapNum - 1].ToString("0");

                                    windowTab.lb_FullLoad.Content = "FullLoad last Lap: " + data_fullLoad[tempPlayerIndex, tempLapNum - 1].ToString("0.00") + " %";
                                    windowTab.lb_Coasting.Content = "Coasting last Lap: " + data_coasting[tempPlayerIndex, tempLapNum - 1].ToString("0.00") + " %";
                                    windowTab.lb_KPE_Steer.Content = "KPISteer last lap: " + data_KPIsteer[tempPlayerIndex, tempLapNum - 1].ToString("0");
                                }
                                catch
                                {
                                    SimpleDebugText(DateTime.Now.ToString() + ": tempPlayerIndex:" + tempPlayerIndex.ToString());
                                }
                            }

                            // Setup values come from m_car_data5 for the same car.
                            windowVehicleStatus.LbSetupFrontWingAero.Content = "Front Wing Aero: " + m_car_data5[tempPlayerIndex].m_frontWing.ToString();
                            windowVehicleStatus.LbSetupRearWingAero.Content = "Rear Wing Aero: " + m_car_data5[tempPlayerIndex].m_rearWing.ToString();
                            windowVehicleStatus.LbSetupDiffOnThrottle.Content = "Differential Adjustment On Throttle: " + m_car_data5[tempPlayerIndex].m_onThrottle.ToString() + "%";
                            windowVehicleStatus.LbSetupDiffOffThrottle.Content = "Differential Adjustment Off Throttle: " + m_car_data5[tempPlayerIndex].m_offThrottle.ToString() + "%";
                            windowVehicleStatus.LbSetupFrontCamber.Content = "Front Camber: " + m_car_data5[tempPlayerIndex].m_frontCamber.ToString("#0.00") + "°";
                            windowVehicleStatus.LbSetupRearCamber.Content = "Rear Camber: " + m_car_data5[tempPlayerIndex].m_rearCamber.ToString("#0.00") + "°";
                            windowVehicleStatus.LbSetupFrontToe.Content = "Front Toe: " + m_car_data5[tempPlayerIndex].m_frontToe.ToString("#0.00") + "°";
                            windowVehicleStatus.LbSetupRearToe.Content = "Rear Toe: " + m_car_data5[tempPlayerIndex].m_rearToe.ToString("#0.00") + "°";
                            windowVehicleStatus.LbSetupFrontSusp.Content = "Front Suspension: " + m_car_data5[tempPlayerIndex].m_frontSuspension.ToString();
                            windowVehicleStatus.LbSetupRearSusp.Content = "Rear Suspension: " + m_car_data5[tempPlayerIndex].m_rearSuspension.ToString();
                            windowVehicleStatus.LbSetupFrontRollBar.Content = "Front Anti-Roll Bar: " + m_car_data5[tempPlayerIndex].m_frontAntiRollBar.ToString();
                            windowVehicleStatus.LbSetupRearRollBar.Content = "Rear Anti-Roll Bar: " + m_car_data5[tempPlayerIndex].m_rearAntiRollBar.ToString();
                            windowVehicleStatus.LbSetupFrontRideHeight.Content = "Front Ride Height: " + m_car_data5[tempPlayerIndex].m_frontSuspensionHeight.ToString();
                            windowVehicleStatus.LbSetupRearRideHeight.Content = "Rear Ride Height: " + m_car_data5[tempPlayerIndex].m_rearSuspensionHeight.ToString();
                            windowVehicleStatus.LbSetupBrakePressure.Content = "Brake Pressure: " + m_car_data5[tempPlayerIndex].m_brakePressure.ToString() + "%";
                            windowVehicleStatus.LbSetupFrontBrakeBias.Content = "Front Brake Bias: " + m_car_data5[tempPlayerIndex].m_brakeBias.ToString() + "%";
                            windowVehicleStatus.LbSetupFrontRightTyrePressure.Content = "Front Right Tyre Pressure: " + m_car_data5[tempPlayerIndex].m_frontRightTyrePressure.ToString("##.0") + "psi";
                            windowVehicleStatus.LbSetupFrontLeftTyrePressure.Content = "Front Left Tyre Pressure: " + m_car_data5[tempPlayerIndex].m_frontLeftTyrePressure.ToString("##.0") + "psi";
                            windowVehicleStatus.LbSetupRearRightTyrePressure.Content = "Rear Right Tyre Pressure: " + m_car_data5[tempPlayerIndex].m_rearRightTyrePressure.ToString("##.0") + "psi";
                            windowVehicleStatus.LbSetupRearLeftTyrePressure.Content = "Rear Left Tyre Pressure: " + m_car_data5[tempPlayerIndex].m_rearLeftTyrePressure.ToString("##.0") + "psi";
                            windowVehicleStatus.LbSetupBallast.Content = "Ballast: " + m_car_data5[tempPlayerIndex].m_ballast.ToString();


                            // Both sample counts use the "##" format, so a count of 0 shows as
                            // nothing.
                            windowVehicleStatus.LbSampleCounter.Content = "Number of samples: " + m_s_TeleCnt.ToString("##") + " / " + m_zaehler[tempPlayerIndex].ToString("##");
                            windowVehicleStatus.LbSampleLap.Content = "Lap: " + m_car_data2[tempPlayerIndex].m_currentLapNum.ToString("##");
                        }



                        // Page 4 of the tab shows three driving statistics as bars for the best
                        // driver, the average and the player. For full load and steering, a value
                        // of 100 fills 65 pixels: 80 gives 52.
                        if (pTab && displayTabCycle == 4)
                        {
                            windowTab.lb_FullLoadBest.Content = data_fullLoadBest.ToString("00");
                            windowTab.lb_FullLoadAvrg.Content = data_fullLoadAvrg.ToString("00");
                            if (tempLapNum > 0)
                            {
                                windowTab.lb_FullLoadPersonal.Content = data_fullLoad[tempPlayerIndex, tempLapNum - 1].ToString("00");
                            }
                            windowTab.rec_FullLoadBest.Height = ((data_fullLoadBest / 100) * 65.0);

                            // The best value's tooltip names the car at data_fullLoadBestIdx only
                            // when a best exists.
                            if (data_fullLoadBest > 0)
                            {
                                windowTab.rec_FullLoadBest.ToolTip = "Full load Best " + driverName[(int)m_car_data4[data_fullLoadBestIdx].m_driverId] + " " + data_fullLoadBest.ToString("##.0") + "%";
                            }
                            else
                            {
                                windowTab.rec_FullLoadBest.ToolTip = "Full load Best ";
                            }

                            windowTab.rec_FullLoadAvrg.Height = ((data_fullLoadAvrg / 100) * 65.0);
                            if (tempLapNum > 0)
                            {
                                windowTab.rec_FullLoadPersonal.Height = ((data_fullLoad[tempPlayerIndex, tempLapNum - 1] / 100.0f) * 65.0);
                            }

                            windowTab.lb_CoastingBest.Content = data_coastingBest.ToString("00");
                            windowTab.lb_CoastingAvrg.Content = data_coastingAvrg.ToString("00");
                            if (tempLapNum > 0)
                            {
                                windowTab.lb_CoastingPersonal.Content = data_coasting[tempPlayerIndex, tempLapNum - 1].ToString("00");
                            }

                            // Coasting bars are scaled to the larger of the average and the
                            // player's last lap, which then fills 65 pixels. Example: average 10,
                            // player 8 and best 5 give 32.5 for the best, 65 for the average and
                            // 52 for the player. The player's bar is 0 when there is no lap or
                            // that reference is 0.
                            double tempCoasting = data_coastingAvrg;
                            if (tempLapNum > 0)
                            {
                                tempCoasting = Math.Max(data_coastingAvrg, data_coasting[tempPlayerIndex, tempLapNum - 1]);
                            }
                            windowTab.rec_CoastingBest.Height = ((data_coastingBest / tempCoasting) * 65.0);
                            if (data_coastingBest > 0)
                            {
                                windowTab.rec_CoastingBest.ToolTip = "Coasting Best " + driverName[(int)m_car_data4[data_coastingBestIdx].m_driverId] + " " + data_coastingBest.ToString("##.0") + "%";
                            }
                            else
                            {
                                windowTab.rec_CoastingBest.ToolTip = "Coasting Best ";
                            }
                            windowTab.rec_CoastingAvrg.Height = ((data_coastingAvrg / tempCoasting) * 65.0);
                            if (tempLapNum > 0 && tempCoasting > 0)
                            {
                                windowTab.rec_CoastingPersonal.Height = ((data_coasting[tempPlayerIndex, tempLapNum - 1] / tempCoasting) * 65.0);
                            }
                            else
                            {
                                windowTab.rec_CoastingPersonal.Height = 0;
                            }

                            windowTab.lb_KPISteerBest.Content = data_KPIsteerBest.ToString("00");
                            windowTab.lb_KPISteerAvrg.Content = data_KPIsteerAvrg.ToString("00");
                            if (tempLapNum > 0)
                            {
                                windowTab.lb_KPISteerPersonal.Content = data_KPIsteer[tempPlayerIndex, tempLapNum - 1].ToString("00");
                            }

                            windowTab.rec_KPISteerBest.Height = ((data_KPIsteerBest / 100) * 65.0);
                            if (data_KPIsteerBest > 0)
                            {
                                windowTab.rec_KPISteerBest.ToolTip = "KPISteer Best " + driverName[(int)m_car_data4[data_KPIsteerBestIdx].m_driverId] + " " + data_KPIsteerBest.ToString("##.0") + "%";
                            }
                            else
                            {
                                windowTab.rec_KPISteerBest.ToolTip = "KPISteer Best ";
                            }
                            windowTab.rec_KPISteerAvrg.Height = ((data_KPIsteerAvrg / 100) * 65.0);
                            if (tempLapNum > 0)
                            {
                                windowTab.rec_KPISteerPersonal.Height = ((data_KPIsteer[tempPlayerIndex, tempLapNum - 1] / 100.0) * 65.0);
                            }

                            // Reports how much valid data went into the statistics and over how
                            // many ticks.
                            windowTab.lb_DataCollected.Content = "Valid Data collected: " + data_KPICollected.ToString() + " in " + data_KPITimeElasped.ToString() + " Ticks processed.";


                            // The tab's engine temperature chart gets a point every 121st packet
                            // and is kept to the last 50 points in the same way as the
                            // vehicle-status charts.
                            if ((counterUDP % 121) == 0)
                            {

                                myChartEngineTemp = myChartEngineTemp + 1;
                                windowTab.SeriesCollectionEngineTemp[0].Values.Add((double)m_car_data6[tempPlayerIndex].m_engineTemperature);
                                if (myChartEngineTemp > 50)
                                {
                                    myChartEngineTemp = myChartEngineTemp - 1;
                                    if (windowTab.SeriesCollectionEngineTemp[0].Values.Count > 0)
                                    {
                                        windowTab.SeriesCollectionEngineTemp[0].Values.RemoveAt(0);
                                    }
                                }

                                windowTab.myChartEngineTemp.Update();
                            }

                            // Flag colour, safety car text, DRS, pit limiter, fuel mix and ERS on
                            // the tab follow the same colour rules as the vehicle-status window
                            // above.
                            windowTab.rec_TrackStatus.Fill = new SolidColorBrush(colorFiaFlags[(int)m_car_data7[tempPlayerIndex].m_vehicleFiaFlags]);

                            if (m_safetyCarStatus > 0)
                            {
                                windowTab.lb_deltaSC.Content = m_car_data2[tempPlayerIndex].m_safetyCarDelta.ToString("0.#") + " secs";
                                if (m_safetyCarStatus == 1)
                                {
                                    windowTab.lb_TrackStatus.Content = "SC";
                                }
                                if (m_safetyCarStatus == 2)
                                {
                                    windowTab.lb_TrackStatus.Content = "VSC";
                                }
                            }
                            else
                            {
                                windowTab.lb_deltaSC.Content = "";
                                windowTab.lb_TrackStatus.Content = "";
                            }

                            if (m_car_data7[tempPlayerIndex].m_drsAllowed == 1)
                            {
                                windowTab.rec_DRS.Fill = new SolidColorBrush(Colors.Blue);
                            }
                            else
                            {
                                if (m_car_data6[tempPlayerIndex].m_drs == 1)
                                {
                                    windowTab.rec_DRS.Fill = new SolidColorBrush(Colors.Green);
                                }
                                else
                                {
                                    windowTab.rec_DRS.Fill = new SolidColorBrush(Colors.DarkGray);
                                }
                            }

                            if (m_car_data7[tempPlayerIndex].m_pitLimiterStatus == 1)
                            {
                                windowTab.rec_Pit.Fill = new SolidColorBrush(Colors.Blue);
                            }
                            else
                            {
                                windowTab.rec_Pit.Fill = new SolidColorBrush(Colors.DarkGray);
                            }
                            windowTab.rec_FuelMix.Fill = new SolidColorBrush(colorFuelMix[m_car_data7[tempPlayerIndex].m_fuelMix]);
                            windowTab.rec_ERS.Fill = new SolidColorBrush(colorERS[m_car_data7[tempPlayerIndex].m_ersDeployMode]);
                            windowTab.lb_ERS.Content = "ERS(" + m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString() + ")";
                            windowTab.lb_FuelMix.Content = "FUEL(" + (m_car_data7[tempPlayerIndex].m_fuelMix + 1).ToString() + ")";


                            // For each compound the average wear per lap is the summed wear over
                            // the counted laps, and laps to go are tyreThresTabWindow divided by
                            // that average. Example: threshold 60 and 12 % over 4 laps give 3
                            // %/lap and 20 laps. A compound without counted laps shows 0 for both.
                            double tempDataAvrgHard = 0;
                            double tempDataAvrgMedium = 0;
                            double tempDataAvrgSoft = 0;
                            double tempDataAvrgSuperSoft = 0;
                            double tempLapsHardToGo = 0;
                            double tempLapsMediumToGo = 0;
                            double tempLapsSoftToGo = 0;
                            double tempLapsSuperSoftToGo = 0;


                            if (data_tyreWearHardLaps[tempPlayerIndex] > 0)
                            {
                                tempDataAvrgHard = data_tyreWearHardSum[tempPlayerIndex] / data_tyreWearHardLaps[tempPlayerIndex];
                                tempLapsHardToGo = tyreThresTabWindow / tempDataAvrgHard;
                            }

                            if (data_tyreWearMediumLaps[tempPlayerIndex] > 0)
                            {
                                tempDataAvrgMedium = data_tyreWearMediumSum[tempPlayerIndex] / data_tyreWearMediumLaps[tempPlayerIndex];
                                tempLapsMediumToGo = tyreThresTabWindow / tempDataAvrgMedium;
                            }

                            if (data_tyreWearSoftLaps[tempPlayerIndex] > 0)
                            {
                                tempDataAvrgSoft = data_tyreWearSoftSum[tempPlayerIndex] / data_tyreWearSoftLaps[tempPlayerIndex];
                                tempLapsSoftToGo = tyreThresTabWindow / tempDataAvrgSoft;
                            }

                            if (data_tyreWearSuperSoftLaps[tempPlayerIndex] > 0)
                            {
                                tempDataAvrgSuperSoft = data_tyreWearSuperSoftSum[tempPlayerIndex] / data_tyreWearSuperSoftLaps[tempPlayerIndex];
                                tempLapsSuperSoftToGo = tyreThresTabWindow / tempDataAvrgSuperSoft;
                            }

                            // The super-soft line is shown only when m_era is 2; otherwise its
                            // text and tooltip are cleared.
                            if (m_era == 2)
                            {
                                windowTab.lb_Avrg_SuperSoft.Content = "SuperSoft Average laps to go: " + (tempLapsSuperSoftToGo).ToString("0.0") + " laps (" + (tempDataAvrgSuperSoft).ToString("0.0") + " %/lap)";
                                windowTab.lb_Avrg_SuperSoft.ToolTip = "Based on " + data_tyreWearSuperSoftLaps[tempPlayerIndex].ToString() + " Value(s) | Min: " + m_car_data10[tempPlayerIndex].tyreWearSuperSoftMin.ToString("0.0") + " %/lap | Max: " + m_car_data10[tempPlayerIndex].tyreWearSuperSoftMax.ToString("0.0");
                            }
                            else
                            {
                                windowTab.lb_Avrg_SuperSoft.Content = "";
                                windowTab.lb_Avrg_SuperSoft.ToolTip = "";
                            }

                            windowTab.lb_Avrg_Soft.Content = "Soft Average laps to go: " + (tempLapsSoftToGo).ToString("0.00") + " laps (" + (tempDataAvrgSoft).ToString("0.00") + " %/lap)";
                            windowTab.lb_Avrg_Soft.ToolTip = "Based on " + (data_tyreWearSoftLaps[tempPlayerIndex]).ToString() + " Value(s) | Min: " + (m_car_data10[tempPlayerIndex].tyreWearSoftMin).ToString("0.00") + " %/lap | Max: " + (m_car_data10[tempPlayerIndex].tyreWearSoftMax).ToString("0.00") + " %/lap)";
                            windowTab.lb_Avrg_Medium.Content = "Med Average laps to go: " + (tempLapsMediumToGo).ToString("0.00") + " laps (" + (tempDataAvrgMedium).ToString("0.00") + " %/lap)";
                            windowTab.lb_Avrg_Medium.ToolTip = "Based on " + (data_tyreWearMediumLaps[tempPlayerIndex]).ToString() + " Value(s) | Min: " + (m_car_data10[tempPlayerIndex].tyreWearMediumMin).ToString("0.00") + " %/lap | Max: " + (m_car_data10[tempPlayerIndex].tyreWearMediumMax).ToString("0.00") + " %/lap)";
                            windowTab.lb_Avrg_Hard.Content = "Hard Average laps to go: " + (tempLapsHardToGo).ToString("0.00") + " laps (" + (tempDataAvrgHard).ToString("0.00") + " %/lap)";
                            windowTab.lb_Avrg_Hard.ToolTip = "Based on " + (data_tyreWearHardLaps[tempPlayerIndex]).ToString() + " Value(s) | Min: " + (m_car_data10[tempPlayerIndex].tyreWearHardMin).ToString("0.00") + " %/lap | Max: " + (m_car_data10[tempPlayerIndex].tyreWearHardMax).ToString("0.00") + " %/lap)";

                            windowTab.lb_Weather.Content = "Weather: " + mWeather[(int)m_weather];
                            windowTab.lb_AirTemp.Content = "Air temp: " + m_airTemperature.ToString() + "°C";
                            windowTab.lb_TrackTemp.Content = "Track temp: " + m_trackTemperature.ToString() + "°C";
                            // The track and air temperature arrows come from the change values of
                            // forecast sample 1.
                            windowTab.ic_TrackDir.Kind = TempDir(m_weatherForecastSample[1].m_trackTemperatureChange);
                            windowTab.ic_AirDir.Kind = TempDir(m_weatherForecastSample[1].m_airTemperatureChange);

                            windowTab.lb_Fuel.Content = "Fuel in tank: " + m_car_data7[tempPlayerIndex].m_fuelInTank.ToString("0.#") + " kg";
                            // Only last-lap fuel between 0 and 10 is shown; any other value shows
                            // "--.-".
                            if (m_car_data7[tempPlayerIndex].fuelConsLastLap > 0 && m_car_data7[tempPlayerIndex].fuelConsLastLap < 10)
                            {
                                windowTab.lb_FuelLastLap.Content = "Fuel last lap: " + m_car_data7[tempPlayerIndex].fuelConsLastLap.ToString("#0.###") + " l";

                            }
                            else
                            {
                                windowTab.lb_FuelLastLap.Content = "Fuel last lap: --.- l";
                            }
                            windowTab.lb_ExtraFuel.Content = m_car_data7[tempPlayerIndex].m_fuelRemainingLaps.ToString("0.#") + " Laps";
                            // data_fuelAvrg holds the per-car average fuel consumption kept
                            // elsewhere.
                            windowTab.lb_FuelAvg.Content = "Average fuel consumption: " + data_fuelAvrg[tempPlayerIndex].ToString("0.##") + " kg / lap";

                            // The pit window labels show the ideal and latest lap and the rejoin
                            // position as received.
                            windowTab.lb_PitStopWindow.Content = "Pitstop Window: " + m_pitStopWindowIdealLap.ToString() + " - " + m_pitStopWindowLatestLap.ToString() + " Rejoin Position: " + m_pitStopRejoinPosition.ToString();

                            // ERS bar: R is the stored energy in kJ and D the energy deployed this
                            // lap. The yellow part is the amount by which R exceeds 4000 - D, and
                            // the green part is 4000 - D when there is such an excess, otherwise
                            // all of R. Example: R 3000, D 1500 gives 4000 - D = 2500, yellow 500
                            // and green 2500; R 1000, D 1500 gives yellow 0 and green 1000.
                            double tempErsRemaining = m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 1000.0f;
                            double tempErsDeployed = m_car_data7[tempPlayerIndex].m_ersDeployedThisLap / 1000.0f;
                            double tempErsAccu = Math.Max(tempErsRemaining - (4000 - tempErsDeployed), 0);
                            double tempErsHarvest = Math.Max(4000 - tempErsDeployed, 0);
                            if (tempErsAccu > 0)
                            {
                                tempErsHarvest = Math.Max(4000 - tempErsDeployed, 0);
                            }
                            else
                            {
                                tempErsHarvest = tempErsRemaining;
                            }


                            windowTab.lb_ERSMGUK.Content = "ERS MGU-K: " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUK / 1000.0).ToString("0") + " kJ";
                            windowTab.lb_ERSMGUH.Content = "ERS MGU-H: " + (m_car_data7[tempPlayerIndex].m_ersHarvestedThisLapMGUH / 1000.0).ToString("0") + " kJ";
                            windowTab.lb_ERSD.Content = "Deployed: " + (m_car_data7[tempPlayerIndex].m_ersDeployedThisLap / 1000.0).ToString("0") + " kJ";
                            windowTab.lb_ERSS.Content = "Stored: " + (m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 1000.0).ToString("0") + " kJ (" + (m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 40000.0).ToString("##0.0") + " %)";

                            windowTab.rec_lb_ERSNotUsed.Fill = Brushes.Yellow;
                            // 4000 kJ maps to 260 pixels. Example continued: yellow 500 gives 32.5
                            // pixels, and the green part starts 10 pixels further at 42.5 and is
                            // 162.5 wide.
                            windowTab.rec_lb_ERSNotUsed.Width = ((tempErsAccu / 4000.0) * 260);
                            windowTab.rec_lb_ERSUse.Fill = Brushes.Green;
                            windowTab.rec_lb_ERSUse.Margin = new Thickness(((tempErsAccu / 4000.0) * 260) + 10, 119, 0, 0);
                            windowTab.rec_lb_ERSUse.Width = ((tempErsHarvest / 4000.0) * 260);



                            windowTab.lb_FL_tempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature3.ToString("0") + "°C";
                            windowTab.lb_FR_tempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature4.ToString("0") + "°C";
                            windowTab.lb_RL_tempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature1.ToString("0") + "°C";
                            windowTab.lb_RR_tempBrake.Content = m_car_data6[tempPlayerIndex].m_brakesTemperature2.ToString("0") + "°C";
                            windowTab.ic_FL_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
                            windowTab.ic_FR_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
                            windowTab.ic_RL_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
                            windowTab.ic_RR_tempBrake.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));
                            windowTab.rec_FL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature3, 1100));
                            windowTab.rec_FR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature4, 1100));
                            windowTab.rec_RL_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature1, 1100));
                            windowTab.rec_RR_Brake.Fill = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_brakesTemperature2, 1100));


                            windowTab.lb_FL_tempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3.ToString("0") + "°C";
                            windowTab.lb_FR_tempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4.ToString("0") + "°C";
                            windowTab.lb_RL_tempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1.ToString("0") + "°C";
                            windowTab.lb_RR_tempInner.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2.ToString("0") + "°C";
                            // The inner-temperature colour function depends on the visual
                            // compound: 7 uses the Inter variant with 140, 8 and 15 the Wet
                            // variant with 130, and every other compound the plain one with 150.
                            if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 7)
                            {
                                windowTab.ic_FL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 140));
                                windowTab.ic_FR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 140));
                                windowTab.ic_RL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 140));
                                windowTab.ic_RR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 140));
                            }
                            else if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 8 || m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 15)
                            {
                                windowTab.ic_FL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 130));
                                windowTab.ic_FR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 130));
                                windowTab.ic_RL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 130));
                                windowTab.ic_RR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 130));
                            }
                            else
                            {
                                windowTab.ic_FL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 150));
                                windowTab.ic_FR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 150));
                                windowTab.ic_RL_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 150));
                                windowTab.ic_RR_tempInner.Foreground = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 150));
                            }

                            windowTab.lb_FL_tempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3.ToString("0") + "°C";
                            windowTab.lb_FR_tempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4.ToString("0") + "°C";
                            windowTab.lb_RL_tempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1.ToString("0") + "°C";
                            windowTab.lb_RR_tempOuter.Content = m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2.ToString("0") + "°C";
                            windowTab.ic_FL_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature3, 120));
                            windowTab.ic_FR_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature4, 120));
                            windowTab.ic_RL_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature1, 120));
                            windowTab.ic_RR_tempOuter.Foreground = new SolidColorBrush(GetColorForTValue(m_car_data6[tempPlayerIndex].m_tyresSurfaceTemperature2, 120));

                            windowTab.lb_EngineTemp.Content = m_car_data6[tempPlayerIndex].m_engineTemperature.ToString("0") + "°C";
                            // The wear colours again use the larger of wear and damage per corner.
                            float tempTyreWear1 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear1, m_car_data10[tempPlayerIndex].m_tyresDamage1);
                            float tempTyreWear2 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear2, m_car_data10[tempPlayerIndex].m_tyresDamage2);
                            float tempTyreWear3 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear3, m_car_data10[tempPlayerIndex].m_tyresDamage3);
                            float tempTyreWear4 = Math.Max(m_car_data10[tempPlayerIndex].m_tyresWear4, m_car_data10[tempPlayerIndex].m_tyresDamage4);

                            if (m_car_data10[tempPlayerIndex].m_tyresDamage4 > 0)
                            {
                                windowTab.ic_FR_tyreDamage.Foreground = Brushes.Yellow;
                            }
                            else
                            {
                                windowTab.ic_FR_tyreDamage.Foreground = Brushes.Transparent;
                            }
                            if (m_car_data10[tempPlayerIndex].m_tyresDamage3 > 0)
                            {
                                windowTab.ic_FL_tyreDamage.Foreground = Brushes.Yellow;
                            }
                            else
                            {
                                windowTab.ic_FL_tyreDamage.Foreground = Brushes.Transparent;
                            }
                            if (m_car_data10[tempPlayerIndex].m_tyresDamage2 > 0)
                            {
                                windowTab.ic_RR_tyreDamage.Foreground = Brushes.Yellow;
                            }
                            else
                            {
                                windowTab.ic_RR_tyreDamage.Foreground = Brushes.Transparent;
                            }
                            if (m_car_data10[tempPlayerIndex].m_tyresDamage1 > 0)
                            {
                                windowTab.ic_RL_tyreDamage.Foreground = Brushes.Yellow;
                            }
                            else
                            {
                                windowTab.ic_RL_tyreDamage.Foreground = Brushes.Transparent;
                            }
                            windowTab.lb_FL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear3.ToString("0") + "%";
                            windowTab.lb_FR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear4.ToString("0") + "%";
                            windowTab.lb_RL_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear1.ToString("0") + "%";
                            windowTab.lb_RR_tyreWear.Content = m_car_data10[tempPlayerIndex].m_tyresWear2.ToString("0") + "%";
                            windowTab.rec_FL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear3, 100));
                            windowTab.rec_FR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear4, 100));
                            windowTab.rec_RL_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear1, 100));
                            windowTab.rec_RR_TyreWear.Fill = new SolidColorBrush(GetColorForValue(tempTyreWear2, 100));


                            // The tab's last-lap statistics are written again from
                            // m_car_data_lap_old, so when both blocks run they replace the values
                            // written from tempLapNum in the vehicle-status block.
                            if (tempLapNumNoLap > 0)
                            {
                                try
                                {
                                    windowTab.lb_FullLoad.Content = "FullLoad last Lap: " + data_fullLoad[tempPlayerIndex, tempLapNumNoLap - 1].ToString("0.00") + " %";
                                    windowTab.lb_Coasting.Content = "Coasting last Lap: " + data_coasting[tempPlayerIndex, tempLapNumNoLap - 1].ToString("0.00") + " %";
                                    windowTab.lb_KPE_Steer.Content = "KPISteer last lap: " + data_KPIsteer[tempPlayerIndex, tempLapNumNoLap - 1].ToString("0");
                                }
                                catch
                                {
                                    SimpleDebugText(DateTime.Now.ToString() + ": tempPlayerIndex:" + tempPlayerIndex.ToString());
                                }

                            }

                            windowTab.lb_TyreWearLastLap.Content = "Tyre wear last lap: " + m_car_data10[tempPlayerIndex].tyreWearLastLap.ToString("0.#") + "%";
                            if (tyreLapsToGo > 0)
                            {
                                windowTab.lb_TyreLapsToGo.Content = "laps to go: " + tyreLapsToGo.ToString("0.#") + " (" + (tyreLapsToGo + tempLapNumNoLap).ToString("0") + ")";
                            }
                            else
                            {
                                windowTab.lb_TyreLapsToGo.Content = "laps to go: calculating...";
                            }


                            windowTab.lb_MGUHWear.Content = "MGU-H: " + m_car_data10[tempPlayerIndex].m_engineMGUHWear.ToString("0") + "%";
                            windowTab.rec_lb_MGUHWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineMGUHWear, 100));
                            // Engine wear bars are 120 pixels at 100 %: 45 % gives 54 pixels.
                            windowTab.rec_lb_MGUHWear.Width = ((m_car_data10[tempPlayerIndex].m_engineMGUHWear / 100.0) * 120);
                            windowTab.lb_ESWear.Content = "ES: " + m_car_data10[tempPlayerIndex].m_engineESWear.ToString("0") + "%";
                            windowTab.rec_lb_ESWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineESWear, 100));
                            windowTab.rec_lb_ESWear.Width = ((m_car_data10[tempPlayerIndex].m_engineESWear / 100.0) * 120);
                            windowTab.lb_CEWear.Content = "CE: " + m_car_data10[tempPlayerIndex].m_engineCEWear.ToString("0") + "%";
                            windowTab.rec_lb_CEWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineCEWear, 100));
                            windowTab.rec_lb_CEWear.Width = ((m_car_data10[tempPlayerIndex].m_engineCEWear / 100.0) * 120);
                            windowTab.lb_ICEWear.Content = "ICE: " + m_car_data10[tempPlayerIndex].m_engineICEWear.ToString("0") + "%";
                            windowTab.rec_lb_ICEWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineICEWear, 100));
                            windowTab.rec_lb_ICEWear.Width = ((m_car_data10[tempPlayerIndex].m_engineICEWear / 100.0) * 120);
                            windowTab.lb_MGUKWear.Content = "MGU-K: " + m_car_data10[tempPlayerIndex].m_engineMGUKWear.ToString("0") + "%";
                            windowTab.rec_lb_MGUKWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineMGUKWear, 100));
                            windowTab.rec_lb_MGUKWear.Width = ((m_car_data10[tempPlayerIndex].m_engineMGUKWear / 100.0) * 120);
                            windowTab.lb_TCWear.Content = "TC: " + m_car_data10[tempPlayerIndex].m_engineTCWear.ToString("0") + "%";
                            windowTab.rec_lb_TCWear.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineTCWear, 100));
                            windowTab.rec_lb_TCWear.Width = ((m_car_data10[tempPlayerIndex].m_engineTCWear / 100.0) * 120);

                            // m_power_max is shown in kW with one decimal and at least three
                            // integer digits.
                            windowTab.lb_PowerOnline.Content = "Pmax: " + m_power_max.ToString("000.0") + " kW";

                            // Session distance in km with the "0000.0" format: 12345 m shows as
                            // "0012.3".
                            windowTab.lb_DistanceDriven.Content = ((m_car_data2[tempPlayerIndex].m_sessionDistance / 1000.0f).ToString("0000.0") + " km");
                            windowTab.lb_FLW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString("0") + "%";
                            windowTab.lb_FRW_Damage.Content = m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString("0") + "%";
                            windowTab.rec_FLW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontLeftWingDamage, 100));
                            windowTab.rec_FRW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontRightWingDamage, 100));
                            windowTab.lb_RW_Damage.Content = m_car_data10[tempPlayerIndex].m_rearWingDamage.ToString("0") + "%";
                            windowTab.rec_RW_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_rearWingDamage, 100));
                            windowTab.lb_FloorDamage.Content = m_car_data10[tempPlayerIndex].m_floorDamage.ToString("0") + "%";
                            windowTab.lb_SidepodDamage.Content = m_car_data10[tempPlayerIndex].m_sidepodDamage.ToString("0") + "%";
                            windowTab.lb_DiffuserDamage.Content = m_car_data10[tempPlayerIndex].m_diffuserDamage.ToString("0") + "%";
                            windowTab.lb_FloorDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_floorDamage, 100));
                            windowTab.lb_SidepodDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_sidepodDamage, 100));
                            windowTab.lb_DiffuserDamage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_diffuserDamage, 100));
                            windowTab.lb_ICE_Damage.Content = m_car_data10[tempPlayerIndex].m_engineDamage.ToString("0") + "%";
                            windowTab.lb_GB_Damage.Content = m_car_data10[tempPlayerIndex].m_gearBoxDamage.ToString("0") + "%";
                            windowTab.lb_ICE_Damage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
                            windowTab.lb_GB_Damage.Foreground = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));

                            windowTab.rec_ICE_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_engineDamage, 100));
                            windowTab.rec_Gearbox_Damage.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_gearBoxDamage, 100));

                            windowTab.gr_SessionBest.Header = "Session Personal Best Times  " + timeFormat(m_car_data2[tempPlayerIndex].m_bestLapTime);

                            // Each earlier session's best appears once the current session type is
                            // past it: P1 above type 1, P2 above 2, P3 above 3, Q1 above 5, Q2
                            // above 6 and Q3 above 7. P1 is indexed by tempPlayerRaceNumber and
                            // the others by the car's race number; each tooltip shows the overall
                            // best text when one is stored.
                            if (m_sessionType > 1)
                            {
                                windowTab.lb_P1.Content = "P1: " + timeFormat(m_bestLapP1[tempPlayerRaceNumber]) + " (" + m_bestPositionP1[tempPlayerRaceNumber].ToString() + ")";
                                if (m_bestLapP1Overall != "")
                                {
                                    windowTab.lb_P1.ToolTip = m_bestLapP1Overall;
                                }
                            }
                            if (m_sessionType > 2)
                            {
                                windowTab.lb_P2.Content = "P2: " + timeFormat(m_bestLapP2[(int)m_car_data4[tempPlayerIndex].m_raceNumber]) + " (" + m_bestPositionP2[(int)m_car_data4[tempPlayerIndex].m_raceNumber].ToString() + ")";
                                if (m_bestLapP2Overall != "")
                                {
                                    windowTab.lb_P2.ToolTip = m_bestLapP2Overall;
                                }
                            }
                            if (m_sessionType > 3)
                            {
                                windowTab.lb_P3.Content = "P3: " + timeFormat(m_bestLapP3[(int)m_car_data4[tempPlayerIndex].m_raceNumber]) + " (" + m_bestPositionP3[(int)m_car_data4[tempPlayerIndex].m_raceNumber].ToString() + ")";
                                if (m_bestLapP3Overall != "")
                                {
                                    windowTab.lb_P3.ToolTip = m_bestLapP3Overall;
                                }
                            }
                            if (m_sessionType > 5)
                            {
                                windowTab.lb_Q1.Content = "Q1: " + timeFormat(m_bestLapQ1[(int)m_car_data4[tempPlayerIndex].m_raceNumber]) + " (" + m_bestPositionQ1[(int)m_car_data4[tempPlayerIndex].m_raceNumber].ToString() + ")";
                                if (m_bestLapQ1Overall != "")
                                {
                                    windowTab.lb_Q1.ToolTip = m_bestLapQ1Overall;
                                }
                            }
                            if (m_sessionType > 6)
                            {
                                windowTab.lb_Q2.Content = "Q2: " + timeFormat(m_bestLapQ2[(int)m_car_data4[tempPlayerIndex].m_raceNumber]) + " (" + m_bestPositionQ2[(int)m_car_data4[tempPlayerIndex].m_raceNumber].ToString() + ")";
                                if (m_bestLapQ2Overall != "")
                                {
                                    windowTab.lb_Q2.ToolTip = m_bestLapQ2Overall;
                                }
                            }
                            if (m_sessionType > 7)
                            {
                                windowTab.lb_Q3.Content = "Q3: " + timeFormat(m_bestLapQ3[(int)m_car_data4[tempPlayerIndex].m_raceNumber]) + " (" + m_bestPositionQ3[(int)m_car_data4[tempPlayerIndex].m_raceNumber].ToString() + ")";
                                if (m_bestLapQ3Overall != "")
                                {
                                    windowTab.lb_Q3.ToolTip = m_bestLapQ3Overall;
                                }
                            }

                            if (pSpeed == 1)
                            {
                                windowTab.lb_topSpeed.Content = "Top Speed: " + m_car_data6[tempPlayerIndex].top_speed.ToString("###") + " km/h";
                            }
                            else
                            {
                                windowTab.lb_topSpeed.Content = "Top Speed: " + (m_car_data6[tempPlayerIndex].top_speed * mph_factor).ToString("###") + " mph";
                            }

                            // The team is found through m_driverIdAbr and m_teamID, not through
                            // the car's own team id.
                            windowTab.lb_DriverTeam.Content = "Team: " + mTeam[(int)m_teamID[(int)m_driverIdAbr[tempPlayerIndex]]];
                            windowTab.gr_DriverInfo.Header = "Driver Info " + driverName[(int)m_car_data4[tempPlayerIndex].m_driverId];
                            windowTab.lb_DriverRaceNumber.Content = "Driver #: " + m_car_data4[tempPlayerIndex].m_raceNumber.ToString();
                            windowTab.lb_DriverAI.Content = "AI Controlled: " + m_car_data4[tempPlayerIndex].m_aiControlled.ToString();

                            windowTab.lb_DriverStatus.Content = "Status: " + mResultStatus[(int)m_car_data2[tempPlayerIndex].m_resultStatus];
                            windowTab.lb_DriverStops.Content = "Stops: " + m_car_data2[tempPlayerIndex].m_numPitStops.ToString();
                            windowTab.lb_DriverWarnings.Content = "Warnings: " + m_car_data2[tempPlayerIndex].m_driverWarnings.ToString();
                            windowTab.lb_DriverPenalty.Content = "Penalty: " + m_car_data2[tempPlayerIndex].m_penalties.ToString();


                            windowTab.lb_DriverPublic.Content = "Telemetry Public: " + m_car_data4[tempPlayerIndex].m_yourTelemetry.ToString();


                            windowTab.lb_FLAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap.ToString("###");
                            windowTab.lb_FRAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap.ToString("###");
                            windowTab.lb_RLAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap.ToString("###");
                            windowTab.lb_RRAvg.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap.ToString("###");

                            if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 7)
                            {
                                windowTab.rec_lb_TyreTempFL.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap, 140));
                                windowTab.rec_lb_TyreTempFR.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap, 140));
                                windowTab.rec_lb_TyreTempRL.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap, 140));
                                windowTab.rec_lb_TyreTempRR.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap, 140));
                            }
                            else if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 8 || m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 15)
                            {
                                windowTab.rec_lb_TyreTempFL.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap, 130));
                                windowTab.rec_lb_TyreTempFR.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap, 130));
                                windowTab.rec_lb_TyreTempRL.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap, 130));
                                windowTab.rec_lb_TyreTempRR.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap, 130));
                            }
                            else
                            {
                                windowTab.rec_lb_TyreTempFL.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp3CurrLap, 150));
                                windowTab.rec_lb_TyreTempFR.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp4CurrLap, 150));
                                windowTab.rec_lb_TyreTempRL.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp1CurrLap, 150));
                                windowTab.rec_lb_TyreTempRR.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemp2CurrLap, 150));
                            }

                            // triggerChart sets the tyre-wear chart axis. The minimum is the
                            // smallest non-zero compound minimum, else 0; the maximum starts at
                            // 10, takes the soft maximum when non-zero, then any larger medium,
                            // hard or super-soft maximum. Example: soft min 1.2 and medium min 0.9
                            // give an axis from 0.6; soft max 2.5 and medium max 3.1 give an axis
                            // to 3.4; soft max 0 with medium max 3.1 keeps 10.
                            if (triggerChart)
                            {
                                windowTab.myChartFuel.Update();
                                double minTyreWearValue = 0;
                                double maxTyreWearValue = 10;
                                if (m_car_data10[tempPlayerIndex].tyreWearSoftMin > 0) minTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearSoftMin;
                                if (m_car_data10[tempPlayerIndex].tyreWearMediumMin > 0 && (m_car_data10[tempPlayerIndex].tyreWearMediumMin < minTyreWearValue || minTyreWearValue == 0)) minTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearMediumMin;
                                if (m_car_data10[tempPlayerIndex].tyreWearHardMin > 0 && (m_car_data10[tempPlayerIndex].tyreWearHardMin < minTyreWearValue || minTyreWearValue == 0)) minTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearHardMin;
                                if (m_car_data10[tempPlayerIndex].tyreWearSuperSoftMin > 0 && (m_car_data10[tempPlayerIndex].tyreWearSuperSoftMin < minTyreWearValue || minTyreWearValue == 0)) minTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearSuperSoftMin;
                                if (m_car_data10[tempPlayerIndex].tyreWearSoftMax > 0) maxTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearSoftMax;
                                if (m_car_data10[tempPlayerIndex].tyreWearMediumMax > 0 && m_car_data10[tempPlayerIndex].tyreWearMediumMax > maxTyreWearValue) maxTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearMediumMax;
                                if (m_car_data10[tempPlayerIndex].tyreWearHardMax > 0 && m_car_data10[tempPlayerIndex].tyreWearHardMax > maxTyreWearValue) maxTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearHardMax;
                                if (m_car_data10[tempPlayerIndex].tyreWearSuperSoftMax > 0 && m_car_data10[tempPlayerIndex].tyreWearSuperSoftMax > maxTyreWearValue) maxTyreWearValue = m_car_data10[tempPlayerIndex].tyreWearSuperSoftMax;
                                windowTab.myChartTyreWear.AxisY[0].MinValue = minTyreWearValue - 0.3;
                                windowTab.myChartTyreWear.AxisY[0].MaxValue = maxTyreWearValue + 0.3;
                                windowTab.myChartTyreWear.Update();
                                windowTab.myChartTyreTemp.Update();
                                triggerChart = false;
                            }
                        }
                        // The rival list is rebuilt when requested, over car indexes 0 to
                        // m_num_cars_calc - 1 rather than positions, skipping cars whose driver
                        // name is empty.
                        if (triggerRivalSelection)
                        {
                            if (RivalNameItems.Count > 0)
                            {
                                RivalNameItems.Clear();
                            }
                            // A new collection is created after the old one is cleared, so the
                            // combo box binds a fresh list.
                            RivalNameItems = new ObservableCollection<Driver>();
                            for (int i = 0; i < m_num_cars_calc; i++)
                            {
                                if (driverName[(int)m_car_data4[i].m_driverId] != string.Empty)
                                {
                                    RivalNameItems.Add(
                                    new Driver() { Idx = i, Name = driverName[(int)m_car_data4[i].m_driverId] });
                                }
                            }
                            windowTab.cmd_RivalSelection.ItemsSource = RivalNameItems;
                            // The second entry, not the first, is selected by default, and the
                            // flag is cleared so the list is built once per request.
                            windowTab.cmd_RivalSelection.SelectedIndex = 1;
                            triggerRivalSelection = false;
                        }
                        // Page 5 of the tab compares the player with the car at rivalPlayerIndex.
                        if (pTab && displayTabCycle == 5)
                        {
                            windowTab.img_RivalNation.Source = new BitmapImage(mFlag[(int)m_car_data4[(int)rivalPlayerIndex].m_nationality]);
                            windowTab.lbRivalName.Content = driverName[(int)m_car_data4[(int)rivalPlayerIndex].m_driverId] + " / " + rivalPlayerIndex.ToString();
                            windowTab.lbRivalStatus.Content = "Status: " + mResultStatus[(int)m_car_data2[(int)rivalPlayerIndex].m_resultStatus];
                            windowTab.lbRivalPosition.Content = "Pos: " + m_car_data2[(int)rivalPlayerIndex].m_carPosition.ToString();
                            windowTab.lbRivalTeam.Content = mTeam[m_teamID[(int)m_driverIdAbr[(int)rivalPlayerIndex]]];
                            windowTab.lbRivalTelemetry.Content = "Rival Telemetry Public: " + m_car_data4[(int)rivalPlayerIndex].m_yourTelemetry.ToString();
                            windowTab.lbRivalStops.Content = "Stops: " + m_car_data2[(int)rivalPlayerIndex].m_numPitStops.ToString();
                            windowTab.lbRivalWarnings.Content = "# Warnings: " + m_car_data2[(int)rivalPlayerIndex].m_driverWarnings.ToString();
                            windowTab.lbRivalPenalties.Content = "# Penalties: " + m_car_data2[(int)rivalPlayerIndex].m_driverWarnings.ToString();
                            windowTab.lbRivalPenaltyTime.Content = "Penalty Time: " + m_car_data2[(int)rivalPlayerIndex].m_penalties.ToString();
                            windowTab.lbRivalNumUnservedDriveThroughPens.Content = "# UnservedDriveThroughPens: " + m_car_data2[(int)rivalPlayerIndex].m_numUnservedDriveThroughPens.ToString();
                            windowTab.lbRivalNumUnservedStopGoPens.Content = "# UnservedStopGoPens: " + m_car_data2[(int)rivalPlayerIndex].m_numUnservedStopGoPens.ToString();
                            windowTab.lbRivalWingR.Content = "Right Wing Damage: " + m_car_data10[(int)rivalPlayerIndex].m_frontRightWingDamage.ToString();
                            windowTab.lbRivalWingL.Content = "Left Wing Damage: " + m_car_data10[(int)rivalPlayerIndex].m_frontLeftWingDamage.ToString();
                            windowTab.lbDriverCurrentLap.Content = "CurrenXXXt Lap: " + m_car_data2[(int)rivalPlayerIndex].m_currentLapNum.ToString("0") + " lap";
                            // The distance shown is read from m_s_LapDistance at each car's best
                            // lap number, next to its availability flag.
                            windowTab.lbRivalBestLapAv.Content = "Rival Bestlap available: " + m_s_BestLapAvailable[rivalPlayerIndex] + " / Distance: " + m_s_LapDistance[rivalPlayerIndex, m_s_BestLapNum[rivalPlayerIndex]] + " BestLapNum: " + m_s_BestLapNum[rivalPlayerIndex];
                            windowTab.lbPersonalBestLapAv.Content = "Personal Bestlap available: " + m_s_BestLapAvailable[tempPlayerIndex] + " / Distance: " + m_s_LapDistance[tempPlayerIndex, m_s_BestLapNum[tempPlayerIndex]] + " BestLapNum: " + m_s_BestLapNum[tempPlayerIndex];
                            windowTab.lbPersonalBestTime.Content = timeFormat(m_car_data2[tempPlayerIndex].m_bestLapTime);
                            windowTab.lbPersonalBestTimeS1.Content = timeFormat(temp_bestS1R[tempPlayerIndex]);
                            windowTab.lbPersonalBestTimeS2.Content = timeFormat(temp_bestS2R[tempPlayerIndex]);
                            windowTab.lbPersonalBestTimeS3.Content = timeFormat(temp_bestS3R[tempPlayerIndex]);
                            windowTab.lbRivalBestTime.Content = timeFormat(m_car_data2[(int)rivalPlayerIndex].m_bestLapTime);
                            windowTab.lbRivalBestTimeS1.Content = timeFormat(temp_bestS1R[(int)rivalPlayerIndex]);
                            windowTab.lbRivalBestTimeS2.Content = timeFormat(temp_bestS2R[(int)rivalPlayerIndex]);
                            windowTab.lbRivalBestTimeS3.Content = timeFormat(temp_bestS3R[(int)rivalPlayerIndex]);

                            // timeFormatDeltaComplex2 writes the difference between the player's
                            // and the rival's time into the given label.
                            timeFormatDeltaComplex2(windowTab.lb_PersonalBestTimeDiff, m_car_data2[tempPlayerIndex].m_bestLapTime, m_car_data2[(int)rivalPlayerIndex].m_bestLapTime);
                            timeFormatDeltaComplex2(windowTab.lb_PersonalBestS1Diff, temp_bestS1R[tempPlayerIndex], temp_bestS1R[(int)rivalPlayerIndex]);
                            timeFormatDeltaComplex2(windowTab.lb_PersonalBestS2Diff, temp_bestS2R[tempPlayerIndex], temp_bestS2R[(int)rivalPlayerIndex]);
                            timeFormatDeltaComplex2(windowTab.lb_PersonalBestS3Diff, temp_bestS3R[tempPlayerIndex], temp_bestS3R[(int)rivalPlayerIndex]);
                        }
                    }


                    // Widget 3 shows the clock, position, fastest lap, own laps, the live delta
                    // and the gaps to the cars around.
                    if (statusWidget && pWidget3 && pDisplayInGameWindow)
                    {

                        if (pClockOn)
                        {
                            d = DateTime.Now;
                            windowRace3.lb_Clock.Content = d.Hour.ToString("00") + " : " + d.Minute.ToString("00") + " : " + d.Second.ToString("00");
                            windowRace3.lb_Pos.Content = m_car_data2[tempPlayerIndex].m_carPosition.ToString();
                        }
                        else
                        {
                            windowRace3.lb_Clock.Content = "";
                            windowRace3.lb_Pos.Content = m_car_data2[tempPlayerIndex].m_carPosition.ToString();

                        }

                        // Compared here with the float 999.9, the same placeholder the other
                        // checks compare as a double.
                        if (temp_FastestLapTime != 999.9f && fastestTimeOnShow)
                        {
                            windowRace3.lb_bestLap.Content = timeFormat(temp_FastestLapTime);
                            // Session type 13 labels the fastest time as the fastest rival lap;
                            // other types name the driver's abbreviation.
                            if (m_sessionType == 13)
                            {
                                windowRace3.lb_BestLapDriver.Content = "Fastest rival lap";
                            }
                            else
                            {
                                windowRace3.lb_BestLapDriver.Content = "Fastest lap [" + driverAbr[m_bestLap_DriverID] + "]";
                            }
                        }
                        else
                        {
                            windowRace3.lb_bestLap.Content = "NO TIME";
                            windowRace3.lb_BestLapDriver.Content = "Fastest lap";
                        }

                        windowRace3.lb_yourLap.Content = timeFormat(m_car_data2[tempPlayerIndex].m_bestLapTime);
                        windowRace3.lb_lastLap.Content = timeFormat(m_car_data2[tempPlayerIndex].m_lastLapTime);
                        string tempLastLapDiff = "";
                        windowRace3.rec4.Fill = background_Color;

                        // The live delta is computed only while the personal best is shown for
                        // this car, the user is not spectating and the car is not on an out lap.
                        // It is the current lap time minus the time stored in m_s_time_tS at the
                        // current distance. Example: 40.2 s now against 40.5 s stored gives -0.300
                        // and a green box; +0.150 gives red with a leading plus.
                        if (bestPersonalTimeOnShow && bestPersonalDriver == tempPlayerIndex && m_isSpectating == 0 && m_car_data2[tempPlayerIndex].m_driverStatus != 3)
                        {
                            double tempDiff = 0.0;
                            if (m_car_data2[tempPlayerIndex].m_lapDistance > 0)
                            {
                                // The cast to int drops the fraction, so 1234.7 m reads the entry
                                // for 1234; m_s_time_tS needs an entry for every metre of the lap.
                                tempDiff = m_car_data2[tempPlayerIndex].m_currentLapTime - m_s_time_tS[(int)m_car_data2[tempPlayerIndex].m_lapDistance];
                            }
                            if (tempDiff < 0)
                            {
                                windowRace3.rec4.Fill = Brushes.LightGreen;
                                tempLastLapDiff = "";
                            }
                            else
                            {
                                windowRace3.rec4.Fill = Brushes.Red;
                                tempLastLapDiff = "+";
                            }
                            tempLastLapDiff += tempDiff.ToString("#0.000");
                        }
                        else
                        {
                            // Without a valid comparison the delta shows a placeholder.
                            tempLastLapDiff = "--,---";
                        }

                        windowRace3.lb_bestLapDiff.Content = tempLastLapDiff;

                        // The car ahead is m_Platz[position - 1], and the gap is the difference of
                        // the two cars' m_driverFirstDelta values; in P1 nothing is computed and
                        // the field keeps its last value.
                        int tempPos = m_car_data2[tempPlayerIndex].m_carPosition - 1;
                        if ( tempPos >= 0)
                        {
                            int tempIdx = m_Platz[tempPos];
                            if (m_car_data2[tempPlayerIndex].m_carPosition > 1 && tempIdx >= 0)
                            {
                                m_driverFrontDelta = m_car_data2[tempPlayerIndex].m_driverFirstDelta - m_car_data2[tempIdx].m_driverFirstDelta;
                            }
                        }

                        windowRace3.lb_deltaFront.Content = timeFormatDelta(m_driverFrontDelta);
                        // With no car ahead (-1) the front label shows a placeholder in grey.
                        if (tempFront == -1)
                        {
                            windowRace3.lb_deltaFrontDriver.Content = "Delta Front";
                            windowRace3.lb_deltaFront.Foreground = Brushes.LightGray;
                            windowRace3.lb_deltaFront.Content = "0,0";
                        }
                        else
                        {
                            if (m_car_data2[tempPlayerIndex].m_lapDistance > 0)
                            {
                                // Within one second of the car ahead the gap turns light green.
                                if (m_driverFrontDelta < 1)
                                {
                                    windowRace3.lb_deltaFront.Foreground = Brushes.LightGreen;
                                }
                                else
                                {
                                    windowRace3.lb_deltaFront.Foreground = Brushes.LightGray;
                                }
                                windowRace3.lb_deltaFrontDriver.Content = "Delta Front [" + driverAbr[(int)m_driverIdAbr[tempFront]] + "]";
                            }
                        }

                        // The car behind is m_Platz[position + 1], and the gap is its
                        // m_driverFirstDelta minus the player's.
                        m_driverBehindDelta = ((m_car_data2[m_Platz[m_car_data2[tempPlayerIndex].m_carPosition + 1]].m_driverFirstDelta - m_car_data2[tempPlayerIndex].m_driverFirstDelta));
                        windowRace3.lb_deltaBehind.Content = timeFormatDeltaMinus(m_driverBehindDelta);
                        if (tempBehind == -1)
                        {
                            windowRace3.lb_deltaBehindDriver.Content = "Delta Behind";
                            windowRace3.lb_deltaBehind.Foreground = Brushes.LightGray;
                            windowRace3.lb_deltaBehind.Content = "0,0";
                        }
                        else
                        {
                            if (m_car_data2[tempPlayerIndex].m_lapDistance > 0)
                            {
                                // Within one second of the car behind the gap turns red.
                                if (m_driverBehindDelta < 1)
                                {
                                    windowRace3.lb_deltaBehind.Foreground = Brushes.Red;
                                }
                                else
                                {
                                    windowRace3.lb_deltaBehind.Foreground = Brushes.LightGray;
                                }
                                windowRace3.lb_deltaBehindDriver.Content = "Delta Behind [" + driverAbr[(int)m_driverIdAbr[tempBehind]] + "]";
                            }
                        }
                        // The forecast text and the first three weather samples are shown under
                        // the gaps.
                        windowRace3.lb_weather.Content = RainForeCast();
                        windowRace3.iconWeather1.Kind = weatherSelect(m_weatherForecastSample[0].m_weather);
                        windowRace3.iconWeather2.Kind = weatherSelect(m_weatherForecastSample[1].m_weather);
                        windowRace3.iconWeather3.Kind = weatherSelect(m_weatherForecastSample[2].m_weather);
                        windowRace3.iconWeather1.Foreground = Brushes.White;
                        windowRace3.iconWeather2.Foreground = Brushes.White;
                        windowRace3.iconWeather3.Foreground = Brushes.White;

                    }


                    if (statusWidget && pWidget4 && pDisplayInGameWindow)
                    {

                        // pW4Selection picks between the "Legacy" widget and the "Speedo_V1"
                        // speedometer; any other value updates neither.
                        if (pW4Selection == "Legacy")
                        {

                            // Topmost is set on every pass so the widget stays above the game
                            // window.
                            windowRace4.Topmost = true;

                            windowRace4.LbGear.Content = m_car_data6[tempPlayerIndex].m_gear_w;
                            windowRace4.LbRpm.Content = m_car_data6[tempPlayerIndex].m_engineRPM.ToString("####0") + " rpm";
                            windowRace4.LbCurrentLap.Content = "Lap " + m_car_data2[tempPlayerIndex].m_currentLapNum.ToString() + "|" + m_totalLaps.ToString();
                            windowRace4.LbExtraFuel.Content = m_car_data7[tempPlayerIndex].m_fuelRemainingLaps.ToString("0.#") + " Laps";
                            windowRace4.LbMFuelMix.Content = (m_car_data7[tempPlayerIndex].m_fuelMix + 1).ToString();
                            windowRace4.LbMErsMode.Content = m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString();
                            windowRace4.LbTrackTemp.Content = m_trackTemperature.ToString("##") + "°C";
                            windowRace4.LbAirTemp.Content = m_airTemperature.ToString("##") + "°C";
                            // Throttle and brake bars are 170 pixels at 100 %: 50 % gives 85
                            // pixels; full throttle turns the bar light green.
                            windowRace4.RecThrottleW4.Height = m_car_data6[tempPlayerIndex].m_throttle * (170.0f / 100.0f);
                            if (m_car_data6[tempPlayerIndex].m_throttle == 100)
                            {
                                windowRace4.RecThrottleW4.Fill = Brushes.LightGreen;
                            }
                            else
                            {
                                windowRace4.RecThrottleW4.Fill = Brushes.Green;
                            }
                            windowRace4.RecBrakeW4.Height = m_car_data6[tempPlayerIndex].m_brake * (170.0f / 100.0f);

                            windowRace4.LbThrottle.Content = m_car_data6[tempPlayerIndex].m_throttle.ToString("##0") + " %";
                            windowRace4.LbBrake.Content = m_car_data6[tempPlayerIndex].m_brake.ToString("##0") + " %";


                            if (pSpeed == 1)
                            {
                                windowRace4.LbTopSpeed.Content = "Top Speed " + m_car_data6[tempPlayerIndex].top_speed.ToString("###") + " km/h";
                                windowRace4.LbVehv.Content = (m_car_data6[tempPlayerIndex].m_speed).ToString("##0#");
                                windowRace4.LbKmh.Content = "km/h";
                            }
                            else
                            {
                                windowRace4.LbTopSpeed.Content = "Top Speed " + (m_car_data6[tempPlayerIndex].top_speed * mph_factor).ToString("###") + " mph";
                                windowRace4.LbVehv.Content = (m_car_data6[tempPlayerIndex].m_speed * mph_factor).ToString("##0");
                                windowRace4.LbKmh.Content = "mph";
                            }
                            windowRace4.LbMFuelInTank.Content = (m_car_data7[tempPlayerIndex].m_fuelInTank).ToString("##0.0") + " kg ";
                            windowRace4.LbMErsStoreEnergy.Content = ((m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 40000.0)).ToString("##0.0") + " % ";
                            // With debug info on, the label shows the driven distance and trigger
                            // count, or the button status while a button is pressed.
                            if (pDebugInfo)
                            {
                                string tempRecCounter = "Rec: " + TT_DistanceDriven.ToString() + " (" + counterTrigger.ToString() + ")";
                                if (m_buttonStatus > 0)
                                {
                                    tempRecCounter = "Button " + m_buttonStatus.ToString();
                                }
                                windowRace4.LbRecCounter.Content = tempRecCounter;
                            }
                            else
                            {
                                windowRace4.LbRecCounter.Content = "";
                            }
                            windowRace4.LbMWingDamage.Content = "W Damage " + m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString() + "/" + m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString();
                        }
                        else if (pW4Selection == "Speedo_V1")
                        {
                            windowRaceSpeedo_V1.Topmost = true;

                            // The ERS bar is split as on the tab, scaled to 130 pixels per 4000 kJ
                            // and placed from 320 pixels: a yellow part of 500 kJ is 16.25 pixels
                            // wide and the green part starts at 336.25.
                            double tempErsRemaining = m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 1000.0f;
                            double tempErsDeployed = m_car_data7[tempPlayerIndex].m_ersDeployedThisLap / 1000.0f;
                            double tempErsAccu = Math.Max(tempErsRemaining - (4000 - tempErsDeployed), 0);
                            double tempErsHarvest = Math.Max(4000 - tempErsDeployed, 0);
                            if (tempErsAccu > 0)
                            {
                                tempErsHarvest = Math.Max(4000 - tempErsDeployed, 0);
                            }
                            else
                            {
                                tempErsHarvest = tempErsRemaining;
                            }

                            windowRaceSpeedo_V1.rec_lb_ERSNotUsed.Fill = Brushes.Yellow;
                            windowRaceSpeedo_V1.rec_lb_ERSNotUsed.Width = ((tempErsAccu / 4000.0) * 130);
                            windowRaceSpeedo_V1.rec_lb_ERSUse.Fill = Brushes.Green;
                            windowRaceSpeedo_V1.rec_lb_ERSUse.Margin = new Thickness(((tempErsAccu / 4000.0) * 130) + 320, 115, 0, 0);
                            windowRaceSpeedo_V1.rec_lb_ERSUse.Width = ((tempErsHarvest / 4000.0) * 130);

                           

                            // ERS mode 3 turns the whole background green.
                            if (m_car_data7[tempPlayerIndex].m_ersDeployMode == 3)
                            {
                                windowRaceSpeedo_V1.rec_back.Fill = Brushes.Green;
                            }
                            else
                            {
                                windowRaceSpeedo_V1.rec_back.Fill = Brushes.Black;
                            }

                            if (pSpeed == 1)
                            {
                                windowRaceSpeedo_V1.lb_Vehv.Content = (m_car_data6[tempPlayerIndex].m_speed).ToString("##0");
                                windowRaceSpeedo_V1.lb_speedType.Content = "KM/H";
                            }
                            else
                            {
                                windowRaceSpeedo_V1.lb_Vehv.Content = (m_car_data6[tempPlayerIndex].m_speed * mph_factor).ToString("##0");
                                windowRaceSpeedo_V1.lb_speedType.Content = "MPH";
                            }
                            // The speed arc ends at speed * 0.7 - 120 degrees, using the km/h
                            // value even in mph mode: 0 km/h gives -120 and 300 km/h gives 90.
                            windowRaceSpeedo_V1.arc_speed.EndAngle = ((m_car_data6[tempPlayerIndex].m_speed) * 0.7) - 120;

                            windowRaceSpeedo_V1.lb_Gear.Content = m_car_data6[tempPlayerIndex].m_gear_w;
                            // On a gear change the gear digit shrinks from 54 to 48 points over
                            // 0.2 seconds, and the new gear is stored so the animation plays once
                            // per change.
                            if (m_car_data6[tempPlayerIndex].m_gear_w != m_car_data6[tempPlayerIndex].m_gear_w_old)
                            {
                                DoubleAnimation animation = new DoubleAnimation();
                                animation.From = 54;
                                animation.To = 48;
                                animation.SpeedRatio = 1;
                                animation.BeginTime = TimeSpan.Parse("0:0:0");
                                animation.Duration = new Duration(TimeSpan.Parse("0:0:0.2"));
                                animation.DecelerationRatio = 0.33;
                                animation.AccelerationRatio = 0.33;
                                windowRaceSpeedo_V1.lb_Gear.BeginAnimation(Control.FontSizeProperty, animation);
                                m_car_data6[tempPlayerIndex].m_gear_w_old = m_car_data6[tempPlayerIndex].m_gear_w;

                            }
                            windowRaceSpeedo_V1.lb_rpm.Content = (m_car_data6[tempPlayerIndex].m_engineRPM).ToString("####0");
                            // The rev arc ends at rpm * 0.01 - 90 degrees: 12000 rpm gives 30.
                            windowRaceSpeedo_V1.arc_revs.EndAngle = ((m_car_data6[tempPlayerIndex].m_engineRPM) * 0.01) - 90;
                            windowRaceSpeedo_V1.lb_CurrentLap.Content = "Lap " + m_car_data2[tempPlayerIndex].m_currentLapNum.ToString() + "|" + m_totalLaps.ToString() + "  Pitstop: " + m_pitStopWindowIdealLap.ToString();
                            windowRaceSpeedo_V1.lb_ExtraFuel.Content = m_car_data7[tempPlayerIndex].m_fuelRemainingLaps.ToString("0.#") + " Laps";


                            windowRaceSpeedo_V1.lb_m_fuelMix.Content = (m_car_data7[tempPlayerIndex].m_fuelMix + 1).ToString();
                            windowRaceSpeedo_V1.lb_m_fuelInTank.Content = (m_car_data7[tempPlayerIndex].m_fuelInTank).ToString("##0.0") + " kg ";
                            // The fuel bar is 130 pixels at 105 kg: 52.5 kg gives 65 pixels.
                            windowRaceSpeedo_V1.rec_Fuel.Width = m_car_data7[tempPlayerIndex].m_fuelInTank / 105 * 130; 
                            windowRaceSpeedo_V1.lb_m_ERSMode.Content = m_car_data7[tempPlayerIndex].m_ersDeployMode.ToString();
                            windowRaceSpeedo_V1.lb_m_ersStoreEnergy.Content = ((m_car_data7[tempPlayerIndex].m_ersStoreEnergy / 40000.0)).ToString("##0.0") + " % ";
                            windowRaceSpeedo_V1.lb_TrackTemp.Content = m_trackTemperature.ToString("##") + "°C";
                            windowRaceSpeedo_V1.lb_AirTemp.Content = m_airTemperature.ToString("##") + "°C " + mWeather[(int)m_weather];
                            windowRaceSpeedo_V1.lb_DIFF.Content = m_car_data5[tempPlayerIndex].m_onThrottle.ToString();
                            windowRaceSpeedo_V1.lb_BBAL.Content = m_car_data7[tempPlayerIndex].m_frontBrakeBias.ToString();
                            // Throttle and brake arcs run from -180 degrees at 0 % to -140 at 100
                            // %.
                            windowRaceSpeedo_V1.arc_throttel.EndAngle = ((m_car_data6[tempPlayerIndex].m_throttle) * 0.4) - 180;
                            windowRaceSpeedo_V1.arc_brake.EndAngle = ((m_car_data6[tempPlayerIndex].m_brake) * 0.4) - 180;
                            windowRaceSpeedo_V1.lb_Throttle.Content = m_car_data6[tempPlayerIndex].m_throttle.ToString("##0");
                            windowRaceSpeedo_V1.lb_Brake.Content = m_car_data6[tempPlayerIndex].m_brake.ToString("##0");

                            if (pSpeed == 1)
                            {
                                windowRaceSpeedo_V1.lb_topSpeed.Content = "Top Speed " + m_car_data6[tempPlayerIndex].top_speed.ToString("###") + " km/h";
                            }
                            else
                            {
                                windowRaceSpeedo_V1.lb_topSpeed.Content = "Top Speed " + (m_car_data6[tempPlayerIndex].top_speed * mph_factor).ToString("###") + " mph";
                            }
                            windowRaceSpeedo_V1.lb_FW_FL.Content = m_car_data10[tempPlayerIndex].m_frontLeftWingDamage.ToString() + "%";
                            windowRaceSpeedo_V1.lb_FW_FR.Content = m_car_data10[tempPlayerIndex].m_frontRightWingDamage.ToString() + "%";
                            windowRaceSpeedo_V1.rec_FW_FL.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontLeftWingDamage, 100));
                            windowRaceSpeedo_V1.rec_FW_FR.Fill = new SolidColorBrush(GetColorForValue(m_car_data10[tempPlayerIndex].m_frontRightWingDamage, 100));
                            if (pDebugInfo)
                            {
                                string tempRecCounter = "Rec: " + TT_DistanceDriven.ToString() + " (" + counterTrigger.ToString() + ")";
                                if (m_buttonStatus > 0)
                                {
                                    tempRecCounter = "Button " + m_buttonStatus.ToString();
                                }
                                windowRaceSpeedo_V1.lb_RecCounter.Content = tempRecCounter;
                            }
                            else
                            {
                                windowRaceSpeedo_V1.lb_RecCounter.Content = "";
                            }
                          

                            windowRaceSpeedo_V1.lb_m_engineTemperature.Content = (m_car_data6[tempPlayerIndex].m_engineTemperature).ToString("###.#") + "°C";
                            // Engine temperature icon: above 135 °C red, above 124 °C yellow,
                            // otherwise white.
                            if (m_car_data6[tempPlayerIndex].m_engineTemperature > 135)
                            {
                                windowRaceSpeedo_V1.ico_EngineTemp.Foreground = Brushes.Red;
                            }
                            else if (m_car_data6[tempPlayerIndex].m_engineTemperature > 124)
                            {
                                windowRaceSpeedo_V1.ico_EngineTemp.Foreground = Brushes.Yellow;
                            }
                            else
                            {
                                windowRaceSpeedo_V1.ico_EngineTemp.Foreground = Brushes.White;
                            }
                            if (m_car_data7[tempPlayerIndex].m_pitLimiterStatus == 1)
                            {
                                windowRaceSpeedo_V1.rec_PitStatus.Opacity = 1;
                            }
                            else
                            {
                                windowRaceSpeedo_V1.rec_PitStatus.Opacity = 0.2;
                            }

                            if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 7)
                            {
                                windowRaceSpeedo_V1.rec_T_RL.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 140));
                                windowRaceSpeedo_V1.rec_T_RR.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 140));
                                windowRaceSpeedo_V1.rec_T_FL.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 140));
                                windowRaceSpeedo_V1.rec_T_FR.Fill = new SolidColorBrush(GetColorForTInnerInterValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 140));

                            }
                            else if (m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 8 || m_car_data7[tempPlayerIndex].m_tyreVisualCompound == 15)
                            {
                                windowRaceSpeedo_V1.rec_T_RL.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 130));
                                windowRaceSpeedo_V1.rec_T_RR.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 130));
                                windowRaceSpeedo_V1.rec_T_FL.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 130));
                                windowRaceSpeedo_V1.rec_T_FR.Fill = new SolidColorBrush(GetColorForTInnerWetValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 130));
                            }
                            else
                            {
                                windowRaceSpeedo_V1.rec_T_RL.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1, 150));
                                windowRaceSpeedo_V1.rec_T_RR.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2, 150));
                                windowRaceSpeedo_V1.rec_T_FL.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3, 150));
                                windowRaceSpeedo_V1.rec_T_FR.Fill = new SolidColorBrush(GetColorForTInnerValue(m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4, 150));
                            }


                            windowRaceSpeedo_V1.lb_T_RL.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature1.ToString("#");
                            windowRaceSpeedo_V1.lb_T_RR.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature2.ToString("#");
                            windowRaceSpeedo_V1.lb_T_FL.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature3.ToString("#");
                            windowRaceSpeedo_V1.lb_T_FR.Content = m_car_data6[tempPlayerIndex].m_tyresInnerTemperature4.ToString("#");

                            // DRS fill: open is green-yellow, allowed but closed is orange, and
                            // neither is grey, which also resets the pulse flag and sets
                            // m_drs_status to 3.
                            if (m_car_data6[tempPlayerIndex].m_drs == 1)
                            {
                                windowRaceSpeedo_V1.rec_drsStatus.Fill = Brushes.GreenYellow;
                            }
                            if (m_car_data6[tempPlayerIndex].m_drs == 0 && m_car_data7[tempPlayerIndex].m_drsAllowed == 1)
                            {
                                windowRaceSpeedo_V1.rec_drsStatus.Fill = Brushes.Orange;
                            }
                            if (m_car_data7[tempPlayerIndex].m_drsAllowed == 0 && m_car_data6[tempPlayerIndex].m_drs == 0)
                            {
                                windowRaceSpeedo_V1.lb_DRS.Content = "DRS";
                                windowRaceSpeedo_V1.rec_drsStatus.Fill = Brushes.DarkGray;
                                drsStatusAnim = false;
                                m_drs_status = 3;
                            }

                            // In DRS state 2 the reaction time is shown and the text pulses once
                            // from 12 to 16 points; drsStatusAnim prevents a restart until the
                            // grey state resets it.
                            if (m_drs_status == 2)
                            {
                                windowRaceSpeedo_V1.lb_DRS.Content = driverDRSreaction.ToString("#0.000");
                                if (!drsStatusAnim)
                                {
                                    DoubleAnimation animation = new DoubleAnimation();
                                    animation.From = 12;
                                    animation.To = 16;
                                    animation.BeginTime = TimeSpan.Parse("0:0:0");
                                    animation.Duration = new Duration(TimeSpan.Parse("0:0:1"));
                                    animation.DecelerationRatio = 0.33;
                                    animation.AccelerationRatio = 0.33;
                                    windowRaceSpeedo_V1.lb_DRS.BeginAnimation(Control.FontSizeProperty, animation);
                                    drsStatusAnim = true;
                                }
                            }
                            // While DRS is allowed, the reaction time is shown as well.
                            if (m_car_data7[tempPlayerIndex].m_drsAllowed == 1)
                            {
                                windowRaceSpeedo_V1.lb_DRS.Content = driverDRSreaction.ToString("#0.000");
                            }

                        }
                    }

                }


                // The debug window refreshes every 197th packet when debug info and the debug
                // window are both on, never on a map pass.
                if (!mapUpdated && counterUDP % 197 == 0 && pDebugInfo && pDebugWindow)
                {
                    windowDebug.lb_CounterUDP.Content = "UDP packages received: " + counterUDP.ToString();
                    windowDebug.lb_UDP_package_length.Content = "UDP package length: " + lengthPackage.ToString();
                    windowDebug.lb_m_sessionId.Content = "Session ID: " + m_sessionUID.ToString();
                    windowDebug.lb_m_packetFormat.Content = "Package Format: " + m_packetFormat.ToString();
                    windowDebug.lb_m_packetVersion.Content = "Package Version: " + m_packetVersion.ToString();
                    windowDebug.lb_m_packetId.Content = "Package ID: " + m_packetId.ToString();
                    windowDebug.lb_m_sessionTime.Content = "Session timestamp: " + m_sessionTime.ToString();
                    windowDebug.lb_m_frameIdentifier.Content = "Frame ID: " + m_frameIdentifier.ToString();
                    windowDebug.lb_reset.Content = "Reset: " + reset.ToString() + "  " + resetTimeStamp.ToString();
                    windowDebug.lb_m_gamePaused.Content = "Game paused: " + m_gamePaused.ToString();
                    windowDebug.lb_m_isSpectating.Content = "is spectating: " + m_isSpectating.ToString();
                    // The best sector names come from the cars at the best-sector indexes.
                    windowDebug.lb_S1_VeryBest.Content = "temp_verybestS1R: " + temp_verybestS1R.ToString("##.###") + " " + m_car_data4[m_bestS1_DriverIndex].m_name;
                    windowDebug.lb_S2_VeryBest.Content = "temp_verybestS2R: " + temp_verybestS2R.ToString("##.###") + " " + m_car_data4[m_bestS2_DriverIndex].m_name;
                    windowDebug.lb_S3_VeryBest.Content = "temp_verybestS3R: " + temp_verybestS3R.ToString("##.###") + " " + m_car_data4[m_bestS3_DriverIndex].m_name;
                    windowDebug.lb_timeInPit.Content = "Time in Pit:" + m_car_data2[tempPlayerIndex].m_time_inPit.ToString("#0.###");
                    windowDebug.lb_timeInPitArea.Content = "Time in PitArea:" + m_car_data2[tempPlayerIndex].m_time_inPitArea.ToString("#0.###");
                    windowDebug.lb_FastestLap.Content = "FastestLap: " + timeFormat(temp_FastestLapTime);
                    windowDebug.lb_FastestLapOld.Content = "FastestLap_old: " + timeFormat(temp_FastestLapTime_old);
                    windowDebug.lb_FastestLapDriverId.Content = "Driver: " + driverAbr[m_bestLap_DriverID];
                    windowDebug.lb_triggerW1.Content = triggerW1.ToString() + " / " + triggerW1_old.ToString();
                    windowDebug.lb_LapInvalid.Content = "Lap invalid: " + m_car_data2[tempPlayerIndex].m_currentLapInvalid.ToString();
                    windowDebug.lb_m_numberOfPitstops.Content = "Number of pitstops: " + m_car_data2[tempPlayerIndex].m_numPitStops.ToString() + " / " + m_car_data2[tempPlayerIndex].m_AnzahlPit.ToString();
                    windowDebug.lb_trackLength.Content = "Track length: " + m_trackLength.ToString() + " m";
                    windowDebug.lb_timeRemaining.Content = "Time remainning: " + m_sessionTimeLeft.ToString() + " s";
                    windowDebug.lb_m_sessionTimeLeft.Content = "Session Time Left: " + (m_sessionTimeLeft).ToString();
                    windowDebug.lb_m_trackId.Content = "Track ID: " + m_trackId.ToString();
                    windowDebug.lb_CycleInfo.Content = "Cycle Info No. :" + displayCycle.ToString() + " | " + displayTabCycle.ToString();
                    windowDebug.lb_m_lastLapTime.Content = "Last Lap Time: " + m_car_data2[tempPlayerIndex].m_lastLapTime.ToString();
                    windowDebug.lb_m_driverSector.Content = "Driver Sector: " + tempDriverSector.ToString();
                    windowDebug.lb_m_driverTeam.Content = "Driver Team: " + m_car_data4[tempPlayerIndex].m_teamId.ToString();
                    windowDebug.lb_m_currentLapTime.Content = "Current Lap Time: " + m_car_data2[tempPlayerIndex].m_currentLapTime.ToString();
                    windowDebug.lb_m_bestLapTime.Content = "Best Lap Time: " + m_car_data2[tempPlayerIndex].m_bestLapTime.ToString();
                    windowDebug.lb_m_sector1Time.Content = "Sector 1 Time: " + m_car_data2[tempPlayerIndex].m_sector1Time.ToString();
                    windowDebug.lb_m_sector2Time.Content = "Sector 2 Time: " + m_car_data2[tempPlayerIndex].m_sector2Time.ToString();
                    windowDebug.lb_m_lapDistance.Content = "Current Lap Distance: " + m_car_data2[tempPlayerIndex].m_lapDistance.ToString();
                    windowDebug.lb_m_driverIndex.Content = "Stats: DriverIndex: " + drvIndex.ToString();
                    windowDebug.lb_m_name.Content = m_car_data4[tempPlayerIndex].m_name;
                    // Front and behind details are read only for a real car index; -1 shows
                    // "None".
                    if (tempFront != -1)
                    {
                        windowDebug.lb_driverFront.Content = "Driver Front:" + m_car_data4[tempFront].m_name + "  " + m_car_data2[tempFront].m_lapDistance.ToString() + " lap: " + m_car_data2[tempFront].m_currentLapNum.ToString() + "   Delta: " + m_driverFrontDelta.ToString();
                    }
                    else
                    {
                        windowDebug.lb_driverFront.Content = "Driver Front: None";
                    }
                    if (tempBehind != -1)
                    {
                        windowDebug.lb_driverBehind.Content = "Driver Behind:" + m_car_data4[tempBehind].m_name + "  " + m_car_data2[tempBehind].m_lapDistance.ToString() + " lap: " + m_car_data2[tempBehind].m_currentLapNum.ToString() + "   Delta: " + m_driverBehindDelta.ToString();
                    }
                    else
                    {
                        windowDebug.lb_driverBehind.Content = "Driver Behind: None";
                    }
                    windowDebug.lb_driverFirst.Content = "Driver First: " + m_driverFirstDelta.ToString();


                    windowDebug.lb_m_numCars.Content = "m_numCars: " + m_numCars.ToString() + "  (m_num_cars_calc: " + m_num_cars_calc.ToString() + ")";
                    windowDebug.lb_m_playerCarIndex.Content = "Player's car index: " + tempPlayerIndex.ToString();
                    windowDebug.lb_m_specIndex.Content = "Spectators car index: " + m_spectatorCarIndex.ToString();
                    windowDebug.lb_m_m_driverId.Content = "DriverID: " + m_car_data4[tempPlayerIndex].m_driverId.ToString();
                    windowDebug.lb_m_aiControlled.Content = "AI: " + m_car_data4[tempPlayerIndex].m_aiControlled.ToString();
                    windowDebug.lb_m_networkGame.Content = "Network Game: " + m_networkGame.ToString();
                    windowDebug.lb_numMarshalZones.Content = "Number of marshal zones: " + m_numMarshalZones.ToString();

                    if (pSpeed == 1)
                    {
                        windowDebug.lb_m_speed.Content = m_car_data6[tempPlayerIndex].m_speed.ToString() + " km/h";
                    }
                    else
                    {
                        windowDebug.lb_m_speed.Content = (m_car_data6[tempPlayerIndex].m_speed * mph_factor).ToString() + " mph";
                    }
                    windowDebug.lb_m_engineRPM.Content = m_car_data6[tempPlayerIndex].m_engineRPM.ToString() + " rpm";
                    windowDebug.lb_m_gear.Content = m_car_data6[tempPlayerIndex].m_gear.ToString();
                    windowDebug.lb_m_worldPositionX.Content = "World X: " + m_car_data0[tempPlayerIndex].m_worldPositionX.ToString() + "    " + m_car_x[tempPlayerIndex].ToString();
                    windowDebug.lb_m_worldPositionY.Content = "World Y: " + m_car_data0[tempPlayerIndex].m_worldPositionY.ToString();
                    windowDebug.lb_m_worldPositionZ.Content = "World Z: " + m_car_data0[tempPlayerIndex].m_worldPositionZ.ToString() + "    " + m_car_z[tempPlayerIndex].ToString();
                    windowDebug.lb_m_suspensionPosition_RL.Content = m_suspensionPosition1.ToString();
                    windowDebug.lb_m_suspensionPosition_RR.Content = m_suspensionPosition2.ToString();
                    windowDebug.lb_m_suspensionPosition_FL.Content = m_suspensionPosition3.ToString();
                    windowDebug.lb_m_suspensionPosition_FR.Content = m_suspensionPosition4.ToString();
                    windowDebug.lb_driverFrontWing.Content = "Drivers Front Wing: " + m_car_data5[tempPlayerIndex].m_frontWing.ToString();
                    windowDebug.lb_driverRearWing.Content = "Drivers Rear Wing: " + m_car_data5[tempPlayerIndex].m_rearWing.ToString();

                    windowDebug.lb_m_buttonStatus.Content = "Button pressed: " + m_buttonStatus.ToString();

                    windowDebug.lb_m_driverStatus.Content = "Driver Status /  Pit Status: " + mDriverStatus[(int)m_car_data2[tempPlayerIndex].m_driverStatus] + " / " + mPitStatus[(int)m_car_data2[tempPlayerIndex].m_pitStatus];
                    windowDebug.lb_m_compound.Content = "Compound: " + m_car_data7[tempPlayerIndex].m_actualTyreCompound.ToString() + " | " + m_car_data7[tempPlayerIndex].m_tyreVisualCompound.ToString("#") + " | " + mTyre[m_car_data7[tempPlayerIndex].m_tyreVisualCompound];
                    windowDebug.Im_Tyre.Source = new BitmapImage(mTyreImg[m_car_data7[tempPlayerIndex].m_tyreVisualCompound]);
                    // Minutes until weatherTimeStamp: (weatherTimeStamp - time left) / 60.
                    // Example: 1800 and 1500 seconds give 5.
                    windowDebug.lb_m_weather.Content = "It will rain in " + ((weatherTimeStamp - m_sessionTimeLeft) / 60.0).ToString("0.#");
                    windowDebug.lb_m_weatherAct.Content = "Current weather: " + mWeather[(int)m_weather];
                    // The surface name of the first wheel comes from mSurfaceType.
                    windowDebug.lb_m_surface.Content = "Surface: " + mSurfaceType[(int)m_car_data6[tempPlayerIndex].m_surfaceType1];
                    windowDebug.lb_m_wheelSlip.Content = "Wheel Slip: " + m_wheelSlip1.ToString();

                    windowDebug.lb_pWindows1.Content = "pWidget0: " + pWidget0.ToString() + " | pWidget1: " + pWidget1.ToString() + " | pWidget2: " + pWidget2.ToString() + " | pWidget3: " + pWidget3.ToString() + " | pWidget4: " + pWidget4.ToString() + " | pWidget5: " + pWidget5.ToString();
                    windowDebug.lb_pWindows2.Content = "pRaceTableTiming: " + pRaceTableTiming.ToString() + " | pBestLapTimings: " + pBestLapTimings.ToString() + " | pRaceTrack: " + pRaceTrack.ToString() + " | pTabRaceTrack: " + pTabRaceTrack.ToString() + " | pTabRaceLive: " + pTabRaceLive.ToString() + " | pTabStatistics: " + pTabStatistics.ToString() + " | pTabQBest: " + pTabQBest.ToString() + " | pTabVehicleStatus: " + pTabVehicleStatus.ToString() + " | pTab: " + pTab.ToString();
                }

                // A new lap updates the statistics for drvIndex once and clears the flag.
                if (triggerNewLap)
                {
                    UpdateStats(drvIndex, 1);
                    triggerNewLap = false;
                }

                // The new-lap tab refresh happens only with the tab enabled; otherwise the flag
                // stays set.
                if (triggerNewLapAllpTab && pTab)
                {
                    windowTab.UpdateTab();
                    triggerNewLapAllpTab = false;
                }

                // The widgets are shown when data is arriving, they are hidden, the player is on
                // track (pit status 0, driver status not 0) and the current packet id is neither 9
                // nor 3; statusWidget makes this happen once.
                if (statusData && !statusWidget && m_car_data2[tempPlayerIndex].m_pitStatus == 0 && m_car_data2[tempPlayerIndex].m_driverStatus != 0 && m_packetId != 9 && m_packetId != 3)
                {
                    ShowWidgets(0);
                    Console.WriteLine("Widget2 added. StatusData: " + statusData.ToString() + "  m_pitStatus: " + m_car_data2[tempPlayerIndex].m_pitStatus.ToString() + "  sessionType: " + m_sessionType.ToString());
                    statusWidget = true;
                }


                // The widgets are hidden when no data arrives while not spectating, when the
                // player is in the pit in a session below type 10, or when driver status is 0
                // offline. The show check needs data, pit status 0 and a driver status other than
                // 0, so the two checks cannot both fire in one pass.
                if ((m_isSpectating == 0 && !statusData && statusWidget) || (m_car_data2[tempPlayerIndex].m_pitStatus >= 1 && m_sessionType < 10 && statusWidget) || (m_car_data2[tempPlayerIndex].m_driverStatus == 0 && statusWidget && m_networkGame == 0))
                {
                    HideWidgets(1);
                    Console.WriteLine("Widget2 removed. StatusData: " + statusData.ToString() + "  m_pitStatus: " + m_car_data2[tempPlayerIndex].m_pitStatus.ToString() + "  sessionType: " + m_sessionType.ToString());
                    statusWidget = false;

                }


            }
            ));
        }
    }
}
