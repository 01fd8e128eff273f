/*
 * Copies the Preferences controls back into MainWindow's static settings, writes them to the
 * settings file as key;value lines, stores the side-table font in the application settings and
 * then redraws the widgets and fonts. The window is made once and only hidden on close. Each time
 * it becomes visible, UpdateSettings refills its controls from the settings. The static lists
 * supply choices for the controls: font sizes, controller button names and the widget 4 layouts. A
 * helper finds the performance counter of one process by its id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using static TeamTelemetry_F1_2021.MainWindow;
using Pro = TeamTelemetry_F1_2021.Properties.Settings;

namespace TeamTelemetry_F1_2021
{
    public partial class Preferences : Window
    {
        // Side-table font sizes; "20" is the size ResetFont_Button_Click returns to.
        public static List<string> fontSizeList = Enumerable.Range(8, 33).Select(i => i.ToString()).ToList();

        // Controller buttons by the flag the game's BUTN event sets in m_buttonStatus (tested against pButton1/pButton2); 0 = no button.
        public static Dictionary<int, string> cycleInfoButtonDic = new Dictionary<int, string>
        {
            { 0, "Off" }, { 0x1, "Cross / A" }, { 0x2, "Triangle / Y" }, { 0x4, "Circle / B" }, { 0x8, "Square / X" },
            { 0x10, "D-pad left" }, { 0x20, "D-pad right" }, { 0x40, "D-pad up" }, { 0x80, "D-pad down" },
            { 0x100, "Options / Menu" }, { 0x200, "L1 / LB" }, { 0x400, "R1 / RB" }, { 0x800, "L2 / LT" }, { 0x1000, "R2 / RT" },
            { 0x2000, "Left stick click" }, { 0x4000, "Right stick click" }, { 0x8000, "Right stick left" },
            { 0x10000, "Right stick right" }, { 0x20000, "Right stick up" }, { 0x40000, "Right stick down" }, { 0x80000, "Special" }
        };
        /// <summary>
        /// The button names of cycleInfoButtonDic as a list, without their flag values.
        /// </summary>
        public static List<string> cycleInfoButtonList = cycleInfoButtonDic.Values.ToList();

        /// <summary>
        /// Save takes the layout picked in cmd_W4_layout as pW4Selection; with nothing picked,
        /// pW4Selection keeps its value.
        /// </summary>
        public static List<string> W4_Layouts = new List<string> { "Legacy", "Speedo_V1" };

        public Preferences()
        {
            InitializeComponent();
            // The controls are filled from the settings before the size sliders' handlers are
            // attached, so setting the loaded slider values does not run them.
            UpdateSettings();
            // Hooked only now: in the XAML, Minimum="10" would raise them inside InitializeComponent and overwrite the loaded sizes with 10.
            Sld_SizeWidget1.ValueChanged += Sld_SizeWidget1_ValueChanged;
            Sld_SizeWidget2.ValueChanged += Sld_SizeWidget2_ValueChanged;
            Sld_SizeWidget3.ValueChanged += Sld_SizeWidget3_ValueChanged;
            Sld_SizeWidget4.ValueChanged += Sld_SizeWidget4_ValueChanged;
            Sld_SizeWidget5.ValueChanged += Sld_SizeWidget5_ValueChanged;
            // Shown again after Cancel (which reloads the settings file) or after changes elsewhere: show the current settings.
            IsVisibleChanged += (s, e) => { if (IsVisible) UpdateSettings(); };
        }

        // MainWindow keeps this one instance (windowPreferences), so closing only hides it.
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps this object and its controls alive, so the next show
            // reuses them.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A check box in the indeterminate state (IsChecked null) counts as off.
        /// </summary>
        private static bool On(ToggleButton box) => box.IsChecked == true;
        /// <summary>
        /// Text that does not parse returns the old value: Int("12", 5) gives 12, Int("abc", 5)
        /// gives 5; parsing uses the current culture.
        /// </summary>
        private static int Int(string text, int old) => int.TryParse(text, out int v) ? v : old;
        /// <summary>
        /// Parses with the current culture, so "1,5" reads as 1.5 under a culture with a decimal
        /// comma.
        /// </summary>
        private static double Dbl(string text, double old) => double.TryParse(text, out double v) ? v : old;

        /// <summary>
        /// Copies every control into its MainWindow setting (the reverse of UpdateSettings), writes the
        /// settings file that LoadSettingsFromFile reads at the start and on Cancel, and applies the settings.
        /// Text that does not parse keeps the previous value.
        /// </summary>
        private void Button_SaveSettings(object sender, RoutedEventArgs e)
        {
            // The online-database fields are taken as typed; only the frequency is parsed.
            pOnlinePassword = txtPassword.Password;
            pOnlineUsername = txtUserName.Text;
            pOnlinePort = txtPortName.Text;
            pOnlineDatabaseHost = txtServerName.Text;
            pOnlineFreq = Int(txtFrequence.Text, pOnlineFreq);
            pOnlineDatabaseDatabase = txtDatabaseName.Text;
            pOnlineDatabase = On(pChk_OnlineDatabase);

            pDriversAbrName = tb_pDriversAbrName.Text;
            pDriversName = tb_pDriversName.Text;
            pDriversNameLong = tb_pDriversNameLong.Text;
            // Slot 255 of mF1Car and mTeam gets the same text as the car and team settings.
            pTeamCarName = mF1Car[255] = tb_pDriversCarName.Text;
            pTeamName = mTeam[255] = tb_pDriversTeamName.Text;
            pMultiFilter = tb_pMultiPlayerNameFilter.Text;
            // Split on commas with no trimming: "A, B" gives "A" and " B", and an empty filter
            // gives one empty entry.
            multiFilter = pMultiFilter.Split(',');
            pMultiPlayerCreator = tb_pMultiPlayerCreator.Text;

            pDisplayInGameWindow = On(pChk_GIW);
            pWidget0 = On(pChk_Widget0); pWidget1 = On(pChk_Widget1); pWidget2 = On(pChk_Widget2);
            pWidget3 = On(pChk_Widget3); pWidget4 = On(pChk_Widget4); pWidget5 = On(pChk_Widget5);
            pClockOn = On(pChk_ClockOn);
            pTimeRemain = On(pChk_TimeRemain);
            pW1RaceDisabled = On(pChk_W1Race);
            pW2Interval = On(pChk_W2_Interval);
            pW2LastLapTimes = On(pChk_W2_LastLapTimes);
            pW2Penalty = On(pChk_W2_Penalty);
            pW2TyreWear = On(pChk_W2_TyreWear);
            pW2Stops = On(pChk_W2_Stops);
            pW2PositionChange = On(pChk_W2_PositionChange);
            pW2PositionOnly = On(pChk_W2_PositionOnly);
            pTeamLogo = On(pChk_W2_Logo);
            pTabStatistics = On(pChk_tabW_statistics);
            pTabRaceTrack = On(pChk_tabW_track);
            pTabQBest = On(pChk_tabW_Q);
            pTabRaceLive = On(pChk_tabW_Race);
            pTabVehicleStatus = On(pChk_tabW_Vehicle);

            pTakeOver = On(pChk_TakeOver);
            pTakeColor = On(pChk_TakeColor);
            pTakeColorTeammate = On(pChk_TakeColorTeammate);
            pTeamColorOverwrite = On(pChk_OverwriteTeamColor);
            // Hex without a prefix ("#" or "0x" makes the parse fail and keeps the old colour):
            // "FF8000" gives 0xFF8000.
            if (int.TryParse(tb_teamColor.Text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int teamColor)) pTeamColorHEX = teamColor;
            // Each byte cast keeps the low 8 bits: 0xFF8000 gives red 0xFF, green 0x80, blue 0x00.
            myTeamBrush = new SolidColorBrush(Color.FromRgb((byte)(pTeamColorHEX >> 16), (byte)(pTeamColorHEX >> 8), (byte)pTeamColorHEX));
            // Given a default here because the file below writes pTeamLogoUri.OriginalString,
            // which needs a non-null Uri.
            if (pTeamLogoUri == null) pTeamLogoUri = new Uri("Images\\Logos\\Logo_Team33.png", UriKind.Relative);
            mTeamLogo[255] = pTeamLogoUri;

            // Widget positions as doubles; widget 2 reads the X2/Y2 boxes, and bad text keeps the
            // old position.
            pWidget0X = Dbl(tb_pGameInX0.Text, pWidget0X); pWidget0Y = Dbl(tb_pGameInY0.Text, pWidget0Y);
            pWidget1X = Dbl(tb_pGameInX.Text, pWidget1X); pWidget1Y = Dbl(tb_pGameInY.Text, pWidget1Y);
            pWidget2X = Dbl(tb_pGameInX2.Text, pWidget2X); pWidget2Y = Dbl(tb_pGameInY2.Text, pWidget2Y);
            pWidget3X = Dbl(tb_pGameInX3.Text, pWidget3X); pWidget3Y = Dbl(tb_pGameInY3.Text, pWidget3Y);
            pWidget4X = Dbl(tb_pGameInX4.Text, pWidget4X); pWidget4Y = Dbl(tb_pGameInY4.Text, pWidget4Y);
            pWidget5X = Dbl(tb_pGameInX5.Text, pWidget5X); pWidget5Y = Dbl(tb_pGameInY5.Text, pWidget5Y);
            // Slider values need no parsing, so the sizes are copied directly.
            pWidget0Size = Sld_SizeWidget0.Value; pWidget1Size = Sld_SizeWidget1.Value; pWidget2Size = Sld_SizeWidget2.Value;
            pWidget3Size = Sld_SizeWidget3.Value; pWidget4Size = Sld_SizeWidget4.Value; pWidget5Size = Sld_SizeWidget5.Value;

            udp_copy_address1 = tb_copyUDPAdress1.Text;
            udp_copy_address2 = tb_copyUDPAdress2.Text;
            udp_copy_address2Fanalab = tb_copyUDPAdress2Fanalab.Text;
            // Bad port text keeps the previous port.
            udp_copy_port1 = Int(tb_copyUDPPort1.Text, udp_copy_port1);
            udp_copy_port2 = Int(tb_copyUDPPort2.Text, udp_copy_port2);
            udp_copy_port2Fanalab = Int(tb_copyUDPPort2Fanalab.Text, udp_copy_port2Fanalab);
            udp_copy_active1 = On(ckb_copyUDP1);
            udp_copy_active2 = On(ckb_copyUDP2);
            udp_copy_active2Fanalab = On(ckb_copyUDP2Fanalab);

            pDrFactor1 = Dbl(tb_DrFactor1.Text, pDrFactor1);
            pMultiSQL = On(pChk_Rename);
            pDatabase = On(pChk_Database);
            pMeasurement = On(pChk_Measurement);
            // The session id is taken only when the text parses as an unsigned 64-bit number;
            // otherwise the previous id stays.
            if (ulong.TryParse(tb_sessionID.Text, out ulong sessionId)) m_sessionUID_private = sessionId;
            pDebugInfo = On(pChk_DebugInfo);
            pButton1 = Int(tb_pButton1.Text, pButton1);
            pButton2 = Int(tb_pButton2.Text, pButton2);
            pStreamLabs = On(ckb_streamLabs);
            // The packet counter is divided by the cycle, so it stays above 0.
            pStreamLabsCycle = Math.Max(1, Int(tb_streamLabsCycle.Text, pStreamLabsCycle));
            // Runs the update-frequency slider's handler with its current value before writing
            // pW2Update; the event args are null, so the handler has to work from the slider
            // alone.
            Sld_W2_UpdateFreq_ValueChanged(sld_W2_UpdateFreq, null);
            pJsonExport = On(ckb_jsonExport);
            // 1 when km/h is checked, otherwise 2.
            pSpeed = On(rb_kmh) ? 1 : 2;
            // Radio buttons to pW2TyreWearSelect: percent 1, estimated percent 3, anything else 2
            // (the coding PrefBridge translates).
            pW2TyreWearSelect = On(rb_tyreWearPerc) ? 1 : On(rb_tyreWearPercEst) ? 3 : 2;
            // Read from the race track window's check box, so windowRaceTrack has to exist by now.
            pPitStopSim = windowRaceTrack.chk_pitStop.IsChecked == true;
            pAutoSaveResult = On(ckb_autoSaveResult);
            pW4Selection = cmd_W4_layout.SelectedItem as string ?? pW4Selection;
            // The size shown in the font preview is the one saved.
            pSideTableFontSize = lb_FontDirectory.FontSize;
            // A font family is always written, with this default if none was chosen.
            if (pSideTableFontPath == null) pSideTableFontPath = "Arial Rounded MT Bold";

            // One key;value line per key of LoadSettingsFromFile, in its order and in the form it parses.
            StringBuilder s = new StringBuilder("TeamTelemetry F1 2021 settings\r\n");
            // Append(object) writes the value's ToString: bools as True/False, doubles in the
            // current culture, and null as nothing after the ';'.
            void K(string key, object value) => s.Append(key).Append(';').Append(value).Append("\r\n");
            K("pDriversName", pDriversName); K("pDriversAbrName", pDriversAbrName); K("pDriversNameLong", pDriversNameLong);
            // The relative Uri's text is stored, e.g. Images\Logos\Logo_Team33.png.
            K("pTeamCarName", pTeamCarName); K("pTeamName", pTeamName); K("pTeamLogoUri", pTeamLogoUri.OriginalString);
            K("pMultiPlayerFilter", pMultiFilter); K("pMultiPlayerCreator", pMultiPlayerCreator);
            K("pGameInWindow", pDisplayInGameWindow);
            K("pWidget0", pWidget0); K("pWidget1", pWidget1); K("pWidget2", pWidget2); K("pWidget3", pWidget3); K("pWidget4", pWidget4); K("pWidget5", pWidget5);
            K("pClockOn", pClockOn); K("pW1RaceDisabled", pW1RaceDisabled); K("pDisplayTimeRemain", pTimeRemain);
            K("pW2Interval", pW2Interval); K("pW2LastLapTimes", pW2LastLapTimes); K("pW2Penalty", pW2Penalty); K("pW2TyreWear", pW2TyreWear);
            K("pW2TyreWearSelect", pW2TyreWearSelect); K("pW2Stops", pW2Stops); K("pW2PositionChange", pW2PositionChange);
            K("pW2PositionOnly", pW2PositionOnly); K("pW2Update", pW2Update);
            K("pTabStatistics", pTabStatistics); K("pTabRaceTrack", pTabRaceTrack); K("pTabQBest", pTabQBest);
            K("pTabRaceLive", pTabRaceLive); K("pTabVehicleStatus", pTabVehicleStatus);
            K("pTeamLogo", pTeamLogo); K("pTakeOver", pTakeOver); K("pTakeColor", pTakeColor); K("pTakeColorTeammate", pTakeColorTeammate);
            K("pTeamColorHEX", pTeamColorHEX); K("pTeamColorOverwrite", pTeamColorOverwrite);
            // Widget 1 is written under the keys without a digit (pGameInWindowX/Y), widget 0
            // under X0/Y0.
            K("pGameInWindowX0", pWidget0X); K("pGameInWindowY0", pWidget0Y); K("pGameInWindowX", pWidget1X); K("pGameInWindowY", pWidget1Y);
            K("pGameInWindowX2", pWidget2X); K("pGameInWindowY2", pWidget2Y); K("pGameInWindowX3", pWidget3X); K("pGameInWindowY3", pWidget3Y);
            K("pGameInWindowX4", pWidget4X); K("pGameInWindowY4", pWidget4Y); K("pGameInWindowX5", pWidget5X); K("pGameInWindowY5", pWidget5Y);
            K("pCopyUDPAdress1", udp_copy_address1); K("pCopyUDPAdress2", udp_copy_address2); K("pCopyUDPAdress2Fanalab", udp_copy_address2Fanalab);
            K("pCopyUDPPort1", udp_copy_port1); K("pCopyUDPPort2", udp_copy_port2); K("pCopyUDPPort2Fanalab", udp_copy_port2Fanalab);
            K("pCopyUDP1", udp_copy_active1); K("pCopyUDP2", udp_copy_active2); K("pCopyUDP2Fanalab", udp_copy_active2Fanalab);
            K("pDrFactor1", pDrFactor1);
            K("pSizeWidget0", pWidget0Size); K("pSizeWidget1", pWidget1Size); K("pSizeWidget2", pWidget2Size);
            K("pSizeWidget3", pWidget3Size); K("pSizeWidget4", pWidget4Size); K("pSizeWidget5", pWidget5Size);
            K("pDebugInfo", pDebugInfo); K("pButton1", pButton1); K("pButton2", pButton2); K("pSpeed", pSpeed);
            K("pW4Selection", pW4Selection); K("pW4Opacity", pW4Opacity);
            // The data windows' state and bounds come from the current settings, not from controls
            // on this page.
            K("pWinRace", pWinRace); K("pWinRaceX", pWinRaceX); K("pWinRaceY", pWinRaceY); K("pWinRaceHeight", pWinRaceHeight); K("pWinRaceWidth", pWinRaceWidth);
            K("pWinQTime", pWinQTime); K("pWinQTimeX", pWinQTimeX); K("pWinQTimeY", pWinQTimeY); K("pWinQTimeHeight", pWinQTimeHeight); K("pWinQTimeWidth", pWinQTimeWidth);
            K("pWinRaceTime", pWinRaceTime); K("pWinRaceTimeX", pWinRaceTimeX); K("pWinRaceTimeY", pWinRaceTimeY);
            K("pWinRaceTimeHeight", pWinRaceTimeHeight); K("pWinRaceTimeWidth", pWinRaceTimeWidth);
            K("pWinVehicle", pWinVehicle); K("pWinVehicleX", pWinVehicleX); K("pWinVehicleY", pWinVehicleY);
            K("pWinVehicleSizeX", pWinVehicleSizeX); K("pWinVehicleSizeY", pWinVehicleSizeY);
            K("pWinTab", pWinTab); K("pWinTabX", pWinTabX); K("pWinTabY", pWinTabY); K("pWinTabSizeX", pWinTabSizeX); K("pWinTabSizeY", pWinTabSizeY);
            K("pWinStream", pWinStream); K("pWinStreamX", pWinStreamX); K("pWinStreamY", pWinStreamY);
            K("pWinStreamSizeX", pWinStreamSizeX); K("pWinStreamSizeY", pWinStreamSizeY);
            K("pMultiSQL", pMultiSQL); K("pStreamLabs", pStreamLabs); K("pStreamLabsCycle", pStreamLabsCycle);
            K("pJsonExport", pJsonExport); K("pPitStopSim", pPitStopSim);
            K("pDatabase", pDatabase); K("pDatabasePath", pathDatabaseFile); K("pMeasurement", pMeasurement);
            K("pOnlineDatabase", pOnlineDatabase); K("pOnlineFreq", pOnlineFreq); K("pOnlineDatabaseHost", pOnlineDatabaseHost);
            K("pOnlinePassword", pOnlinePassword); K("pOnlinePort", pOnlinePort); K("pOnlineUsername", pOnlineUsername);
            K("pOnlineDatabaseDatabase", pOnlineDatabaseDatabase); K("pAutoSaveResult", pAutoSaveResult);
            K("pFamilyFont", pSideTableFontPath); K("pSideTableFontSize", pSideTableFontSize);
            // The connection string and ttId are written as they stand.
            K("connString", connString); K("ttId", ttId);
            try
            {
                // Encoding.Default is the encoding the reader has to use; an existing file is
                // overwritten.
                File.WriteAllText(Path.Combine(telemetryDirectory, "Default_TT2020.ttSettings"), s.ToString(), Encoding.Default);
            }
            catch (Exception ex)
            {
                // A failed write is only reported; the font is still stored and the settings still
                // applied below.
                MessageBox.Show("Can't save settings: " + ex.Message);
            }

            // The font also goes into the application's user settings, saved apart from the
            // settings file.
            Pro.Default.pFamilyFont = pSideTableFontPath;
            Pro.Default.pSideTableFontSize = pSideTableFontSize;
            Pro.Default.Save();
            // Applies the new widget settings and side-table font size at once.
            UpdateWidgets();
            UpdateFonts(pSideTableFontSize);
        }

        // The "Process" counters are named by process name (#1, #2 for more than one); the instance is found by its "ID Process".
        private static PerformanceCounter GetPerfCounterForProcessId(int processId, string processCounterName)
        {
            // Throws if no process has this id.
            string processName = Process.GetProcessById(processId).ProcessName;
            // StartsWith also takes instances of other processes whose names begin with the same
            // text ("app" matches "apple#1"); the id check below weeds them out.
            foreach (string instance in new PerformanceCounterCategory("Process").GetInstanceNames().Where(n => n.StartsWith(processName)))
            {
                // Read-only counter whose raw value is the instance's process id; disposed after
                // the check.
                using (PerformanceCounter idCounter = new PerformanceCounter("Process", "ID Process", instance, true))
                {
                    // The returned counter belongs to the caller, who has to dispose it.
                    if ((int)idCounter.RawValue == processId) return new PerformanceCounter("Process", processCounterName, instance, true);
                }
            }
            // When no instance carries the id (for example if the process ended meanwhile), the
            // counter is made for the bare name, the instance of the first process with that name.
            return new PerformanceCounter("Process", processCounterName, processName, true);
        }
    }
}
