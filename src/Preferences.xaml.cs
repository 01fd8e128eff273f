/*
 * Backs a preferences window that mirrors the static settings held on MainWindow into its controls
 * and writes each edit straight back to those statics, so most changes take effect at once without
 * a separate save step. UpdateSettings fills every control from MainWindow and ends by asking
 * MainWindow to refresh its widgets. Cancel instead reloads a settings file and rebuilds the
 * side-table font. Font selection reads a TTF/OTF file's family name and builds a WPF FontFamily
 * that is shared with the race windows. Button-code textboxes and their combo boxes are kept in
 * step through cycleInfoButtonDic and cycleInfoButtonList, and a MySQL query can rename drivers
 * for the current session.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Newtonsoft.Json;
using MahApps.Metro.IconPacks;
using System.Windows.Shapes;
using static System.Net.Mime.MediaTypeNames;
using LiveCharts.Wpf;
using LiveCharts;
using LiveCharts.Wpf.Charts.Base;
using System.Security.Cryptography;
using Encoder = System.Drawing.Imaging.Encoder;
using System.Diagnostics.Eventing.Reader;
using static System.Linq.Enumerable;
using System.Windows.Media.Effects;
using TeamTelemetry_F1_2021.src;
using TeamTelemetry_F1_2021.src.networking;
using Pro = TeamTelemetry_F1_2021.Properties.Settings;


namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für Preferences.xaml
    /// </summary>
    /// 

    public partial class Preferences : Window
    {
        /// <summary>
        /// Copies the current MainWindow settings into every control of the window. Some controls
        /// are assigned more than once from the same source, and the later assignment always wins.
        /// Setting IsChecked, Value or Text here can raise the controls' change events, so handlers
        /// wired to them may run during the copy.
        /// </summary>
        private void UpdateSettings()
        {
           

            txtPassword.Password = MainWindow.pOnlinePassword;
            txtUserName.Text = MainWindow.pOnlineUsername;
            txtPortName.Text = MainWindow.pOnlinePort;
            txtServerName.Text = MainWindow.pOnlineDatabaseHost;
            txtFrequence.Text = MainWindow.pOnlineFreq.ToString();
            txtDatabaseName.Text = MainWindow.pOnlineDatabaseDatabase;
            pChk_OnlineDatabase.IsChecked = MainWindow.pOnlineDatabase;
          

            tab_Database.IsEnabled = true;

            // The font size comes from the application settings store rather than from MainWindow.
            // For example, a stored 20 gives tempSize 20.0, and the combo lookup below then
            // searches for the string "20".
            double tempSize = Convert.ToDouble(Pro.Default["pSideTableFontSize"]);
            lb_FontDirectory.FontSize = tempSize;
            lb_FontDirectory.Content = Pro.Default["pFamilyFont"];
          
            // If assigning the shared family fails, the catch replaces MainWindow.family itself
            // with the built-in family, so every later user of MainWindow.family sees the same
            // fallback.
            try
            {
                lb_FontDirectory.FontFamily = MainWindow.family;
            }
            catch
            {
                MainWindow.family = new FontFamily("Arial Rounded MT Bold");
                lb_FontDirectory.FontFamily = MainWindow.family;
            }

            // The null check skips the combo sync when the combo field has not been assigned yet.
            if (cmb_Font_size != null)
            {
                try
                {
                    // FindIndex returns -1 when no list entry equals the size text, and WPF treats
                    // SelectedIndex -1 as "no selection" without throwing. The catch therefore
                    // only handles exceptions such as a null fontSizeList.
                    int idx = fontSizeList.FindIndex(X => X == tempSize.ToString());
                    cmb_Font_size.SelectedIndex = idx;
                }
                catch
                {
                    cmb_Font_size.SelectedIndex = 0;
                }
            }

            tb_pDriversAbrName.Text = MainWindow.pDriversAbrName;
            tb_pDriversName.Text = MainWindow.pDriversName;
            tb_pDriversNameLong.Text = MainWindow.pDriversNameLong;
            tb_pDriversCarName.Text = MainWindow.pTeamCarName;
            tb_pDriversTeamName.Text = MainWindow.pTeamName;

            img_teamLogo.Source = new BitmapImage(MainWindow.mTeamLogo[255]);
            tb_pMultiPlayerNameFilter.Text = MainWindow.pMultiFilter.ToString();


            tb_pMultiPlayerCreator.Text = MainWindow.pMultiPlayerCreator.ToString();

            pChk_GIW.IsChecked = MainWindow.pDisplayInGameWindow;

            
            

            pChk_Widget0.IsChecked = MainWindow.pWidget0;
            pChk_Widget1.IsChecked = MainWindow.pWidget1;
            pChk_Widget2.IsChecked = MainWindow.pWidget2;
            pChk_Widget3.IsChecked = MainWindow.pWidget3;
            pChk_Widget4.IsChecked = MainWindow.pWidget4;
            pChk_Widget5.IsChecked = MainWindow.pWidget5;

            


            pChk_ClockOn.IsChecked = MainWindow.pClockOn;
            pChk_TimeRemain.IsChecked = MainWindow.pTimeRemain;
          
            
            pChk_W1Race.IsChecked = MainWindow.pW1RaceDisabled;

            pChk_W2_Interval.IsChecked = MainWindow.pW2Interval;
            pChk_W2_LastLapTimes.IsChecked = MainWindow.pW2LastLapTimes;
            pChk_W2_Penalty.IsChecked = MainWindow.pW2Penalty;
            pChk_W2_TyreWear.IsChecked = MainWindow.pW2TyreWear;
            pChk_W2_Stops.IsChecked = MainWindow.pW2Stops;
            pChk_W2_PositionChange.IsChecked = MainWindow.pW2PositionChange;
            pChk_W2_PositionOnly.IsChecked = MainWindow.pW2PositionOnly;
            pChk_W2_Logo.IsChecked = MainWindow.pTeamLogo;
            
            pChk_tabW_statistics.IsChecked = MainWindow.pTabStatistics;
            pChk_tabW_track.IsChecked = MainWindow.pTabRaceTrack;
            pChk_tabW_Q.IsChecked = MainWindow.pTabQBest;
            pChk_tabW_Race.IsChecked = MainWindow.pTabRaceLive;
            pChk_tabW_Vehicle.IsChecked = MainWindow.pTabVehicleStatus;


         
                        

            
            
            pChk_TakeOver.IsChecked = MainWindow.pTakeOver;
            pChk_TakeColor.IsChecked = MainWindow.pTakeColor;
            pChk_TakeColorTeammate.IsChecked = MainWindow.pTakeColorTeammate;
            pChk_OverwriteTeamColor.IsChecked = MainWindow.pTeamColorOverwrite;

            // The uppercase hex text written here is replaced further down by a six-digit
            // lowercase form.
            tb_teamColor.Text = MainWindow.pTeamColorHEX.ToString("X");

            tb_pGameInX0.Text = MainWindow.pWidget0X.ToString();
            tb_pGameInY0.Text = MainWindow.pWidget0Y.ToString();

            tb_pGameInX.Text = MainWindow.pWidget1X.ToString();
            tb_pGameInY.Text = MainWindow.pWidget1Y.ToString();

            tb_pGameInX2.Text = MainWindow.pWidget2X.ToString();
            tb_pGameInY2.Text = MainWindow.pWidget2Y.ToString();

            tb_pGameInX3.Text = MainWindow.pWidget3X.ToString();
            tb_pGameInY3.Text = MainWindow.pWidget3Y.ToString();

            tb_pGameInX4.Text = MainWindow.pWidget4X.ToString();
            tb_pGameInY4.Text = MainWindow.pWidget4Y.ToString();

            tb_pGameInX5.Text = MainWindow.pWidget5X.ToString();
            tb_pGameInY5.Text = MainWindow.pWidget5Y.ToString();

            

            tb_copyUDPAdress1.Text = MainWindow.udp_copy_address1.ToString();
            ckb_copyUDP1.IsChecked = MainWindow.udp_copy_active1;

            tb_copyUDPAdress2.Text = MainWindow.udp_copy_address2.ToString();
            tb_copyUDPAdress2Fanalab.Text = MainWindow.udp_copy_address2Fanalab.ToString();
            tb_copyUDPPort1.Text = MainWindow.udp_copy_port1.ToString();
            tb_copyUDPPort2.Text = MainWindow.udp_copy_port2.ToString();
            tb_copyUDPPort2Fanalab.Text = MainWindow.udp_copy_port2Fanalab.ToString();
            ckb_copyUDP2.IsChecked = MainWindow.udp_copy_active2;
            ckb_copyUDP2Fanalab.IsChecked = MainWindow.udp_copy_active2Fanalab;
            

            tb_DrFactor1.Text = MainWindow.pDrFactor1.ToString();
           

            Sld_SizeWidget1.Value = MainWindow.pWidget1Size;
            Sld_SizeWidget2.Value = MainWindow.pWidget2Size;
            Sld_SizeWidget3.Value = MainWindow.pWidget3Size;
            Sld_SizeWidget4.Value = MainWindow.pWidget4Size;
            Sld_SizeWidget5.Value = MainWindow.pWidget5Size;
            Sld_SizeWidget0.Value = MainWindow.pWidget0Size;

            

            pChk_Rename.IsChecked = MainWindow.pMultiSQL;
            pChk_Database.IsChecked = MainWindow.pDatabase;
            pChk_Measurement.IsChecked = MainWindow.pMeasurement;

            tb_databaseLocation.Content = "Path to Database: " + MainWindow.pathDatabaseFile;
            tb_measurementLocation.Content = "Path to Measurement: " + MainWindow.pathMeasString;

            // MaxLength only limits what the user can type, not this programmatic Text assignment,
            // so a longer ID set here is still shown in full.
            tb_sessionID.Text = MainWindow.m_sessionUID_private.ToString();
            tb_sessionID.MaxLength = 19;

            pChk_DebugInfo.IsChecked = MainWindow.pDebugInfo;

            tb_pButton1.Text = MainWindow.pButton1.ToString();
            tb_pButton2.Text = MainWindow.pButton2.ToString(); 
            ckb_streamLabs.IsChecked = MainWindow.pStreamLabs;
            tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();

            // If pW2Update is an integer, the division truncates. For example, 155 gives 310 / 31
            // = 10, and 160 gives 320 / 31 = 10 as well.
            sld_W2_UpdateFreq.Value = MainWindow.pW2Update * 2 / 31;
            ckb_jsonExport.IsChecked = MainWindow.pJsonExport;


          
            if (MainWindow.pDebugInfo)
            {
                tb_Debug.Visibility = Visibility.Visible;
            }
            else
            {
                tb_Debug.Visibility = Visibility.Hidden;
            }


            // A pSpeed of 1 selects km/h, and any other value, including 0, selects mph. This
            // matches the handlers below, which store 1 for km/h and 2 for mph.
            if (MainWindow.pSpeed == 1)
            {
                rb_kmh.IsChecked = true;
            }
            else
            {
                rb_mph.IsChecked = true;
            }
            // A value of 1 selects the percent display and 3 selects the estimated percent
            // display. Every other value, such as 0 or 2, falls through to the laps display.
            if(MainWindow.pW2TyreWearSelect == 1)
            {
                rb_tyreWearPerc.IsChecked = true;
            }
            else if(MainWindow.pW2TyreWearSelect == 3)
            {
                rb_tyreWearPercEst.IsChecked = true;
            }
            else
            {
                rb_tyreWearLaps.IsChecked = true;
            }

            
            

            // Snapping makes the size sliders only settle on tick values. A stored size between
            // ticks is therefore moved to the nearest tick once the user drags the slider.
            Sld_SizeWidget0.IsSnapToTickEnabled = true;
            Sld_SizeWidget1.IsSnapToTickEnabled = true;
            Sld_SizeWidget2.IsSnapToTickEnabled = true;
            Sld_SizeWidget3.IsSnapToTickEnabled = true;
            Sld_SizeWidget4.IsSnapToTickEnabled = true;
            Sld_SizeWidget5.IsSnapToTickEnabled = true;

            

            if (MainWindow.pOnlineDatabase)
            {
                pChk_OnlineDatabase.IsChecked = true;
            }
            else
            {
                pChk_OnlineDatabase.IsChecked = false;
            }

            txtServerName.Text = MainWindow.pOnlineDatabaseHost;
            txtPassword.Password = MainWindow.pOnlinePassword;
            txtPortName.Text = MainWindow.pOnlinePort;
            txtUserName.Text = MainWindow.pOnlineUsername;
            txtDatabaseName.Text = MainWindow.pOnlineDatabaseDatabase;
            txtFrequence.Text = MainWindow.pOnlineFreq.ToString();


            if (MainWindow.pDebugInfo)
            {
                tb_Debug.Visibility = Visibility.Visible;
            }
            else
            {
                tb_Debug.Visibility = Visibility.Hidden;
            }

            if (MainWindow.pTeamLogo)
            {
                pChk_W2_Logo.IsChecked = true;
            }
            else
            {
                pChk_W2_Logo.IsChecked = false;
            }

            // This writes into the race-track window's checkbox, so MainWindow.windowRaceTrack
            // must already exist when UpdateSettings runs, or a NullReferenceException follows.
            if (MainWindow.pPitStopSim)
            {
                MainWindow.windowRaceTrack.chk_pitStop.IsChecked = true;
            }
            else
            {
                MainWindow.windowRaceTrack.chk_pitStop.IsChecked = false;
            }

            

            if (MainWindow.pTakeColorTeammate)
            {
                pChk_TakeColorTeammate.IsChecked = true;
            }
            else
            {
                pChk_TakeColorTeammate.IsChecked = false;
            }

            if (MainWindow.pTeamColorOverwrite)
            {
                pChk_OverwriteTeamColor.IsChecked = true;
            }
            else
            {
                pChk_OverwriteTeamColor.IsChecked = false;
            }

            if (MainWindow.pStreamLabs)
            {
                ckb_streamLabs.IsChecked = true;
            }
            else
            {
                ckb_streamLabs.IsChecked = false;
            }

            if (MainWindow.pAutoSaveResult)
            {
                ckb_autoSaveResult.IsChecked = true;
            }
            else
            {
                ckb_autoSaveResult.IsChecked = false;
            }



            pChk_TakeColorTeammate.IsChecked = MainWindow.pTakeColorTeammate;

            // The "x6" format zero-pads to six lowercase hex digits. For example, 0xFF00 becomes
            // "00ff00".
            tb_teamColor.Text = MainWindow.pTeamColorHEX.ToString("x6");
            // Prefixing "#FF" gives a fully opaque ARGB string such as "#FF00ff00", which
            // BrushConverter parses into a SolidColorBrush. The same shared brush then feeds both
            // the preview rectangle and the colour picker.
            MainWindow.myTeamBrush = (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF" + MainWindow.pTeamColorHEX.ToString("x6")));
            rec_teamColor.Fill = MainWindow.myTeamBrush;
            cp_teamColor.Color = MainWindow.myTeamBrush.Color;

            tb_pMultiPlayerCreator.Text = MainWindow.pMultiPlayerCreator;
            tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();

            sld_W2_UpdateFreq.Value = MainWindow.pW2Update * 2 / 31;

            pChk_Database.IsChecked = MainWindow.pDatabase;
            pChk_Measurement.IsChecked = MainWindow.pMeasurement;
            ckb_streamLabs.IsChecked = MainWindow.pStreamLabs;
            tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();


            if (MainWindow.pW2TyreWearSelect == 1)
            {
                rb_tyreWearPerc.IsChecked = true;
            }
            else if (MainWindow.pW2TyreWearSelect == 3)
            {
                rb_tyreWearPercEst.IsChecked = true;
            }
            else
            {
                rb_tyreWearLaps.IsChecked = true;
            }

            
            if (MainWindow.pTabStatistics)
            {
                pChk_tabW_statistics.IsChecked = true;
            }
            else
            {
                pChk_tabW_statistics.IsChecked = false;
            }
            if (MainWindow.pTabRaceTrack)
            {
                pChk_tabW_track.IsChecked = true;
            }
            else
            {
                pChk_tabW_track.IsChecked = false;
            }
            if (MainWindow.pTabQBest)
            {
                pChk_tabW_Q.IsChecked = true;
            }
            else
            {
                pChk_tabW_Q.IsChecked = false;
            }
            if (MainWindow.pTabRaceLive)
            {
                pChk_tabW_Race.IsChecked = true;
            }
            else
            {
                pChk_tabW_Race.IsChecked = false;
            }
            if (MainWindow.pTabVehicleStatus)
            {
                pChk_tabW_Vehicle.IsChecked = true;
            }
            else
            {
                pChk_tabW_Vehicle.IsChecked = false;
            }


            // Refreshing the widgets last lets them pick up any values the control events above
            // may have written back to MainWindow during the copy.
            MainWindow.UpdateWidgets();
        }
        /// <summary>
        /// Opens Windows Explorer with the telemetry directory as its argument, or reports a
        /// missing directory instead of starting Explorer.
        /// </summary>
        private void lb_UserDirectory_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Directory.Exists(MainWindow.telemetryDirectory))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    Arguments = MainWindow.telemetryDirectory,
                    FileName = "explorer.exe"
                };

                Process.Start(startInfo);
            }
            else
            {
                System.Windows.MessageBox.Show(string.Format("{0} Directory does not exist!", MainWindow.telemetryDirectory));
            }
        }

        /// <summary>
        /// Discards unsaved edits by reloading Default_TT2020.ttSettings from the telemetry
        /// directory into MainWindow. It then rebuilds the shared font family from the application
        /// settings store and hides the window. Hiding rather than closing keeps this instance
        /// available to be shown again.
        /// </summary>
        private void Button_Cancel(object sender, RoutedEventArgs e)
        {
            string settingsPath = System.IO.Path.Combine(MainWindow.telemetryDirectory, "Default_TT2020.ttSettings");
            
            MainWindow.LoadSettingsFromFile(settingsPath, true);

            string fontPath = Convert.ToString(Pro.Default["pFamilyFont"]);
            double fontSize = Convert.ToDouble(Pro.Default["pSideTableFontSize"]);

            // Any stored value other than the built-in family name is treated as the path of a
            // font file.
            if (fontPath != "Arial Rounded MT Bold")
            {
                try
                {
                    PrivateFontCollection privateFontCollection = new PrivateFontCollection();
                    privateFontCollection.AddFontFile(fontPath);

                    // Families[0] throws if the file yields no font family, and the catch turns
                    // that into a message. A name such as "Roboto-Bold" is cut at the first hyphen
                    // to "Roboto". Because idx must be greater than 0, a name without a hyphen, or
                    // one that starts with a hyphen, is left whole.
                    string familyName = privateFontCollection.Families[0].Name;
                    // Only the family name string is kept, so the GDI+ collection can be disposed
                    // at once.
                    privateFontCollection.Dispose();

                    int idx = familyName.IndexOf("-");
                    if (idx > 0) { familyName = familyName.Remove(idx, familyName.Length - idx); }

                    MainWindow.family = new System.Windows.Media.FontFamily($"file:///{fontPath}#{familyName}");
                    var familuBla = MainWindow.family.FamilyNames.Values.ToList<string>();
                    MainWindow.pSideTableFontPath = fontPath;
                    MainWindow.windowRace1.FontFamily = MainWindow.family;
                    MainWindow.windowRace2.FontFamily = MainWindow.family;
                }
                catch
                {
                    MessageBox.Show($"Can't open font: {fontPath}!");
                    // On failure the stored path becomes "Default", but MainWindow.family keeps
                    // whatever value it held before.
                    MainWindow.pSideTableFontPath = "Default";
                }
            }
            else
            {
                MainWindow.family = new System.Windows.Media.FontFamily("Arial Rounded MT Bold");
                MainWindow.pSideTableFontSize = fontSize;
            }

            this.Visibility = Visibility.Hidden;
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Splits the filter text on commas into MainWindow.multiFilter without trimming. For
        /// example, "Max, Lewis" gives "Max" and " Lewis", with the leading space kept. Empty text
        /// gives a single empty entry. Setting reset_btn signals the rest of the program to reset
        /// on the next pass.
        /// </summary>
        private void tb_pMultiPlayerNameFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            string tempString = tb_pMultiPlayerNameFilter.Text;
            MainWindow.reset_btn = true;
            try
            {
                MainWindow.multiFilter = tempString.Split(',');
            }
            catch
            {
                Console.WriteLine("Can't setup MultiPlayerFilter.");
            }
        }

        /// <summary>
        /// Hands the address to the shell, which opens it in the default browser.
        /// </summary>
        private void Bt_donate_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.paypal.me/ExampleDonation");
        }

        /// <summary>
        /// Clears both name-readiness flags and raises reset_btn, so code that checks these flags
        /// treats the driver names as not yet gathered.
        /// </summary>
        private void PChk_TakeOver_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.getNamesReady = false;
            MainWindow.getNamesReadyRead = false;
            MainWindow.reset_btn = true;
        }

        /// <summary>
        /// Lets the user pick a TTF or OTF file and runs the same family-name pipeline as Cancel.
        /// Unlike Cancel, it also previews the font on the label. The label shows the chosen path
        /// before loading, so after a failure it still shows the path that could not be opened.
        /// </summary>
        private void Button_Click_SelectFont(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fontDialog = new Microsoft.Win32.OpenFileDialog();
            fontDialog.Filter = "*.ttf;*.otf|*.ttf;*.otf";

            if (fontDialog.ShowDialog() == true)
            {

                try
                {
                    lb_FontDirectory.Content = fontDialog.FileName;

                    PrivateFontCollection privateFontCollection = new PrivateFontCollection();
                    privateFontCollection.AddFontFile(fontDialog.FileName);

                    string familyName = privateFontCollection.Families[0].Name;
                    privateFontCollection.Dispose();

                    int idx = familyName.IndexOf("-");
                    if(idx > 0) { familyName = familyName.Remove(idx, familyName.Length - idx); }

                    MainWindow.family = new System.Windows.Media.FontFamily($"file:///{fontDialog.FileName}#{familyName}");
                    var familuBla = MainWindow.family.FamilyNames.Values.ToList<string>();
                    lb_FontDirectory.FontFamily = MainWindow.family;

                    MainWindow.pSideTableFontPath = fontDialog.FileName;
                    MainWindow.windowRace1.FontFamily = MainWindow.family;
                    MainWindow.windowRace2.FontFamily = MainWindow.family;
                }
                catch
                {
                    MessageBox.Show($"Can't open font: {fontDialog.FileName}!");
                    MainWindow.pSideTableFontPath = "Default";
                }
            }
        }

        private void Cmb_Font_size_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            double size = Convert.ToDouble(cmb_Font_size.SelectedItem as string);
            lb_FontDirectory.FontSize = size;
            MainWindow.UpdateFonts(size);
        }

        /// <summary>
        /// The list is attached only once the combo has loaded. Until then, the index lookups in
        /// UpdateSettings and ResetFont have no items to select.
        /// </summary>
        private void Cmb_Font_size_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.ComboBox).ItemsSource = fontSizeList;
        }
        /// <summary>
        /// Both cycle-button combos share cycleInfoButtonList, so an index found in that list is
        /// valid for either combo.
        /// </summary>
        private void Cmb_CycleInfoButton_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.ComboBox).ItemsSource = cycleInfoButtonList;
        }

        private void Cmb_TabCycleInfoButton_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.ComboBox).ItemsSource = cycleInfoButtonList;
        }
        /// <summary>
        /// TryParse leaves tempValue at 0 when the text is not a number, and pButton1 keeps its old
        /// value in that case. The dictionary lookup with 0 then throws KeyNotFoundException unless
        /// 0 is a key, and the catch selects the first item. For example, typing "abc" leaves
        /// pButton1 unchanged and selects index 0.
        /// </summary>
        private void tb_pButton1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempValue = 0;

            if (Int32.TryParse(tb_pButton1.Text, out tempValue))
            {
                MainWindow.pButton1 = tempValue;
            }
            
            if (cmb_CycleInfoButton != null)
            {
                try
                {
                    string temp = cycleInfoButtonDic[tempValue];
                    int idx = cycleInfoButtonList.FindIndex(X => X == temp);
                    cmb_CycleInfoButton.SelectedIndex = idx;
                }
                catch
                {
                    cmb_CycleInfoButton.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Mirrors tb_pButton1_TextChanged for the second button code: it stores parsed values in
        /// pButton2 and syncs cmb_TabCycleInfoButton.
        /// </summary>
        private void tb_pTabButton2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempValue = 0;

            if (Int32.TryParse(tb_pButton2.Text, out tempValue))
            {
                MainWindow.pButton2 = tempValue;
            }

            if (cmb_CycleInfoButton != null)
            {
                try
                {
                    string temp = cycleInfoButtonDic[tempValue];
                    int idx = cycleInfoButtonList.FindIndex(X => X == temp);
                    cmb_TabCycleInfoButton.SelectedIndex = idx;
                }
                catch
                {
                    cmb_TabCycleInfoButton.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Finds the first dictionary key whose label equals the selected text. Writing that key
        /// into tb_pButton1 raises its TextChanged, which stores pButton1 and reselects the same
        /// item. Because the index does not change, the round trip stops there. A key of 0 is
        /// indistinguishable from "not found", so it is never written.
        /// </summary>
        private void Cmb_CycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string searchValue = cmb_CycleInfoButton.SelectedItem as string;
            int idxBtn = 0;

            foreach(KeyValuePair<int, string> kvp in cycleInfoButtonDic)
            {
                if(kvp.Value == searchValue)
                {
                    idxBtn = kvp.Key;
                    break;
                }
            }

            if (idxBtn != 0)
            {
                tb_pButton1.Text = idxBtn.ToString();
            }
        }

        /// <summary>
        /// Same reverse lookup as above, writing the found key into tb_pButton2.
        /// </summary>
        private void Cmb_TabCycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string searchValue = cmb_TabCycleInfoButton.SelectedItem as string;
            int idxBtn = 0;

            foreach (KeyValuePair<int, string> kvp in cycleInfoButtonDic)
            {
                if (kvp.Value == searchValue)
                {
                    idxBtn = kvp.Key;
                    break;
                }
            }

            if (idxBtn != 0)
            {
                tb_pButton2.Text = idxBtn.ToString();
            }
        }


        private void Tb_pButton1_Loaded(object sender, RoutedEventArgs e)
        {
            // Eight characters keep any typed code at or below 99,999,999, which always fits in an
            // Int32 for the TryParse in the TextChanged handler.
            tb_pButton1.MaxLength = 8;
        }

        private void Tb_pTabButton2_Loaded(object sender, RoutedEventArgs e)
        {
            tb_pButton2.MaxLength = 8;
        }

        /// <summary>
        /// Restores size 20 and the built-in family, and stores the family name as the path so that
        /// Cancel's check takes the built-in branch. Changing SelectedIndex may already trigger
        /// UpdateFonts through the selection handler. The explicit call at the end also covers the
        /// case where the index does not change and no event fires.
        /// </summary>
        private void ResetFont_Button_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.pSideTableFontSize = 20;
            double temp = 20;
            lb_FontDirectory.FontSize = MainWindow.pSideTableFontSize;
            lb_FontDirectory.Content = "Arial Rounded MT Bold";
            MainWindow.family = new System.Windows.Media.FontFamily("Arial Rounded MT Bold");
            MainWindow.pSideTableFontPath = "Arial Rounded MT Bold";
            lb_FontDirectory.FontFamily = MainWindow.family;

            if (cmb_Font_size != null)
            {
                try
                {
                    int idx = fontSizeList.FindIndex(X => X == temp.ToString());
                    cmb_Font_size.SelectedIndex = idx;
                }
                catch
                {
                    cmb_Font_size.SelectedIndex = 0;
                }
            }
            MainWindow.UpdateFonts(temp);
        }

        /// <summary>
        /// Stores 1 for km/h and refreshes the tab window so its displayed speeds switch units.
        /// </summary>
        private void RadioButton_Speed_kmh_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pSpeed = 1;
            MainWindow.windowTab.UpdateTab();
        }

        private void RadioButton_Speed_mph_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pSpeed = 2;
            MainWindow.windowTab.UpdateTab();
        }

        /// <summary>
        /// Fills the layout combo and selects the current pW4Selection. If that name is not in
        /// W4_Layouts, FindIndex gives -1 and the combo shows no selection.
        /// </summary>
        private void Cmd_W4_layout_Loaded(object sender, RoutedEventArgs e)
        {
            
            (sender as System.Windows.Controls.ComboBox).ItemsSource = W4_Layouts;
            try
            {
                int idx = W4_Layouts.FindIndex(X => X == MainWindow.pW4Selection.ToString());
                cmd_W4_layout.SelectedIndex = idx;
            }
            catch
            {
                cmd_W4_layout.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Both widget-4 windows are hidden first, so UpdateWidget4 shows at most the chosen one. A
        /// null selection makes pW4Selection null, neither branch in UpdateWidget4 matches, and
        /// both windows stay hidden.
        /// </summary>
        private void Cmd_W4_layout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.pW4Selection = cmd_W4_layout.SelectedItem as string;
            MainWindow.windowRace4.Hide();
            MainWindow.windowRaceSpeedo_V1.Hide();
            UpdateWidget4();
        }

        /// <summary>
        /// Shows the layout named by pW4Selection only when widget 4 is enabled and in-game display
        /// is on. The opacity is applied whether or not the window is shown. pW4Opacity is a
        /// percentage, so 75 becomes 0.75.
        /// </summary>
        public static void UpdateWidget4()
        {
            if (MainWindow.pW4Selection == "Legacy" && MainWindow.pWidget4)
            {
                if(MainWindow.pDisplayInGameWindow)
                {
                    MainWindow.windowRace4.Show();
                }
                MainWindow.windowRace4.RecBackGround.Opacity = MainWindow.pW4Opacity / 100d;
            }
            else if (MainWindow.pW4Selection == "Speedo_V1" && MainWindow.pWidget4)
            {
                if (MainWindow.pDisplayInGameWindow)
                {
                    MainWindow.windowRaceSpeedo_V1.Show();
                }
                MainWindow.windowRaceSpeedo_V1.rec_back.Opacity = MainWindow.pW4Opacity / 100d;
            }
        }

        private void Slider_W4_Opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast truncates the slider value, so 42.7 is stored as 42.
            MainWindow.pW4Opacity = (int)sld_W4_Opacity.Value;
            UpdateWidget4();
        }

        private void Sld_W4_Opacity_Loaded(object sender, RoutedEventArgs e)
        {
            // Assigning the value on load raises ValueChanged, which also reapplies the opacity
            // through UpdateWidget4.
            sld_W4_Opacity.Value = MainWindow.pW4Opacity;
        }

        /// <summary>
        /// When pMultiSQL is set, reads every Multiplayer_V2 row whose session equals the current
        /// session UID and applies driver renames from them. UpdateMultiplayer runs afterwards in
        /// every case, even when the query is skipped or fails. Any exception during connecting or
        /// reading is reported once as a connection failure.
        /// </summary>
        private void Button_UpdateMulti(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pMultiSQL == true)
            {
                try
                {
                    string SQL_string = "SELECT * FROM Multiplayer_V2 where session = @session;";
                    string SQL_host = "db.example";
                    string SQL_Database = "example_db";
                    string SQL_port = "3306";
                    string SQL_User = "example_user";
                    string SQL_Password = MainWindow.NDecrypt("ENCRYPTED_PASSWORD_PLACEHOLDER");
                    string conn = "Server=" + SQL_host + ";" + "Database=" + SQL_Database + ";" + "port=" + SQL_port + ";" + "User Id=" + SQL_User + ";" + "password=" + SQL_Password;
                    

                    using (MySql.Data.MySqlClient.MySqlConnection cn = new MySql.Data.MySqlClient.MySqlConnection(conn))
                    {
                        cn.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(SQL_string);

                        using (MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(SQL_string, cn))
                        {
                            // The session value is bound as a parameter rather than spliced into
                            // the SQL text. It is sent as the same decimal string shown in
                            // tb_sessionID.
                            cmd.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private.ToString());
                            using (MySql.Data.MySqlClient.MySqlDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    Console.WriteLine("Driver ID: " + rdr[4]);
                                    // Slots 1 to 22 of m_Platz_ID are checked against the row's
                                    // driver ID in column 4, and the loop does not stop at the
                                    // first match. For each match, column 5 becomes the
                                    // abbreviation and column 6 the name, and m_driverRen is set
                                    // to 2 for that driver ID. If several rows share a driver ID,
                                    // the last row read wins.
                                    for (int k = 1; k < 23; k++)
                                    {
                                        if (Convert.ToInt16(rdr[4]) == MainWindow.m_Platz_ID[k])
                                        {
                                            MainWindow.driverAbr[MainWindow.m_Platz_ID[k]] = rdr[5].ToString();
                                            MainWindow.driverName[MainWindow.m_Platz_ID[k]] = rdr[6].ToString();
                                            MainWindow.m_driverRen[MainWindow.m_Platz_ID[k]] = 2;
                                            Console.WriteLine(rdr[5].ToString() + " | " + rdr[6].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        cn.Close();
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                    MessageBox.Show("Can't establish mysql connection.");
                }
            }
            
            UpdateMultiplayer();
        }






    }
}
