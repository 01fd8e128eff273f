/*
 * Refreshes the tab window's views from static state held on MainWindow and handles the window's
 * own input events. Update methods read MainWindow fields and write them into labels, LiveCharts
 * series and bound list collections: career identifiers, the race weather forecast, the top speed
 * ranking, and a per-lap table shown in the stats window. Click and text handlers change
 * MainWindow flags, such as the top speed source, the gap/interval mode, the tab cycle index, the
 * tyre wear threshold and the setup name, and then rebuild the affected view. Closing only hides
 * the window, so the same instance can be shown and updated again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// After close, the window is hidden and MainWindow.pTab is cleared so the rest of the
        /// program sees the tab window as not shown.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Hidden;
            MainWindow.pTab = false;
        }

        /// <summary>
        /// Turns a close request into a hide, so the window object survives and can be shown again.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling is required because WPF cannot show a window again after it has closed.
            // Collapsing the window instead keeps its controls and bound collections available to
            // the update methods.
            e.Cancel = true;
            Visibility = Visibility.Collapsed;
            MainWindow.pTab = false;
        }

        /// <summary>
        /// Rebuilds the top speed table on demand from whichever source pTopSpeedSource currently
        /// selects.
        /// </summary>
        private void Button_UpdateTopSpeed(object sender, RoutedEventArgs e)
        {
            UpdateTab();
        }

        /// <summary>
        /// Writes the session identifiers, AI difficulty and driven distance into labels. It goes
        /// through MainWindow.windowTab rather than this instance, so it updates whichever tab
        /// window MainWindow holds.
        /// </summary>
        public void UpdateTabCareer()
        {
            MainWindow.windowTab.lb_seasonId.Content = "Season ID: " + MainWindow.m_seasonLinkIdentifier.ToString();
            MainWindow.windowTab.lb_weekendId.Content = "Weekend ID: " + MainWindow.m_weekendLinkIdentifier.ToString();
            MainWindow.windowTab.lb_sessionId.Content = "Session ID: " + MainWindow.m_sessionLinkIdentifier.ToString();
            MainWindow.windowTab.lb_aiDiff.Content = "AI Difficulty: " + MainWindow.m_aiDifficulty.ToString() + " %";
            // TT_DistanceDriven is divided by 1000 and shown with one decimal place in the km
            // label.
            MainWindow.windowTab.lb_kmDriven.Content = "Tt Driven km: " + (MainWindow.TT_DistanceDriven / 1000).ToString("0.0") + " km";
        }
        /// <summary>
        /// Fills the race weather charts from the forecast samples and places one weather icon
        /// above each chosen sample. The chart points and the icons come from two passes that use
        /// the same session-type filter, so icon n lines up with chart point n.
        /// </summary>
        public void UpdateRacePrep()
        {
            // All three series are emptied first, so every call redraws the forecast from scratch
            // instead of adding to the previous points.
            if (SeriesCollectionRacePrepWeatherInfo1[0].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo1[0].Values.Clear();
            }
            if (SeriesCollectionRacePrepWeatherInfo1[1].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo1[1].Values.Clear();
            }
            if (SeriesCollectionRacePrepWeatherInfo2[0].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo2[0].Values.Clear();
            }
            // idx counts the samples added to the charts. It is also the slot written in LabelsX
            // and, after the loop, the sample count used for icon spacing.
            int idx = 0;
            // All 56 forecast slots are scanned. Only those whose session type falls in the filter
            // below are used.
            for (int k = 0; k < 56; k++)
            {
                // Accepts session types 10, 11 and 12, and at most 9 samples, which matches the
                // nine icon controls.
                if ((MainWindow.m_weatherForecastSample[k].m_sessionType >= 10)
                    && ((MainWindow.m_weatherForecastSample[k].m_sessionType < 13) && (idx < 9)))
                {
                    SeriesCollectionRacePrepWeatherInfo1[0].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_trackTemperature);
                    SeriesCollectionRacePrepWeatherInfo1[1].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_airTemperature);
                    SeriesCollectionRacePrepWeatherInfo2[0].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_rainPercentage);
                    // The x-axis label for each point is the sample's time offset, written to the
                    // same slot as the point's index.
                    LabelsX[idx] = MainWindow.m_weatherForecastSample[k].m_timeOffset.ToString();
                    idx++;
                }
            }
            // icon counts matching samples in the second pass and chooses which of the nine icon
            // controls receives the sample.
            int icon = 0;
            
            // Every icon is hidden first. Icons that get no sample in this call stay invisible
            // instead of showing a previous forecast.
            iconRaceWeather0.Foreground = Brushes.Transparent;
            iconRaceWeather1.Foreground = Brushes.Transparent;
            iconRaceWeather2.Foreground = Brushes.Transparent;
            iconRaceWeather3.Foreground = Brushes.Transparent;
            iconRaceWeather4.Foreground = Brushes.Transparent;
            iconRaceWeather5.Foreground = Brushes.Transparent;
            iconRaceWeather6.Foreground = Brushes.Transparent;
            iconRaceWeather7.Foreground = Brushes.Transparent;
            iconRaceWeather8.Foreground = Brushes.Transparent;

            // offset is the left margin of the first icon. Later icons are placed to the right of
            // it at iconSpacing steps.
            double offset = 30;
            // The icons spread over 710 between the first and the last sample: 9 samples give
            // 710 / 8 = 88.75. A single sample (or none) divides by 1, so its icon sits at the start.
            double iconSpacing = 710.0 / Math.Max(idx - 1, 1);

            for (int k = 0; k < 56; k++)
            {
                // This pass has no idx < 9 cap, but any tenth or later match gives an icon value
                // that no switch case handles, so at most nine icons are set.
                if ((MainWindow.m_weatherForecastSample[k].m_sessionType >= 10)
                    && (MainWindow.m_weatherForecastSample[k].m_sessionType < 13))
                {
                    // Maps the running icon index to its named control. Each case sets the symbol,
                    // the position and a visible white colour.
                    switch (icon)
                    {
                        case 0:
                            // weatherSelect turns the sample's weather value into the icon Kind
                            // shown.
                            iconRaceWeather0.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            // Icon n sits at 30 + n * iconSpacing; with 9 samples icon 8 lands at 30 + 8 * 88.75 = 740.
                            iconRaceWeather0.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather0.Foreground = Brushes.White;
                            break;
                        case 1:
                            iconRaceWeather1.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather1.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather1.Foreground = Brushes.White;
                            break;
                        case 2:
                            iconRaceWeather2.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather2.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather2.Foreground = Brushes.White;
                            break;
                        case 3:
                            iconRaceWeather3.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather3.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather3.Foreground = Brushes.White;
                            break;
                        case 4:
                            iconRaceWeather4.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather4.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather4.Foreground = Brushes.White;
                            break;
                        case 5:
                            iconRaceWeather5.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather5.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather5.Foreground = Brushes.White;
                            break;
                        case 6:
                            iconRaceWeather6.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather6.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather6.Foreground = Brushes.White;
                            break;
                        case 7:
                            iconRaceWeather7.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather7.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather7.Foreground = Brushes.White;
                            break;
                        case 8:
                            iconRaceWeather8.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[k].m_weather);
                            iconRaceWeather8.Margin = new Thickness(offset + iconSpacing * icon, 395, 0, 0);
                            iconRaceWeather8.Foreground = Brushes.White;
                            break;

                    }
                    // Incremented for every matching sample, including those past the ninth, which
                    // keeps the count aligned with the chart pass.
                    icon++;
                }
            }
            
            // Both charts are asked to redraw from the changed series values without restarting
            // their view.
            myRacePrepWeatherInfo1.Update(false, false);
            myRacePrepWeatherInfo2.Update(false, false);
        }
        
        /// <summary>
        /// Rebuilds the top speed ranking. pTopSpeedSource selects m_car_topSpeedF1 when true and
        /// m_car_topSpeed when false. Rows are then sorted by the raw speed and numbered by rank.
        /// </summary>
        public void UpdateTab()
        {
            // The two branches differ only in the source array. Each clears the list and adds one
            // row per car up to m_num_cars_calc.
            if (pTopSpeedSource)
            {
                if (topSpeedInfoTable.Count > 0)
                {
                    topSpeedInfoTable.Clear();
                }
                for (int k = 0; k < MainWindow.m_num_cars_calc; k++)
                {
                    string temp_topSpeed = "";

                    // pSpeed == 1 shows the stored value unchanged. Any other value multiplies by
                    // mph_factor. "##0" rounds to a whole number, so 312.6 shows as "313".
                    if (MainWindow.pSpeed == 1)
                    {
                        temp_topSpeed = MainWindow.m_car_topSpeedF1[k].ToString("##0");
                    }
                    else
                    {
                        temp_topSpeed = (MainWindow.m_car_topSpeedF1[k] * MainWindow.mph_factor).ToString("##0");
                    }

                    // topSpeed holds the display text, and topSpeedSort keeps the unformatted
                    // number so the ranking sorts numerically rather than as strings.
                    topSpeedInfoTable.Add(new TopSpeed()
                    {
                        DriverPos = k,
                        DriverName = MainWindow.driverName[MainWindow.m_driverIdAbr[k]],
                        topSpeed = temp_topSpeed,
                        topSpeedSort = MainWindow.m_car_topSpeedF1[k],
                    });
                }
            }
            else
            {
                if (topSpeedInfoTable.Count > 0)
                {
                    topSpeedInfoTable.Clear();
                }
                for (int k = 0; k < MainWindow.m_num_cars_calc; k++)
                {
                    string temp_topSpeed = "";
                    
                    if (MainWindow.pSpeed == 1)
                    {
                        temp_topSpeed = MainWindow.m_car_topSpeed[k].ToString("##0");
                    }
                    else
                    {
                        temp_topSpeed = (MainWindow.m_car_topSpeed[k] * MainWindow.mph_factor).ToString("##0");
                    }

                    topSpeedInfoTable.Add(new TopSpeed()
                    {
                        DriverPos = k,
                        DriverName = MainWindow.driverName[MainWindow.m_driverIdAbr[k]],
                        topSpeed = temp_topSpeed,
                        topSpeedSort = MainWindow.m_car_topSpeed[k],
                    });
                }
            }

            // Sorts fastest first into a new collection. OrderByDescending is stable, so cars with
            // equal speed keep their car-index order.
            topSpeedInfoTableSorted = new ObservableCollection<TopSpeed>(topSpeedInfoTable.OrderByDescending(x => x.topSpeedSort));
            for (int k = 0; k < topSpeedInfoTableSorted.Count; k++)
            {
                // DriverPos held the car index until here. It is overwritten with the 1-based
                // rank, so the fastest car shows position 1.
                topSpeedInfoTableSorted.ElementAt(k).DriverPos = k + 1;
            }

            // The list is pointed at the newly created collection, since each call replaces the
            // sorted collection rather than changing it in place.
            lst_raceStatsTab.ItemsSource = topSpeedInfoTableSorted;
        }

        /// <summary>
        /// Switches the top speed source, logs the change with a timestamp in the radio message
        /// list, and rebuilds the table from the new source.
        /// </summary>
        private void TopSpeedColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            pTopSpeedSource = !pTopSpeedSource;

            if (pTopSpeedSource)
            {
                lb_radioMsg.Items.Add(DateTime.Now.ToLongTimeString() + ": Top Speed source changed to Codemasters");

                // The message list is only scrolled to the new entry while the first tab of
                // tab_info is selected.
                if (tab_info.SelectedIndex == 0)
                {
                    lb_radioMsg.SelectedIndex = lb_radioMsg.Items.Count - 1;
                    lb_radioMsg.ScrollIntoView(lb_radioMsg.SelectedItem);
                }
            }
            else
            {
                lb_radioMsg.Items.Add(DateTime.Now.ToLongTimeString() + ": Top Speed source changed to TeamTelemetry");

                if (tab_info.SelectedIndex == 0)
                {
                    lb_radioMsg.SelectedIndex = lb_radioMsg.Items.Count - 1;
                    lb_radioMsg.ScrollIntoView(lb_radioMsg.SelectedItem);
                }
            }
            UpdateTab();
        }
        /// <summary>
        /// Opens the stats of the clicked row's driver in the best lap list.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Rows without a bound item are ignored.
            if (((ListViewItem)sender).DataContext == null)
            {
                return;
            }
            else 
            {
                // The clicked row's own item: PreviewMouseLeftButtonDown comes before the click selects it.
                BestLapTimingsClass selected_Driver = ((ListViewItem)sender).DataContext as BestLapTimingsClass;
                // The row's DriverPos is translated through m_Platz into the driver index, which
                // is stored in MainWindow.drvIndex and passed to MainWindow.UpdateStats.
                MainWindow.drvIndex = MainWindow.m_Platz[selected_Driver.DriverPos];
                MainWindow.UpdateStats(MainWindow.drvIndex, 1);
            }           
        }

        /// <summary>
        /// Same as the best lap handler, for rows of the timing list, which are bound to RaceData
        /// items.
        /// </summary>
        private void ListViewItemTiming_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (((ListViewItem)sender).DataContext == null)
            {
                return;
            }
            else
            {
                // The clicked row's own item: PreviewMouseLeftButtonDown comes before the click selects it.
                RaceData selected_Driver = ((ListViewItem)sender).DataContext as RaceData;
                MainWindow.drvIndex = MainWindow.m_Platz[selected_Driver.DriverPos];
                MainWindow.UpdateStats(MainWindow.drvIndex, 1);
            }
        }

        /// <summary>
        /// Fills the stats window for one driver. It shows the driver's best sectors and lap beside
        /// the overall bests, the gaps to them and the holders' abbreviations, then rebuilds
        /// raceStats with one coloured row per completed lap.
        /// </summary>
        public void UpdateStats(int drvIndex)
        {
            // statsDriverIdx and pStats record which driver the stats window is showing and mark
            // it as in use.
            MainWindow.statsDriverIdx = drvIndex;
            MainWindow.pStats = true;
            MainWindow.windowStats.lb_bestS1.Content = MainWindow.timeFormatS(MainWindow.temp_bestS1R[drvIndex]);
            MainWindow.windowStats.lb_bestS2.Content = MainWindow.timeFormatS(MainWindow.temp_bestS2R[drvIndex]);
            MainWindow.windowStats.lb_bestS3.Content = MainWindow.timeFormatS(MainWindow.temp_bestS3R[drvIndex]);
            MainWindow.windowStats.lb_bestLap.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[drvIndex]);
            MainWindow.windowStats.lb_veryBestS1.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS1R);
            MainWindow.windowStats.lb_veryBestS2.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS2R);
            MainWindow.windowStats.lb_veryBestS3.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS3R);
            MainWindow.windowStats.lb_veryBestLap.Content = MainWindow.timeFormat(MainWindow.temp_FastestLapTime);
            // Each gap is the driver's best minus the overall best, formatted by
            // timeFormatDeltaW1.
            MainWindow.windowStats.lb_diffS1.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS1R[drvIndex] - MainWindow.temp_verybestS1R);
            MainWindow.windowStats.lb_diffS2.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS2R[drvIndex] - MainWindow.temp_verybestS2R);
            MainWindow.windowStats.lb_diffS3.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS3R[drvIndex] - MainWindow.temp_verybestS3R);
            MainWindow.windowStats.lb_diffBestLap.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestLap[drvIndex] - MainWindow.temp_FastestLapTime);
            MainWindow.windowStats.lb_DriverBestLap.Content = MainWindow.driverAbr[MainWindow.m_bestLap_DriverID];
            MainWindow.windowStats.lb_DriverBestS1.Content = MainWindow.driverAbr[MainWindow.m_bestS1_DriverID];
            MainWindow.windowStats.lb_DriverBestS2.Content = MainWindow.driverAbr[MainWindow.m_bestS2_DriverID];
            MainWindow.windowStats.lb_DriverBestS3.Content = MainWindow.driverAbr[MainWindow.m_bestS3_DriverID];
            MainWindow.windowStats.lb1.Content = MainWindow.driverName[MainWindow.m_driverIdAbr[drvIndex]].ToString();

            // raceStats is shared on MainWindow, so it is cleared before reuse. Otherwise a
            // previous driver's laps would remain above the new ones.
            if (MainWindow.raceStats.Count > 0)    //Clear List if Stat was opened one time before
            {
                MainWindow.raceStats.Clear();
            }

            // Laps are read from index 1 up to and including data_lap[drvIndex], so slot 0 of the
            // per-lap arrays is not shown here.
            for (int k = 1; k <= MainWindow.data_lap[drvIndex]; k++)
            {
                // The overall-best test runs before the personal-best test, so a sector that is
                // both is shown in magenta. Matching uses exact equality with the stored bests.
                if (MainWindow.data_s1[drvIndex, k] == MainWindow.temp_verybestS1R) //Violet
                {
                    temp_bestS1Color = System.Windows.Media.Brushes.Magenta;
                }
                else if (MainWindow.data_s1[drvIndex, k] == MainWindow.temp_bestS1R[drvIndex]) //Green
                {
                    temp_bestS1Color = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    temp_bestS1Color = System.Windows.Media.Brushes.White;
                }

                if (MainWindow.data_s2[drvIndex, k] == MainWindow.temp_verybestS2R) //Violet
                {
                    temp_bestS2Color = System.Windows.Media.Brushes.Magenta;
                }
                else if (MainWindow.data_s2[drvIndex, k] == MainWindow.temp_bestS2R[drvIndex]) //Green
                {
                    temp_bestS2Color = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    temp_bestS2Color = System.Windows.Media.Brushes.White;
                }

                if (MainWindow.data_s3[drvIndex, k] == MainWindow.temp_verybestS3R) //Violet
                {
                    temp_bestS3Color = System.Windows.Media.Brushes.Magenta;
                }
                else if (MainWindow.data_s3[drvIndex, k] == MainWindow.temp_bestS3R[drvIndex]) //Green
                {
                    temp_bestS3Color = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    temp_bestS3Color = System.Windows.Media.Brushes.White;
                }

                // The lap time colour follows the same order as the sectors: overall fastest lap,
                // then the driver's best, then white.
                if (MainWindow.data_lapTime[drvIndex, k] == MainWindow.temp_FastestLapTime)
                {
                    m_LapColor = System.Windows.Media.Brushes.Magenta;
                }
                else if (MainWindow.data_lapTime[drvIndex, k] == MainWindow.temp_bestLap[drvIndex])
                {
                    m_LapColor = System.Windows.Media.Brushes.Green;
                }
                else
                {
                    m_LapColor = System.Windows.Media.Brushes.White;
                }

                // An invalid lap turns all four cells red, overriding any best-time colour chosen
                // above.
                if (MainWindow.data_invalid[drvIndex, k] == 1)
                {
                    temp_bestS1Color = System.Windows.Media.Brushes.Red;
                    temp_bestS2Color = System.Windows.Media.Brushes.Red;
                    temp_bestS3Color = System.Windows.Media.Brushes.Red;
                    m_LapColor = System.Windows.Media.Brushes.Red;
                }

                string temp_topSpeed = "";
                
                if (MainWindow.pSpeed == 1)
                {
                    // With the "###" format a top speed of 0 gives an empty string, so a lap with
                    // no recorded speed shows a blank cell.
                    temp_topSpeed = MainWindow.data_topSpeed[drvIndex, k].ToString("###");
                }
                else
                {
                    temp_topSpeed = (MainWindow.data_topSpeed[drvIndex, k] * MainWindow.mph_factor).ToString("###");
                }
                
                MainWindow.raceStats.Add(new RaceStats()
                {
                    lap = k,
                    t_S1 = MainWindow.timeFormatS(MainWindow.data_s1[drvIndex, k]),
                    ColorS1 = temp_bestS1Color,
                    t_S2 = MainWindow.timeFormatS(MainWindow.data_s2[drvIndex, k]),
                    ColorS2 = temp_bestS2Color,
                    t_S3 = MainWindow.timeFormatS(MainWindow.data_s3[drvIndex, k]),
                    ColorS3 = temp_bestS3Color,
                    t_lapTime = MainWindow.timeFormat(MainWindow.data_lapTime[drvIndex, k]),
                    ColorLapTime = m_LapColor,
                    tyres = MainWindow.mTyreImg[MainWindow.data_tyres[drvIndex, k]],
                    wear = MainWindow.data_tyresWear[drvIndex, k].ToString("#0"),
                    fuel = MainWindow.data_fuel[drvIndex, k].ToString("#.#"),
                    ers = (MainWindow.data_ersDeployed[drvIndex, k] / 1000f).ToString("###0"),
                    fullLoad = MainWindow.data_fullLoad[drvIndex, k].ToString("0.00"),
                    coasting = MainWindow.data_coasting[drvIndex, k].ToString("0.00"),
                    KPIsteer = MainWindow.data_KPIsteer[drvIndex, k].ToString("0"),
                    topSpeed = temp_topSpeed,
                });
            }

            // ItemsSource is assigned after the rows are added, so the stats list shows this
            // driver's table.
            MainWindow.windowStats.lst_raceStats.ItemsSource = MainWindow.raceStats;

            // Scrolls to the latest lap only when rows exist, because reading index Count - 1 of
            // an empty list would throw.
            if (MainWindow.raceStats.Count > 0)
            {
                MainWindow.windowStats.lst_raceStats.ScrollIntoView(MainWindow.raceStats[MainWindow.raceStats.Count - 1]);
            }
        }

        /// <summary>
        /// The pattern matches any run of non-digit characters, and marking the event handled
        /// blocks that input. Typed text is therefore accepted only when it is all digits.
        /// </summary>
        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void tb_TyreWearThresTabWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            int result = 0;
            // Only text that parses as an int is stored. Empty, non-numeric or overflowing text
            // leaves the previous tyreThresTabWindow value in place.
            if (int.TryParse(tb_TyreWearThresTabWindow.Text, out result))
            {
                MainWindow.tyreThresTabWindow = result;
            }
        }

        /// <summary>
        /// Each tab's mouse-down handler sets displayTabCycle to a fixed index: Statistic 0, Track
        /// 1, Best 2, Timing 3, vehicle 4, Rival 5.
        /// </summary>
        private void tab_Statistic_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 0;
        }

        private void tb_Track_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 1;
        }

        private void tb_Best_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 2;
        }

        private void tb_Timing_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 3;
        }

        private void tb_vehicle_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 4;
        }

        private void tb_Rival_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 5;
        }

        /// <summary>
        /// Toggles pLiveTimingDelta and renames column 6 in both the race timing table and this
        /// window's list. False gives "Gap" and true gives "Interval".
        /// </summary>
        private void lvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pLiveTimingDelta)
            {
                MainWindow.pLiveTimingDelta = false;
                ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[6].Header = "Gap";
                ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[6].Header = "Gap";
            }
            else
            {
                
                MainWindow.pLiveTimingDelta = true;
                ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[6].Header = "Interval";
                ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[6].Header =  "Interval";
            }
            // Both trigger flags are set after the rename, one for each table whose header
            // changed.
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;
        }



        private void tb_setupName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Combines the typed name with the setup number label, so "Monza" with number 3
            // becomes "Monza_3". The name is rebuilt on every keystroke and also written to the
            // console.
            MainWindow.setupName = tb_setupName.Text + "_" + lb_SetupNumber.Content.ToString();
            Console.WriteLine(MainWindow.setupName);
        }
    }
}
