/*
 * Handles the button, menu, checkbox and combo-box events of TabWindow. These clear the
 * performance charts, open the save-season window, switch MainWindow's warnings filter, choose a
 * rival car, and plot best laps as time per metre on the rival comparison chart. The selection
 * handlers write the rival's index into MainWindow.rivalPlayerIndex, which the refresh click then
 * uses as the row of MainWindow's best-lap arrays. PrepareOptimizer leaves each lap's last metre
 * in the shared field distance, so that value must be read right after each call, before the next
 * call replaces it. Loading a measurement file fills mR_Lap_t and laengeMessung1, which go onto
 * the first comparison series.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Microsoft.Win32;
using System.Linq;
using System.IO;
using System.Data.SQLite;
using System.Drawing.Imaging;
using TeamTelemetry_F1_2021.classes;
using TeamTelemetry_F1_2021.classes.F1_2021;



namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    /// 
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Empties each series of the CPU, GPU usage, GPU power, FPS and temperature/fan charts,
        /// then redraws them. It indexes series 0 and 1 of the first four collections and series 0
        /// to 3 of TempFan, so those collections must hold at least that many series or the indexer
        /// throws.
        /// </summary>
        private void Click_Clear(object sender, RoutedEventArgs e) {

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

            // The charts are redrawn after the clearing so the emptied series disappear at once
            // instead of on the next data update.
            chart_CPUUsage.Update(false, false);
            chart_GPUUsage.Update(false, false);
            chart_GPUPower.Update(false, false);
            chart_FPS.Update(false, false);
            chart_TempFan.Update(false, false);
        }


        private void MenuItem_SaveSeason(object sender, RoutedEventArgs e)
        {
            foreach (var CareerItem in selectedCareerItems)
            {
                // Only the last selected career item's season id is kept, because each pass
                // overwrites the previous one. With no selection, the previous value stays
                // unchanged.
                seasonIdSelected = CareerItem.SeasonId.ToString();

            }
            // seasonIdSelected is set before the window is shown; Activate brings the window to
            // the front if it was already open.
            windowSaveSeasonId.Show();
            windowSaveSeasonId.Activate();

        }


       

        private void TabRacePrep_RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateRacePrep();
        }

        private void WarningsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unticking the box mirrors its state into the static MainWindow.pWarningsFilter.
            MainWindow.pWarningsFilter = false;
        }

        private void WarningsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Ticking the box sets the same static flag to true.
            MainWindow.pWarningsFilter = true;
        }
        private void Cmd_RivalSelection_Loaded(object sender, RoutedEventArgs e)
        {
            // Selects the first entry when the box loads, so a rival index is written before the
            // user picks one.
            cmd_RivalSelection.SelectedIndex = 0;
        }

        private void Cmd_Rival_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The position in the list, not the bound Idx value, becomes the rival index. With no
            // selection the index is -1, which the byte cast turns into 255 in an unchecked
            // context.
            MainWindow.rivalPlayerIndex = (byte)cmd_RivalSelection.SelectedIndex;
        }

        private void Cmd_RivalLapSelection_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = rivalLapSelection;
            cmd_RivalLapSelection.SelectedItem = 0;
        }

        private void cmd_RivalSelection_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Binds the rival list from MainWindow; each item shows its Name and offers Idx as its
            // selected value.
            cmd_RivalSelection.ItemsSource = MainWindow.RivalNameItems;
            cmd_RivalSelection.DisplayMemberPath = "Name";
            cmd_RivalSelection.SelectedValuePath = "Idx";
        }

        private void cmd_RivalLapSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.rivalPlayerIndex = (byte)cmd_RivalSelection.SelectedIndex;
        }
        private void btn_RivalLapCompRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Both comparison series are emptied first so a repeated refresh does not append a
            // second copy of the curves.
            if (SeriesCollectionRivalComparison[0].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[0].Values.Clear();
            }

            if (SeriesCollectionRivalComparison[1].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[1].Values.Clear();
            }


            // The number of stored best-lap samples for each car comes from
            // m_s_zaehlerBestLapTime, using the rival's and the player's car index as the row.
            int lapCountRival = MainWindow.m_s_zaehlerBestLapTime[MainWindow.rivalPlayerIndex];
            int lapCountPlayer = MainWindow.m_s_zaehlerBestLapTime[MainWindow.m_playerCarIndex];
            // The count is at least 1. For example, a count of 0 gives 1, so the distance arrays
            // have one element and sample 0 is still copied.
            lapCountRival = Math.Max(lapCountRival, 1);
            lapCountPlayer = Math.Max(lapCountPlayer, 1);

            // PrepareOptimizer indexes its result by lap metre, within the length of its input:
            // the time arrays get room for every metre, as the measurement load's do.
            double[] rivalLapTime = new double[100000];
            double[] playerLapTime = new double[100000];
            double[] rivalLapDistance = new double[lapCountRival];
            double[] playerLapDistance = new double[lapCountPlayer];

            // Only the first lapCount entries are filled. Any time entries past that count stay
            // zero.
            for (int i = 0; i < lapCountRival; i++)
            {
                rivalLapTime[i] = MainWindow.m_s_lapBestTime[MainWindow.rivalPlayerIndex, i];
                rivalLapDistance[i] = MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, i];
            }

            for (int i = 0; i < lapCountPlayer; i++)
            {
                playerLapTime[i] = MainWindow.m_s_lapBestTime[MainWindow.m_playerCarIndex, i];
                playerLapDistance[i] = MainWindow.m_s_BestLapDistance[MainWindow.m_playerCarIndex, i];
            }
            double[] rivalTimePerMetre;
            double[] playerTimePerMetre;

            // The last argument is the number of samples; after each call, distance holds that
            // lap's last metre, up to which its curve is plotted.
            rivalTimePerMetre = PrepareOptimizer(rivalLapTime, rivalLapDistance, lapCountRival);
            int lastMetreRival = distance;
            playerTimePerMetre = PrepareOptimizer(playerLapTime, playerLapDistance, lapCountPlayer);
            int lastMetrePlayer = distance;

            // The bound is inclusive. For example, a last metre of 5000 adds 5001 points, one for
            // each metre from 0 to 5000. The rival goes on series 0 and the player on series 1.
            for (int i = 0; i <= lastMetreRival; i++)
            {
                SeriesCollectionRivalComparison[0].Values.Add(rivalTimePerMetre[i]);
            }

            for (int i = 0; i <= lastMetrePlayer; i++)
            {
                SeriesCollectionRivalComparison[1].Values.Add(playerTimePerMetre[i]);
            }

            chart_RivalComparison.Update(false, false);
        }

        //Read Measurements Personal Lap to Memory
        private void btn_PersonalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens in the measurement folder and lists every file.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog()
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"

            };


            if (dlg.ShowDialog() == true)
            {

                // FileName is a full path, so Path.Combine returns it unchanged.
                LoadMeasurement(Path.Combine(MainWindow.pathMeasString, dlg.FileName));
            }


            // The chart is cleared and refilled even when the dialog is cancelled. In that case it
            // shows whatever mR_Lap_t already holds.
            if (SeriesCollectionRivalComparison[0].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[0].Values.Clear();
            }

            if (SeriesCollectionRivalComparison[1].Values.Count > 0)
            {
                SeriesCollectionRivalComparison[1].Values.Clear();
            }

            // Only series 0 is refilled, with laengeMessung1 points taken from mR_Lap_t. Series 1
            // stays empty.
            for (int i = 0; i < laengeMessung1; i++)
            {
                SeriesCollectionRivalComparison[0].Values.Add(mR_Lap_t[i]);
            }
            //Draw 
            chart_RivalComparison.Update(false, false);
        }

        private void btn_RivalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {

        }
    }






}
