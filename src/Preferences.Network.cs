/*
 * Event handlers for the Preferences window copy each control's value into static MainWindow
 * setting fields, so the rest of the program reads the settings from those fields and not from the
 * controls. The connection test builds a MySQL connection string from those fields, creates the
 * Leaderboard, FinalClassification and SessionInfo tables if they are missing, and writes and
 * deletes one test row in each. The refresh button collects diagnostics: managed memory, WMI
 * hardware values, a per-process CPU counter and the host's IP addresses. These go to the debug
 * list and to MainWindow's log helpers. The multiplayer handlers pick a stored session id, or make
 * a new one, and show it in tb_sessionID. Several handlers assign to their own control's Text,
 * which raises TextChanged again, so these handlers are re-entered once with the new text.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Management;
using System.Management;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        private void cp_teamColor_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Runs on every mouse move over the color picker, so the preview rectangle, the hex
            // text box and the stored setting follow the picked color while the pointer moves.
            SolidColorBrush mbrush = new SolidColorBrush(cp_teamColor.Color);
            rec_teamColor.Fill = mbrush;

            // Reset Text Color
            string hexText = mbrush.Color.ToString();
            // WPF writes a Color as "#AARRGGBB". Removing "#FF" leaves six hex digits only for an
            // opaque color. For example, "#FF1E90FF" becomes "1E90FF", which parses to 2003199.
            hexText = hexText.Replace("#FF", "");
            // Assigning Text raises tb_teamColor_TextChanged, which parses and stores the same
            // value. The Int32.Parse below then stores it again.
            tb_teamColor.Text = hexText;

            // Save Team Color HEX Value to Settings
            MainWindow.pTeamColorHEX = Int32.Parse(hexText, System.Globalization.NumberStyles.HexNumber);
        }

        private void tb_sessionID_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The pattern matches any run of characters other than ASCII digits 0 to 9.
            Regex regex = new Regex("[^0-9]+");
            // Setting Handled to true cancels the typed input, so only digit keystrokes reach the
            // session id box.
            e.Handled = regex.IsMatch(e.Text);
        }

        private void RadioButton_TyreWearSelPerc_Checked(object sender, RoutedEventArgs e)
        {
            // The percentage radio button stores 1 in pW2TyreWearSelect; the laps button below
            // stores 2.
            MainWindow.pW2TyreWearSelect = 1;
        }

        private void RadioButton_TyreWearSelLaps_Checked(object sender, RoutedEventArgs e)
        {
            // Stores 2 for the laps option. Both handlers fire only on Checked, and a radio group
            // unchecks the other button without a handler here.
            MainWindow.pW2TyreWearSelect = 2;
        }

        private void tb_streamLabsCycle_TextChanged(object sender, TextChangedEventArgs e)
        {
            int result = 0;

            // TryParse stores the value when the text is a number above 0 (the packet counter is
            // divided by it); other text keeps the last value. The branches below store it again
            // from the same text.
            if (Int32.TryParse(tb_streamLabsCycle.Text, out result) == true && result > 0)
            {
                MainWindow.pStreamLabsCycle = result;
            }

            // An empty box is reset to "900". That assignment re-enters this handler, which parses
            // 900 and stores it before this call stores it again.
            if (string.IsNullOrEmpty(tb_streamLabsCycle.Text))
            {
                MessageBox.Show("Cycle set to 900");
                tb_streamLabsCycle.Text = "900";
                MainWindow.pStreamLabsCycle = Convert.ToInt32(tb_streamLabsCycle.Text);
            }
            else if (result > 0)
            {
                // Reached only when TryParse succeeded with a positive value, so Convert.ToInt32
                // gets text that is already known to parse.
                MainWindow.pStreamLabsCycle = Convert.ToInt32(tb_streamLabsCycle.Text);
            }

        }

        private void ckb_streamLabs_Checked(object sender, RoutedEventArgs e)
        {
            // The StreamLabs checkbox maps directly to the static pStreamLabs flag, true when
            // checked.
            MainWindow.pStreamLabs = true;
        }

        private void ckb_streamLabs_Unchecked(object sender, RoutedEventArgs e)
        {
            // Cleared when the checkbox is unchecked.
            MainWindow.pStreamLabs = false;
        }

        private void tb_teamColor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Save Team Color HEX Value to Settings
            int teamColor;
            // HexNumber accepts bare hex digits only, so "#" or "0x" prefixes fail and the last
            // stored value stays. Eight digits can overflow to a negative value: "FFFFFFFF" gives
            // -1.
            if (Int32.TryParse(tb_teamColor.Text, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out teamColor))
            {
                MainWindow.pTeamColorHEX = teamColor;
            }
        }

        /// <summary>
        /// Maps the slider position to an update interval of roughly 15.5 times the slider value,
        /// bumped to the next odd number. Integer arithmetic: value 4 gives 124 / 2 = 62, which is
        /// even, so 63. Value 5 gives 155 / 2 = 77, which is odd and kept.
        /// </summary>
        private void Sld_W2_UpdateFreq_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // Update Freq for TabItem W2
            // Both (Left + Right Driver) uses the same global Update Frequency
            if (((int)this.sld_W2_UpdateFreq.Value *31 / 2) % 2 == 0)
            {
                // Even results get +1, so the stored interval is always odd.
                MainWindow.pW2Update = ((int)this.sld_W2_UpdateFreq.Value * 31 / 2) + 1;
            }
            else
            {
                // Odd results are stored unchanged.
                MainWindow.pW2Update = ((int)this.sld_W2_UpdateFreq.Value * 31 / 2);
            }
            // The tooltip shows the computed interval, so the user sees the effective number
            // behind the slider position.
            this.sld_W2_UpdateFreq.ToolTip = "Left: fast update | Right: slow update (" + MainWindow.pW2Update + ")";

        }

        /// <summary>
        /// Sets the slider from the stored interval with the reverse formula. For 63 this is 126 /
        /// 31, about 4, which matches the position that produced 63. Setting Value raises
        /// ValueChanged, which recomputes pW2Update from the new position.
        /// </summary>
        private void Sld_W2_UpdateFreq_Loaded(object sender, RoutedEventArgs e)
        {
            //https://stackoverflow.com/questions/2049810/take-value-from-slider-through-a-textbox-and-set-it-back-to-the-slider/2049863#2049863
            this.sld_W2_UpdateFreq.Value = MainWindow.pW2Update * 2 / 31;
        }

        private void pChk_TakeColorTeammate_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking clears pTakeColorTeammate in MainWindow.
            MainWindow.pTakeColorTeammate = false;
        }

        private void pChk_TakeColorTeammate_Checked(object sender, RoutedEventArgs e)
        {
            // Checking sets pTakeColorTeammate.
            MainWindow.pTakeColorTeammate = true;
        }

        private void pChk_W2_Logo_Checked(object sender, RoutedEventArgs e)
        {
            // The W2 logo checkbox drives pTeamLogo, true when checked.
            MainWindow.pTeamLogo = true;
        }

        private void pChk_W2_Logo_Unchecked(object sender, RoutedEventArgs e)
        {
            // Cleared on uncheck.
            MainWindow.pTeamLogo = false;

        }

        /// <summary>
        /// GC.GetTotalMemory(true) forces a collection before measuring, so the figure is the
        /// managed heap after collection. Integer division floors it to whole MB: 5,767,168 bytes
        /// shows as 5.
        /// </summary>
        private void lb_debugLog_Loaded(object sender, RoutedEventArgs e)
        {
            //https://stackoverflow.com/questions/15447656/tracking-memory-usage-in-a-wpf-application-using-net-memoryloadsize
            //https://community.appveyor.com/t/easily-track-physical-memory-usage-metrics/151/2
            long result = GC.GetTotalMemory(true) / 1024 / 1024;
            // Filled once, when the debug list loads. Button_Refresh_Click updates the same label
            // later.
            lb_MemUsage.Content = "Memory Usage: " + result.ToString() + " MB";
        }

        private void pChk_DebugInfo_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the debug text box while the checkbox is checked.
            tb_Debug.Visibility = Visibility.Visible;
        }

        private void pChk_DebugInfo_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the box's layout space, so surrounding controls do
            // not move.
            tb_Debug.Visibility = Visibility.Hidden;
        }
        
        /// <summary>
        /// Only the flag is set here; the connection itself is opened by
        /// Button_Click_TestConnection.
        /// </summary>
        private void PChk_OnlineDatabase_Checked(object sender, RoutedEventArgs e)
        {
            // Mysql database
            MainWindow.pOnlineDatabase = true;
        }

        /// <summary>
        /// Clearing the flag leaves the stored connection settings untouched.
        /// </summary>
        private void PChk_OnlineDatabase_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mysql database
            MainWindow.pOnlineDatabase = false;
        }

        // Check Online Connection - START ----------------------------------------
        // Settings - Network Tab
        private void Button_Click_TestConnection(object sender, RoutedEventArgs e)
        {
            // Online Database Connection Test
            //Check Database connection live:
            //https://stackoverflow.com/questions/19223403/c-sharp-test-if-sql-server-connection-is-alive
            lb_database.Items.Add(DateTime.Now.ToString() + ": Trying to connect to online database.");
            // Logs the target from the same static fields the connection string below uses, so the
            // list shows exactly what is tried.
            lb_database.Items.Add("Server: " + MainWindow.pOnlineDatabaseHost + "  Port: " + MainWindow.pOnlinePort);
            // The password is replaced by asterisks in the list; its real value only goes into
            // connOnline.
            lb_database.Items.Add("User: " + MainWindow.pOnlineUsername + "   Password: *******  Database: " + MainWindow.pOnlineDatabaseDatabase);

            // The values are joined without quoting, so none of them may contain ';'. With
            // SslMode=Preferred, the connector uses TLS if the server offers it and connects
            // unencrypted otherwise. The result is kept in MainWindow.connOnline for later use.
            MainWindow.connOnline = "Server=" + MainWindow.pOnlineDatabaseHost + ";Database=" + MainWindow.pOnlineDatabaseDatabase + ";port=" + MainWindow.pOnlinePort + ";User Id=" + MainWindow.pOnlineUsername + ";password=" + MainWindow.pOnlinePassword + ";SslMode=Preferred";
            // The console copy masks the password the same way as the list box.
            System.Console.WriteLine("Server=" + MainWindow.pOnlineDatabaseHost + ";Database=" + MainWindow.pOnlineDatabaseDatabase + ";port=" + MainWindow.pOnlinePort + ";User Id=" + MainWindow.pOnlineUsername + ";password=*******;SslMode=Preferred");

            // The using block disposes, and so closes, the connection on every path, including
            // both catch blocks.
            using (MySqlConnection conn = new MySqlConnection(MainWindow.connOnline))
            {
                try
                {
                    // Open is the first step that can fail on a wrong host, port or credentials.
                    // Any failure skips every table step below.
                    conn.Open();

                    // LIKE treats '_' and '%' in the database name as wildcards, so the loop below
                    // checks for an exact match.
                    using (MySqlCommand showdb = new MySqlCommand("SHOW DATABASES LIKE @databaseName;", conn))
                    {
                        showdb.Parameters.AddWithValue("@databaseName", MainWindow.pOnlineDatabaseDatabase);
                        // The reader must be disposed before the next command runs on the same
                        // connection, which the nested using ensures.
                        using (MySqlDataReader Reader = showdb.ExecuteReader())
                        {
                            while (Reader.Read())
                            {
                                // Only a row equal to the configured name is reported. If no row
                                // matches, nothing is added and the steps below still run.
                                if (Reader[0].ToString() == MainWindow.pOnlineDatabaseDatabase)
                                {
                                    lb_database.Items.Add(Reader[0]?.ToString() + " is existing.");
                                }
                            }
                        }
                    }

                    // CREATE TABLE IF NOT EXISTS makes repeated tests harmless. An existing table
                    // keeps its columns even if they differ from this definition.
                    String sql_Leaderboard = "\r\n                                                CREATE TABLE IF NOT EXISTS `Leaderboard` \r\n                                                (id BIGINT NOT NULL AUTO_INCREMENT,\r\n                                                sessionId BIGINT unsigned,\r\n                                                sessionName VARCHAR(50),\r\n                                                driverPos INT,\r\n                                                driverName VARCHAR(50),\r\n                                                driverRaceNumber INT,\r\n                                                timeGap VARCHAR(10),\r\n                                                lastLapTime VARCHAR(10),\r\n                                                penaltyTime INT,\r\n                                                tyre VARCHAR(10),\r\n                                                stops INT,\r\n                                                wingDamageLeft INT,\r\n                                                wingDamageRight INT,\r\n                                                tyreWear INT,\r\n                                                S1 VARCHAR(10),\r\n                                                S2 VARCHAR(10),\r\n                                                S3 VARCHAR(10),\r\n                                                sessionType\tvarchar(20),\r\n                                                driverTeam\tvarchar(50),\r\n                                                driverNationalty varchar(20),\r\n                                                driverStatus varchar(20),\r\n                                                PRIMARY KEY (id)) ENGINE=InnoDB;";
                    MySqlCommand cmd_Leaderboard = new MySqlCommand(sql_Leaderboard, conn);
                    // This table must exist before the insert below, so the create step has to
                    // come first.
                    cmd_Leaderboard.ExecuteNonQuery();

                    //Online File tests
                    string testSessionId = "999";
                    // Fixed sample values; they only prove that a row can be written and deleted.
                    int driverPosition = 3;
                    string driverName = "Vettel";
                    int driverRaceNumber = 5;
                    string lastLapTime = "1.123";
                    string timeGap = "1:02.572";
                    int penaltyTime = 12;
                    string tyre = "Medium";
                    int pitstops = 2;
                    int wingFrontLeft = 20;
                    int wingFrontRight = 20;
                    int tireWear = 25;
                    string s1 = "12.784";
                    string s2 = "22.184";
                    string s3 = "16.847";
                    string sessionType = "Race";
                    string driverTeam = "Ferrari";
                    string driverNationalty = "51";
                    string driverStatus = "OutLap";

                    // driverPos is the literal '4' in the VALUES list, so driverPosition is used
                    // only by the FinalClassification insert.
                    string sql_Leaderboard_insert = "INSERT INTO Leaderboard (sessionId, sessionName, driverPos, driverName, driverRaceNumber, timeGap, lastLapTime, penaltyTime, tyre, stops, wingDamageLeft, wingDamageRight, tyreWear, S1, S2, S3, sessionType, driverTeam, driverNationalty, driverStatus) VALUES (@sessionId, @sessionName, '4', @driverName, @driverRaceNumber, @timeGap, @lastLapTime, @penaltyTime, @tyre, @stops, @wingDamageLeft, @wingDamageRight, @tyreWear, @S1, @S2, @S3, @sessionType, @driverTeam, @driverNationalty, @driverStatus);";
                    Console.WriteLine(sql_Leaderboard_insert);
                    MySqlCommand cmd_Leaderboard_insert = new MySqlCommand(sql_Leaderboard_insert, conn);
                    // Numeric columns receive string parameters; MySQL converts "999" to the
                    // BIGINT sessionId.
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@sessionId", testSessionId);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@driverName", driverName);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@driverRaceNumber", driverRaceNumber.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@timeGap", lastLapTime);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@lastLapTime", timeGap);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@penaltyTime", penaltyTime.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@tyre", tyre);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@stops", pitstops.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@wingDamageLeft", wingFrontLeft.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@wingDamageRight", wingFrontRight.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@tyreWear", tireWear.ToString());
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@S1", s1);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@S2", s2);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@S3", s3);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@sessionType", sessionType);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@driverTeam", driverTeam);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@driverNationalty", driverNationalty);
                    cmd_Leaderboard_insert.Parameters.AddWithValue("@driverStatus", driverStatus);
                    // If this insert succeeds but a later step throws, the test row stays in the
                    // table, because control jumps to a catch block.
                    cmd_Leaderboard_insert.ExecuteNonQuery();

                    // testSessionId is the fixed local "999", so the concatenated text is constant.
                    String delete_sql_Leaderboard = "DELETE FROM Leaderboard where sessionId = '" + testSessionId + "';";
                    // Deletes every row whose sessionId is 999, not just the one inserted above.
                    MySqlCommand delete_cmd_Leaderboard = new MySqlCommand(delete_sql_Leaderboard, conn);
                    delete_cmd_Leaderboard.ExecuteNonQuery();

                    // Reached only after the create, insert and delete all ran without an
                    // exception.
                    lb_database.Items.Add("Table: -Leaderboard- Test-Entry has been written and deleted.");


                    // Table: FinalClassification ###
                    String sql_FinalClassification = "\r\n                                                CREATE TABLE IF NOT EXISTS `FinalClassification` \r\n                                                (id BIGINT NOT NULL AUTO_INCREMENT,\r\n                                                sessionId BIGINT unsigned,\r\n                                                sessionName VARCHAR(50),\r\n                                                driverPos INT,\r\n                                                driverGridPos INT,\r\n                                                driverName VARCHAR(50),\r\n                                                driverRaceNumber INT,\r\n                                                driverResult VARCHAR(50),\r\n                                                driverLaps INT,\r\n                                                bestLapTime VARCHAR(10),\r\n                                                totalRaceTime VARCHAR(10),\r\n                                                penaltyTime INT,\r\n                                                numPenalty INT,\r\n                                                numPitstops INT,\r\n                                                numPoints INT,\r\n                                                sessionType\tvarchar(20),\r\n                                                driverTeam\tvarchar(50),\r\n                                                driverNationalty varchar(20),\r\n                                                driverStatus varchar(20),\r\n                                                PRIMARY KEY (id)) ENGINE=InnoDB;";
                    // The same create-if-missing step, for the final classification table.
                    MySqlCommand cmd_FinalClassification = new MySqlCommand(sql_FinalClassification, conn);
                    cmd_FinalClassification.ExecuteNonQuery();

                    //Online File tests
                    int driverGridPosition = 15;
                    // Sample values for the columns that exist only in FinalClassification. The
                    // shared columns reuse the Leaderboard sample values above.
                    int driverResultStatus = 2;
                    int driverTotalLaps = 23;
                    string driverBestLapTime = "1:02.572";
                    string driverTotalRaceTime = "102:34.121";
                    int driverNumPenalties = 2;
                    int driverNumPitstops = 2;
                    int driverPoints = 25;

                    // driverStatus is not in the column list, so that column gets NULL, the
                    // default for its nullable definition.
                    string sql_FinalClassification_insert = "INSERT INTO FinalClassification (sessionId, sessionName, driverPos, driverGridPos, driverName, driverRaceNumber, driverResult, driverLaps, bestLapTime,totalRaceTime, penaltyTime, numPenalty, numPitstops, numPoints, sessionType, driverTeam, driverNationalty) VALUES (@sessionId, @sessionName, @driverPos, @driverGridPos, @driverName, @driverRaceNumber, @driverResult, @driverLaps, @bestLapTime, @totalRaceTime, @penaltyTime, @numPenalty, @numPitstops, @numPoints, @sessionType, @driverTeam, @driverNationalty);";
                    Console.WriteLine(sql_FinalClassification_insert);
                    MySqlCommand cmd_FinalClassification_insert = new MySqlCommand(sql_FinalClassification_insert, conn);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@sessionId", testSessionId);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverPos", driverPosition.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverGridPos", driverGridPosition.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverName", driverName);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverRaceNumber", driverRaceNumber.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverResult", driverResultStatus.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverLaps", driverTotalLaps.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@bestLapTime", driverBestLapTime);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@totalRaceTime", driverTotalRaceTime);
                    // penaltyTime, sessionType, driverTeam and driverNationalty come from the
                    // Leaderboard sample values above.
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@penaltyTime", penaltyTime.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@numPenalty", driverNumPenalties.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@numPitstops", driverNumPitstops.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@numPoints", driverPoints.ToString());
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@sessionType", sessionType);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverTeam", driverTeam);
                    cmd_FinalClassification_insert.Parameters.AddWithValue("@driverNationalty", driverNationalty);
                    cmd_FinalClassification_insert.ExecuteNonQuery();

                    // The same delete by sessionId 999, for this table.
                    String delete_sql_FinalClassification = "DELETE FROM FinalClassification where sessionId = '" + testSessionId + "';";
                    Console.WriteLine(delete_sql_FinalClassification);
                    MySqlCommand delete_cmd_FinalClassification = new MySqlCommand(delete_sql_FinalClassification, conn);
                    // Rows with sessionId 999 are removed here before the SessionInfo step starts.
                    delete_cmd_FinalClassification.ExecuteNonQuery();
                    lb_database.Items.Add("Table: -FinalClassification- Test-Entry has been written and deleted.");



                    // Table: SessionInfo ###
                    String sql_SessionInfo = "\r\n                                                CREATE TABLE IF NOT EXISTS `SessionInfo` \r\n                                                (id BIGINT NOT NULL AUTO_INCREMENT,\r\n                                                sessionId BIGINT unsigned,\r\n                                                sessionName VARCHAR(50),\r\n                                                weather VARCHAR(15),\r\n                                                trackTemp VARCHAR(15),\r\n                                                airTemp VARCHAR(15),\r\n                                                sessionType VARCHAR(15),\r\n                                                currentLap INT,\r\n                                                totalLaps INT,\r\n                                                trackId VARCHAR(15),\r\n                                                sessionTimeLeft VARCHAR(10),\r\n                                                weatherForeCast VARCHAR(50),\r\n                                                trackLength VARCHAR(10),\r\n                                                bestS1 VARCHAR(10),\r\n                                                bestS1Driver VARCHAR(50),\r\n                                                bestS2 VARCHAR(10),\r\n                                                bestS2Driver VARCHAR(50),\r\n                                                bestS3 VARCHAR(10),\r\n                                                bestS3Driver VARCHAR(50),\r\n                                                bestLap VARCHAR(10),\r\n                                                bestLapDriver VARCHAR(50),\r\n                                                flag VARCHAR(10),\r\n                                                warnings VARCHAR(100),\r\n                                                weather0 VARCHAR(15),\r\n                                                weather5 VARCHAR(15),\r\n                                                weather10 VARCHAR(15),\r\n                                                weather15 VARCHAR(15),\r\n                                                PRIMARY KEY (id)) ENGINE=InnoDB;";
                    // The same create-if-missing step, for the session table.
                    MySqlCommand cmd_Session = new MySqlCommand(sql_SessionInfo, conn);
                    cmd_Session.ExecuteNonQuery();

                    //Online Database tests
                    string weatherSession = MainWindow.mWeather[2];
                    // Unlike the other tables, these values come from live MainWindow telemetry
                    // fields, formatted with a "°C" suffix.
                    string trackTemp = MainWindow.m_trackTemperature.ToString() + "°C";
                    string airTemp = MainWindow.m_airTemperature.ToString() + "°C";
                    int currentLap = 3;
                    int totalLaps = 3;
                    // m_trackId is used directly as an index into mTrack. An index outside the
                    // array throws, and the general catch then reports it as a failed connection.
                    string trackId = MainWindow.mTrack[MainWindow.m_trackId];
                    // timeRemaining formats m_sessionTimeLeft; its output goes into a VARCHAR(10)
                    // column.
                    string sessionTimeLeft = MainWindow.timeRemaining(MainWindow.m_sessionTimeLeft);
                    string weatherForecast = "Your IP is now forwarded to root";
                    string trackLength = "2423 m";
                    string bestS1 = "12.784";
                    string bestS2 = "22.184";
                    string bestS3 = "16.847";
                    string bestS1Driver = "VETTEL";
                    string bestS2Driver = "HÜLKENBERG";
                    string bestS3Driver = "HEIDFELD";
                    string bestLap = "1:02.123";
                    string bestLapDriver = "SCHUMACHER";
                    string flag = "testFlag";
                    string warnings = "5min penalaty";

                    // The statement has 26 columns and 26 parameters, listed in the same order.
                    string sql_Session_insert = "INSERT INTO SessionInfo (sessionId, sessionName, weather, trackTemp, airTemp, sessionType, currentLap, totalLaps, trackId, sessionTimeLeft,weatherForeCast, trackLength, bestS1, bestS1Driver, bestS2, bestS2Driver, bestS3, bestS3Driver, bestLap, bestLapDriver, flag, warnings, weather0,weather5, weather10, weather15) VALUES (@sessionId, @sessionName, @weather, @trackTemp, @airTemp, @sessionType, @currentLap, @totalLaps, @trackId, @sessionTimeLeft, @weatherForeCast, @trackLength, @bestS1, @bestS1Driver, @bestS2, @bestS2Driver, @bestS3, @bestS3Driver, @bestLap, @bestLapDriver, @flag, @warnings, @weather0, @weather5, @weather10, @weather15);";
                    Console.WriteLine(sql_Session_insert);
                    MySqlCommand cmd_Session_insert = new MySqlCommand(sql_Session_insert, conn);
                    // Uses the same sessionId 999, so the delete below finds this row.
                    cmd_Session_insert.Parameters.AddWithValue("@sessionId", testSessionId);
                    cmd_Session_insert.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                    cmd_Session_insert.Parameters.AddWithValue("@weather", weatherSession);
                    cmd_Session_insert.Parameters.AddWithValue("@trackTemp", trackTemp);
                    cmd_Session_insert.Parameters.AddWithValue("@airTemp", airTemp);
                    cmd_Session_insert.Parameters.AddWithValue("@sessionType", sessionType);
                    cmd_Session_insert.Parameters.AddWithValue("@currentLap", currentLap.ToString());
                    cmd_Session_insert.Parameters.AddWithValue("@totalLaps", totalLaps.ToString());
                    cmd_Session_insert.Parameters.AddWithValue("@trackId", trackId);
                    cmd_Session_insert.Parameters.AddWithValue("@sessionTimeLeft", sessionTimeLeft);
                    cmd_Session_insert.Parameters.AddWithValue("@weatherForeCast", weatherForecast);
                    cmd_Session_insert.Parameters.AddWithValue("@trackLength", trackLength);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS1", bestS1);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS1Driver", bestS1Driver);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS2", bestS2);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS2Driver", bestS2Driver);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS3", bestS3);
                    cmd_Session_insert.Parameters.AddWithValue("@bestS3Driver", bestS3Driver);
                    cmd_Session_insert.Parameters.AddWithValue("@bestLap", bestLap);
                    cmd_Session_insert.Parameters.AddWithValue("@bestLapDriver", bestLapDriver);
                    cmd_Session_insert.Parameters.AddWithValue("@flag", flag);
                    cmd_Session_insert.Parameters.AddWithValue("@warnings", warnings);
                    // The four weather columns take mWeather[0] to mWeather[3], so mWeather needs
                    // at least four entries.
                    cmd_Session_insert.Parameters.AddWithValue("@weather0", MainWindow.mWeather[0]);
                    cmd_Session_insert.Parameters.AddWithValue("@weather5", MainWindow.mWeather[1]);
                    cmd_Session_insert.Parameters.AddWithValue("@weather10", MainWindow.mWeather[2]);
                    cmd_Session_insert.Parameters.AddWithValue("@weather15", MainWindow.mWeather[3]);
                    // The weather column also took mWeather[2] (see weatherSession), so the same
                    // value is written twice.
                    cmd_Session_insert.ExecuteNonQuery();

                    String delete_sql_Session = "DELETE FROM SessionInfo where sessionId = '" + testSessionId + "';";
                    Console.WriteLine(delete_sql_Session);
                    MySqlCommand delete_cmd_Session = new MySqlCommand(delete_sql_Session, conn);
                    // Removes the SessionInfo test row.
                    delete_cmd_Session.ExecuteNonQuery();

                    lb_database.Items.Add("Table: -SessionInfo- Test-Entry has been written and deleted.");


                    // Written only when every step above, over all three tables, completed.
                    lb_database.Items.Add("=> Success. Online Database connected.");
                }

                catch (System.Data.SqlClient.SqlException err)
                {
                    // Error path for exceptions of type System.Data.SqlClient.SqlException. It
                    // writes to the console, the list box and, when debugging is enabled, the
                    // debug file.
                    System.Console.WriteLine("Can't connect to online database.");
                    System.Console.WriteLine(err);
                    lb_database.Items.Add(DateTime.Now.ToString() + ": Can't connect to online database.");

                    //Loop through all errors
                    StringBuilder errorMessages = new StringBuilder();
                    // Each entry in the exception's Errors collection becomes one block of
                    // message, line, source and procedure text.
                    for (int i = 0; i < err.Errors.Count; i++)
                    {
                        errorMessages.Append("Index #" + i + "\n" +
                            "Message: " + err.Errors[i].Message + "\n" +
                            "LineNumber: " + err.Errors[i].LineNumber + "\n" +
                            "Source: " + err.Errors[i].Source + "\n" +
                            "Procedure: " + err.Errors[i].Procedure + "\n");
                    }
                    System.Console.WriteLine(errorMessages.ToString());
                    lb_database.Items.Add(errorMessages.ToString());


                    // Debug Log
                    // https://stackoverflow.com/questions/3321517/systemnetsockets-and-exceptions
                    if (MainWindow.pDebugInfo == true)
                    {
                        // File.AppendText creates the debug file if it does not exist, and the
                        // using block closes it after the two lines are written.
                        using (StreamWriter w = File.AppendText(MainWindow.debugfile))
                        {
                            string line = DateTime.Now.ToString() + ": Try to connect to Online Database";
                            w.WriteLine(line);
                            line = err.ToString();
                            w.WriteLine(line);
                        }
                    }
                    //https://stackoverflow.com/questions/6277538/why-after-disabling-an-ethernet-adapter-in-device-manager-c-sharp-gets-connectio
                }
                catch (Exception ex)
                {
                    // Every other exception lands here, including connector errors and failures in
                    // the table steps. Only its Message is shown, not the stack trace.
                    lb_database.Items.Add(DateTime.Now.ToString() + ": Can't connect to online database.");
                    lb_database.Items.Add(DateTime.Now.ToString() + ": " + ex.Message);
                    // The same two lines also go through MainWindow.DebugText.
                    MainWindow.DebugText(DateTime.Now.ToString() + ": Can't connect to online database.");
                    MainWindow.DebugText(DateTime.Now.ToString() + ": " + ex.Message);
                }
            }

        }
        // Check Online Connection - END ----------------------------------------

        private void txtServerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke updates the static host, so a test always uses the box's current
            // text.
            MainWindow.pOnlineDatabaseHost = txtServerName.Text;
        }
        private void txtPortName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The port is kept as text and inserted as-is into the connection string.
            MainWindow.pOnlinePort = txtPortName.Text;
        }
        private void txtUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The user name is stored on every change.
            MainWindow.pOnlineUsername = txtUserName.Text;
        }
        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox exposes its content as a plain string here, and that string is kept in a
            // static field.
            MainWindow.pOnlinePassword = txtPassword.Password;
        }

        private void txtServerName_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the box from the stored host. The assignment raises txtServerName_TextChanged,
            // which writes the same value back.
            txtServerName.Text = MainWindow.pOnlineDatabaseHost;
        }

        private void txtDatabaseName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The database name feeds both the connection string and the SHOW DATABASES check.
            MainWindow.pOnlineDatabaseDatabase = txtDatabaseName.Text;
        }


        // Online Database Update Frequency
        private void txtFrequence_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Check if textbox is empty
            if (txtFrequence.Text.Length == 0)
            {
                // An empty box becomes "0". This re-enters the handler, which parses 0 and stores
                // it.
                txtFrequence.Text = "0";
            }
            // Check for Wrong Input - Integer Check
            int result = 0;
            try
            {
                // Any text TryParse accepts is stored, including negative numbers. Other text
                // leaves pOnlineFreq unchanged.
                if (Int32.TryParse(txtFrequence.Text, out result) == true)
                {
                    MainWindow.pOnlineFreq = Convert.ToInt32(txtFrequence.Text);
                }
            }
            catch
            {
                MessageBox.Show("That doesn't work: " + txtFrequence.Text);
            }
        }

        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            // The forced collection makes the figure comparable with the one shown by
            // lb_debugLog_Loaded.
            long result = GC.GetTotalMemory(true) / 1024 / 1024;
            // Goes through the static MainWindow.windowPreferences reference rather than this, so
            // the label updated is the one on that instance.
            MainWindow.windowPreferences.lb_MemUsage.Content = "Memory Usage: " + result.ToString() + " MB";

            // Button Refresh Debug Log
            this.lb_sessionIdName.Content = "SessionId Name: " + MainWindow.m_sessionUID.ToString();
            // Shows the current online-database flag as set by the checkbox handlers.
            this.lb_pDatabase.Content = "Status Online Database: " + MainWindow.pOnlineDatabase.ToString();

            // Each message goes to both SimpleDebugText and debugLog, so it appears in both
            // outputs.
            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": UDP package format: " + MainWindow.m_packetFormat.ToString() + " / Version:" + MainWindow.m_gameMajorVersion.ToString() + "." + MainWindow.m_gameMinorVersion.ToString());
            MainWindow.debugLog(DateTime.Now.ToString() + ": UDP package format: " + MainWindow.m_packetFormat.ToString() + " / Version:" + MainWindow.m_gameMajorVersion.ToString() + "." + MainWindow.m_gameMinorVersion.ToString());
            // Logs the total UDP packet count together with the per-second figure kept in
            // MainWindow.
            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": UDP counter: " + MainWindow.counterUDP.ToString() + " / : UDP packages per second:" + MainWindow.counterUDP_StatPerSecond.ToString());
            MainWindow.debugLog(DateTime.Now.ToString() + ": UDP counter: " + MainWindow.counterUDP.ToString() + " / : UDP packages per second:" + MainWindow.counterUDP_StatPerSecond.ToString());

            // Debug Log
            //https://stackoverflow.com/questions/23143693/retrieving-cpu-utilization-percentage
            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Memory used: " + result.ToString() + " MB");

            // Show Used Hardware
            //https://stackoverflow.com/questions/12944062/how-to-find-gpu-specification-c-sharp
            //Physical Processor
            //https://stackoverflow.com/questions/754635/how-to-get-the-cpu-usage-in-c
            ManagementClass mc = new ManagementClass("Win32_ComputerSystem");
            // Each ManagementClass names a WMI class; instances are only queried by the
            // GetInstances calls below.
            ManagementClass mc2 = new ManagementClass("Win32_Processor");
            ManagementClass mc3 = new ManagementClass("Win32_VideoController");
            ManagementClass mc4 = new ManagementClass("Win32_PhysicalMemory");
            ManagementClass mc5 = new ManagementClass("Win32_SoundDevice");
            ManagementClass mc6 = new ManagementClass("Win32_VideoController");

            // Win32_ComputerSystem normally has a single instance.
            ManagementObjectCollection moc = mc.GetInstances();
            UInt64 TotalPhysicalMemory = 0;
            // Each loop overwrites its variables, so on machines with several instances the last
            // one enumerated is reported.
            foreach (ManagementObject mo in moc)
            {
                // TotalPhysicalMemory is in bytes, which the list entry below states.
                TotalPhysicalMemory = Convert.ToUInt64(mo["TotalPhysicalMemory"]);
            }
            // CPU
            ManagementObjectCollection moc2 = mc2.GetInstances();
            UInt64 CurrentClockSpeed = 0;
            UInt16 LoadPercentage = 0;
            foreach (ManagementObject mo in moc2)
            {
                CurrentClockSpeed = Convert.ToUInt64(mo["CurrentClockSpeed"]);
                // LoadPercentage is the processor's overall load, not this process's share.
                LoadPercentage = Convert.ToUInt16(mo["LoadPercentage"]);

            }
            //GPU
            ManagementObjectCollection moc3 = mc3.GetInstances();
            UInt32 CurrentRefreshRate = 0;
            string VideoProcessor = "";
            // With several video controllers, only the last one's refresh rate and processor name
            // are kept.
            foreach (ManagementObject mo in moc3)
            {
                CurrentRefreshRate = Convert.ToUInt32(mo["CurrentRefreshRate"]);
                VideoProcessor = Convert.ToString(mo["VideoProcessor"]);

            }


            // A counter for this process's "% Processor Time".
            PerformanceCounter cpuCounter = GetPerfCounterForProcessId(Process.GetCurrentProcess().Id, "% Processor Time");
            // The first NextValue of a rate counter returns 0 because it has no earlier sample;
            // the second call returns the rate since the first.
            cpuCounter.NextValue();

            float numerator = cpuCounter.NextValue();
            // "% Processor Time" for a process can reach 100 per core, so dividing by the core
            // count scales it to the whole machine: 200 on 8 cores gives 25.
            float divisor = Environment.ProcessorCount;

            float cpuPercent = numerator / divisor;

            foreach (ManagementObject mo in mc4.GetInstances())
            {

                string Manufacturer = Convert.ToString(mo["Manufacturer"]);
            }


            foreach (ManagementObject mo in mc5.GetInstances())
            {
                string ProductName = Convert.ToString(mo["ProductName"]);
            }


            foreach (ManagementObject mo in mc6.GetInstances())
            {
                string gpu = Convert.ToString(mo["VideoProcessor"]);

            }


            // Show Info
            //https://www.c-sharpcorner.com/blogs/get-windows-hardware-information
            // RAM
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": TotalPhysicalMemory: " + TotalPhysicalMemory.ToString() + " Bytes");
            // CPU
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": CurrentClockSpeed: " + CurrentClockSpeed.ToString() + " MHz");
            // "(Overall)" marks the WMI machine-wide load, as opposed to the per-process counter
            // above.
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": LoadPercentage: " + LoadPercentage.ToString() + " % (Overall)");
            // GPU
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": CurrentRefreshRate: " + CurrentRefreshRate.ToString() + " Hz");
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": VideoProcessor: " + VideoProcessor);


            // Log Textfile Entries
            MainWindow.DebugText(DateTime.Now.ToString() + ": TotalPhysicalMemory: " + TotalPhysicalMemory.ToString() + " Bytes");
            // The same hardware values go to the text log through DebugText.
            MainWindow.DebugText(DateTime.Now.ToString() + ": CurrentClockSpeed: " + CurrentClockSpeed.ToString() + " MHz");
            MainWindow.DebugText(DateTime.Now.ToString() + ": LoadPercentage: " + LoadPercentage.ToString() + " % (Overall)");
            MainWindow.DebugText(DateTime.Now.ToString() + ": CurrentRefreshRate: " + CurrentRefreshRate.ToString() + " Hz");
            MainWindow.DebugText(DateTime.Now.ToString() + ": VideoProcessor: " + VideoProcessor);

            //http://www.java2s.com/Tutorial/CSharp/0560__Network/GetLocalIPAddress.htm
            // Get Local IP Adress
            string hostName = Dns.GetHostName();
            // The host name is written to the console and to debugLog, then used for the address
            // lookup.
            System.Console.WriteLine("Local Machine's Host Name: " + hostName);
            MainWindow.debugLog("Local Machine's Host Name: " + hostName);

            // GetHostEntry returns every address for the host, IPv4 and IPv6 alike; each is logged
            // with its array index.
            IPAddress[] ips = Dns.GetHostEntry(hostName).AddressList;
            for (int i = 0; i < ips.Length; i++)
            {
                MainWindow.debugLog(DateTime.Now.ToString() + ": IP Address " + i + ": " + ips[i].ToString());
            }

            // FrameId Error Counter
            MainWindow.debugLog(DateTime.Now.ToString() + ": FrameId Error Counter: " + MainWindow.counterFrameIdError.ToString());
        }

        /// <summary>
        /// Builds one list of every counter in every instance of the "GPU Engine" category. It
        /// depends on that category being present on the machine.
        /// </summary>
        public List<PerformanceCounter> GpuEngineCounters()
        {
            var output = new List<PerformanceCounter>();

            var category = new PerformanceCounterCategory("GPU Engine");
            // Each instance is one engine of one process, so the list grows with the number of
            // running GPU users.
            foreach (var name in category.GetInstanceNames())
            {
                // AddRange flattens each instance's counter array into the single output list.
                output.AddRange(category.GetCounters(name));
            }
            return output;
        }

        // MultiPlayerSession - SessionID - START
        private void cmb_MultiPlayerSessionID_Loaded(object sender, RoutedEventArgs e)
        {
            // Read Directory - online database - SessionId as value and game session as key
            MainWindow.getDirectorySessionId();
            // Create new List
            List<string> allowedValues = MainWindow.dirSessionId.Values.ToList<string>();
            // Create ComboBox entries
            (sender as ComboBox).ItemsSource = allowedValues;
            // Select first entry
            (sender as ComboBox).SelectedIndex = 0;
        }
        
        // Save Session Id
        // https://wpf-tutorial.com/dialogs/the-savefiledialog/
        private void bt_SaveSessionId_Click(object sender, RoutedEventArgs e)
        {
            // The label shows m_sessionUID_private, which
            // cmb_MultiPlayerSessionID_SelectionChanged sets when a new id is generated.
            windowMultiPlayerSessionIDSave.lb_SessionId.Content = MainWindow.m_sessionUID_private.ToString();
            // Show opens the save window without blocking, and Activate brings it to the front if
            // it was already open.
            windowMultiPlayerSessionIDSave.Show();
            windowMultiPlayerSessionIDSave.Activate();
        }

        /// <summary>
        /// Looks up the key of the selected text by value. With duplicate values the first key
        /// wins, and with no match the default pair gives a null key, which takes the first branch.
        /// Key "0" means "create a new id"; any other key is shown in tb_sessionID as an existing
        /// session id.
        /// </summary>
        private void cmb_MultiPlayerSessionID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Get ComboBox Element
            var comboBox = sender as ComboBox;
            // Selected String Value
            var value = comboBox.SelectedItem as string;
            // Get the same Key for Value
            var key = MainWindow.dirSessionId.FirstOrDefault(x => x.Value == value).Key;

            // Change Values
            if (key != "0")
            {
                {
                    // Use existing Online Game Session ID
                    tb_sessionID.Text = key;
                }
            }
            else
            if (key == "0")
            {
                // Generate new Session UID
                string showDate = DateTime.Now.ToString("yyyyMMdd");
                // Hours and minutes are padded to two digits each, so this part always has four
                // digits.
                string NowTime = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
                // Random.Next's upper bound is exclusive, so the number is 1000000 to 9999998,
                // always seven digits.
                string randomNumber = Convert.ToString(new Random().Next(1000000, 9999999));
                // 8 date digits, 4 time digits and 7 random digits give 19 digits, which stays
                // below the 20-digit UInt64 maximum, so the conversion cannot overflow.
                MainWindow.m_sessionUID_private = Convert.ToUInt64(showDate + NowTime + randomNumber);
                // The new id goes into tb_sessionID and into m_sessionUID_private, which the save
                // button later shows.
                tb_sessionID.Text = MainWindow.m_sessionUID_private.ToString();
            }
        }
        // MultiPlayerSession - SessionID - END

        //***************************************************************
    }
}
