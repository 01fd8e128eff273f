using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    public partial class Preferences : Window
    {
        // The servers the account service offers, "host:port".
        private string[] availableServers = new string[0];

        private void copyIDToClipboard(string id)
        {
            Clipboard.SetText(id);
        }

        // Writes the picked checkered colours back into their text boxes.
        private void round()
        {
            tb_Color_Background.Text = im._settings.pCheckeredColorBackground;
            tb_Color_Text.Text = im._settings.pCheckeredColorText;
        }

        // Copies the theme's brushes over the application's, so everything using them switches.
        private void ApplyTheme(Uri theme)
        {
            ResourceDictionary dictionary = (ResourceDictionary)Application.LoadComponent(theme);
            foreach (object key in dictionary.Keys) Application.Current.Resources[key] = dictionary[key];
        }

        // The theme colour and the accent colour as the application's highlight and accent brushes.
        private void ChangeColor(object themeColor, object accentColor)
        {
            Application.Current.Resources["MahApps.Brushes.Highlight"] = new SolidColorBrush((Color)themeColor);
            Application.Current.Resources["MahApps.Brushes.Accent"] = new SolidColorBrush((Color)accentColor);
        }

        // Makes sure the database folder (that of the database file, by default in the telemetry folder) exists.
        private void DefaultDirectory()
        {
            if (string.IsNullOrEmpty(MainWindow.pathDatabaseFile)) MainWindow.pathDatabaseFile = Path.Combine(MainWindow.telemetryDirectory, "TeamTelemetry_2021.db");
            Directory.CreateDirectory(im._settings.DatabaseLocation);
        }

        // A local database with the lap table and the career table (an existing file keeps its data), then loaded.
        private void createSQLiteDatabase(string path)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path + ";Version=3;"))
                {
                    connection.Open();
                    foreach (string createTable in new[] { MainWindow.DatabaseTableSql, MainWindow.CareerTableSql })
                    {
                        using (SQLiteCommand command = new SQLiteCommand(createTable, connection)) command.ExecuteNonQuery();
                    }
                }
                im.loadDatabase(path);
                tb_databaseLocation.Content = "Path to Database: " + path;
            }
            catch (Exception ex)
            {
                im.ErrorMsg("Error New Database", "The database could not be created.", ex.Message);
            }
        }

        // Every VIP string gets its own lasting colour, taken from its hash.
        private Color getColorFromVIPString(string vip)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(vip));
                return Color.FromRgb(hash[0], hash[1], hash[2]);
            }
        }

        // Logged in: the sign-in fields are locked and the account switch is on.
        private void showRHSLoginStatus(bool loggedIn)
        {
            foreach (Control field in new Control[] { tbx_email, tbx_firstname, tbx_lastname, tbx_inviterCode, dp_date }) field.IsEnabled = !loggedIn;
            imToggleButton_RacingHub.IsChecked = loggedIn;
        }

        private void logInToRHS_F(onlineAPIs.RacingHubUser user)
        {
            im.dbInst.RHUser = user;
            im.isAuthorized = true;
            txt_RHSKey.Text = user.userLoginToken;
            ckb_racingHub.IsChecked = true;
            setRacingHubUserTable();
        }

        // The member chosen in a driver row goes into the row's name: sync target 1 its in-game name, 2 its name in the other app.
        internal void updateSyncToDriver(int syncTo, int row, ComboBox combo)
        {
            onlineAPIs.RacingHubUserMembers member = im.dbInst.RHUser.userMembers.Find(m => m.inGameName == combo.SelectedItem as string);
            if (member == null) return;
            ((TextBox)FindName("tb_DrvNamLong" + (row + 1))).Text = syncTo == 2 ? member.otherInAppName : member.inGameName;
        }

        // The first and the last VIP candidate (rows by number): the service is asked for the users between their ids.
        private (string RHUserId, string Name) getCandiateFirst() => Candidate(im.dbInst.vipCandidates.FirstOrDefault());

        private (string RHUserId, string Name) getCandidateLast() => Candidate(im.dbInst.vipCandidates.LastOrDefault());

        private static (string RHUserId, string Name) Candidate(List<string> row) => row == null ? ("", "") : (row[1], row[3]);
    }
}
