/*
 * Event handlers for the preferences window. Nearly all of them copy a control's state into the
 * shared im object or its _settings, where the rest of the program reads it; Button_SaveExit ends
 * the session by saving and then closing. The other handlers call out to collaborators:
 * DockManager for layouts, the database manager and onlineAPIs for the racing hub account and
 * server, and an HttpListener for the web widget. requestAvailableServer fills availableServers
 * before setAvailableServer reads it. Button_Sync stores a target slot in the static
 * RacingHubUserMembers.syncTo, which the 22 cmbN selection handlers then read.
 * setRacingHubUserTable rebuilds the VIP candidate table and fills the 22 driver rows from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using MaterialDesignThemes.Wpf;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using System.Security.Cryptography;
using TeamTelemetry_F1_2021.Pages;

namespace TeamTelemetry_F1_2021
{
    public partial class Preferences : Window
    {
        /// <summary>
        /// Handler for the save-and-exit button. It reuses the save handler with the same
        /// arguments, so there is only one save path.
        /// </summary>
        void Button_SaveExit(object sender, RoutedEventArgs e)
        {
            // Saving runs before Close, while the controls the save reads from are still alive and
            // hold the user's values.
            Button_SaveSettings(sender, e);
            this.Close();
        }

        #region TabTeam
        /// <summary>
        /// Lets the user pick a PNG team logo. On success it shows the image, ticks the take-logo
        /// box, and stores the logo path relative to the media folder in im.teamLogo and in
        /// MainWindow.pTeamLogoUri.
        /// </summary>
        private void img_teamLogo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //Method concerning the file browser for choosing a Team Logo

            // Create OpenFileDialog
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Starts browsing in Data\Custom\Adepts_Downloader under the parent of the working
            // directory. Starting from a different working directory therefore changes the start
            // folder.
            dlg.InitialDirectory = System.IO.Directory.GetParent(Directory.GetCurrentDirectory()) + @"\Data\Custom\Adepts_Downloader";
            // Optionally sets a filter for file extension and default file extension 
            dlg.Filter = "PNG|*.png";
            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog(this);

            // Get the selected file name and display in a TextBox 
            if (result == true)
            {
                // Anything that throws below (an unreadable image, or a path the substring step
                // cannot handle) lands in the catch, which unticks the box and shows an error
                // popup.
                try
                {
                    // Decoding happens here, so a file that is not a loadable image throws before
                    // any setting is changed.
                    img_teamLogo.Source = new BitmapImage(new Uri(dlg.FileName));
                    pChk_TakeTeamLogo.IsChecked = true;
                    int firstIndex = im.MediaPath.IndexOf(@"Data\Media");
                    // The stored name starts at the first "logos" in the chosen path. For example,
                    // ...\Media\logos\team1.png gives lastIndex at "logos" and teamLogo
                    // "logos\team1.png". If the path has no "logos", IndexOf returns -1, Substring
                    // throws, and the catch runs.
                    int lastIndex = dlg.FileName.IndexOf(@"logos");
                    im.teamLogo = dlg.FileName.Substring(lastIndex, dlg.FileName.Length - lastIndex);
                    // The label shows the relative path under the media folder, for example
                    // Data\Media\logos\team1.png for the case above.
                    lb_UserDirectory.Content = "Data\\Media\\" + im.teamLogo;
                    // The main window gets the full absolute path as a Uri, not the relative name
                    // kept in im.teamLogo.
                    MainWindow.pTeamLogoUri = new Uri(dlg.FileName);
                }
                catch
                {
                    // Unticking here undoes the IsChecked = true above if the failure came after
                    // it, so the box never stays ticked for a logo that wasn't stored.
                    pChk_TakeTeamLogo.IsChecked = false;
                    // A WPF Popup is used rather than a message box, so the dialog stays non-modal
                    // and the handler returns right away.
                    Popup popup = new Popup
                    {
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center

                    };
                    // Create an instance of the UserControl.
                    PopupWindow popupUserControl = new PopupWindow();
                    // PopupWindow exposes its heading and body labels directly. The handler writes
                    // to them before the popup is attached and opened.
                    popupUserControl.lb_popupHead.Content = "Error";
                    popupUserControl.lb_popupContent.Content = "No valid PNG picture. Press Data Button to compress a 4K picture to 400p";
                    // Set the Child property of Popup to the UserControl.
                    popup.Child = popupUserControl;
                    // Open the Popup using the grid that is the parent of the Popup.
                    popup.PlacementTarget = com_popupHolder;
                    // Set Popup.IsOpen to true to show it.
                    popup.IsOpen = true;
                    // Returns without touching im.teamLogo, which keeps its previous value.
                    return;
                }


            }



        }

        /// <summary>
        /// Shows an info popup explaining where the game keeps its logo files. It supplies an
        /// explanatory picture through the popup's resources.
        /// </summary>
        private void ButtonTeamLogo_Click(object sender, RoutedEventArgs e)
        {
            //Popup for explaning how to find a Team Logo
            Popup popup = new Popup
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center

            };
            // Create an instance of the UserControl.
            ResourceDictionary resources = new ResourceDictionary();
            // Takes the image brush held by im and puts it into a fresh ResourceDictionary under
            // the key "Picture". Anything inside PopupWindow that looks up "Picture" as a resource
            // then finds this brush.
            ImageBrush logoDictionary = im.logoDictionary;
            resources["Picture"] = logoDictionary;
            PopupWindow popupUserControl = new PopupWindow();
            // Replaces the control's whole Resources dictionary rather than merging into it, so
            // the only entry is "Picture".
            popupUserControl.Resources = resources;
            popupUserControl.lb_popupHead.Content = "Info!";
            popupUserControl.lb_popupContent.Content = "Team and custom submenu logos can be found in the installation directory \"C:\\Program Files(x86)\\Steam\\steamapps\\common\\F1 2021\\Media\\logos\". The are stored in a special order.Please view at this picture. The left side is the selection with the comparison of the displayed theme logos.  Right is the submenu which will be displayed during a lap or qualification comparison";
            // Set the Child property of Popup to the UserControl.
            popup.Child = popupUserControl;
            // Open the Popup using the grid that is the parent of the Popup.
            popup.PlacementTarget = com_popupHolder;
            // Set Popup.IsOpen to true to show it.
            popup.IsOpen = true;
            return;
        }
        #endregion

        #region TabWidgets


        #region Widget0 - Cycle FreeText
        /// <summary>
        /// The null check matters because a slider's ValueChanged can fire while the window is
        /// still being built, before widget_topPlayer2 is assigned. The slider value is passed
        /// straight to changeOpacity.
        /// </summary>
        private void Sld_SizeWidget2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Method for the size slider of widget 2
            if (widget_topPlayer2 != null)
            {
                // The value goes through unchanged, so the range of the slider in the markup is
                // the range changeOpacity receives.
                widget_topPlayer2.changeOpacity(Sld_SizeWidget2.Value);
            }
        }

        /// <summary>
        /// Check and uncheck handlers set im.Widget0 to true or false. They keep no other state, so
        /// the flag always matches the last event received.
        /// </summary>
        void pChk_Widget0_Checked(object sender, RoutedEventArgs e)
        {
            //Method for checking widget 0
            im.Widget0 = true;
        }

        void pChk_Widget0_Unchecked(object sender, RoutedEventArgs e)
        {
            //Method for unchecking widget 0
            im.Widget0 = false;
        }
        /// <summary>
        /// Parses the X coordinate on every keystroke. Int32.Parse throws on empty text, non-digits
        /// or values outside the int range, and the empty catch then leaves im.pGameInX at its last
        /// good value. For example, typing "12" then "12a" keeps 12, and clearing the box also
        /// keeps 12.
        /// </summary>
        void tb_pGameInX_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering X coordinate for widget 0
            try
            {
                // Only a whole, valid integer reaches im. Partly typed text such as "-" is dropped
                // silently.
                im.pGameInX = Int32.Parse(tb_pGameInX.Text);
            }
            catch { }
        }

        /// <summary>
        /// Same parse-or-keep rule for the Y coordinate of widget 0.
        /// </summary>
        void tb_pGameInY_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 0
            try
            {
                im.pGameInY = Int32.Parse(tb_pGameInY.Text);
            }
            catch { }
        }
        #endregion

        #region Widget1 - Free Text
        /// <summary>
        /// Same null-guarded slider pattern as widget 2, here forwarding Sld_SizeWidget1's value to
        /// widget_topPlayer1.
        /// </summary>
        void Sld_SizeWidget1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Method for the size slider for widget 1
            if (widget_topPlayer1 != null)
            {
                widget_topPlayer1.changeOpacity(Sld_SizeWidget1.Value);
            }
        }


        /// <summary>
        /// Flag handlers for widget 1 mirror the checkbox into im.Widget1.
        /// </summary>
        void pChk_Widget1_Checked(object sender, RoutedEventArgs e)
        {
            //Method for checking widget 1

            im.Widget1 = true;
        }

        void pChk_Widget1_Unchecked(object sender, RoutedEventArgs e)
        {
            //Method for unchecking widget 1
            im.Widget1 = false;
        }
        /// <summary>
        /// Keystroke-level parse for widget 1's X into im.pGameInX0. Invalid or empty text is
        /// ignored and the old value kept.
        /// </summary>
        void tb_pGameInX0_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering the X cooridnate for widget 1
            try
            {
                im.pGameInX0 = Int32.Parse(tb_pGameInX0.Text);
            }
            catch { }
        }

        /// <summary>
        /// Y counterpart storing into im.pGameInY0, with the same silent fallback on parse failure.
        /// </summary>
        void tb_pGameInY0_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 1
            try
            {
                im.pGameInY0 = Int32.Parse(tb_pGameInY0.Text);
            }
            catch { }

        }
        #endregion

        #region Widget2 - Track Data
        /// <summary>
        /// Checkbox pair that mirrors widget 2's enabled state into im.Widget2.
        /// </summary>
        void pChk_Widget2_Checked(object sender, RoutedEventArgs e)
        {
            //Method for checking widget 2
            im.Widget2 = true;
        }

        void pChk_Widget2_Unchecked(object sender, RoutedEventArgs e)
        {
            //Method for unchecking widget 2
            im.Widget2 = false;
        }
        /// <summary>
        /// Parses the text of tb_pGameInX2 and stores it in im.pGameInX1. Unparsable input leaves
        /// that field unchanged.
        /// </summary>
        void tb_pGameInX2_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering the X cooridnate for widget 2
            try
            {
                im.pGameInX1 = Int32.Parse(tb_pGameInX2.Text);
            }
            catch { }
        }

        /// <summary>
        /// Parses the text of tb_pGameInY2 into im.pGameInY1, keeping the old value when the text
        /// is not a valid integer.
        /// </summary>
        void tb_pGameInY2_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 2
            try
            {
                im.pGameInY1 = Int32.Parse(tb_pGameInY2.Text);
            }
            catch { }
        }

        /// <summary>
        /// Opens the friends window as a non-modal window. The same windowFriends instance is
        /// reused on each click.
        /// </summary>
        void Button_Click_Friends(object sender, RoutedEventArgs e)
        {
            //Method concerning the button to add new ugly printed names to friendlist
            windowFriends.Show();
            // Activate brings the window to the front and gives it focus when it is already open
            // behind other windows, because Show alone does not.
            windowFriends.Activate();
        }

        /// <summary>
        /// Selecting this radio button stores display mode 1 for tyre wear on the car status
        /// widget. Other modes are set elsewhere.
        /// </summary>
        private void RadioButton_TyreWearSelPercEst_Checked(object sender, RoutedEventArgs e)
        {
            //Method for checking the radiobutton for displaying the tyre wear in estimated percentage
            im.WidgetCarStatusDisplayTyreWear = 1;
        }


        #endregion

        #region Widget3 - Cycle Customized
        /// <summary>
        /// Forwards the widget 3 slider value to widget_topCustom, guarded against the widget not
        /// yet existing.
        /// </summary>
        void Sld_SizeWidget3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Method for the size slider for widget 3
            if (widget_topCustom != null)
            {
                widget_topCustom.changeOpacity(Sld_SizeWidget3.Value);
            }
        }


        /// <summary>
        /// Mirrors the widget 3 checkbox into im.Widget3.
        /// </summary>
        void pChk_Widget3_Checked(object sender, RoutedEventArgs e)
        {
            im.Widget3 = true;
        }

        void pChk_Widget3_Unchecked(object sender, RoutedEventArgs e)
        {
            im.Widget3 = false;
        }
        /// <summary>
        /// Parses widget 3's X into im.pGameInX3. A failed parse keeps the previous value.
        /// </summary>
        void tb_pGameInX3_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering the X cooridnate for widget 3
            try
            {
                im.pGameInX3 = Int32.Parse(tb_pGameInX3.Text);
            }
            catch { }
        }

        /// <summary>
        /// Parses widget 3's Y into im.pGameInY3, with the same keep-on-failure rule.
        /// </summary>
        void tb_pGameInY3_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 3
            try
            {
                im.pGameInY3 = Int32.Parse(tb_pGameInY3.Text);
            }
            catch { }
        }
        #endregion

        #region Widget4 - Delta Widget
        /// <summary>
        /// Forwards the widget 4 slider value to widget_topVis when that widget exists.
        /// </summary>
        void Sld_SizeWidget4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Method for the size slider for widget 4
            if (widget_topVis != null)
            {
                widget_topVis.changeOpacity(Sld_SizeWidget4.Value);
            }
        }

        /// <summary>
        /// Mirrors the widget 4 checkbox into im.Widget4.
        /// </summary>
        void pChk_Widget4_Checked(object sender, RoutedEventArgs e)
        {
            //Method checking widget 4
            im.Widget4 = true;
        }

        void pChk_Widget4_Unchecked(object sender, RoutedEventArgs e)
        {
            //Method for unchecking widget 4
            im.Widget4 = false;
        }
        /// <summary>
        /// Parses widget 4's X into im.pGameInX4. Non-numeric or empty input is ignored.
        /// </summary>
        void tb_pGameInX4_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering the X cooridnate for widget 4
            try
            {
                im.pGameInX4 = Int32.Parse(tb_pGameInX4.Text);
            }
            catch { }
        }

        /// <summary>
        /// Parses widget 4's Y into im.pGameInY4. Non-numeric or empty input is ignored.
        /// </summary>
        void tb_pGameInY4_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 4
            try
            {
                im.pGameInY4 = Int32.Parse(tb_pGameInY4.Text);
            }
            catch { }
        }
        #endregion

        #region Widget5 - Delta Scroll
        /// <summary>
        /// Forwards the widget 5 slider value to widget_tableDelta when it exists.
        /// </summary>
        void Sld_SizeWidget5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //Method for the size slider for widget 5
            if (widget_tableDelta != null)
            {
                widget_tableDelta.changeOpacity(Sld_SizeWidget5.Value);
            }
        }


        /// <summary>
        /// Mirrors the widget 5 checkbox into im.Widget5.
        /// </summary>
        void pChk_Widget5_Checked(object sender, RoutedEventArgs e)
        {
            //Method for checking widget 5
            im.Widget5 = true;
        }

        void pChk_Widget5_Unchecked(object sender, RoutedEventArgs e)
        {
            //Method for unchecking widget 5
            im.Widget5 = false;
        }
        /// <summary>
        /// Parses widget 5's X into im.pGameInX5, keeping the old value when parsing fails.
        /// </summary>
        void tb_pGameInX5_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for entering the X cooridnate for widget 5
            try
            {
                im.pGameInX5 = Int32.Parse(tb_pGameInX5.Text);
            }
            catch { }
        }

        /// <summary>
        /// Parses widget 5's Y into im.pGameInY5, keeping the old value when parsing fails.
        /// </summary>
        void tb_pGameInY5_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Method for enter the Y-coordinate for widget 5
            try
            {
                im.pGameInY5 = Int32.Parse(tb_pGameInY5.Text);
            }
            catch { }
        }

        #endregion

        #region Widget6 - Top Player Widget
        #endregion








        /// <summary>
        /// Sends the key typed in tb_racingHubKey to the database manager's singleton. The text
        /// goes as-is, with no trimming or validation here.
        /// </summary>
        void Button_Click_UploadID(object sender, RoutedEventArgs e)
        {
            onlineAPIs.DatabaseManager.instance.updateRacingHubAccount(tb_racingHubKey.Text);
        }


        /// <summary>
        /// Rebuilds the racing hub driver table on demand. setRacingHubUserTable does all the work
        /// and reports its result through TextBlock_Status.
        /// </summary>
        void Button_RacingHubUpdate(object sender, RoutedEventArgs e)
        {
            setRacingHubUserTable();
        }



        #region more
        void tb_DrvNam_GotFocus(object sender, RoutedEventArgs e)
        {
        }
        #endregion


        #region Widget Position

        /// <summary>
        /// The options below store 1 or 0 integer flags in im rather than booleans, so readers of
        /// these fields compare against numbers.
        /// </summary>
        private void pChk_W2_TyreWear_Checked(object sender, RoutedEventArgs e)
        {
            // Checked stores 1 in AirRace_IPC_W4_ShowTyreWear. The unchecked handler stores 0.
            im.AirRace_IPC_W4_ShowTyreWear = 1;
        }

        private void pChk_W2_TyreWear_Unchecked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_ShowTyreWear = 0;
        }

        /// <summary>
        /// The two radio buttons write 1 or 0 to the same field, im.ShowRpmTachoAsFlag, so
        /// whichever was clicked last wins.
        /// </summary>
        private void RadioButton_W4_MouseClick_TachoYesFlag(object sender, RoutedEventArgs e)
        {
            im.ShowRpmTachoAsFlag = 1;
        }

        private void RadioButton_W4_MouseClick_TachoNoFlag(object sender, RoutedEventArgs e)
        {
            im.ShowRpmTachoAsFlag = 0;
        }

        /// <summary>
        /// Checkbox pair for AirRace_IPC_W4_Show_Stops, as 1 or 0.
        /// </summary>
        private void pChk_W4_Stops_Checked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_Show_Stops = 1;
        }

        private void pChk_W4_Stops_Unchecked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_Show_Stops = 0;
        }

        /// <summary>
        /// Checkbox pair for AirRace_IPC_W4_Show_LastTimes, as 1 or 0.
        /// </summary>
        private void pChk_W4_LastLapTimes_Checked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_Show_LastTimes = 1;
        }

        private void pChk_W4_LastLapTimes_Unchecked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_Show_LastTimes = 0;
        }

        /// <summary>
        /// Checkbox pair for AirRace_IPC_W4_PositionOnly, as 1 or 0.
        /// </summary>
        private void pChk_W4_PositionOnly_Checked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_PositionOnly = 1;
        }

        private void pChk_W4_PositionOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            im.AirRace_IPC_W4_PositionOnly = 0;
        }

        #endregion





        #region Tabs
        /// <summary>
        /// Each tab checkbox pair stores 1 or 0 in its own im.TabW* field. Statistics, track,
        /// qualification, race and vehicle are handled independently, so any mix of tabs can be on.
        /// </summary>
        private void pChk_tabW_statistics_Checked(object sender, RoutedEventArgs e)
        {
            im.TabWStatistics = 1;
        }
        private void pChk_tabW_statistics_Unchecked(object sender, RoutedEventArgs e)
        {
            im.TabWStatistics = 0;
        }

        /// <summary>
        /// Track tab flag, 1 when checked and 0 when unchecked.
        /// </summary>
        private void pChk_tabW_track_Checked(object sender, RoutedEventArgs e)
        {
            im.TabWTrack = 1;
        }

        private void pChk_tabW_track_Unchecked(object sender, RoutedEventArgs e)
        {
            im.TabWTrack = 0;
        }

        /// <summary>
        /// Qualification tab flag, 1 when checked and 0 when unchecked.
        /// </summary>
        private void pChk_tabW_Q_Checked(object sender, RoutedEventArgs e)
        {
            im.TabWQualification = 1;
        }

        private void pChk_tabW_Q_Unchecked(object sender, RoutedEventArgs e)
        {
            im.TabWQualification = 0;
        }

        /// <summary>
        /// Race tab flag, 1 when checked and 0 when unchecked.
        /// </summary>
        private void pChk_tabW_Race_Checked(object sender, RoutedEventArgs e)
        {
            im.TabWRace = 1;
        }

        private void pChk_tabW_Race_Unchecked(object sender, RoutedEventArgs e)
        {
            im.TabWRace = 0;
        }

        /// <summary>
        /// Vehicle tab flag, 1 when checked and 0 when unchecked.
        /// </summary>
        private void pChk_tabW_Vehicle_Checked(object sender, RoutedEventArgs e)
        {
            im.TabWVehicle = 1;
        }

        private void pChk_tabW_Vehicle_Unchecked(object sender, RoutedEventArgs e)
        {
            im.TabWVehicle = 0;
        }
        #endregion tab

        /// <summary>
        /// While take-over is on, the three driver name boxes are disabled so the user cannot edit
        /// them. The unchecked handler re-enables all three.
        /// </summary>
        void pChk_TakeOver_Checked(object sender, RoutedEventArgs e)
        {
            im.pTakeOver = true;
            // The disabled boxes keep whatever text they hold. Only editing is blocked.
            tb_pDriversName.IsEnabled = false;
            tb_pDriversNameLong.IsEnabled = false;
            tb_pDriversAbrName.IsEnabled = false;
        }

        /// <summary>
        /// Turning take-over off restores editing of the short, long and abbreviated name boxes in
        /// the same order they were disabled.
        /// </summary>
        void pChk_TakeOver_Unchecked(object sender, RoutedEventArgs e)
        {
            im.pTakeOver = false;
            tb_pDriversName.IsEnabled = true;
            tb_pDriversNameLong.IsEnabled = true;
            tb_pDriversAbrName.IsEnabled = true;
        }

        /// <summary>
        /// Checks the driver name on every change. A valid name resets the border and may derive
        /// the abbreviation; an invalid one is replaced by a fixed placeholder and marked with a
        /// different border.
        /// </summary>
        void tb_pDriversName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var converter = new System.Windows.Media.BrushConverter();
            //Check for correct input format
            int count = 1 + tb_pDriversName.Text.Count(char.IsWhiteSpace);

            // The length must be exactly 2 × (words) + 2, where words is 1 + the number of
            // whitespace characters, and digits, symbols and punctuation are not allowed. For
            // example, "Abcd" has 0 spaces, so it needs length 4 and passes; "Ab Cde" has 1 space,
            // so it needs 6 and passes; "Ab Cd" (length 5) and "O'Neil" (apostrophe) both fail.
            if (tb_pDriversName.Text.Length != (2 * count) + 2 || tb_pDriversName.Text.Any(char.IsNumber) || tb_pDriversName.Text.Any(char.IsSymbol) || tb_pDriversName.Text.Any(char.IsPunctuation))
            {
                // The language switch currently gives the same placeholder in every branch. The
                // default branch also covers languages other than en-US and de-DE.
                switch (im.pLanguage)
                {
                    default:
                        tb_pDriversName.Text = "Vir Stapel";
                        break;
                    case "en-US":
                        tb_pDriversName.Text = "Vir Stapel";
                        break;
                    case "de-DE":
                        tb_pDriversName.Text = "Vir Stapel";
                        break;
                }
                // Assigning Text above raises TextChanged again for the new text, so this handler
                // re-enters before the border is set here.
                tb_pDriversName.BorderBrush = (Brush)(converter.ConvertFrom("#F28880"));
            }
            else
            {
                // Valid input restores the other border brush. This branch runs for every accepted
                // name, not only after an earlier error.
                tb_pDriversName.BorderBrush = (Brush)(converter.ConvertFrom("#FFABADB3"));
                // An abbreviation is only derived while im.pAbbreviations is empty. Once it is
                // set, the abbreviation box is left alone.
                if (im.pAbbreviations == "")
                {
                    // Takes the first three characters, spaces included. "Abcd" gives "Abc", and
                    // "Ab Cde" gives "Ab ". Any name that passes the check above has at least four
                    // characters, so the indexes 0 to 2 exist.
                    tb_pDriversAbrName.Text = tb_pDriversName.Text[0].ToString() + tb_pDriversName.Text[1].ToString() + tb_pDriversName.Text[2].ToString();
                }
            }
        }

        /// <summary>
        /// Limits the team name to 25 characters. Longer text is wiped rather than cut down, and
        /// the border changes to flag it.
        /// </summary>
        void tb_pDriversTeamName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var converter = new System.Windows.Media.BrushConverter();
            //Check for correct input format
            int count = 1 + tb_pDriversTeamName.Text.Count(Char.IsWhiteSpace);

            // The check is a strict > 25, so exactly 25 characters is accepted. A 26-character
            // paste empties the box.
            if (tb_pDriversTeamName.Text.Length > 25)
            {
                // Clearing the text raises TextChanged again. The empty string then passes the
                // check and the next line's branch resets the border at once.
                tb_pDriversTeamName.Text = "";
                tb_pDriversTeamName.BorderBrush = (Brush)(converter.ConvertFrom("#F28880"));
            }
            else
            {
                tb_pDriversTeamName.BorderBrush = (Brush)(converter.ConvertFrom("#FFABADB3"));
            }
        }

        /// <summary>
        /// When the team colour rectangle loads, it shows the stored team colour. Eleven fixed ARGB
        /// strings are recognised; anything else falls back to the first colour and asks the user
        /// to choose again.
        /// </summary>
        void rec_teamColor_Loaded(object sender, RoutedEventArgs e)
        {
            //Method for the color coding of the TEAM COLOR
            switch (im._settings.pTeamColorSelection)
            {
                // Cases compare the stored full ARGB text, including the FF alpha prefix. The
                // converter then gets the six-digit form, which WPF reads as fully opaque, so the
                // picker gets the same colour.
                case "#FFDE0000":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#DE0000"));
                    // The fill is rebuilt from the picker's Color.ToString(), which WPF writes as
                    // #AARRGGBB. The rectangle and the picker therefore always show one colour.
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FFF89723":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#F89723"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FFFED400":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#FED400"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FF034638":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#034638"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FF00D2BE":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#00D2BE"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FFB4BED2":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#B4BED2"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FF4E4F53":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#4E4F53"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FF0090FF":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#0090FF"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FF900000":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#900000"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FFFF00FF":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#FF00FF"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                case "#FFFF1E00":
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#FF1E00"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    break;

                // Any stored value not listed above, including an empty one, lands here.
                default:
                    cp_teamColor.Color = ((Color)ColorConverter.ConvertFromString("#DE0000"));
                    rec_teamColor.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_teamColor.Color.ToString()));
                    // The error text language follows im._settings.pLanguage. Only de-DE gets the
                    // German text; every other value gets English.
                    switch (im._settings.pLanguage)
                    {
                        case "de-DE":
                            im.ErrorMsg("Fehlermeldung", "Bitte wieder eine Teamfarbe anklicken","");
                            break;
                        default:
                            im.ErrorMsg("Error", "Please select a Team Color", "");
                            break;
                    }
                    break;
            }


        }



        /// <summary>
        /// Filters typed text before it enters the box. It accepts only chunks made purely of hex
        /// digits, and only while the box's text is not exactly 7 characters long.
        /// </summary>
        private void tb_teamColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only lets hex digits be entered into the text box
            if (((System.Text.RegularExpressions.Regex.IsMatch(e.Text, "^[A-Fa-f0-9]+$")) || e.Text == "F") && tb_teamColor.Text.Length != 7)
            {
                // Leaving Handled false lets the text through. Setting it true, in the else
                // branch, swallows the input.
                e.Handled = false;
            }
            else
            {
                // The '#' character does not match the pattern, so it cannot be typed here. Once
                // the box holds 7 characters all typed input is blocked, but deleting still works
                // because Backspace and Delete do not raise text input.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs DefaultDirectory first so DatabaseLocation is set, then builds the new database
        /// path inside that folder with a fixed file name.
        /// </summary>
        private void Button_Click_NewDatabase(object sender, RoutedEventArgs e)
        {
            DefaultDirectory();
            // The file name is appended with a backslash, so DatabaseLocation is expected to be a
            // folder path without a trailing separator.
            string newDatabaseLocation = im._settings.DatabaseLocation + @"\F1_2021_database.sqlite";
            createSQLiteDatabase(newDatabaseLocation);
        }

        /// <summary>
        /// Lets the user pick an existing .sqlite file with the Windows Forms dialog, records its
        /// path, and loads it. Any exception, including a failed load, shows a single error
        /// message.
        /// </summary>
        private void Button_Click_LoadDatabase(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called before the dialog so that InitialDirectory below has a location to start
                // from.
                DefaultDirectory();
                var dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.DefaultExt = "*.sqlite";
                dialog.Filter = "Database file (*.sqlite)|*.sqlite";
                dialog.Title = "Load custom database";
                dialog.InitialDirectory = im._settings.DatabaseLocation;

                // The Forms dialog is shown without an owner window. Only OK continues; Cancel
                // leaves the settings untouched.
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();

                // get the selected file name and print it to the label
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    var fullPath = dialog.FileName;
                    // The chosen file becomes the database; DatabaseLocation then gives its folder.
                    im._settings.DatabaseLocation = fullPath;
                    // The label shows the full file path, matching what was stored in settings.
                    tb_databaseLocation.Content = fullPath;

                    //init Database
                    im.loadDatabase(fullPath);
                }
            }
            catch
            {
                im.ErrorMsg("Error Load Database", this.im.MsgBoxStr_ErrLoadDatabase, "");
            }
        }

        /// <summary>
        /// The three layout buttons wrap DockManager calls. A failure is turned into a message box
        /// with the matching im message string instead of an unhandled exception.
        /// </summary>
        private void Button_Click_LoadLayout(object sender, RoutedEventArgs e)
        {

            try
            {
                // Loads a saved docking layout. The source and format are decided inside
                // DockManager.
                DockManager.loadLayout();
            }
            catch
            {
                im.ErrorMsg("Error Load Layout", this.im.MsgBoxStr_ErrLoadLayout, "");
            }

        }

        private void Button_Click_SaveLayout(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the current docking layout. Errors from writing are caught and reported.
                DockManager.saveLayout();
            }
            catch
            {
                im.ErrorMsg("Error Save Layout", this.im.MsgBoxStr_ErrSaveLayout, "");
            }
        }
        private void Button_Click_ResetLayout(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets by loading the layout named "Default" through the same loader used for
                // named layouts.
                DockManager.LoadCurrentDockingLayout("Default");
            }
            catch
            {
                im.ErrorMsg("Error Reset Layout", this.im.MsgBoxStr_ErrResetLayout, "");
            }
        }

        /// <summary>
        /// Resets the theme settings to Light, Yellow and Lime. It updates the three labels, loads
        /// the Light theme dictionary from the assembly's resources, and applies two fixed colours.
        /// </summary>
        private void ResetTheme_Button_Click(object sender, RoutedEventArgs e)
        {
            im._settings.pApplicationTheme = "Light";
            im._settings.pThemeColor = "Yellow";
            im._settings.pAccentColor = "Lime";
            // The labels are filled from settings after the assignments, so they show exactly what
            // was stored.
            lb_theme.Content = im._settings.pApplicationTheme;
            chosenThemeColor.Content = im._settings.pThemeColor;
            chosenAccentColor.Content = im._settings.pAccentColor;
            // A relative pack URI into this assembly's Assets folder. The file must be compiled
            // into TeamTelemetry_F1_2021 as a resource.
            ApplyTheme(new Uri(@"/TeamTelemetry_F1_2021;component/Assets/Light.xaml", UriKind.Relative));
            // The two ARGB strings are passed to ChangeColor as the colour pair for the reset
            // theme.
            ChangeColor(ColorConverter.ConvertFromString("#FFFFC600"), ColorConverter.ConvertFromString("#FF7DC979"));
        }





        /// <summary>
        /// Runs on every mouse move over the picker, not only on a click. The preview rectangle and
        /// the stored background colour therefore follow the picker continuously, and round() runs
        /// each time.
        /// </summary>
        private void cp_Color_Background_MouseMove(object sender, MouseEventArgs e)
        {
            //Record the current selection and convert it from color to hex string
            rec_Color_Background.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_Color_Background.SelectedColor.ToString()));
            // Stored as the colour's #AARRGGBB text, which the Loaded handler later parses back
            // with BrushConverter.
            im._settings.pCheckeredColorBackground = cp_Color_Background.SelectedColor.ToString();
           
            round();
        }
        /// <summary>
        /// Text-colour version of the handler above. It copies the picker's colour into
        /// rec_Color_Text and pCheckeredColorText on every mouse move, then calls round().
        /// </summary>
        private void cp_Color_Text_MouseMove(object sender, MouseEventArgs e)
        {
            //Record the current selection and convert it from color to hex string
            rec_Color_Text.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(cp_Color_Text.SelectedColor.ToString()));
            im._settings.pCheckeredColorText = cp_Color_Text.SelectedColor.ToString();

            round();
        }

        //Set the background color
        private void rec_Color_Background_Loaded(object sender, RoutedEventArgs e)
        {
            //Set the wpf recorder with default config values. Simple way to distribute to all windows
            rec_Color_Background.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(im._settings.pCheckeredColorBackground));
            // The rectangle is filled from settings, but the picker is seeded from
            // tb_Color_Background's text. The box must already hold a parsable colour, or
            // ColorConverter throws here.
            cp_Color_Background.SelectedColor = ((Color)ColorConverter.ConvertFromString(tb_Color_Background.Text));
            
        }

        //Set the background color
        private void rec_Color_Text_Loaded(object sender, RoutedEventArgs e)
        {
            //Set the wpf recorder with default config values. Simple way to distribute to all windows
            rec_Color_Text.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(im._settings.pCheckeredColorText));
            // Same split for the text colour: the fill comes from settings and the picker from
            // tb_Color_Text, which must hold a valid colour string when this runs.
            cp_Color_Text.SelectedColor = ((Color)ColorConverter.ConvertFromString(tb_Color_Text.Text));

        }

        //Set the text
        private void tb_Color_Background_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the update while the picker has no selected colour, so typing cannot set a
            // colour on a picker that is empty.
            if (cp_Color_Background.SelectedColor !=null)
            {
                // Text typed one character at a time is no colour until it is whole; till then the
                // picker keeps its colour.
                try
                {
                    cp_Color_Background.SelectedColor = ((Color)ColorConverter.ConvertFromString(tb_Color_Background.Text));
                }
                catch (FormatException) { }
            }
            
        }
        //Set the text
        private void tb_Color_Text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same guard as the background handler: the text box only drives the picker once the
            // picker has a colour.
            if (cp_Color_Text.SelectedColor != null)
            {
                // Text typed one character at a time is no colour until it is whole; till then the
                // picker keeps its colour.
                try
                {
                    cp_Color_Text.SelectedColor = ((Color)ColorConverter.ConvertFromString(tb_Color_Text.Text));
                }
                catch (FormatException) { }
            }
            
        }


        //Part of concerning the Web Widget intorduced in Version 3



        private void ckb_jsonExport_Checked(object sender, RoutedEventArgs e)
        {
            // A fresh listener is created each time the box is checked. It serves a fixed local
            // address on port 20777, and the prefix must end with '/' as HttpListener requires.
            im.WebWidget = new HttpListener();
            im.WebWidget.Prefixes.Add("http://localhost:20777/f1_21_app/data/");
            // Start can fail if the prefix is already registered or access is denied. No catch
            // here, so that exception leaves the handler.
            im.WebWidget.Start();
            // WebWidgetData runs on a thread-pool task and is not awaited, so the handler returns
            // right away while requests are served in the background.
            Task.Factory.StartNew(() => im.WebWidgetData());
        }

        private void ckb_jsonExport_Unchecked(object sender, RoutedEventArgs e)
        {
            // Abort closes the listener at once and drops pending requests. WebWidgetData then
            // sees the listener stop.
            im.WebWidget.Abort();
        }
        private void lb_Measurement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// When the racing hub checkbox loads, it fetches the user record with the stored key and
        /// stores it in im.dbInst.RHUser. Any failure is swallowed and RHUser keeps its previous
        /// value.
        /// </summary>
        private async void ckb_racingHub_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Redirects are not followed, so a 3xx reply comes back as is and is rejected by
                // the 200 check below.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    AllowAutoRedirect = false
                };
                HttpClient client = new HttpClient(handler);
                // The stored racing hub key is sent as a Bearer token. An empty key still sends
                // the header.
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", im.dbInst.racingHubKey);
                HttpResponseMessage response = await client.GetAsync("https://api.telemetry-service.example/users");
                HttpContent content = response.Content;
                // GetAsync buffers the whole body by default, so this read and the second read
                // below return the same text.
                string responseContent = await content.ReadAsStringAsync();
                //LOGGING - LOGGINGLVL[0];
                if (im._settings.pLogVerbose >= 3) { im.logOutput("", " PREF_csget OK:     Raching Hub User Information     ResponseCode: ", response.StatusCode.ToString(), ""); }
                // The status is logged at verbosity 3 and above, and the raw body only at 5 and
                // above, so bodies stay out of ordinary logs.
                if (im._settings.pLogVerbose >= 5) { im.logOutput("", " PREF_csget.response: ", responseContent, ""); }

                // Any status other than exactly 200 returns quietly, including other 2xx codes,
                // and leaves RHUser unchanged.
                if ((int)response.StatusCode != 200)
                {
                    return;
                }
                response.EnsureSuccessStatusCode();
                // JSON that doesn't fit RacingHubUser throws inside the try and is swallowed by
                // the empty catch below.
                im.dbInst.RHUser = JsonConvert.DeserializeObject<onlineAPIs.RacingHubUser>(await response.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the racing hub view. It builds the VIP candidate table from local and server
        /// data, lists duplicate entries, shows the login state and access level, and fills up to
        /// 22 driver rows with names, colours and member choices.
        /// </summary>
        private async void setRacingHubUserTable()
        {
            // A new VipCandidate replaces the old table, so each run starts from nothing before
            // the three fill steps, which must run in this order.
            im.dbInst.vipCandidates = new onlineAPIs.VipCandidate();
            // fill in all values from local database
            im.dbInst.vipCandidates.addAllLocalEntriesSorted();
            // load all VIPs from server
            onlineAPIs.DatabaseManager.instance.getVIPListFromServer();
            // Mark all Candidates missed in racing Hub
            im.dbInst.vipCandidates.addMissedDriversMarked();
            // Check for duplicates
            List<List<string>> result = new List<List<string>>();
            // Builds one line like "XYZ(3) vs.  ABC(7)" from the duplicate rows, using column 3 as
            // the name and column 1 as the number.
            string duplicates = "";
            result = im.dbInst.vipCandidates.GetDuplicatedEntries(); // create a table containing all duplicate Hub-VIPs
            // Sorts by column 1 as text, not as a number. So "10" sorts before "3": rows with
            // column 1 values "7" and "3" print as "...(3) vs.  ...(7)".
            result.Sort((a, b) => a[1].CompareTo(b[1]));
            // Despite its name, first is false only for the first row; it is used to put the
            // separator before every later row.
            bool first = false;
            foreach (List<string> list in result)
            {
                if (first) duplicates += " vs.  ";
                duplicates += list[3] + '(' + list[1] + ')';
                first = true;
            }
            lb_duplicateDrivers.Content = duplicates; // display duplicate VIPs

            // Adjust UI entries to value of table vipCandidates
            // set Status Racing Hub Server
            onlineAPIs.RacingHubUser user = new onlineAPIs.RacingHubUser();
            // If not authorized, the method only writes the not-authorized status and changes
            // nothing else.
            if (im.isAuthorized)
            {
                // requestMemberInformation returns the logged-in member. If it reports not logged
                // in, the code falls back to looking for an unregistered user between the first
                // and last candidate ids.
                user = im.requestMemberInformation();
                if (user.NotLoggedIn())
                {
                    // The lookup range comes from the RHUserId of the first and last candidates.
                    user = onlineAPIs.DatabaseManager.instance.getUnregisteredUsers(getCandiateFirst().RHUserId, getCandidateLast().RHUserId);
                    if (user.NotLoggedIn() == false)
                    {
                        // A match among unregistered users resets every tab's colour to the theme
                        // brush, shows the logged-out status, selects the first tab and ticks
                        // ckb_racingHub.
                        rec_racingHubUser.Fill = new SolidColorBrush(Color.FromRgb(72, 240, 145));
                        string notLoggedInString = "Not logged In as!\n";
                        // The (string) casts need each TabItem's Tag to be a string or null. A Tag
                        // of any other type throws InvalidCastException.
                        foreach (TabItem ti in tabControl_racingHubSetting.Items)
                        {
                            if ((string)ti.Tag == "User")
                            {
                                ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                            }
                            else if ((string)ti.Tag == "Admin")
                            {
                                ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                            }
                            else if ((string)ti.Tag == "Guest")
                            {
                                ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                            }
                        }
                        showRHSLoginStatus(false);
                        tabControl_racingHubSetting.SelectedIndex = 0;
                        // Status text for this path: the heading, then the user's name and e-mail
                        // on separate lines.
                        TextBlock_Status.Text = notLoggedInString + "Last name: "+ user.userName + "\n" + "E-Mail: "+ user.email + "\n";
                        ckb_racingHub.IsChecked = true;
                    }
                    else
                    {
                        TextBlock_Status.Text = "No login data found. Please use login function first!";
                    }
                }
                else
                {
                    // Logged in: the access level chooses which tab is selected and drawn in
                    // black. The other tabs take the theme brush.
                    showRHSLoginStatus(true);
                    rec_racingHubUser.Fill = new SolidColorBrush(Color.FromRgb(26, 104, 115));
                    // Levels: 1 User, 2 Admin, 3 no tab highlighted and status text left
                    // unchanged, 4 Guest, anything else "Unknown User".
                    switch (user.accessLvl) // The Number after -> is the position of the TabItem in this tabcontrol
                    {
                        case 1:
                            // Set Tab to "User"
                            foreach (TabItem ti in tabControl_racingHubSetting.Items)
                            {
                                if ((string)ti.Tag == "User")
                                {
                                    ti.Foreground = new SolidColorBrush(Colors.Black);
                                    tabControl_racingHubSetting.SelectedItem = ti;
                                    // For level 1 the status text is set inside the loop, so it is
                                    // only written if a tab tagged "User" exists.
                                    TextBlock_Status.Text = "User: " + user.userName + "\n" + "E-Mail: " + user.email + "\n" + "Time Frame: " + user.validFrom + " - " + user.validTo + "";
                                }
                                else if ((string)ti.Tag == "Admin") {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Guest")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                            }
                            break;
                        case 2:
                            // Set Tab to "Admin"
                            foreach (TabItem ti in tabControl_racingHubSetting.Items)
                            {
                                if ((string)ti.Tag == "User")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Admin")
                                {
                                    ti.Foreground = new SolidColorBrush(Colors.Black);
                                    tabControl_racingHubSetting.SelectedItem = ti;
                                }
                                else if ((string)ti.Tag == "Guest")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                            }
                            // For level 2 the status text is written after the loop, whether or
                            // not an "Admin" tab was found.
                            TextBlock_Status.Text = "Admin user: " + user.userName + "\n" + "E-Mail: " + user.email + "\n" + "Time Frame: " + user.validFrom + " - " + user.validTo + "";
                            break;
                        case 3:
                            // Set Tab to "User/Admin"
                            foreach (TabItem ti in tabControl_racingHubSetting.Items)
                            {
                                if ((string)ti.Tag == "User")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Admin")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Guest")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                            }
                            // Level 3 resets all three tabs to the theme brush and does not change
                            // the selection or the status.
                            break;
                        case 4:
                            // Set Tab to Guest
                            foreach (TabItem ti in tabControl_racingHubSetting.Items)
                            {
                                if ((string)ti.Tag == "User")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Admin")
                                {
                                    ti.Foreground = (SolidColorBrush)FindResource("MahApps.Brushes.ThemeForeground");
                                }
                                else if ((string)ti.Tag == "Guest")
                                {
                                    ti.Foreground = new SolidColorBrush(Colors.Black);
                                    tabControl_racingHubSetting.SelectedItem = ti;
                                }
                            }
                            // Level 4 writes the guest status after the loop, whatever tabs exist.
                            TextBlock_Status.Text = "Guest user: " + user.userName + "\n" + "E-Mail: " + user.email + "\n" + "Time Frame: " + user.validFrom + " - " + user.validTo + "";
                            break;
                        default:
                            TextBlock_Status.Text = "Unknown User";
                            break;
                    }
                    // Clears all 22 slots before refilling, so slots without a candidate end up
                    // with carId -1 and null entries. The arrays must hold at least 22 items.
                    for (int i = 0; i < 22; i++)
                    {
                        im.dbInst.carId[i] = -1;
                        im.dbInst.ugly2HubEntry[i] = null;
                        im.dbInst.vipCandidatesSorted[i] = null;
                    }
                    // Walks the candidates in the table's order. Column 0 is the row number 1 to
                    // 22, column 1 the VIP key, column 2 the long name and column 3 the short
                    // name.
                    foreach (List<string> list in im.dbInst.vipCandidates) // get first 22 candiates and show them
                    {
                        // Int32.Parse throws on a non-numeric row number, and no catch surrounds
                        // it in this method.
                        int index = Int32.Parse(list[0]);
                        Rectangle rect;
                        System.Windows.Controls.TextBox textBoxLong;
                        System.Windows.Controls.TextBox textBoxShort;
                        System.Windows.Controls.ComboBox comboBox;
                        // Maps row number n to the nth set of rectangle, long and short text boxes
                        // and combo box. Each case differs only in its control names.
                        switch (index)
                        {
                            case 1:
                                rect = rec_Drv1;
                                textBoxLong = tb_DrvNamLong1;
                                textBoxShort = tb_DrvNam1;
                                comboBox = cmb_Drv1;
                                break;
                            case 2:
                                rect = rec_Drv2;
                                textBoxLong = tb_DrvNamLong2;
                                textBoxShort = tb_DrvNam2;
                                comboBox = cmb_Drv2;
                                break;
                            case 3:
                                rect = rec_Drv3;
                                textBoxLong = tb_DrvNamLong3;
                                textBoxShort = tb_DrvNam3;
                                comboBox = cmb_Drv3;
                                break;
                            case 4:
                                rect = rec_Drv4;
                                textBoxLong = tb_DrvNamLong4;
                                textBoxShort = tb_DrvNam4;
                                comboBox = cmb_Drv4;
                                break;
                            case 5:
                                rect = rec_Drv5;
                                textBoxLong = tb_DrvNamLong5;
                                textBoxShort = tb_DrvNam5;
                                comboBox = cmb_Drv5;
                                break;
                            case 6:
                                rect = rec_Drv6;
                                textBoxLong = tb_DrvNamLong6;
                                textBoxShort = tb_DrvNam6;
                                comboBox = cmb_Drv6;
                                break;
                            case 7:
                                rect = rec_Drv7;
                                textBoxLong = tb_DrvNamLong7;
                                textBoxShort = tb_DrvNam7;
                                comboBox = cmb_Drv7;
                                break;
                            case 8:
                                rect = rec_Drv8;
                                textBoxLong = tb_DrvNamLong8;
                                textBoxShort = tb_DrvNam8;
                                comboBox = cmb_Drv8;
                                break;
                            case 9:
                                rect = rec_Drv9;
                                textBoxLong = tb_DrvNamLong9;
                                textBoxShort = tb_DrvNam9;
                                comboBox = cmb_Drv9;
                                break;
                            case 10:
                                rect = rec_Drv10;
                                textBoxLong = tb_DrvNamLong10;
                                textBoxShort = tb_DrvNam10;
                                comboBox = cmb_Drv10;
                                break;
                            case 11:
                                rect = rec_Drv11;
                                textBoxLong = tb_DrvNamLong11;
                                textBoxShort = tb_DrvNam11;
                                comboBox = cmb_Drv11;
                                break;
                            case 12:
                                rect = rec_Drv12;
                                textBoxLong = tb_DrvNamLong12;
                                textBoxShort = tb_DrvNam12;
                                comboBox = cmb_Drv12;
                                break;
                            case 13:
                                rect = rec_Drv13;
                                textBoxLong = tb_DrvNamLong13;
                                textBoxShort = tb_DrvNam13;
                                comboBox = cmb_Drv13;
                                break;
                            case 14:
                                rect = rec_Drv14;
                                textBoxLong = tb_DrvNamLong14;
                                textBoxShort = tb_DrvNam14;
                                comboBox = cmb_Drv14;
                                break;
                            case 15:
                                rect = rec_Drv15;
                                textBoxLong = tb_DrvNamLong15;
                                textBoxShort = tb_DrvNam15;
                                comboBox = cmb_Drv15;
                                break;
                            case 16:
                                rect = rec_Drv16;
                                textBoxLong = tb_DrvNamLong16;
                                textBoxShort = tb_DrvNam16;
                                comboBox = cmb_Drv16;
                                break;
                            case 17:
                                rect = rec_Drv17;
                                textBoxLong = tb_DrvNamLong17;
                                textBoxShort = tb_DrvNam17;
                                comboBox = cmb_Drv17;
                                break;
                            case 18:
                                rect = rec_Drv18;
                                textBoxLong = tb_DrvNamLong18;
                                textBoxShort = tb_DrvNam18;
                                comboBox = cmb_Drv18;
                                break;
                            case 19:
                                rect = rec_Drv19;
                                textBoxLong = tb_DrvNamLong19;
                                textBoxShort = tb_DrvNam19;
                                comboBox = cmb_Drv19;
                                break;
                            case 20:
                                rect = rec_Drv20;
                                textBoxLong = tb_DrvNamLong20;
                                textBoxShort = tb_DrvNam20;
                                comboBox = cmb_Drv20;
                                break;
                            case 21:
                                rect = rec_Drv21;
                                textBoxLong = tb_DrvNamLong21;
                                textBoxShort = tb_DrvNam21;
                                comboBox = cmb_Drv21;
                                break;
                            case 22:
                                rect = rec_Drv22;
                                textBoxLong = tb_DrvNamLong22;
                                textBoxShort = tb_DrvNam22;
                                comboBox = cmb_Drv22;
                                break;
                            default:
                                // A row number outside 1 to 22 returns from the whole method, not
                                // just this row, so candidates after it are not shown.
                                return;
                        }
                        // The colour comes from getColorFromVIPString with "Driver" followed by
                        // column 1. For example, a key of "7" looks up "Driver7".
                        rect.Fill = new SolidColorBrush(getColorFromVIPString("Driver" + list[1]));
                        textBoxLong.Text = list[2];
                        textBoxLong.Visibility = Visibility.Visible;
                        // The short name is written without changing its visibility, unlike the
                        // long name box above.
                        textBoxShort.Text = list[3];
                        // fillCombo - Box
                        comboBox.Items.Clear();
                        // The combo is rebuilt from RHUser.userMembers each time. Members with an
                        // empty id are left out.
                        bool found = false;
                        foreach(onlineAPIs.RacingHubUserMembers member in im.dbInst.RHUser.userMembers)
                        {
                            if (member.id != "")
                            {
                                comboBox.Items.Add(member.inGameName);
                                // Members whose pickedUpByRHSIndex differs from NoPickedUp are
                                // marked in the combo through im.markRHSUserName.
                                if (onlineAPIs.RacingHubUserMembers.NoPickedUp != member.pickedUpByRHSIndex)
                                {
                                    // Mark combo box entries that still have been picked up by an instance of RHS
                                    im.markRHSUserName(comboBox, member.pickedUpByRHSIndex, member.inGameName, member.otherInAppName);
                                }
                                // The member whose id equals venues[index - 1] is preselected. For
                                // row 1 that is venues[0].
                                if (member.id == im.dbInst.venues[index-1])
                                {
                                    comboBox.Text = member.inGameName;
                                    comboBox.SelectedItem = member.inGameName;
                                    found = true;
                                }
                            }
                        }
                        // With no matching member the combo shows the "<user>" text, which is not
                        // one of the items added above.
                        if (found == false)
                        {
                            comboBox.Text = "<user>";
                            comboBox.SelectedItem = "<user>";
                        }
                        // Runs after every row, so the VIP table and members are synced as each
                        // combo is filled.
                        im.syncVIPAndUserMember();
                    }
                }
            }
            else
            {
                // The only feedback when not authorized. Driver rows and tabs keep their earlier
                // state.
                TextBlock_Status.Text = "Not authorized. Please login first.";
            }
        }

        /// <summary>
        /// Picks a server from availableServers (entries of the form host:port), writes it to the
        /// two text boxes, saves local settings if a host was chosen, and reloads the VIP list. The
        /// status LED shows success or failure.
        /// </summary>
        private async void setAvailableServer(string serverName, string portName)
        {
            // Both boxes are cleared first, so if nothing matches they stay empty and the settings
            // file is not written.
            txtServerName.Text="";
            txtPortName.Text="";
            foreach (string availableServer in availableServers)
            {
                // Splits at ':' and drops empty parts, so "alpha:3305" gives ["alpha","3305"].
                string[] splitted = availableServer.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // With no server name, the first entry wins. For servers
                // ["alpha:3305","beta:3306"], the result is alpha/3305.
                if (serverName.Length == 0) //we do not have a serverName ==> fill first!
                {
                    txtServerName.Text = splitted[0];
                    txtPortName.Text = splitted[1];
                    break;
                }
                else if ((splitted[0].ToLower().IndexOf(serverName.ToLower())!=-1) && (portName.Length==0)) //we have serverName but no Port ==> Port of first reachable server
                {
                    txtServerName.Text = splitted[0];
                    txtPortName.Text = splitted[1];
                    break;
                }
                else if (splitted[0].ToLower().Contains(serverName.ToLower()) && splitted[1].Contains(portName)) //we have serverName and Port ==> same Port of any available server named like serverName
                {
                    txtServerName.Text = splitted[0];
                    txtPortName.Text = splitted[1];
                    break;
                }
            }

            #region Online_Setup
            try
            {
                // The local settings file is only written when a host was chosen. The await makes
                // the save finish before the VIP list is requested.
                if (txtServerName.Text.Length > 0)
                {
                    await im.saveToFile(".\\settings_local.cfg");
                }
                // A connection failure here jumps to the catch, which maps two known driver
                // messages to shorter text and turns the LED the failure colour.
                onlineAPIs.DatabaseManager.instance.getVIPListFromServer();
                LED_SERVER.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom("#FFFFFF00"));
            }
            catch (Exception e)
            {
                // The match is on the exact exception message text, so a reworded or localised
                // message falls through to the generic branch.
                if (e.Message == "Unable to connect to any of the specified MySQL hosts.")
                {
                    im.ErrorMsg("servermanager", "Timeout: Could not establish link to Server Host", "");
                }
                else if (e.Message == "Reading from the stream has failed.")
                {
                    im.ErrorMsg("servermanager", "Destination unreachable: Could not establish link to Server Host", "");
                }
                else
                {
                    im.ErrorMsg("Connection Error", e.Message, "");
                }
                // The LED failure colour is set after the message box call, whatever the message
                // was.
                LED_SERVER.Fill = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom("#FFFF0000"));

            }

            #endregion


        }

        /// <summary>
        /// Reads the server capability list (pairs of key and value) and applies each known key to
        /// im, im.dbInst, settings or the window. Unknown keys are skipped. Returns the whole list
        /// as text.
        /// </summary>
        private string requestAvailableServer(string serverName, string portName)
        {
            List<List<string>> capabilities = onlineAPIs.DatabaseManager.instance.getCapabalities();
            // Adds the two options to each combo on every call. Index 0 means disabled and index 1
            // enabled, which the interval cases below rely on.
            cb_updateSlower.Items.Add("disabled");
            cb_updateSlower.Items.Add("enabled");
            cb_databaseRetrieve.Items.Add("disabled");
            cb_databaseRetrieve.Items.Add("enabled");
            foreach (List<string> capability in capabilities)
            {
                switch (capability[0])
                {
                    default:
                        break;
                    case "databaseAvailable":
                        // The value counts as true only for exactly "yes", case-sensitive. The
                        // vmenu case lowercases first, so "Yes" works only there.
                        im.isDatabaseAvailable = (capability[1] == "yes");
                        chk_databaseAvailable.IsChecked = im.isDatabaseAvailable;
                        break;
                    case "maintenanceState":
                        {
                            chk_maintenanceState.IsChecked = (capability[1] == "yes");
                        }
                        break;
                    case "updateReference":
                        im.dbInst.updateReference = (capability[1] == "yes");
                        break;
                    case "customReference":
                        im.dbInst.customReference = (capability[1] == "yes");
                        break;
                    case "servers":
                        if (capability[1] != "")
                        {
                            // Splits the list on '|' or ';'. For example, "alpha:3305|beta:3306"
                            // gives two entries, which setAvailableServer then searches.
                            availableServers = capability[1].Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
                            LED_SERVER.Fill = (Brush)(new BrushConverter().ConvertFrom("#FFFFFF00"));
                            // setAvailableServer is async void and not awaited, so this loop
                            // continues once it reaches its first await.
                            setAvailableServer(serverName, portName);
                        }
                        break;
                    
                    
                    case "updateTimeFrameAvailable":
                        break;
                    case "maxReference":
                        // Int32.Parse throws on a non-numeric value, and the exception leaves this
                        // method uncaught. The same holds for the other numeric cases below.
                        im.dbInst.maxReferenceExponent = Int32.Parse(capability[1]);
                        break;
                    case "maxIntervalExponent":
                        im.dbInst.maxIntervalExponent = Int32.Parse(capability[1]);
                        break;
                    case "melbourneDelay":
                        im.melbourneDelay = Int32.Parse(capability[1]);
                        break;
                    case "chinaDelay":
                        im.chinaDelay = Int32.Parse(capability[1]);
                        break;
                    case "updateInterval":
                        im.dbInst.updateInterval = Int32.Parse(capability[1]);
                        // A server interval longer than the local pDatabaseInterval selects
                        // "enabled". For example, server 10 against local 5 selects index 1, and 5
                        // against 5 selects index 0.
                        if (im.dbInst.updateInterval > im._settings.pDatabaseInterval)
                        {
                            cb_updateSlower.SelectedIndex = 1;
                        }
                        else
                        {
                            cb_updateSlower.SelectedIndex = 0;
                        }
                        break;
                    case "databaseRetrieveInterval":
                        // The server value overwrites the local retrieve setting. Any value above
                        // 1 selects "enabled".
                        im._settings.pDatabaseRetrieveInterval = Int32.Parse(capability[1]);
                        if (im._settings.pDatabaseRetrieveInterval > 1)
                        {
                            cb_databaseRetrieve.SelectedIndex = 1;
                        }
                        else
                        {
                            cb_databaseRetrieve.SelectedIndex = 0;
                        }
                        break;
                    case "altHubPeriod":
                        im.altRHSPeriod = Int32.Parse(capability[1]);
                        break;
                    case "shares":
                    case "menu":
                        // not yet used
                        break;
                    case "vmenu":
                        // vmenu "yes" hides the tab menu group and shows the five frame-position
                        // groups; any other value does the opposite. Exactly one of the two sets
                        // is visible.
                        im.isVMenu = (capability[1].ToLower() == "yes");
                        if (im.isVMenu)
                        {
                            gb_tabMenu.Visibility = Visibility.Hidden;
                            gb_framePos1.Visibility = Visibility.Visible;
                            gb_framePos2.Visibility = Visibility.Visible;
                            gb_framePos3.Visibility = Visibility.Visible;
                            gb_framePos4.Visibility = Visibility.Visible;
                            gb_framePos11.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            gb_tabMenu.Visibility = Visibility.Visible;
                            gb_framePos1.Visibility = Visibility.Hidden;
                            gb_framePos2.Visibility = Visibility.Hidden;
                            gb_framePos3.Visibility = Visibility.Hidden;
                            gb_framePos4.Visibility = Visibility.Hidden;
                            gb_framePos11.Visibility = Visibility.Hidden;
                        }
                        break;
                }
            }
            // Each value is followed by a space and each pair ends with a newline.
            // [["maxReference","4"]] gives "maxReference 4 \n".
            StringBuilder capabilityResult = new StringBuilder();
            foreach (List<string> capability in capabilities)
            {
                foreach (string s in capability)
                {
                    capabilityResult.Append(s);
                    
                    capabilityResult.Append(" ");
                }
                capabilityResult.Append("\n");
            }
            return capabilityResult.ToString();

        }

        /// <summary>
        /// Resets the connection fields to an empty host, port 3305 and an empty password. Nothing
        /// is saved here.
        /// </summary>
        private void Button_ResetConnSettings_Click(object sender, RoutedEventArgs e)
        {
            txtServerName.Text = "";
            txtPortName.Text = "3305";
            txtPassword.Password = "";
        }

        /// <summary>
        /// Registers or logs in a racing hub user from the form. It looks for the user locally,
        /// then on the server; if neither knows the user it tries to create a new account, and it
        /// logs in only when an existing user matches the form exactly.
        /// </summary>
        private void Button_RacingHubAccountRequest(object sender, RoutedEventArgs e)
        {
            string strName = tbx_firstname.Text + " " + tbx_lastname.Text;
            // strDate joins the full name with the date picker's DisplayDate and is used both in
            // the status text and as input to generateAuthToken.
            string strDate = strName + " " + dp_date.DisplayDate;

            // The user's RHS index is looked up from first and last name only. It is used both for
            // the local lookup and when storing a user found on the server.
            string userRHSIndex = im.getRHSIndexOfUser(tbx_firstname.Text, tbx_lastname.Text);
            onlineAPIs.RacingHubUser rhUser_Found = im.dbInst.getAuthorizedUser_F(userRHSIndex);
            if (rhUser_Found.NotLoggedIn())
            {
                // Not found locally on client side - could be the server is asked for already
                onlineAPIs.RacingHubUser rhUser_Found_Again = onlineAPIs.RequestRacingHubUserAccountAuthToken(tbx_firstname.Text, tbx_lastname.Text);
                if (!rhUser_Found_Again.NotLoggedIn())
                { // the server has informed about existing access 
                    rhUser_Found = rhUser_Found_Again;
                    // A user the server knows about is cached locally under the same index, so the
                    // next request finds it without asking the server.
                    im.dbInst.updateRHUser_F(rhUser_Found, userRHSIndex);
                }
            }
            if (rhUser_Found.NotLoggedIn())
            {
                onlineAPIs.RacingHubUser rhUser = new onlineAPIs.RacingHubUser();
                // The new user becomes im.dbInst.RHUser before its fields are filled and before
                // the create call, and stays so even if creation fails.
                im.dbInst.RHUser = rhUser;
                rhUser.userName = tbx_firstname.Text + " " + tbx_lastname.Text;
                rhUser.email = tbx_email.Text;
                // The token is made from the user object and strDate, so it is set after userName
                // and email but before inviterId.
                rhUser.userLoginToken = im.dbInst.generateAuthToken(rhUser, strDate);
                rhUser.inviterId = tbx_inviterCode.Text;
                if (onlineAPIs.TryCreateRacingHubUserAccount(rhUser))
                {
                    im.dbInst.addAuthorizedUser(rhUser);
                    TextBlock_Status.Text = "Registration successful.\nUser: " + strName + "\n" + strDate;
                }
                else
                {
                    TextBlock_Status.Text = "Registration failed!\nAll data correct?\nUser: " + strName + "\n" + strDate;
                }

            }
            // Only a user found locally or on the server can log in here. A just-registered user
            // still fails this test, because rhUser_Found is unchanged.
            if ((rhUser_Found.NotLoggedIn() == false)
              && (rhUser_Found.userName == strName)
              && (rhUser_Found.email.Contains(tbx_email.Text))
              && (rhUser_Found.inviterId.Contains(tbx_inviterCode.Text) && rhUser_Found.inviterId.Length == tbx_inviterCode.Text.Length))
            {
                // if everything is fine - continue and log in
                logInToRHS_F(rhUser_Found);
            }
        }

        /// <summary>
        /// Clears a non-empty guest text box, unticks the racing hub toggle and empties the status.
        /// An empty box is left alone.
        /// </summary>
        private void Tb_Guest(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null if sender is not a TextBox, so this handler must only be
            // wired to TextBox events.
            var tb = sender as TextBox;
            if (tb.Text.Length > 0)
            {
                imToggleButton_RacingHub.IsChecked = false;
                tb.Text = "";
                TextBlock_Status.Text = "";
            }
        }

        private void Button_Sync(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the target slot number. It is parsed into the static syncTo,
            // which the cmbN selection handlers read later.
            Button b = sender as Button;
            onlineAPIs.RacingHubUserMembers.syncTo = Int32.Parse(b.Tag.ToString());
            // The dialog gets this window as its argument, and Carbon1 is attached to Loaded
            // before ShowDialog so it runs when the dialog first loads.
            RHS_MultiPlay rhs_mpWindow = new RHS_MultiPlay(this);
            rhs_mpWindow.Loaded += rhs_mpWindow.Carbon1;
            // ShowDialog blocks until the multiplayer window closes, so syncTo is already set for
            // any selection changes made while it is open.
            rhs_mpWindow.ShowDialog();
            // After this selection the user can return
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// The idea and bug buttons both open the same issue page in the default browser.
        /// UseShellExecute is needed for Process.Start to open a web address.
        /// </summary>
        private void Bt_idea_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://git.example/team_telemetry/-/issues") { UseShellExecute = true });
        }

        private void Bt_bug_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://git.example/team_telemetry/-/issues") { UseShellExecute = true });
        }


        /// <summary>
        /// Fills the version combo with three fixed entries and selects the one equal to the saved
        /// GameVersion.
        /// </summary>
        private void cmb_teamTelemetryVersion_Loaded(object sender, RoutedEventArgs e)
        {
            cmb_teamTelemetryVersion.Items.Clear();
            string[] versionsOn = { "Version 3.0", "Version 3.5", "Version2.5" };
            foreach (var item in versionsOn)
            {
                cmb_teamTelemetryVersion.Items.Add(item);
            }
            String selectGameVersion = im._settings.GameVersion;
            foreach (var item in cmb_teamTelemetryVersion.Items)
            {
                // The comparison is exact and case-sensitive, so "Version2.5" must be stored
                // without a space to match. With no match, nothing is selected.
                if (selectGameVersion == item.ToString())
                {
                    cmb_teamTelemetryVersion.SelectedItem = item;
                    return;
                }
            }
            return;
        }

        private void MenuItem_UserId_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the key shown in txt_RHSKey through the shared copyIDToClipboard helper.
            copyIDToClipboard(txt_RHSKey.Text);
        }

        /// <summary>
        /// Runs a server lookup on every edit of the e-mail box and fills the warning, inviter code
        /// and names from the result. Each keystroke starts its own request, and each one writes
        /// the fields when it completes.
        /// </summary>
        private async void tbx_email_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Nothing here checks the result for null, so getUnauthorizedUser_J must always return
            // an object, even for a partial address.
            var rhUser = await onlineAPIs.DatabaseManager.instance.getUnauthorizedUser_J(tbx_email.Text);
            tbx_statusWarning.Text = rhUser.statusWarning;

            // These assignments overwrite whatever the user had typed in the three boxes.
            tbx_inviterCode.Text = rhUser.inviterId;
            tbx_firstname.Text = rhUser.firstName;
            tbx_lastname.Text = rhUser.lastName;
        }


        /// <summary>
        /// Combo 1 uses slot index 0. When a sync target is set through Button_Sync, the new choice
        /// is passed to updateSyncToDriver; either way the VIP and member state is then re-synced.
        /// </summary>
        private void cmb1_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // syncTo is 0 when no sync is active, and updateSyncToDriver is skipped then.
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 0, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        /// <summary>
        /// Combo 2, zero-based slot 1, with the same sync-then-resync steps as combo 1.
        /// </summary>
        private void cmb2_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 1, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb3_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 2, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb4_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 3, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        /// <summary>
        /// Combo 5 passes slot 4. The slot number is always the combo number minus one.
        /// </summary>
        private void cmb5_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 4, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb6_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 5, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb7_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 6, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb8_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 7, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb9_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 8, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        /// <summary>
        /// Combo 10, slot 9. Slots are written out in each handler rather than read from the
        /// sender.
        /// </summary>
        private void cmb10_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 9, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb11_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 10, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb12_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 11, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb13_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 12, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb14_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 13, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb15_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 14, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        /// <summary>
        /// Combo 16, slot 15. The combo itself is passed as sender so updateSyncToDriver can read
        /// its selection.
        /// </summary>
        private void cmb16_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 15, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb17_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 16, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb18_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 17, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb19_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 18, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb20_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 19, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        private void cmb21_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 20, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }
        /// <summary>
        /// Combo 22, the last slot, index 21. The 22 handlers match the 22 driver rows filled in
        /// setRacingHubUserTable.
        /// </summary>
        private void cmb22_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (onlineAPIs.RacingHubUserMembers.syncTo != 0)
            {
                updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, 21, (ComboBox)sender);
            }
            im.syncVIPAndUserMember();
        }

        /// <summary>
        /// Stores the rename option directly in settings. The unchecked and checked handlers set
        /// false and true.
        /// </summary>
        private void PChk_Rename_Unchecked(object sender, RoutedEventArgs e)
        {
            im._settings.pRename = false;
        }

        private void PChk_Rename_Checked(object sender, RoutedEventArgs e)
        {
            im._settings.pRename = true;
        }

        /// <summary>
        /// Opens the example page by passing a web address to Process.Start without explicit
        /// ProcessStartInfo settings.
        /// </summary>
        private void Button_ExampleClick(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://git.example/team_telemetry/-/tree/master/TeamTelemetry_F1_2021/Assets/html_white");

        }

        /// <summary>
        /// The save button is enabled only when the session ID is exactly 8 characters long; any
        /// other length disables it.
        /// </summary>
        private void Tb_sessionID_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_sessionID.Text.Length != 8)
            {
                bt_SaveSessionId.IsEnabled = false;
            }
            else
            {
                bt_SaveSessionId.IsEnabled = true;
            }

        }


        void Button_UploadMulti(object sender, RoutedEventArgs e)
        {
            // SelectedDate is nullable. With no date picked, ToString gives an empty string and
            // the split below yields an empty date.
            var date = com_Downloader.SelectedDate.ToString();
            // Keeps the text before the first space, which is the date part of the default
            // date-and-time string for the current culture.
            String modifiedDate = date.Split(new char[] { ' ' })[0];

            // Uploads with the session ID as typed. It is uppercased only afterwards, so the
            // uploaded ID keeps its original case.
            im.uploadJSONToDB(new String[] { tb_sessionID.Text }, modifiedDate);

            // Changing the text raises TextChanged again. Uppercasing doesn't change the length,
            // so the save button's state stays the same.
            tb_sessionID.Text = tb_sessionID.Text.ToUpper();
        }

        private void Button_UploadMultiCSV(object sender, RoutedEventArgs e)
        {
            // Sends the multiplayer data through the database instance. This handler takes no
            // input from the window.
            im.dbInst.sendMultiPlayerInfo();

        }

        /// <summary>
        /// Stores the automatic-fetch flag in settings, true on check and false on uncheck.
        /// </summary>
        private void PChk_AutoRename_Checked(object sender, RoutedEventArgs e)
        {
            im._settings.pFetchAutomatic = true;
        }

        private void PChk_AutoRename_Unchecked(object sender, RoutedEventArgs e)
        {
            im._settings.pFetchAutomatic = false;
        }






        #endregion

        #region Debug
        private void MenuItem_SessionId_Copy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the main window's current session UID, turned into text with ToString,
            // through the same helper used for the user key.
            copyIDToClipboard(MainWindow.m_sessionUID.ToString());
        }



        #endregion





    }

}
