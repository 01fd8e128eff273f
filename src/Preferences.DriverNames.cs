/*
 * Lets the user edit, reset and bulk-load the short and long driver names shown in 22 numbered
 * slot rows of the preferences window. Each slot i maps through m_Platz_ID[i] to a driver index
 * that is used in the shared driverAbr, driverName, m_driverRen, m_teamID, m_racenumber and
 * m_driverNation tables. Saving writes textbox edits back through m_Platz_ID_Rename, a copy of the
 * mapping taken at the last refresh, so the text lands on the drivers that were actually displayed
 * even if m_Platz_ID changed since. Reset restores names from the driverAbrModern and
 * mDriversNameModern dictionaries. Load overwrites names from a semicolon-separated CSV, matching
 * rows by race number and nationality. All three end by calling UpdateMultiplayer, which redraws
 * every row and refreshes the mapping copy.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Net.Http;
using System.Runtime.Remoting.Messaging;
using System.Management;
using System.Reflection.Emit;
using static TeamTelemetry_F1_2021.MainWindow;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using MenuItem = System.Windows.Controls.MenuItem;
using System.Security.Cryptography;
using System.Windows.Interop;
using WinForms = System.Windows.Forms;
using Window = System.Windows.Window;
using ComboBox = System.Windows.Controls.ComboBox;
using TeamTelemetry_F1_2021;
using System.Net.Mail;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using File = System.IO.File;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        /// <summary>
        /// Saves all 22 slot rows into the name tables, then redraws them and sets the race table
        /// and rival selection flags to true. If two slots map to the same driver index, the later
        /// slot's text wins because the writes run in slot order.
        /// </summary>
        private void Button_RenameMulti(object sender, RoutedEventArgs e)
        {
            // CheckLbColor has to run before the assignment that follows it. It compares the
            // table's current value with the textbox, and once the textbox text is written into
            // the table the two are equal, so the rename would no longer be flagged.
            CheckLbColor(tb_DrvNam1, tb_DrvNamLong1, 1);
            driverAbr[m_Platz_ID_Rename[1]] = tb_DrvNam1.Text;
            CheckLbColor(tb_DrvNam2, tb_DrvNamLong2, 2);
            driverAbr[m_Platz_ID_Rename[2]] = tb_DrvNam2.Text;
            CheckLbColor(tb_DrvNam3, tb_DrvNamLong3, 3);
            driverAbr[m_Platz_ID_Rename[3]] = tb_DrvNam3.Text;
            CheckLbColor(tb_DrvNam4, tb_DrvNamLong4, 4);
            driverAbr[m_Platz_ID_Rename[4]] = tb_DrvNam4.Text;
            CheckLbColor(tb_DrvNam5, tb_DrvNamLong5, 5);
            driverAbr[m_Platz_ID_Rename[5]] = tb_DrvNam5.Text;
            CheckLbColor(tb_DrvNam6, tb_DrvNamLong6, 6);
            driverAbr[m_Platz_ID_Rename[6]] = tb_DrvNam6.Text;
            CheckLbColor(tb_DrvNam7, tb_DrvNamLong7, 7);
            driverAbr[m_Platz_ID_Rename[7]] = tb_DrvNam7.Text;
            CheckLbColor(tb_DrvNam8, tb_DrvNamLong8, 8);
            driverAbr[m_Platz_ID_Rename[8]] = tb_DrvNam8.Text;
            CheckLbColor(tb_DrvNam9, tb_DrvNamLong9, 9);
            driverAbr[m_Platz_ID_Rename[9]] = tb_DrvNam9.Text;
            CheckLbColor(tb_DrvNam10, tb_DrvNamLong10, 10);
            driverAbr[m_Platz_ID_Rename[10]] = tb_DrvNam10.Text;
            CheckLbColor(tb_DrvNam11, tb_DrvNamLong11, 11);
            driverAbr[m_Platz_ID_Rename[11]] = tb_DrvNam11.Text;
            CheckLbColor(tb_DrvNam12, tb_DrvNamLong12, 12);
            driverAbr[m_Platz_ID_Rename[12]] = tb_DrvNam12.Text;
            CheckLbColor(tb_DrvNam13, tb_DrvNamLong13, 13);
            driverAbr[m_Platz_ID_Rename[13]] = tb_DrvNam13.Text;
            CheckLbColor(tb_DrvNam14, tb_DrvNamLong14, 14);
            driverAbr[m_Platz_ID_Rename[14]] = tb_DrvNam14.Text;
            CheckLbColor(tb_DrvNam15, tb_DrvNamLong15, 15);
            driverAbr[m_Platz_ID_Rename[15]] = tb_DrvNam15.Text;
            CheckLbColor(tb_DrvNam16, tb_DrvNamLong16, 16);
            driverAbr[m_Platz_ID_Rename[16]] = tb_DrvNam16.Text;
            CheckLbColor(tb_DrvNam17, tb_DrvNamLong17, 17);
            driverAbr[m_Platz_ID_Rename[17]] = tb_DrvNam17.Text;
            CheckLbColor(tb_DrvNam18, tb_DrvNamLong18, 18);
            driverAbr[m_Platz_ID_Rename[18]] = tb_DrvNam18.Text;
            CheckLbColor(tb_DrvNam19, tb_DrvNamLong19, 19);
            driverAbr[m_Platz_ID_Rename[19]] = tb_DrvNam19.Text;
            CheckLbColor(tb_DrvNam20, tb_DrvNamLong20, 20);
            driverAbr[m_Platz_ID_Rename[20]] = tb_DrvNam20.Text;
            CheckLbColor(tb_DrvNam21, tb_DrvNamLong21, 21);
            driverAbr[m_Platz_ID_Rename[21]] = tb_DrvNam21.Text;
            CheckLbColor(tb_DrvNam22, tb_DrvNamLong22, 22);
            driverAbr[m_Platz_ID_Rename[22]] = tb_DrvNam22.Text;

            // Long names are written only after every slot has passed CheckLbColor. Each slot's
            // comparison therefore still saw the old long name.
            driverName[m_Platz_ID_Rename[1]] = tb_DrvNamLong1.Text;
            driverName[m_Platz_ID_Rename[2]] = tb_DrvNamLong2.Text;
            driverName[m_Platz_ID_Rename[3]] = tb_DrvNamLong3.Text;
            driverName[m_Platz_ID_Rename[4]] = tb_DrvNamLong4.Text;
            driverName[m_Platz_ID_Rename[5]] = tb_DrvNamLong5.Text;
            driverName[m_Platz_ID_Rename[6]] = tb_DrvNamLong6.Text;
            driverName[m_Platz_ID_Rename[7]] = tb_DrvNamLong7.Text;
            driverName[m_Platz_ID_Rename[8]] = tb_DrvNamLong8.Text;
            driverName[m_Platz_ID_Rename[9]] = tb_DrvNamLong9.Text;
            driverName[m_Platz_ID_Rename[10]] = tb_DrvNamLong10.Text;
            driverName[m_Platz_ID_Rename[11]] = tb_DrvNamLong11.Text;
            driverName[m_Platz_ID_Rename[12]] = tb_DrvNamLong12.Text;
            driverName[m_Platz_ID_Rename[13]] = tb_DrvNamLong13.Text;
            driverName[m_Platz_ID_Rename[14]] = tb_DrvNamLong14.Text;
            driverName[m_Platz_ID_Rename[15]] = tb_DrvNamLong15.Text;
            driverName[m_Platz_ID_Rename[16]] = tb_DrvNamLong16.Text;
            driverName[m_Platz_ID_Rename[17]] = tb_DrvNamLong17.Text;
            driverName[m_Platz_ID_Rename[18]] = tb_DrvNamLong18.Text;
            driverName[m_Platz_ID_Rename[19]] = tb_DrvNamLong19.Text;
            driverName[m_Platz_ID_Rename[20]] = tb_DrvNamLong20.Text;
            driverName[m_Platz_ID_Rename[21]] = tb_DrvNamLong21.Text;
            driverName[m_Platz_ID_Rename[22]] = tb_DrvNamLong22.Text;

            // Set before the refresh so that anything watching this flag rebuilds the race table
            // with the new names.
            triggerRaceTable = true;

            // Redraws the rows from the current m_Platz_ID order and recopies that order into
            // m_Platz_ID_Rename for the next save.
            UpdateMultiplayer();

            triggerRivalSelection = true;
        }

        /// <summary>
        /// Sets the rename flag of the slot's driver to 1 when either the abbreviation or the long
        /// name differs from the table. For example, a table holding "ABC" and a textbox holding
        /// "ABD" gives flag 1. The method never clears a flag, and a flag of 2 is overwritten with
        /// 1 only when the text changed. The lookup uses m_Platz_ID_Rename, so it must agree with
        /// the mapping the rows were drawn from.
        /// </summary>
        private void CheckLbColor(System.Windows.Controls.TextBox abbreviationBox, System.Windows.Controls.TextBox nameBox, int slot)
        {
            if (driverAbr[m_Platz_ID_Rename[slot]] != abbreviationBox.Text || driverName[m_Platz_ID_Rename[slot]] != nameBox.Text)
            {
                m_driverRen[m_Platz_ID_Rename[slot]] = 1;
            }
        }

        /// <summary>
        /// Pushes the tables into the controls for slots 1 to 22, in this order: textboxes, labels
        /// with their colours, team colour rectangles, the mapping copy, and finally the duplicate
        /// counter label. Every table read goes through the current m_Platz_ID mapping.
        /// </summary>
        private void UpdateMultiplayer()
        {
            // The textboxes receive the stored values, so any unsaved edits in them are discarded
            // by a refresh.
            tb_DrvNam1.Text = driverAbr[m_Platz_ID[1]];
            tb_DrvNam2.Text = driverAbr[m_Platz_ID[2]];
            tb_DrvNam3.Text = driverAbr[m_Platz_ID[3]];
            tb_DrvNam4.Text = driverAbr[m_Platz_ID[4]];
            tb_DrvNam5.Text = driverAbr[m_Platz_ID[5]];
            tb_DrvNam6.Text = driverAbr[m_Platz_ID[6]];
            tb_DrvNam7.Text = driverAbr[m_Platz_ID[7]];
            tb_DrvNam8.Text = driverAbr[m_Platz_ID[8]];
            tb_DrvNam9.Text = driverAbr[m_Platz_ID[9]];
            tb_DrvNam10.Text = driverAbr[m_Platz_ID[10]];
            tb_DrvNam11.Text = driverAbr[m_Platz_ID[11]];
            tb_DrvNam12.Text = driverAbr[m_Platz_ID[12]];
            tb_DrvNam13.Text = driverAbr[m_Platz_ID[13]];
            tb_DrvNam14.Text = driverAbr[m_Platz_ID[14]];
            tb_DrvNam15.Text = driverAbr[m_Platz_ID[15]];
            tb_DrvNam16.Text = driverAbr[m_Platz_ID[16]];
            tb_DrvNam17.Text = driverAbr[m_Platz_ID[17]];
            tb_DrvNam18.Text = driverAbr[m_Platz_ID[18]];
            tb_DrvNam19.Text = driverAbr[m_Platz_ID[19]];
            tb_DrvNam20.Text = driverAbr[m_Platz_ID[20]];
            tb_DrvNam21.Text = driverAbr[m_Platz_ID[21]];
            tb_DrvNam22.Text = driverAbr[m_Platz_ID[22]];

            // The long-name textboxes are filled from driverName in the same slot order as the
            // abbreviation boxes above.
            tb_DrvNamLong1.Text = driverName[m_Platz_ID[1]];
            tb_DrvNamLong2.Text = driverName[m_Platz_ID[2]];
            tb_DrvNamLong3.Text = driverName[m_Platz_ID[3]];
            tb_DrvNamLong4.Text = driverName[m_Platz_ID[4]];
            tb_DrvNamLong5.Text = driverName[m_Platz_ID[5]];
            tb_DrvNamLong6.Text = driverName[m_Platz_ID[6]];
            tb_DrvNamLong7.Text = driverName[m_Platz_ID[7]];
            tb_DrvNamLong8.Text = driverName[m_Platz_ID[8]];
            tb_DrvNamLong9.Text = driverName[m_Platz_ID[9]];
            tb_DrvNamLong10.Text = driverName[m_Platz_ID[10]];
            tb_DrvNamLong11.Text = driverName[m_Platz_ID[11]];
            tb_DrvNamLong12.Text = driverName[m_Platz_ID[12]];
            tb_DrvNamLong13.Text = driverName[m_Platz_ID[13]];
            tb_DrvNamLong14.Text = driverName[m_Platz_ID[14]];
            tb_DrvNamLong15.Text = driverName[m_Platz_ID[15]];
            tb_DrvNamLong16.Text = driverName[m_Platz_ID[16]];
            tb_DrvNamLong17.Text = driverName[m_Platz_ID[17]];
            tb_DrvNamLong18.Text = driverName[m_Platz_ID[18]];
            tb_DrvNamLong19.Text = driverName[m_Platz_ID[19]];
            tb_DrvNamLong20.Text = driverName[m_Platz_ID[20]];
            tb_DrvNamLong21.Text = driverName[m_Platz_ID[21]];
            tb_DrvNamLong22.Text = driverName[m_Platz_ID[22]];

            // Each label shows its slot number followed by the abbreviation, for example "3: ABC"
            // for slot 3. SwitchLbColor then colours the label from that driver's rename flag.
            lb_DrvNam1.Content = "1: " + driverAbr[m_Platz_ID[1]];
            SwitchLbColor(lb_DrvNam1, m_Platz_ID[1]);
            lb_DrvNam2.Content = "2: " + driverAbr[m_Platz_ID[2]];
            SwitchLbColor(lb_DrvNam2, m_Platz_ID[2]);
            lb_DrvNam3.Content = "3: " + driverAbr[m_Platz_ID[3]];
            SwitchLbColor(lb_DrvNam3, m_Platz_ID[3]);
            lb_DrvNam4.Content = "4: " + driverAbr[m_Platz_ID[4]];
            SwitchLbColor(lb_DrvNam4, m_Platz_ID[4]);
            lb_DrvNam5.Content = "5: " + driverAbr[m_Platz_ID[5]];
            SwitchLbColor(lb_DrvNam5, m_Platz_ID[5]);
            lb_DrvNam6.Content = "6: " + driverAbr[m_Platz_ID[6]];
            SwitchLbColor(lb_DrvNam6, m_Platz_ID[6]);
            lb_DrvNam7.Content = "7: " + driverAbr[m_Platz_ID[7]];
            SwitchLbColor(lb_DrvNam7, m_Platz_ID[7]);
            lb_DrvNam8.Content = "8: " + driverAbr[m_Platz_ID[8]];
            SwitchLbColor(lb_DrvNam8, m_Platz_ID[8]);
            lb_DrvNam9.Content = "9: " + driverAbr[m_Platz_ID[9]];
            SwitchLbColor(lb_DrvNam9, m_Platz_ID[9]);
            lb_DrvNam10.Content = "10: " + driverAbr[m_Platz_ID[10]];
            SwitchLbColor(lb_DrvNam10, m_Platz_ID[10]);
            lb_DrvNam11.Content = "11: " + driverAbr[m_Platz_ID[11]];
            SwitchLbColor(lb_DrvNam11, m_Platz_ID[11]);
            lb_DrvNam12.Content = "12: " + driverAbr[m_Platz_ID[12]];
            SwitchLbColor(lb_DrvNam12, m_Platz_ID[12]);
            lb_DrvNam13.Content = "13: " + driverAbr[m_Platz_ID[13]];
            SwitchLbColor(lb_DrvNam13, m_Platz_ID[13]);
            lb_DrvNam14.Content = "14: " + driverAbr[m_Platz_ID[14]];
            SwitchLbColor(lb_DrvNam14, m_Platz_ID[14]);
            lb_DrvNam15.Content = "15: " + driverAbr[m_Platz_ID[15]];
            SwitchLbColor(lb_DrvNam15, m_Platz_ID[15]);
            lb_DrvNam16.Content = "16: " + driverAbr[m_Platz_ID[16]];
            SwitchLbColor(lb_DrvNam16, m_Platz_ID[16]);
            lb_DrvNam17.Content = "17: " + driverAbr[m_Platz_ID[17]];
            SwitchLbColor(lb_DrvNam17, m_Platz_ID[17]);
            lb_DrvNam18.Content = "18: " + driverAbr[m_Platz_ID[18]];
            SwitchLbColor(lb_DrvNam18, m_Platz_ID[18]);
            lb_DrvNam19.Content = "19: " + driverAbr[m_Platz_ID[19]];
            SwitchLbColor(lb_DrvNam19, m_Platz_ID[19]);
            lb_DrvNam20.Content = "20: " + driverAbr[m_Platz_ID[20]];
            SwitchLbColor(lb_DrvNam20, m_Platz_ID[20]);
            lb_DrvNam21.Content = "21: " + driverAbr[m_Platz_ID[21]];
            SwitchLbColor(lb_DrvNam21, m_Platz_ID[21]);
            lb_DrvNam22.Content = "22: " + driverAbr[m_Platz_ID[22]];
            SwitchLbColor(lb_DrvNam22, m_Platz_ID[22]);

            // A slot whose mapped id equals 299 is skipped and its rectangle keeps the fill it
            // already had. Any other id indexes m_teamID, and the team number that gives is used
            // as the index into teamColorsArray.
            if (m_Platz_ID[1]!=299) rec_Drv1.Fill = teamColorsArray[m_teamID[m_Platz_ID[1]]];
            if (m_Platz_ID[2] != 299) rec_Drv2.Fill = teamColorsArray[m_teamID[m_Platz_ID[2]]];
            if (m_Platz_ID[3] != 299) rec_Drv3.Fill = teamColorsArray[m_teamID[m_Platz_ID[3]]];
            if (m_Platz_ID[4] != 299) rec_Drv4.Fill = teamColorsArray[m_teamID[m_Platz_ID[4]]];
            if (m_Platz_ID[5] != 299) rec_Drv5.Fill = teamColorsArray[m_teamID[m_Platz_ID[5]]];
            if (m_Platz_ID[6] != 299) rec_Drv6.Fill = teamColorsArray[m_teamID[m_Platz_ID[6]]];
            if (m_Platz_ID[7] != 299) rec_Drv7.Fill = teamColorsArray[m_teamID[m_Platz_ID[7]]];
            if (m_Platz_ID[8] != 299) rec_Drv8.Fill = teamColorsArray[m_teamID[m_Platz_ID[8]]];
            if (m_Platz_ID[9] != 299) rec_Drv9.Fill = teamColorsArray[m_teamID[m_Platz_ID[9]]];
            if (m_Platz_ID[10] != 299) rec_Drv10.Fill = teamColorsArray[m_teamID[m_Platz_ID[10]]];
            if (m_Platz_ID[11] != 299) rec_Drv11.Fill = teamColorsArray[m_teamID[m_Platz_ID[11]]];
            if (m_Platz_ID[12] != 299) rec_Drv12.Fill = teamColorsArray[m_teamID[m_Platz_ID[12]]];
            if (m_Platz_ID[13] != 299) rec_Drv13.Fill = teamColorsArray[m_teamID[m_Platz_ID[13]]];
            if (m_Platz_ID[14] != 299) rec_Drv14.Fill = teamColorsArray[m_teamID[m_Platz_ID[14]]];
            if (m_Platz_ID[15] != 299) rec_Drv15.Fill = teamColorsArray[m_teamID[m_Platz_ID[15]]];
            if (m_Platz_ID[16] != 299) rec_Drv16.Fill = teamColorsArray[m_teamID[m_Platz_ID[16]]];
            if (m_Platz_ID[17] != 299) rec_Drv17.Fill = teamColorsArray[m_teamID[m_Platz_ID[17]]];
            if (m_Platz_ID[18] != 299) rec_Drv18.Fill = teamColorsArray[m_teamID[m_Platz_ID[18]]];
            if (m_Platz_ID[19] != 299) rec_Drv19.Fill = teamColorsArray[m_teamID[m_Platz_ID[19]]];
            if (m_Platz_ID[20] != 299) rec_Drv20.Fill = teamColorsArray[m_teamID[m_Platz_ID[20]]];
            if (m_Platz_ID[21] != 299) rec_Drv21.Fill = teamColorsArray[m_teamID[m_Platz_ID[21]]];
            if (m_Platz_ID[22] != 299) rec_Drv22.Fill = teamColorsArray[m_teamID[m_Platz_ID[22]]];

            // Copies slots 1 to 22 into m_Platz_ID_Rename and leaves index 0 untouched.
            // Button_RenameMulti later writes through this copy, so it matches exactly what was
            // just drawn.
            for (int i = 1; i < 23; i++)
            {
                m_Platz_ID_Rename[i] = m_Platz_ID[i];
            }

            // counterDouplicates and douplicatesString are only read here. The label turns dark
            // green when the count is zero and red for any other value, and the tooltip shows the
            // string.
            lb_duplicateDrivers.Content = "# duplicate drivers: " + counterDouplicates;
            lb_duplicateDrivers.ToolTip = douplicatesString;
            if (counterDouplicates == 0) { lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.DarkGreen; }
            else { lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.Red; }
        }

        /// <summary>
        /// Maps the driver's rename flag to a label colour: 1 gives the custom brush parsed from
        /// the hex string, 2 gives dark orange, and every other value gives black. A new
        /// BrushConverter and brush are created on each call.
        /// </summary>
        private void SwitchLbColor(System.Windows.Controls.Label label, int driverId)
        {
            if (m_driverRen[driverId] == 1) { label.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#DD57B941"); }
            else if (m_driverRen[driverId] == 2) { label.Foreground = System.Windows.Media.Brushes.DarkOrange; }
            else { label.Foreground = System.Windows.Media.Brushes.Black; }
        }

        /// <summary>
        /// Discards all renames by restoring the dictionary names and clearing every rename flag,
        /// then redraws. The readiness flags are set to false and getNamesReset to true before the
        /// tables change.
        /// </summary>
        private void Button_ResetMulti(object sender, RoutedEventArgs e)
        {
            getNamesReady = false;
            getNamesReadyRead = false;
            getBestTimesReady = false;
            getNamesReset = true;

            // Only keys present in driverAbrModern are restored. Driver indices missing from the
            // dictionary keep whatever abbreviation they currently have.
            foreach (KeyValuePair<int, string> entry in driverAbrModern)
            {
                int my_key = entry.Key;
                driverAbr[my_key] = driverAbrModern[my_key];
            }

            // Long names follow the same rule: only keys found in mDriversNameModern are
            // overwritten.
            foreach (KeyValuePair<int, string> entry in mDriversNameModern)
            {
                int my_key = entry.Key;
                driverName[my_key] = mDriversNameModern[my_key];
            }

            // Clears flags for indices 0 through 299, so m_driverRen must hold at least 300
            // entries or this loop throws IndexOutOfRangeException.
            for (int i = 0; i < 300; i++)
            {
                m_driverRen[i]=0;
            }

            // Set before the redraw so that the race table is rebuilt with the restored names.
            triggerRaceTable=true;

            // Clears the flags again for the drivers currently mapped to slots 1 to 22. Each of
            // those ids has to be a valid m_driverRen index.
            for (int i = 1; i < 23; i++)
            {
                m_driverRen[m_Platz_ID[i]] = 0;
            }
            
            // Redraws the rows, which also turns every label black because all flags are now 0.
            UpdateMultiplayer();
        }

        /// <summary>
        /// Reads a CSV chosen by the user and applies the names of each row to the slot driver
        /// whose race number and nationality match. The file layout is two header lines, then rows
        /// of the form race number;nationality;abbreviation;long name.
        /// </summary>
        private void Button_LoadMulti(object sender, RoutedEventArgs e)
        {
            // The filter only lists .csv files. Other files can still be typed in, and they fail
            // later inside the try block.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "*.csv|*.csv"
            };

            if (dlg.ShowDialog() == true)
            {
                // OpenFileDialog.FileName is a full path, and Path.Combine returns a rooted second
                // argument unchanged, so csvPath is the chosen file's path.
                string csvPath = System.IO.Path.Combine(pathMeasString, dlg.FileName);

                Console.WriteLine("Read rename-file: " + csvPath);

                try
                {
                    // FileShare.ReadWrite allows the file to be opened while another process holds
                    // it open for writing. Encoding.Default decodes the text with the system's
                    // default code page.
                    using (StreamReader streamReader = new StreamReader(new FileStream(csvPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                    {
                        // The two header lines are discarded unread. A file with fewer lines than
                        // that reaches EndOfStream and changes nothing.
                        streamReader.ReadLine();
                        streamReader.ReadLine();
                        //throw away headers 
                        while (streamReader.EndOfStream == false)
                        {
                            string values = streamReader.ReadLine();
                            // Columns are used by position: [0] race number, [1] nationality, [2]
                            // abbreviation, [3] long name. A row with fewer than four fields
                            // throws once a match reaches the name columns.
                            var valuesArray = values.Split(';');

                            // Every row is compared against each slot index from 1 through 23, so
                            // one row can rename several drivers that share a race number and
                            // nationality.
                            for (int i = 1; i <= 23; i++)
                            {
                                int driverId = m_Platz_ID[i];
                                Console.WriteLine("Checking: x={0}: RaceNumber: {1} / Nationality: {2}", driverId, m_racenumber[driverId], m_driverNation[driverId]);

                                // This first filter compares text, so race number 7 matches "7"
                                // but not "07". The numeric Convert.ToInt16 checks below only run
                                // after this textual match.
                                if (Convert.ToString(m_racenumber[driverId]) == valuesArray[0])
                                {
                                    Console.WriteLine("Found match");

                                    // A driver flagged 2 asks the user before being overwritten.
                                    // Because && evaluates left to right, the dialog appears on
                                    // every race-number match, before nationality, name difference
                                    // or the global_driverID check are tested. Answering Yes
                                    // therefore still changes nothing if any of those later
                                    // conditions fail.
                                    if (m_driverRen[driverId] == 2)
                                    {
                                        if (MessageBox.Show("Drivers name (e.g. " + driverName[driverId] + ") found in Tt database. Do you want to change it?", "Decision", MessageBoxButton.YesNo) == MessageBoxResult.Yes && m_racenumber[m_Platz_ID[i]] == Convert.ToInt16(valuesArray[0]) && m_driverNation[m_Platz_ID[i]] == Convert.ToInt16(valuesArray[1])
                                            && (driverAbr[m_Platz_ID[i]] != valuesArray[2] || driverName[m_Platz_ID[i]] != valuesArray[3]) && global_driverID!= m_Platz_ID[i])
                                        {
                                            // Applies the file's names and marks the driver with
                                            // flag 1, so its label turns to the renamed colour on
                                            // the next redraw.
                                            driverAbr[driverId] = valuesArray[2];
                                            driverName[driverId] = valuesArray[3];
                                            m_driverRen[driverId] = 1;
                                        }                                        
                                    }
                                    else if (m_racenumber[driverId] == Convert.ToInt16(valuesArray[0]) && m_driverNation[m_Platz_ID[i]] == Convert.ToInt16(valuesArray[1]) && driverAbr[driverId] != valuesArray[2])
                                    {
                                        // Writes the current table values next to the file values
                                        // to the console before they are replaced, as a trace of
                                        // each change.
                                        Console.WriteLine("=================");
                                        Console.WriteLine("Racenumber: {0}   {1}", m_racenumber[driverId], Convert.ToInt16(valuesArray[0]));
                                        Console.WriteLine("Nationality: {0}   {1}", m_driverNation[driverId], Convert.ToInt16(valuesArray[1]));
                                        Console.WriteLine("Driver Abr: {0}   {1}", driverAbr[driverId], valuesArray[2]);
                                        Console.WriteLine("Driver Name: {0}   {1}", driverName[driverId], valuesArray[3]);
                                        Console.WriteLine("GlobalDriverID / Idx: {0}   {1}", global_driverID,driverId);

                                        // Same effect as the prompted branch: both names are taken
                                        // from the row and flag 1 is set.
                                        driverAbr[driverId] = valuesArray[2];
                                        driverName[driverId] = valuesArray[3];
                                        m_driverRen[driverId] = 1;
                                    }
                                }
                            }
                        }
                        streamReader.Close();
                        // Redraws only after the whole file has been read, so every change shows
                        // up in one refresh.
                        UpdateMultiplayer();
                    }
                }
                catch
                {
                    // Any exception lands here, including a missing file, a non-numeric or
                    // out-of-range number for Convert.ToInt16, or a short row. Names already
                    // applied before the failure stay in the tables, but UpdateMultiplayer is
                    // skipped, so the rows are not redrawn.
                    MessageBox.Show("Can't read file\n" + csvPath);
                }
            }
        }
    }
}
