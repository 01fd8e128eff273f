/*
 * Loads settings and local data when the main window starts and keeps them up to date. It fetches
 * a remote changelog and version, reads a semicolon-separated settings file into static fields,
 * opens and checks the local SQLite database, builds a rain forecast text from weather fields, and
 * moves old track files into a new per-track settings layout. LoadSettingsFromFile sets
 * pathDatabaseFile, which Datenbank_Laden uses to open the static sqlite_conn. Datenbank_Test then
 * reads through that same connection and closes it. InsertTrackDescription shares the myTrackDesc
 * list and the m_trackId field with the rest of the class and looks up track names in mTrack.
 */
using MahApps.Metro.IconPacks;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Deployment.Application;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Win32;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        //Check for newer version - synchronous
        public void Tt_GetVersionNumberFast()
        {
            // Any failure lands in the catch and leaves versionWeb as it was. This includes no
            // connection, an empty response (ReadLine returns null) and a first line shorter than
            // 16 characters.
            try
            {
                // WebClient.OpenRead blocks the calling thread until the response starts, so a
                // call from the UI thread stalls the window for the length of the request.
                System.Net.WebClient webClient = new System.Net.WebClient();
                Stream stream = webClient.OpenRead("http://updates.example/Team_2021/changelog.txt");
                string tt_Version = "";

                using (var reader = new StreamReader(stream))
                {
                    string line = reader.ReadLine();
                    // The version is the eight characters from index 8 of the first line, that is
                    // the 9th to the 16th character. The first line is also kept as the first
                    // changelog entry.
                    tt_Version = line.Substring(8, 8);
                    ChangeLogLines.Add(line);

                    // Each remaining line is appended to ChangeLogLines. The list is not cleared
                    // here, so a second call adds the whole changelog again.
                    while ((line = reader.ReadLine()) != null)
                    {
                        ChangeLogLines.Add(line);
                    }
                }
                // versionWeb is set only after the whole stream has been read, so a failure
                // part-way through leaves it unchanged while ChangeLogLines may already hold some
                // lines.
                versionWeb = tt_Version;
            }
            catch (Exception ex)
            {
                // Every error is reported as a connection problem, whatever its cause.
                MessageBox.Show("Can't connect to the internet. Reason: " + ex.Message);
            }
        }

        //load settings constant until end of program
        public static void LoadSettingsFromFile(string pathSettings, bool silent)
        {
            // All targets are static fields, so one call changes the settings seen by every user
            // of the class.
            System.Console.WriteLine("Read settings-file: " + pathSettings);
            try
            {
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing. Encoding.Default reads it with the system's default encoding.
                using (StreamReader sr = new StreamReader(new FileStream(pathSettings, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {
                    // The first line is taken as a title and skipped without being checked.
                    sr.ReadLine(); //title
                    while (true)
                    {
                        string line = sr.ReadLine();
                        if (line == null) break;

                        // Each line has the form key;value. A line with no ';' leaves values with
                        // one element, so values[1] throws and the catch ends the whole load,
                        // while keys read earlier keep their new values.
                        string[] values = line.Split(';');
                        // The password value is masked in the console echo, and every other value
                        // is printed as read.
                        if (values[0] == "pOnlinePassword") System.Console.WriteLine(values[0] + ": ******");
                        else System.Console.WriteLine(values[0] + ": " + values[1]);

                        // Each key is compared with every test below, with no else. An unknown key
                        // is ignored, and a key that appears twice ends with its last value.
                        if (values[0] == "pDriversName") pDriversName = values[1];
                        if (values[0] == "pDriversAbrName") pDriversAbrName = values[1];
                        if (values[0] == "pDriversNameLong") pDriversNameLong = values[1];

                        if (values[0] == "pTeamCarName")
                        {
                            // The car name is also stored at index 255 of mF1Car, and the team
                            // name at index 255 of mTeam.
                            mF1Car[255] = values[1];
                            pTeamCarName = values[1];
                        }

                        if (values[0] == "pTeamName")
                        {
                            mTeam[255] = values[1];
                            pTeamName = values[1];
                        }

                        if (values[0] == "pTeamLogoUri")
                        {
                            // Any value starting with "Images" is replaced by the bundled relative
                            // logo path, whatever follows it. Other values must be absolute URIs
                            // or the Uri constructor throws, and a value shorter than six
                            // characters makes Substring throw.
                            if (values[1].Substring(0, 6) == "Images") pTeamLogoUri = new Uri("Images\\Logos\\Logo_Team33.png", UriKind.Relative);
                            else pTeamLogoUri = new Uri(values[1], UriKind.Absolute);
                        }

                        if (values[0] == "pMultiPlayerFilter") pMultiFilter = values[1];
                        if (values[0] == "pMultiPlayerCreator") pMultiPlayerCreator = values[1];

                        // Convert.ToBoolean accepts "True" or "False" in any letter case. Any
                        // other text throws and ends the load.
                        if (values[0] == "pGameInWindow") pDisplayInGameWindow = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget0") pWidget0 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget1") pWidget1 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget2") pWidget2 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget3") pWidget3 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget4") pWidget4 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWidget5") pWidget5 = Convert.ToBoolean(values[1]);

                        if (values[0] == "pClockOn") pClockOn = Convert.ToBoolean(values[1]);

                        if (values[0] == "pW1RaceDisabled") pW1RaceDisabled = Convert.ToBoolean(values[1]);

                        if (values[0] == "pDisplayTimeRemain") pTimeRemain = Convert.ToBoolean(values[1]);

                        if (values[0] == "pW2Interval") pW2Interval = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2LastLapTimes") pW2LastLapTimes = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2Penalty") pW2Penalty = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2TyreWear") pW2TyreWear = Convert.ToBoolean(values[1]);
                        // Convert.ToInt16 throws OverflowException for values outside -32768 to
                        // 32767, which also ends the load.
                        if (values[0] == "pW2TyreWearSelect") pW2TyreWearSelect = Convert.ToInt16(values[1]);
                        if (values[0] == "pW2Stops") pW2Stops = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2PositionChange") pW2PositionChange = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2PositionOnly") pW2PositionOnly = Convert.ToBoolean(values[1]);
                        if (values[0] == "pW2Update") pW2Update = Convert.ToInt16(values[1]);

                        if (values[0] == "pTabStatistics") pTabStatistics = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTabRaceTrack") pTabRaceTrack = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTabQBest") pTabQBest = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTabRaceLive") pTabRaceLive = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTabVehicleStatus") pTabVehicleStatus = Convert.ToBoolean(values[1]);

                        if (values[0] == "pTeamLogo") pTeamLogo = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTakeOver") pTakeOver = Convert.ToBoolean(values[1]);

                        if (values[0] == "pTakeColor") pTakeColor = Convert.ToBoolean(values[1]);
                        if (values[0] == "pTakeColorTeammate") pTakeColorTeammate = Convert.ToBoolean(values[1]);
                        // Convert.ToInt32 reads the value as decimal digits. For example, the text
                        // 16711680 is stored as that number.
                        if (values[0] == "pTeamColorHEX") pTeamColorHEX = Convert.ToInt32(values[1]);
                        if (values[0] == "pTeamColorOverwrite") pTeamColorOverwrite = Convert.ToBoolean(values[1]);

                        if (values[0] == "pGameInWindowX0") pWidget0X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY0") pWidget0Y = Convert.ToDouble(values[1]);
                        // Keys with no number suffix set widget 1, while widget 0 uses the suffix
                        // 0.
                        if (values[0] == "pGameInWindowX") pWidget1X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY") pWidget1Y = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowX2") pWidget2X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY2") pWidget2Y = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowX3") pWidget3X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY3") pWidget3Y = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowX4") pWidget4X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY4") pWidget4Y = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowX5") pWidget5X = Convert.ToDouble(values[1]);
                        if (values[0] == "pGameInWindowY5") pWidget5Y = Convert.ToDouble(values[1]);

                        // Copy addresses are kept as text, and the ports below must be decimal
                        // integers.
                        if (values[0] == "pCopyUDPAdress1") udp_copy_address1 = values[1];
                        if (values[0] == "pCopyUDPAdress2") udp_copy_address2 = values[1];
                        if (values[0] == "pCopyUDPAdress2Fanalab") udp_copy_address2Fanalab = values[1];
                        if (values[0] == "pCopyUDPPort1") udp_copy_port1 = Convert.ToInt32(values[1]);
                        if (values[0] == "pCopyUDPPort2") udp_copy_port2 = Convert.ToInt32(values[1]);
                        if (values[0] == "pCopyUDPPort2Fanalab") udp_copy_port2Fanalab = Convert.ToInt32(values[1]);

                        if (values[0] == "pCopyUDP1") udp_copy_active1 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pCopyUDP2") udp_copy_active2 = Convert.ToBoolean(values[1]);
                        if (values[0] == "pCopyUDP2Fanalab") udp_copy_active2Fanalab = Convert.ToBoolean(values[1]);

                        if (values[0] == "pDrFactor1") pDrFactor1 = Convert.ToDouble(values[1]);

                        if (values[0] == "pSizeWidget0") pWidget0Size = Convert.ToDouble(values[1]);
                        if (values[0] == "pSizeWidget1") pWidget1Size = Convert.ToDouble(values[1]);
                        if (values[0] == "pSizeWidget2") pWidget2Size = Convert.ToDouble(values[1]);
                        if (values[0] == "pSizeWidget3") pWidget3Size = Convert.ToDouble(values[1]);
                        if (values[0] == "pSizeWidget4") pWidget4Size = Convert.ToDouble(values[1]);
                        if (values[0] == "pSizeWidget5") pWidget5Size = Convert.ToDouble(values[1]);

                        if (values[0] == "pDebugInfo") pDebugInfo = Convert.ToBoolean(values[1]);

                        if (values[0] == "pButton1") pButton1 = Convert.ToInt32(values[1]);
                        if (values[0] == "pButton2") pButton2 = Convert.ToInt32(values[1]);
                        if (values[0] == "pSpeed") pSpeed = Convert.ToInt16(values[1]);

                        if (values[0] == "pW4Selection") pW4Selection = values[1];
                        if (values[0] == "pW4Opacity") pW4Opacity = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinRace") pWinRace = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinRaceX") pWinRaceX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceY") pWinRaceY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceHeight") pWinRaceHeight = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceWidth") pWinRaceWidth = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinQTime") pWinQTime = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinQTimeX") pWinQTimeX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinQTimeY") pWinQTimeY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinQTimeHeight") pWinQTimeHeight = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinQTimeWidth") pWinQTimeWidth = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinRaceTime") pWinRaceTime = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinRaceTimeX") pWinRaceTimeX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceTimeY") pWinRaceTimeY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceTimeHeight") pWinRaceTimeHeight = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinRaceTimeWidth") pWinRaceTimeWidth = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinVehicle") pWinVehicle = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinVehicleX") pWinVehicleX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinVehicleY") pWinVehicleY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinVehicleSizeX") pWinVehicleSizeX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinVehicleSizeY") pWinVehicleSizeY = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinTab") pWinTab = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinTabX") pWinTabX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinTabY") pWinTabY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinTabSizeX") pWinTabSizeX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinTabSizeY") pWinTabSizeY = Convert.ToDouble(values[1]);

                        if (values[0] == "pWinStream") pWinStream = Convert.ToBoolean(values[1]);
                        if (values[0] == "pWinStreamX") pWinStreamX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinStreamY") pWinStreamY = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinStreamSizeX") pWinStreamSizeX = Convert.ToDouble(values[1]);
                        if (values[0] == "pWinStreamSizeY") pWinStreamSizeY = Convert.ToDouble(values[1]);

                        if (values[0] == "pMultiSQL") pMultiSQL = Convert.ToBoolean(values[1]);

                        if (values[0] == "pStreamLabs") pStreamLabs = Convert.ToBoolean(values[1]);
                        if (values[0] == "pStreamLabsCycle") pStreamLabsCycle = Convert.ToInt16(values[1]);

                        if (values[0] == "pJsonExport") pJsonExport = Convert.ToBoolean(values[1]);

                        if (values[0] == "pPitStopSim") pPitStopSim = Convert.ToBoolean(values[1]);

                        if (values[0] == "pDatabase") pDatabase = Convert.ToBoolean(values[1]);
                        // Datenbank_Laden builds its connection string from this path, so settings
                        // must be loaded before it runs for the stored path to take effect.
                        if (values[0] == "pDatabasePath") pathDatabaseFile = values[1];
                        if (values[0] == "pMeasurement") pMeasurement = Convert.ToBoolean(values[1]);

                        if (values[0] == "pOnlineDatabase") pOnlineDatabase = Convert.ToBoolean(values[1]);
                        if (values[0] == "pOnlineFreq") pOnlineFreq = Convert.ToInt32(values[1]);
                        if (values[0] == "pOnlineDatabaseHost") pOnlineDatabaseHost = values[1];
                        if (values[0] == "pOnlinePassword") pOnlinePassword = values[1];
                        if (values[0] == "pOnlinePort") pOnlinePort = values[1];
                        if (values[0] == "pOnlineUsername") pOnlineUsername = values[1];
                        if (values[0] == "pOnlineDatabaseDatabase") pOnlineDatabaseDatabase = values[1];

                        if (values[0] == "pAutoSaveResult") pAutoSaveResult = Convert.ToBoolean(values[1]);

                        if (values[0] == "pFamilyFont")
                        {
                            pSideTableFontPath = values[1];
                            // A FontFamily is built at once from the stored value, so family
                            // changes each time this key is read.
                            family = new System.Windows.Media.FontFamily(pSideTableFontPath);
                        }

                        if (values[0] == "pSideTableFontSize") pSideTableFontSize = Convert.ToDouble(values[1]);

                        // The connection string holds ';' itself, so it is the whole rest of the line.
                        if (values[0] == "connString") connString = line.Substring(values[0].Length + 1);
                        // ttId must fit an unsigned 64-bit integer. A negative or larger value
                        // throws and ends the load.
                        if (values[0] == "ttId") ttId = Convert.ToUInt64(values[1]);
                    }
                }

            }
            catch
            {
                // Any failure ends up here, including a missing file, a locked file or one bad
                // value. silent only suppresses the message box.
                if (silent == false) MessageBox.Show("Can't open settings. Is it open somewhere?");
                // The team logo is reset to the bundled image, and every setting read before the
                // failure keeps its value.
                pTeamLogoUri = new Uri("Images\\Logos\\Logo_Team33.png", UriKind.Relative);
            }
        }

        //connect to local database (corresponding forms should be open - see siedebar)
        public static void Datenbank_Laden()
        {
            try
            {
                // For example, a pathDatabaseFile of C:\tt\data.db gives "Data Source
                // =C:\tt\data.db;Version=3;New=False;Compress=True;".
                string path = "Data Source =" + pathDatabaseFile + ";Version=3;New=False;Compress=True;";
                DebugText(DateTime.Now.ToString() + " Local Database: " + path);
                // The connection is kept in the static sqlite_conn and stays open when this method
                // returns. Datenbank_Test reads through it next and closes it.
                sqlite_conn = new SQLiteConnection(path);

                sqlite_conn.Open();
                // Every reader of the lap and career tables finds them, even before the first lap or session is stored.
                foreach (string table in new[] { DatabaseTableSql, CareerTableSql })
                {
                    // Each command object is disposed as soon as it has run. If either statement
                    // fails, the loop stops and control goes to the catch with the connection
                    // already open.
                    using (SQLiteCommand createTable = new SQLiteCommand(table, sqlite_conn)) createTable.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Database problems!");
                // Errors are written into the preferences window's database list, so
                // windowPreferences must exist before this runs.
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + e.Message);
            }
        }

        //check data base
        public static void Datenbank_Test()
        {
            try
            {
                // Depends on Datenbank_Laden having set sqlite_conn and opened it.
                sqlite_cmd = sqlite_conn.CreateCommand();

                var myCounter = 0;
                // The measurement path is derived from the database path. For example, data.db
                // becomes data.db_Meas.
                pathMeasString = pathDatabaseFile + "_Meas";

                sqlite_cmd.CommandText = "SELECT * FROM Database;";

                System.Console.WriteLine(sqlite_cmd.CommandText);

                // A file that is no database throws here, before any reader is opened, and is
                // reported through the catch.
                sqlite_cmd.ExecuteNonQuery();
                myCounter = 0;

                // The same SELECT runs again as a reader, and rows are counted one at a time, so
                // the time taken grows with the size of the table.
                sqlite_datareader = sqlite_cmd.ExecuteReader();

                while (sqlite_datareader.Read()) myCounter++;
                sqlite_datareader.Close();
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Measurement Database has " + myCounter + " entries.");

                // The Career table is checked the same way, reusing the command object and the
                // shared sqlite_datareader.
                sqlite_cmd.CommandText = "SELECT * FROM Career;";
                System.Console.WriteLine(sqlite_cmd.CommandText);
                sqlite_cmd.ExecuteNonQuery();
                myCounter = 0;

                sqlite_datareader = sqlite_cmd.ExecuteReader();

                while (sqlite_datareader.Read()) myCounter++;
                sqlite_datareader.Close();
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Career Database has " + myCounter + " entries.");
                // Success is reported only after both tables have been read and counted.
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Success: local database loaded and ready.");
                return;
            }
            catch (Exception ex)
            {
                DebugText("Database problems: " + ex.Message);
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                return;
            }
            finally
            {
                // The finally block runs after either return, so the connection is closed on
                // success and on failure. Any later database access has to open it again.
                sqlite_conn.Close();
            }
        }

        /// <summary>
        /// Builds a one-line rain forecast from the weather fields. With weatherArrayStamp 1 it
        /// names the coming weather and its time. For example, weatherTypeStamp 3 and
        /// weatherTimeStamp 10 give mWeather[3] + " in 10 min".
        /// </summary>
        public string RainForeCast()
        {
            string toRet = "";
            if (weatherTypeStamp >= 0 && weatherArrayStamp == 1)
            {
                toRet = mWeather[weatherTypeStamp] + " in " + weatherTimeStamp.ToString(System.Globalization.CultureInfo.InvariantCulture) + " min";

                // When weatherTimeStamp5Start is set, the countdown weatherTimeStamp5Timer
                // replaces weatherTimeStamp, and a value of 1 or less is shown with "<", as in "in
                // < 1 min".
                if (weatherTimeStamp5Start == true)
                {
                    if (weatherTimeStamp5Timer <= 1)
                    {
                        toRet = mWeather[weatherTypeStamp] + " in < " + weatherTimeStamp5Timer.ToString() + " min";
                    }
                    else
                    {
                        toRet = mWeather[weatherTypeStamp] + " in " + weatherTimeStamp5Timer.ToString() + " min";
                    }
                }
            }
            else if (weatherTypeStamp >= 0 && weatherArrayStamp == 2)
            {
                // In this branch a weatherTimeStamp of 0 reports rain to the end. Otherwise text
                // is produced only while weatherTimeStamp5Start is set, and without it the method
                // returns the empty string.
                if (weatherTimeStamp == 0) toRet = "Rain till the end";
                else
                {
                    if (weatherTimeStamp5Start == true)
                    {
                        if (weatherTimeStamp5Timer <= 1)
                        {
                            toRet = "Stop raining in < " + weatherTimeStamp5Timer.ToString(System.Globalization.CultureInfo.InvariantCulture) + " min";
                        }
                        else
                        {
                            toRet = "Stop raining in " + weatherTimeStamp5Timer.ToString(System.Globalization.CultureInfo.InvariantCulture) + " min";
                        }
                    }
                }
            }
            else if (weatherArrayStamp == -1 && m_weather >= 3)
            {
                // Reached when weatherArrayStamp is -1 and m_weather is at least 3. Every other
                // combination, including a negative weatherTypeStamp, falls through to "No rain
                // expected".
                toRet = "Rain all the time";
            }
            else toRet = "No rain expected";

            return toRet;
        }

        /// <summary>
        /// Moves track settings to a new layout in two phases. First it moves every file in
        /// pathTracks into a Backup subfolder. Then it turns each file in Tracks\Description into a
        /// Track_Settings_&lt;id&gt;_&lt;name&gt;.csv in pathTracks, taking over values from a
        /// matching file in Backup. It ends by setting TT_TrackDescriptionImport and calling
        /// WriteIniFile.
        /// </summary>
        private void InsertTrackDescription()
        {
            bool backupDone = false;

            String pathBackupDir, fileNamePart;

            string fileLine;
            DateTime now = DateTime.Now;
            SimpleDebugText(now.ToString() + ": TrackDesciption conversion started.");

            #region Phase1Backup

            // This check only writes log text; the directory itself is created below together with
            // Backup.
            if (System.IO.Directory.Exists(pathTracks))
            {
                now = DateTime.Now;
                SimpleDebugText(now.ToString() + ": " + pathTracks + " directory exists. / Import old settings and/or backup might be needed");
            }
            else
            {
                SimpleDebugText("The track directory was created successfully at " + System.IO.Directory.GetCreationTime(pathTracks).ToString());
            }
            SimpleDebugText("Phase 1 - backup");

            backupDone = false;
            pathBackupDir = pathTracks + "\\Backup";
            fileNamePart = "";

            // CreateDirectory also creates pathTracks when it is missing, and does nothing when
            // Backup already exists.
            System.IO.Directory.CreateDirectory(pathBackupDir);

            // GetFiles lists only the files directly in pathTracks, so the Backup folder and its
            // contents are not moved again.
            string[] files2 = System.IO.Directory.GetFiles(pathTracks);
            foreach (string s in files2)
            {
                try
                {
                    string dt_yyyyMMdd = DateTime.Now.ToString("yyyyMMdd");
                    string dt_HHmmss = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00") + DateTime.Now.Second.ToString("00");

                    //File name
                    fileNamePart = System.IO.Path.GetFileName(s);

                    string backupFileName = dt_yyyyMMdd + "_" + dt_HHmmss + "_" + fileNamePart,
                           destinationFile = System.IO.Path.Combine(pathBackupDir, fileNamePart);

                    backupFileName = System.IO.Path.Combine(pathBackupDir, backupFileName);
                    // Each file ends up twice in Backup. The timestamped copy must not exist yet,
                    // because File.Copy without overwrite throws IOException otherwise. The copy
                    // under the plain name replaces any earlier one, and Phase 2 looks in Backup
                    // by plain file name.
                    System.IO.File.Copy(s, backupFileName);
                    System.IO.File.Copy(s, destinationFile, true);
                    // The original is deleted only after both copies succeed, so a failed copy
                    // leaves it in place.
                    System.IO.File.Delete(s);

                    SimpleDebugText(s + " moved to " + backupFileName);
                    backupDone = true;
                }
                catch (System.IO.IOException e)
                {
                    backupDone = false;
                    SimpleDebugText(e.Message);
                    // One failure stops the whole backup. Files already moved stay in Backup, and
                    // backupDone reports only whether the last attempt succeeded. Exceptions other than
                    // IOException are not caught here and leave the method.
                    break;
                }
            }
            // With no files the loop never runs and backupDone stays false, so the file count
            // decides between the two remaining messages.
            if (backupDone == true) SimpleDebugText("Backup successfully done.");
            else
            {
                if (files2.Length == 0) SimpleDebugText("Backup not needed - no files.");
                else SimpleDebugText("Error - Backup aborted.");
            }

            #endregion Phase1Backup

            #region Phase2

            SimpleDebugText("Phase 2 - import old settings to new track files.");

            // This path is relative to the current working directory, unlike pathTracks. GetFiles
            // throws DirectoryNotFoundException if the directory is missing.
            string[] files = System.IO.Directory.GetFiles("Tracks\\Description");
            foreach (string fs in files)
            { //for each track desciption csv file...

                // Every description file starts from zeros and false, and these are the values
                // written for anything that is not read.
                int m_Rotation = 0;
                int m_Scale = 0;
                int m_X_delta = 0;
                int m_Y_delta = 0;
                int m_PitDuration = 0;
                int m_TrackInfo = 0;
                int m_TrackLength = 0;
                bool m_ShowTrackDescription = false;
                string myFilename = "";

                // ssplit[0] is the path up to the first '.', and it is used below to build the
                // name looked up in Backup.
                string[] ssplit = fs.Split('.');

                string newCSVFile = "";

                try
                {
                    SimpleDebugText(fs + " processing...");

                    //read old inputs for track preferences...
                    try
                    {
                        using (StreamReader sr = new StreamReader(new FileStream(fs, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                        {
                            bool readTrackDesc = false;

                            String[] idSplit = sr.ReadLine().Split(';');
                            // The first line must be key;id with an id from 0 to 255, or
                            // Convert.ToByte throws. m_trackId is a shared field, so it still
                            // holds the last id read after the method ends.
                            m_trackId = Convert.ToByte(idSplit[1]);

                            //newCSVFile
                            newCSVFile = ("Track_Settings_" + m_trackId.ToString() + "_" + mTrack[m_trackId] + ".csv");

                            // For fs Tracks\Description\Desc.csv and id 5, this gives
                            // Backup\Desc_<mTrack[5]>.csv under pathBackupDir. Only the file-name
                            // part of the built string is kept.
                            myFilename = System.IO.Path.Combine(pathBackupDir, System.IO.Path.GetFileName(ssplit[0] + "_" + mTrack[m_trackId] + ".csv"));

                            //clear description list...
                            if (myTrackDesc.Count > 0) myTrackDesc.Clear(); //only in desciption.csv...

                            //process lines
                            while (true)
                            {
                                string line = sr.ReadLine();
                                if (line == null) break;

                                string[] values = line.Split(';');
                                // Once a line with the key TrackDescription has been seen, every
                                // later line is read as a five-field row: position, text,
                                // alignment, X offset and Y offset. A row with fewer fields throws
                                // and ends reading this file, and the rows read so far are kept.
                                if (readTrackDesc == true)
                                {
                                    myTrackDesc.Add(new RaceTrackDescription
                                    {
                                        descPos = Convert.ToInt32(values[0]),
                                        descText = values[1],
                                        descAllignment = Convert.ToString(values[2]),
                                        descOffsetX = Convert.ToDouble(values[3]),
                                        descOffsetY = Convert.ToDouble(values[4])
                                    });
                                }
                                else
                                {
                                    // Before that marker, keys are matched as in the settings
                                    // file: unknown keys are ignored and a repeated key keeps its
                                    // last value.
                                    if (values[0] == "Rotate") m_Rotation = Convert.ToInt16(values[1]);
                                    if (values[0] == "Scale") m_Scale = Convert.ToInt16(values[1]);
                                    if (values[0] == "X_delta") m_X_delta = Convert.ToInt16(values[1]);
                                    if (values[0] == "Y_delta") m_Y_delta = Convert.ToInt16(values[1]);
                                    if (values[0] == "PitDuration") m_PitDuration = Convert.ToInt16(values[1]);
                                    if (values[0] == "TrackInfo") m_TrackInfo = Convert.ToInt16(values[1]);
                                    if (values[0] == "TrackLength") m_TrackLength = Convert.ToInt16(values[1]);
                                    if (values[0] == "ShowTrackDescription") m_ShowTrackDescription = Convert.ToBoolean(values[1]);
                                    if (values[0] == "TrackDescription") readTrackDesc = true;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // A read failure is only logged, and processing goes on with the values
                        // set before it.
                        SimpleDebugText("Cant open / write settings. Using default values.");
                    }

                    // Values in the Backup copy are read after the description file, so settings
                    // from the old track file override the ones just read. Description rows found
                    // there are only reported, not imported.
                    if (System.IO.File.Exists(myFilename))
                    {
                        SimpleDebugText(myFilename + ": Settings already existing.. carry over.");
                        try
                        {
                            using (StreamReader sr = new StreamReader(new FileStream(myFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                            {
                                // The first line of the Backup copy is skipped as a header.
                                sr.ReadLine(); //header
                                while (true)
                                {
                                    string line = sr.ReadLine();
                                    if (line == null) break;

                                    string[] values = line.Split(';');
                                    if (values[0] == "Rotate") m_Rotation = Convert.ToInt16(values[1]);
                                    if (values[0] == "Scale") m_Scale = Convert.ToInt16(values[1]);
                                    if (values[0] == "X_delta") m_X_delta = Convert.ToInt16(values[1]);
                                    if (values[0] == "Y_delta") m_Y_delta = Convert.ToInt16(values[1]);
                                    if (values[0] == "PitDuration") m_PitDuration = Convert.ToInt16(values[1]);
                                    if (values[0] == "TrackInfo") m_TrackInfo = Convert.ToInt16(values[1]);
                                    if (values[0] == "TrackLength") m_TrackLength = Convert.ToInt16(values[1]);
                                    if (values[0] == "ShowTrackDescription") m_ShowTrackDescription = Convert.ToBoolean(values[1]);
                                    if (values[0] == "TrackDescription")
                                    {
                                        SimpleDebugText("Track desciption already found in file " + fs + ". Please carry over manually.");
                                    }
                                }
                            }
                        }
                        catch
                        {
                            SimpleDebugText("Cant open / write settings. Using default values.");
                        }
                    }
                    //write file
                    string pathString = System.IO.Path.Combine(pathTracks, newCSVFile);

                    // Phase 1 has already created pathTracks, so this branch normally only logs.
                    if (System.IO.Directory.Exists(pathTracks))
                    {
                        Console.WriteLine("That path exists already.");
                    }
                    else
                    {
                        System.IO.Directory.CreateDirectory(pathTracks);
                    }

                    try
                    {
                        // Passing false means overwrite, so an existing settings file for the same
                        // track is replaced.
                        System.IO.StreamWriter file = new System.IO.StreamWriter(pathString, false, Encoding.Default);

                        // The header line ends with ';' and the id, the same key;id shape this
                        // method reads from the description files.
                        fileLine = "Settings for Track-ID " + m_trackId.ToString() + " " + mTrack[m_trackId] + ";" + m_trackId.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "Rotate;" + m_Rotation.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "Scale;" + m_Scale.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "X_delta;" + m_X_delta.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "Y_delta;" + m_Y_delta.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "PitDuration;" + m_PitDuration.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "TrackInfo;" + m_TrackInfo.ToString();
                        file.WriteLine(fileLine);
                        fileLine = "TrackLength;" + m_TrackLength.ToString();
                        file.WriteLine(fileLine);

                        fileLine = "ShowTrackDescription;" + m_ShowTrackDescription.ToString();
                        file.WriteLine(fileLine);

                        // These lines explain the row format for manual editing. Every line after
                        // the TrackDescription; marker is treated as a row.
                        fileLine = "!Comment: to add items to TrackDescription use the following format;";
                        file.WriteLine(fileLine);
                        fileLine = "track_position; description; allignment (L/R); x_offset; y_offset";
                        file.WriteLine(fileLine);
                        fileLine = "!Comment:Add items under TrackDescription";
                        file.WriteLine(fileLine);
                        fileLine = "TrackDescription;";
                        file.WriteLine(fileLine);

                        // Rows are written back in the order they were read, with five fields
                        // joined by ';'. The offsets use the current culture's number format.
                        if (myTrackDesc.Count > 0)
                        {
                            foreach (var item in myTrackDesc)
                            {
                                fileLine = item.descPos + ";" + item.descText + ";" + item.descAllignment + ";" + item.descOffsetX + ";" + item.descOffsetY;
                                file.WriteLine(fileLine);
                            }
                        }
                        // Close flushes the buffered lines to disk.
                        file.Close();

                        SimpleDebugText(newCSVFile + " successfully written.");
                    }
                    catch
                    {
                        // A write failure is shown to the user but does not stop the loop, so the
                        // next description file is still processed.
                        System.Windows.MessageBox.Show("Can't write Track-settings. Is it open somewhere?");
                    }
                }
                catch
                {
                    // Any other failure for this file is logged, and the loop moves on to the next
                    // file.
                    SimpleDebugText(fs + " error during processing...");
                }
            }
            // This value is set after all files have been handled, whether or not each one
            // succeeded, and WriteIniFile is called right after it.
            TT_TrackDescriptionImport = 5;
            WriteIniFile();

            #endregion Phase2
        }
    }
}
