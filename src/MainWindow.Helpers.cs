/*
 * Supports the main window with helpers for encryption, online and local lap lookups, icon choice,
 * short timers and the per-driver stats window. UserEncrypt and UserDecrypt turn a string into
 * Triple DES Base64 text and back with the same user key. getUserName, GetUserList and
 * LookupFriendFastLap query the MySQL database through connString, while LookupFastLap reads the
 * local SQLite file at pathDatabaseFile. Both lap lookups return a seven-string tuple of time,
 * date, car, three sectors and driver, with all fields empty when no lap qualified. UpdateStats
 * fills windowStats and the shared raceStats list from either the final-classification arrays or
 * the live per-lap arrays, depending on mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LiveCharts;
using LiveCharts.Wpf;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Media.TextFormatting;
using RestSharp;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns the Base64 form of the Triple DES ciphertext of the UTF-8 bytes of data, keyed
        /// by GetKey(userKey); UserDecrypt with the same userKey reverses it. PKCS7 pads to whole
        /// 8-byte blocks, so a 5-byte input gives 8 cipher bytes (12 Base64 characters), while an
        /// 8-byte input gets a full padding block and gives 16 bytes (24 characters).
        /// </summary>
        public static string UserEncrypt(string data, string userKey)
        { 
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            // The Key setter accepts only valid Triple DES key lengths (16 or 24 bytes) and throws
            // otherwise, so GetKey must return one of those lengths.
            des.Key = GetKey(userKey);
            // ECB uses no IV, so nothing besides the key is needed to decrypt; UserDecrypt must
            // set the same mode and padding or the bytes will not round-trip.
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            var desencrypt = des.CreateEncryptor();
            byte[] buffer = Encoding.UTF8.GetBytes(data);



            return Convert.ToBase64String(desencrypt.TransformFinalBlock(buffer, 0, buffer.Length));
        }

        /// <summary>
        /// Reverses UserEncrypt: Base64 text to cipher bytes, Triple DES decryption with the key
        /// from GetKey(userKey), then UTF-8 decoding of the unpadded plaintext.
        /// </summary>
        public static string UserDecrypt(string data, string userKey)
        {
            var des = new TripleDESCryptoServiceProvider();


            des.Key = GetKey(userKey);
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;

            var desdecrypt = des.CreateDecryptor();
            string result = "";

            // A space is not a Base64 character, so each space is read back as '+', the character
            // that URL query decoding turns into a space; any other invalid Base64 makes
            // FromBase64String throw a FormatException, which is not caught here.
            byte[] buffer = Convert.FromBase64String(data.Replace(" ", "+"));
            // With a wrong key or altered data the PKCS7 padding check usually fails and
            // TransformFinalBlock throws a CryptographicException to the caller; a wrong key can
            // also, by chance, pass the check and yield garbled text.
            result = Encoding.UTF8.GetString(desdecrypt.TransformFinalBlock(buffer, 0, buffer.Length));

            return result;
        }

        /// <summary>
        /// Returns the value of column index 4 of the User row whose userId matches id, or an empty
        /// string when no row matches or any exception occurs (the exception is swallowed after a
        /// console message). A fresh connection is opened for each call and disposed by the using
        /// block.
        /// </summary>
        public static String getUserName(String id)
        {
            String output = "";

            String query = "SELECT * FROM User where userId = @userId;";

            try
            {
                using (MySqlConnection mConnection = new MySqlConnection(connString))
                {
                    mConnection.Open();
                    using (MySqlCommand cmd = new MySqlCommand(query, mConnection))
                    {
                        cmd.Parameters.AddWithValue("@userId", id);
                        using (MySqlDataReader rdr = cmd.ExecuteReader())
                        {
                            // When more than one row matches, each later row overwrites output, so
                            // the last row read wins.
                            while (rdr.Read())
                            {
                                output = rdr[4].ToString();
                            }
                        }
                    }
                    mConnection.Close();
                }
            }
            catch
            {
                Console.WriteLine("Cant get Username from online database!");
            }
            return output;

        }

        /// <summary>
        /// Builds the list of friend ids for the current user ttId from the Friends table, where
        /// columns 2 and 3 hold the two user ids and column 4 the status. A row adds the other
        /// user's id only when its status is 3. Example: (first=ttId, second=42, status 3) adds 42;
        /// (first=7, second=ttId, status 1) is rewritten to status 2 and adds nothing. On an
        /// exception the rows read so far are still returned.
        /// </summary>
        public static List<ulong> GetUserList()
        {
            List<ulong> friendIds = new List<ulong>();

            
            string query = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";
            // The static connection field is replaced with a new connection on each call and is
            // the one the finally block closes.
            connection = new MySqlConnection(connString);
            try
            {
                connection.Open();

                using (MySqlCommand cmd = new MySqlCommand(query, connection))
                {
                    // ttId is sent as a string but compared below as a ulong, so the id columns
                    // must parse with Convert.ToUInt64; a value that does not parse throws and
                    // ends the loop through the catch.
                    cmd.Parameters.AddWithValue("@ttId", ttId.ToString());

                    using (MySqlDataReader rdr = cmd.ExecuteReader())
                    {

                        while (rdr.Read())
                        {
                            string user1Id = rdr[2].ToString();
                            ulong firstFriend = Convert.ToUInt64(user1Id);
                            string user2Id = rdr[3].ToString();
                            ulong secondFriend = Convert.ToUInt64(user2Id);
                            Int32 friendStatus = Convert.ToInt32(rdr[4].ToString());

                            // Only status 1 is rewritten, to 1 when ttId is the first user and 2
                            // when ttId is the second; if ttId sits on both sides the second
                            // assignment wins and the status ends as 2.
                            if(friendStatus > 0 && friendStatus < 2)
                            {
                                if(ttId == firstFriend)
                                {
                                    friendStatus = 1;
                                }

                                if (ttId == secondFriend)
                                {
                                    friendStatus = 2;  
                                }
                            }

                            // The two side checks are independent ifs, so a status-3 row with ttId
                            // on both sides adds ttId to the list twice.
                            if (ttId == firstFriend)
                            {
                                getUserName(user2Id);

                                if(friendStatus == 3) // Invite accepted
                                {
                                    friendIds.Add(secondFriend);
                                }
                            }

                            if (ttId == secondFriend)
                            {
                                getUserName(user1Id);

                                if (friendStatus == 3) // Invite accepted
                                {
                                    friendIds.Add(firstFriend);
                                }
                            }
                        }

                    }

                }

                connection.Close();
            }

            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Getting UserList (Friends) cannot be done. " + e.Message);
                Console.WriteLine("Can't establish mysql (GetUser) connection.");
            }
            finally
            {
                // Runs on both the success and the failure path, so the shared connection is
                // closed even when an exception skipped the close inside the try.
                connection.Close();
            }
            Console.WriteLine("Friend list updated.");

            // Logged on the failure path too, where the count covers only the rows read before the
            // exception.
            SimpleDebugText(DateTime.Now.ToString() + ": Getting UserList (Friends) done. " + friendIds.Count().ToString() + " Users found.");
            return friendIds;

        }

        /// <summary>
        /// Finds the fastest stored lap for a track and session kind in the local SQLite table.
        /// session must be 1 (any qualifying variant), 2 (race) or 3 (time trial), because only
        /// those values choose a query. Each row is compared against a running minimum, and the
        /// returned tuple is ordered time, date, car, S1, S2, S3, driver.
        /// </summary>
        public static (string, string, string, string, string, string, string) LookupFastLap(int trackID, int session)
        {
            string lapTimeString = "";
            string carString = "";
            string lapDateString = "";
            string S1Print = "";
            string S2Print = "";
            string S3Print = "";
            string driverName = "";

            try
            {

                // The connection and command go into shared static fields, which are replaced on
                // every call; the finally block closes this connection.
                sqlite_conn = new SQLiteConnection("Data Source =" + pathDatabaseFile + ";Version=3;New=True;Compress=True;");
                sqlite_conn.Open();
                sqlite_cmd = sqlite_conn.CreateCommand();
                if (session == 1)
                {
                    sqlite_cmd.CommandText = "SELECT * FROM database WHERE Track=@track AND (Session='Short Q' OR Session='Q1' OR Session='Q2' or Session='Q3');";
                }
                else if (session == 2)
                {
                    sqlite_cmd.CommandText = "SELECT * FROM database WHERE Track=@track AND Session='Race';";
                }
                else if (session == 3)
                {
                    sqlite_cmd.CommandText = "SELECT * FROM database WHERE Track=@track AND Session='Time Trial';";
                }
                // mTrack turns the numeric trackID into the track value stored in the Track
                // column; an index outside mTrack throws and is handled by the catch.
                sqlite_cmd.Parameters.AddWithValue("@track", mTrack[trackID]);
                sqlite_cmd.ExecuteNonQuery();
                sqlite_datareader = sqlite_cmd.ExecuteReader();
                // 999.0 seconds acts as a "nothing found" sentinel: any lap below it replaces it.
                // For rows of 92.5 and 91.8 the result is 91.8, and a lap of 999 s or more never
                // counts.
                double fastestTime = 999.0;
                while (sqlite_datareader.Read())
                {

                    // Column layout relied on: 1 date, 5 driver, 6 lap time, 7 to 9 sectors, 15
                    // car. The comparison is strict, so of two equal times the first row read is
                    // kept.
                    double lapTime = sqlite_datareader.GetDouble(6);
                    if (lapTime < fastestTime)
                    {
                        fastestTime = lapTime;
                        carString = sqlite_datareader.GetString(15);

                        S1Print = timeFormatS2(sqlite_datareader.GetDouble(7));
                        S2Print = timeFormatS2(sqlite_datareader.GetDouble(8));
                        S3Print = timeFormatS2(sqlite_datareader.GetDouble(9));
                        driverName = sqlite_datareader.GetString(5);

                        lapDateString = sqlite_datareader.GetString(1);
                        string year = "";
                        // Date strings are read as yyyyMMdd, optionally followed by four more
                        // characters. A 12-character value such as "202110241530" has its last 8
                        // removed and yields year "2021"; an 8-character "20211024" has characters
                        // 4 to 7 removed. Both give "24.10.2021". Strings shorter than 8
                        // characters throw and are handled by the catch.
                        if (lapDateString.Count() == 12)
                        {
                            year = lapDateString.Remove(4, 8);
                        }
                        else
                        {
                            year = lapDateString.Remove(4, 4);
                        }

                        string month = lapDateString.Substring(4, 2);
                        string day = lapDateString.Substring(6, 2);
                        lapDateString = day + "." + month + "." + year;

                    }
                }
                sqlite_datareader.Close();
                // The sector, car, driver and date fields are assigned only when a row beats the
                // sentinel, so when fastestTime is still 999.0 the whole tuple is returned empty.
                if (fastestTime == 999.0)
                {
                    lapTimeString = "";
                    carString = "";
                    lapDateString = "";
                }
                else
                {
                    lapTimeString = timeFormat(fastestTime);

                }
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Database LookupFastLap problems: " + e.Message);
                Console.WriteLine("Database LookupFastLap problems!");
            }
            finally
            {
                sqlite_conn.Close();
            }
            // The tuple order differs from the order of the local declarations: date comes second
            // and car third.
            return (lapTimeString, lapDateString, carString, S1Print, S2Print, S3Print, driverName);
        }
        
        /// <summary>
        /// Finds the fastest lap of the user ttBestFriend for a track and session kind in the
        /// online Laptimes table, and returns the same seven-string tuple as LookupFastLap. session
        /// must again be 1, 2 or 3, because only those values set a query. The column layout
        /// differs here: 1 date, 5 driver, 6 car, 7 lap time, 8 to 10 sectors. Sectors are
        /// formatted with timeFormatS instead of timeFormatS2.
        /// </summary>
        public static (string, string, string, string, string, string, string) LookupFriendFastLap(int trackID, int session)
        {
            string lapTimeString = "";
            string carString = "";
            string lapDateString = "";
            string query = "";
            string S1Print = "";
            string S2Print = "";
            string S3Print = "";
            string driverName = "";
            double fastestTime = 999.0;

            if (session == 1)
            {
                query = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Short Q' OR Session='Q1' OR Session='Q2' or Session='Q3');";
            }
            else if (session == 2)
            {
                query = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND session='Race';";
            }
            else if (session == 3)
            {
                query = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND session='Time Trial';";
            }

            try
            {
                using (MySqlConnection mConnection = new MySqlConnection(connString))
                {
                    mConnection.Open();
                    Console.WriteLine("LookupFriendFastLap Connected.");
                    Console.WriteLine(query);
                    using (MySqlCommand cmd = new MySqlCommand(query, mConnection))
                    {
                        cmd.Parameters.AddWithValue("@userId", ttBestFriend.ToString());
                        cmd.Parameters.AddWithValue("@track", mTrack[trackID]);
                        using (MySqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // Rows that are not strictly faster than the best so far are
                                // skipped, so an equal time keeps the earlier row.
                                if (Convert.ToDouble(rdr[7].ToString()) >= fastestTime)
                                {
                                    continue;
                                }
                                string dateString = rdr[1].ToString();
                                driverName = rdr[5].ToString();
                                carString = rdr[6].ToString();
                                S1Print = timeFormatS(Convert.ToDouble(rdr[8]));
                                S2Print = timeFormatS(Convert.ToDouble(rdr[9]));
                                S3Print = timeFormatS(Convert.ToDouble(rdr[10]));

                                // The date is always treated as an 8-character yyyyMMdd value:
                                // "20211024" gives "24.10.2021".
                                string year = dateString.Remove(4, 4);
                                string month = dateString.Substring(4, 2);
                                string day = dateString.Substring(6, 2);
                                lapDateString = day + "." + month + "." + year;

                                // fastestTime is updated last. If parsing throws partway through a
                                // row, the catch returns the fields already assigned from that
                                // row, alongside the earlier best time's formatting state.
                                fastestTime = Convert.ToDouble(rdr[7].ToString());
                            }
                            if (fastestTime == 999.0)
                            {
                                lapTimeString = "";
                                carString = "";
                                lapDateString = "";
                            }
                            else
                            {
                                lapTimeString = timeFormat(fastestTime);
                            }
                        }
                    }
                    mConnection.Close();
                }
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Database LookupFriendFastLap problems: " + e.Message);
                Console.WriteLine("Database LookupFriendFastLap problems!");
            }

            return (lapTimeString, lapDateString, carString, S1Print, S2Print, S3Print, driverName);
        }


        /// <summary>
        /// Returns true when the two values share at least one set bit. decimal.GetBits gives four
        /// ints: the low, middle and high 32 bits of the magnitude, then a sign/scale word. The
        /// words are ANDed pairwise. For a non-negative flag, only the low word can be nonzero.
        /// Example: status 10 (1010b) with flag 2 gives 10 &amp; 2 = 2, so true; with flag 4 every
        /// word ANDs to 0, so false. Two negative inputs also match through the sign bit in the
        /// fourth word.
        /// </summary>
        private bool TstInBits(Int64 buttonStatus, Int32 buttonFlag)
        {
            int[] buttonStatusBitsArray = decimal.GetBits(buttonStatus);
            int[] inputArray = decimal.GetBits(buttonFlag);

            for (int i = 0; i < buttonStatusBitsArray.Length; i++)
            {
                if ((buttonStatusBitsArray[i] & inputArray[i]) != 0)
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Creates a new 1.8 s timer whose Elapsed handler sets the shared triggerRaceTable flag.
        /// Elapsed runs on a thread-pool thread, and the handler touches no UI.
        /// </summary>
        private static void SetTimerGreen()
        {
            aTimerGreen = new System.Timers.Timer(1800); // goes off after 1.8 seconds
                                                         // Hook up the Elapsed event for the timer. 
            aTimerGreen.Elapsed += OnTimedEventGreen;
            aTimerGreen.AutoReset = true;
            aTimerGreen.Enabled = true; // start timer
        }

        private static void OnTimedEventGreen(Object source, ElapsedEventArgs e)
        {
            // AutoReset is true, so without this Stop the timer would set the flag again every 1.8
            // s; stopping on the first tick makes it fire once.
            aTimerGreen.Stop(); //stop timer

            triggerRaceTable = true;
        }

        /// <summary>
        /// Same pattern as SetTimerGreen with a 1.2 s delay; both timers set the same
        /// triggerRaceTable flag.
        /// </summary>
        private static void SetTimerRed()
        {
            aTimerRed = new System.Timers.Timer(1200); // goes off after 1.2 seconds
                                                         // Hook up the Elapsed event for the timer. 
            aTimerRed.Elapsed += OnTimedEventRed;
            aTimerRed.AutoReset = true;
            aTimerRed.Enabled = true; // start timer
        }

        private static void OnTimedEventRed(Object source, ElapsedEventArgs e)
        {
            // Stops the auto-resetting timer on its first tick, so the flag is set once per
            // SetTimerRed call.
            aTimerRed.Stop(); //stop timer

            triggerRaceTable = true;
        }

        /// <summary>
        /// Maps a direction code to an icon: 1 gives a down triangle, 2 an up triangle, and 0 or
        /// any other value the minus icon.
        /// </summary>
        public PackIconKind TempDir(int dir)
        {
            var temp = PackIconKind.MinusBold;
            if (dir == 0)
            {
                temp = PackIconKind.MinusBold;
            }
            if (dir == 1)
            {
                temp = PackIconKind.TriangleSmallDown; // down
            }
            if (dir == 2)
            {
                temp = PackIconKind.TriangleSmallUp; // up                
            }
            return temp;
        }

        /// <summary>
        /// Maps weather codes 0 to 6 to the matching weather icons and code 9 to a signal icon;
        /// every other code, including 7 and 8, keeps the cloudy default.
        /// </summary>
        public static PackIconKind weatherSelect(int weatherType)
        {
            var weatherMode = PackIconKind.WeatherCloudy;
            if (weatherType == 0)
            {
                weatherMode = PackIconKind.WeatherSunny;
            }

            if (weatherType == 1)
            {
                weatherMode = PackIconKind.WeatherPartlyCloudy;
            }

            if (weatherType == 2)
            {
                weatherMode = PackIconKind.WeatherCloudy;
            }

            if (weatherType == 3)
            {
                weatherMode = PackIconKind.WeatherLightning;
            }

            if (weatherType == 4)
            {
                weatherMode = PackIconKind.WeatherPouring;
            }

            if (weatherType == 5)
            {
                weatherMode = PackIconKind.WeatherFog;
            }

            if (weatherType == 6)
            {
                weatherMode = PackIconKind.WeatherSnowyRainy;
            }

            if (weatherType == 9)
            {
                weatherMode = PackIconKind.WindowsSignalMobile;
            }


            return weatherMode;
        }

        /// <summary>
        /// Shows the stats window and fills its labels and lap list for driver drvIndex. Mode 3
        /// reads the final-classification arrays (finishData*, laps 1 to finish_laps). Any other
        /// mode reads the live arrays (data_*, laps 1 to data_lap[drvIndex]); mode 2 additionally
        /// swaps the overall-best figures for the final ones. Each lap cell is coloured red if the
        /// lap is invalid, otherwise magenta if it equals the overall best, green if it equals the
        /// driver's best, and white otherwise. The colour tests use exact double equality with the
        /// stored best values.
        /// </summary>
        public static void UpdateStats(int drvIndex, int mode)
        {
             // Setting Topmost briefly around Show brings a window that is not active to the front
             // without leaving it pinned above other windows.
             if (!windowStats.IsActive)
            {
                windowStats.Topmost = true;
                windowStats.Show();
                windowStats.Topmost = false;
            }
            windowStats.Visibility = Visibility.Visible;
            if (!windowStats.IsFocused && windowStats.IsActive)
            {
                // Activate the window
                windowStats.Topmost = true;
                windowStats.Activate();
                windowStats.Topmost = false;
            }
            // Records that the stats window is open and, below, which driver it shows.
            pStats = true;

            // Normalises the mode into modeCall: 2 and 3 are kept, and any other value becomes 1.
            if (mode == 2)
            { windowStats.modeCall = 2; }
            else if (mode == 3)
            { windowStats.modeCall = 3; }
            else
            { windowStats.modeCall = 1; }
            
            statsDriverIdx = drvIndex;
            if (mode == 3)
            {
                windowStats.lb1.Content = finalDriverName[drvIndex].ToUpper();
                windowStats.lb_racenumber.Content = finalDriverRaceNumber[drvIndex].ToString();
                windowStats.lb_racenumber.Foreground = teamColorsArray[finalDriverTeam[drvIndex]];
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();

                // A nationality of 255 is treated as unknown and shows the flag at index 1.
                if (finalDriverNationalty[drvIndex] != 255)
                {
                    bitmap.UriSource = mFlag[finalDriverNationalty[drvIndex]];
                }

                else
                {
                    bitmap.UriSource = mFlag[1];
                }

                bitmap.EndInit();
                windowStats.Im_nation.Source = bitmap;
                windowStats.lb_DriverBestLap.Content = finish_fastest_laptimeDriver;
                windowStats.lb_DriverBestS1.Content = finalBestS1Driver;
                windowStats.lb_DriverBestS2.Content = finalBestS2Driver;
                windowStats.lb_DriverBestS3.Content = finalBestS3Driver;
                windowStats.lb_veryBestS1.Content = timeFormatS(finalBestS1R);
                windowStats.lb_veryBestS2.Content = timeFormatS(finalBestS2R);
                windowStats.lb_veryBestS3.Content = timeFormatS(finalBestS3R);
                windowStats.lb_veryBestLap.Content = timeFormat(finish_fastest_laptime);
                windowStats.lb_bestS1.Content = timeFormatS(finalBestS1[drvIndex]);
                windowStats.lb_bestS2.Content = timeFormatS(finalBestS2[drvIndex]);
                windowStats.lb_bestS3.Content = timeFormatS(finalBestS3[drvIndex]);
                windowStats.lb_bestLap.Content = timeFormat(finalBestLapTime[drvIndex]);
                windowStats.lb_diffS1.Content = timeFormatDeltaW1(finalBestS1[drvIndex] - finalBestS1R);
                windowStats.lb_diffS2.Content = timeFormatDeltaW1(finalBestS2[drvIndex] - finalBestS2R);
                windowStats.lb_diffS3.Content = timeFormatDeltaW1(finalBestS3[drvIndex] - finalBestS3R);
                windowStats.lb_diffBestLap.Content = timeFormatDeltaW1(finalBestLapTime[drvIndex] - finish_fastest_laptime);

                // The shared raceStats list is emptied and rebuilt on each call; the same instance
                // is bound as ItemsSource at the end.
                if (raceStats.Count > 0)
                { raceStats.Clear(); }
                // Lap data is indexed from 1, so column 0 of the per-lap arrays is never shown.
                for (int i = 1; i <= finish_laps; i++)
                {
                    SolidColorBrush colorS1;
                    SolidColorBrush colorS2;
                    SolidColorBrush colorS3;
                    SolidColorBrush colorLapTime;

                    // The checks run in priority order, so an invalid lap is red even if its time
                    // equals the fastest.
                    if (finishDataInvalidLap[drvIndex, i] == 1)
                    {
                        colorS1 = Brushes.Red;
                    }
                    else if (finishDataS1[drvIndex, i] == finalBestS1R )
                    {
                        colorS1 = Brushes.Magenta;
                    }
                    else if (finishDataS1[drvIndex, i] == finalBestS1[drvIndex] )
                    {
                        colorS1 = Brushes.Green;
                    }
                    else
                    {
                        colorS1 = Brushes.White;
                    }

                    if (finishDataInvalidLap[drvIndex, i] == 1)
                    {
                        colorS2 = Brushes.Red;
                    }
                    else if (finishDataS2[drvIndex, i] == finalBestS2R )
                    {
                        colorS2 = Brushes.Magenta;
                    }
                    else if (finishDataS2[drvIndex, i] == finalBestS2[drvIndex] )
                    {
                        colorS2 = Brushes.Green;
                    }
                    else
                    {
                        colorS2 = Brushes.White;
                    }

                    if (finishDataInvalidLap[drvIndex, i] == 1)
                    {
                        colorS3 = Brushes.Red;
                    }
                    else if (finishDataS3[drvIndex, i] == finalBestS3R )
                    {
                        colorS3 = Brushes.Magenta;
                    }
                    else if (finishDataS3[drvIndex, i] == finalBestS3[drvIndex] )
                    {
                        colorS3 = Brushes.Green;
                    }
                    else
                    {
                        colorS3 = Brushes.White;
                    }

                    if (finishDataInvalidLap[drvIndex, i] == 1)
                    {
                        colorLapTime = Brushes.Red;
                    }
                    else if (finishDataLapTime[drvIndex, i] == finish_fastest_laptime)
                    {
                        colorLapTime = Brushes.Magenta;
                    }
                    else if (finishDataLapTime[drvIndex, i] == finalBestLapTime[drvIndex])
                    {
                        colorLapTime = Brushes.Green;
                    }
                    else
                    {
                        colorLapTime = Brushes.White;
                    }

                    // Fuel uses "#.#", which drops a leading zero (0.4 gives ".4", 12.34 gives
                    // "12.3"). ERS is divided by 1000 and shown without decimals (2,450,000 gives
                    // "2450"). Tyre wear keeps one decimal here.
                    raceStats.Add(new RaceStats
                    {
                        lap = i,
                        t_S1 = timeFormatS(finishDataS1[drvIndex, i]),
                        ColorS1 = colorS1,
                        t_S2 = timeFormatS(finishDataS2[drvIndex, i]),
                        ColorS2 = colorS2,
                        t_S3 = timeFormatS(finishDataS3[drvIndex, i]),
                        ColorS3 = colorS3,
                        t_lapTime = timeFormat(finishDataLapTime[drvIndex, i]),
                        ColorLapTime = colorLapTime,
                        tyres = mTyreImg[finishDataTyre[drvIndex, i]],
                        wear = finishDataTyreWear[drvIndex, i].ToString("#0.0"),
                        fuel = finishDataFuel[drvIndex, i].ToString("#.#"),
                        ers = (finishERSDeployed[drvIndex, i] / 1000.0).ToString("###0"),
                        fullLoad = finishDataFullLoad[drvIndex, i].ToString("0.00"),
                        coasting = finishDataCoasting[drvIndex, i].ToString("0.00"),
                        KPIsteer = finishDataKPIsteer[drvIndex, i].ToString("0"),
                        topSpeed = finishDataTopSpeed[drvIndex, i].ToString("###")
                    });
                }
            }
            else 
            {
                // The live branch first fills every label from the temp_ bests and the
                // m_best*_DriverID abbreviations; mode 2 then overwrites the overall-best parts.
                windowStats.lb_bestS1.Content = timeFormatS(temp_bestS1R[drvIndex]);
                windowStats.lb_bestS2.Content = timeFormatS(temp_bestS2R[drvIndex]);
                windowStats.lb_bestS3.Content = timeFormatS(temp_bestS3R[drvIndex]);
                windowStats.lb_bestLap.Content = timeFormat(temp_bestLap[drvIndex]);
                windowStats.lb_veryBestS1.Content = timeFormatS(temp_verybestS1R);
                windowStats.lb_veryBestS2.Content = timeFormatS(temp_verybestS2R);
                windowStats.lb_veryBestS3.Content = timeFormatS(temp_verybestS3R);
                windowStats.lb_veryBestLap.Content = timeFormat(temp_FastestLapTime);
                windowStats.lb_diffS1.Content = timeFormatDeltaW1(temp_bestS1R[drvIndex] - temp_verybestS1R);
                windowStats.lb_diffS2.Content = timeFormatDeltaW1(temp_bestS2R[drvIndex] - temp_verybestS2R);
                windowStats.lb_diffS3.Content = timeFormatDeltaW1(temp_bestS3R[drvIndex] - temp_verybestS3R);
                windowStats.lb_diffBestLap.Content = timeFormatDeltaW1(temp_bestLap[drvIndex] - temp_FastestLapTime);
                windowStats.lb_DriverBestLap.Content = driverAbr[m_bestLap_DriverID] ;
                windowStats.lb_DriverBestS1.Content = driverAbr[m_bestS1_DriverID];
                windowStats.lb_DriverBestS2.Content = driverAbr[m_bestS2_DriverID];
                windowStats.lb_DriverBestS3.Content = driverAbr[m_bestS3_DriverID];
                // In mode 2 the driver's own bests stay live, while the overall bests, their
                // holders and the differences are taken from the final values.
                if (mode == 2)
                {
                    windowStats.lb_veryBestS1.Content = timeFormatS(finalBestS1R);
                    windowStats.lb_veryBestS2.Content = timeFormatS(finalBestS2R);
                    windowStats.lb_veryBestS3.Content = timeFormatS(finalBestS3R);
                    windowStats.lb_veryBestLap.Content = timeFormat(finish_fastest_laptime);
                    windowStats.lb_DriverBestS1.Content = finalBestS1Driver;
                    windowStats.lb_DriverBestS2.Content = finalBestS2Driver;
                    windowStats.lb_DriverBestS3.Content = finalBestS3Driver;
                    windowStats.lb_DriverBestLap.Content = finishFastLapDriver;
                    windowStats.lb_diffS1.Content = timeFormatDeltaW1(temp_bestS1R[drvIndex] - finalBestS1R);
                    windowStats.lb_diffS2.Content = timeFormatDeltaW1(temp_bestS2R[drvIndex] - finalBestS2R);
                    windowStats.lb_diffS3.Content = timeFormatDeltaW1(temp_bestS3R[drvIndex] - finalBestS3R);
                    windowStats.lb_diffBestLap.Content = timeFormatDeltaW1(temp_bestLap[drvIndex] - finish_fastest_laptime);

                }
                // In an offline session with takeover enabled, the player's car shows
                // pDriversNameLong instead of the name from driverName.
                if (pTakeOver && drvIndex == m_playerCarIndex && m_networkGame == 0)
                {
                    windowStats.lb1.Content = pDriversNameLong.ToUpper();
                }
                else
                { windowStats.lb1.Content = driverName[m_driverIdAbr[drvIndex]].ToUpper(); }
                // m_driverIdAbr maps the car index to the driver id that indexes the name, race
                // number, team and nationality arrays.
                windowStats.lb_racenumber.Content = m_racenumber[m_driverIdAbr[drvIndex]].ToString();
                windowStats.lb_racenumber.Foreground = teamColorsArray[m_teamID[m_driverIdAbr[drvIndex]]];
                windowStats.lb_debugInfoDriver.Content = mTeam[m_teamID[m_driverIdAbr[drvIndex]]] + " / " + mF1Car[m_teamID[m_driverIdAbr[drvIndex]]];
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();

                if (m_driverNation[m_driverIdAbr[drvIndex]] != 255)
                {
                    bitmap.UriSource = mFlag[m_driverNation[m_driverIdAbr[drvIndex]]];
                }
                else
                {
                    bitmap.UriSource = mFlag[1];
                }

                bitmap.EndInit();
                windowStats.Im_nation.Source = bitmap;

                if (raceStats.Count > 0)
                { raceStats.Clear(); }
                for (int i = 1; i <= data_lap[drvIndex]; i++)
                {
                    SolidColorBrush colorS1;
                    SolidColorBrush colorS2;
                    SolidColorBrush colorS3;
                    SolidColorBrush colorLapTime;

                    if (data_invalid[drvIndex, i] == 1)
                    {
                        colorS1 = Brushes.Red;
                    }
                    else if (data_s1[drvIndex,i] == temp_verybestS1R || (mode == 2 && data_s1[drvIndex, i] == finalBestS1R))
                    {
                        colorS1 = Brushes.Magenta;
                    }
                    else if (data_s1[drvIndex, i] == temp_bestS1R[drvIndex] || (mode == 2 && data_s1[drvIndex, i] == finalBestS1[drvIndex]))
                    {
                        colorS1 = Brushes.Green;
                    }
                    else
                    {
                        colorS1 = Brushes.White;
                    }

                    if (data_invalid[drvIndex, i] == 1)
                    {
                        colorS2 = Brushes.Red;
                    }
                    else if (data_s2[drvIndex, i] == temp_verybestS2R)
                    {
                        colorS2 = Brushes.Magenta;
                    }
                    else if (data_s2[drvIndex, i] == temp_bestS2R[drvIndex])
                    {
                        colorS2 = Brushes.Green;
                    }
                    else
                    {
                        colorS2 = Brushes.White;
                    }

                    if (data_invalid[drvIndex, i] == 1)
                    {
                        colorS3 = Brushes.Red;
                    }
                    else if (data_s3[drvIndex, i] == temp_verybestS3R)
                    {
                        colorS3 = Brushes.Magenta;
                    }
                    else if (data_s3[drvIndex, i] == temp_bestS3R[drvIndex])
                    {
                        colorS3 = Brushes.Green;
                    }
                    else
                    {
                        colorS3 = Brushes.White;
                    }

                    if (data_invalid[drvIndex, i] == 1)
                    {
                        colorLapTime = Brushes.Red;
                    }
                    else if (data_lapTime[drvIndex, i] == temp_FastestLapTime)
                    {
                        colorLapTime = Brushes.Magenta;
                    }
                    else if (data_lapTime[drvIndex, i] == temp_bestLap[drvIndex])
                    {
                        colorLapTime = Brushes.Green;
                    }
                    else
                    {
                        colorLapTime = Brushes.White;
                    }

                    string topSpeedText = "";
                    // With pSpeed equal to 1 the stored speed is shown as is; otherwise it is
                    // scaled by mph_factor. "###" prints no digits for 0 and rounds 312.4 to
                    // "312".
                    if (pSpeed == 1)
                    { topSpeedText = data_topSpeed[drvIndex, i].ToString("###"); }
                    else
                    { topSpeedText = (data_topSpeed[drvIndex, i] * mph_factor).ToString("###"); }


                    // Live laps show tyre wear with no decimals ("#0"), unlike the one decimal
                    // used for final laps.
                    raceStats.Add (new RaceStats
                        {
                            lap = i,
                            t_S1 = timeFormatS(data_s1[drvIndex, i]),
                            ColorS1 = colorS1,
                            t_S2 = timeFormatS(data_s2[drvIndex, i]),
                            ColorS2 = colorS2,
                            t_S3 = timeFormatS(data_s3[drvIndex, i]),
                            ColorS3 = colorS3,
                            t_lapTime = timeFormat(data_lapTime[drvIndex, i]),
                            ColorLapTime = colorLapTime,
                            tyres = mTyreImg[data_tyres[drvIndex, i]],
                            wear = data_tyresWear[drvIndex, i].ToString("#0"),
                            fuel = data_fuel[drvIndex, i].ToString("#.#"),
                            ers = (data_ersDeployed[drvIndex, i] / 1000f).ToString("###0"),
                            fullLoad = data_fullLoad[drvIndex, i].ToString("0.00"),
                            coasting = data_coasting[drvIndex, i].ToString("0.00"),
                            KPIsteer = data_KPIsteer[drvIndex, i].ToString("0"),
                            topSpeed = topSpeedText

                        }); 
                }
            }
            // Rebinds the refreshed list and, when it has laps, scrolls to the last one so the
            // latest lap is visible.
            windowStats.lst_raceStats.ItemsSource = raceStats;
            if (raceStats.Count>0)
            {
                windowStats.lst_raceStats.ScrollIntoView(raceStats[raceStats.Count - 1]);
            }
        }

        private void btn_FinalClassification_Click(object sender, RoutedEventArgs e)
        {
            // prepareFinish runs before the window is shown, so the window opens with its content
            // already prepared.
            prepareFinish();
            if (!WindowFinish.IsActive)
            {
                WindowFinish.Show();
            }
            WindowFinish.Visibility = Visibility.Visible;
            if (!WindowFinish.IsFocused && WindowFinish.IsActive)
            {
                // Activate the window
                WindowFinish.Activate();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void lb_Version_Loaded(object sender, RoutedEventArgs e)
        {
            // Offers the review prompt on every 25th start beyond 20 (25, 50, 75 and so on, but
            // not 20) while TT_SurveyDone is below 2; answering Yes opens the survey window.
            if (TT_AppStarted % 25 == 0 && TT_AppStarted > 20 && TT_SurveyDone < 2)
            {
                if (MessageBox.Show("Hey, we at TeamTelemetry would like to thank you for using our app. We would really appreciate if you could take a moment to drop a quick review that will inspire us to keep going.", "TeamTelemetry 2021 Notification", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    WindowSurvey_2021_12.Show();
                }
            }

            // Shows the GPU-load notice until it is accepted. Yes stores 1 and writes the ini file
            // so the notice stays hidden on later starts; No leaves 0, so the notice appears again
            // the next time this label loads.
            if (TT_Understood == 0)
            {
                if (MessageBox.Show("TeamTelemetry is programmed in a way that is very less resource consuming and provides F1 2021 the first priority. Graphics: it is updating telemetry data in widgets and windows only when F1 2021 itself does not consume 100 % of the graphics card. Therefore it is recommended to limit your FPS. Watch the overall load of GPU(task manager) and e.g.set the frame rate of F1 2021 in that way to stay below 95 % of overall GPU usage. (Worst case is the FPS rate in the garage). After this, TeamTelemetry has enough task-slots to provide its information itself. By the way, the collection of telemetry data itself is not affected. OK?", "TeamTelemetry 2021 Notification", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    TT_Understood = 1;
                    WriteIniFile();
                }
                else
                {
                    TT_Understood = 0;
                }
            }
        }

        

        private void ico_minimize_MouseDown(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
    }
}
