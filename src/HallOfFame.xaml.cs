/*
 * Shows a hall of fame of lap times on one track for the user and each friend, in separate Time
 * Trial, Qualifying and Race lists. Picking a track in the combo box turns its display name back
 * into a numeric key and calls the static FriendsLapTimesRefresh. That method opens a new MySQL
 * connection on MainWindow and fills the three sections in turn. Each section puts the user's best
 * lap from MainWindow.LookupFastLap first, adds one row per matching Laptimes row for every id in
 * MainWindow.userIds, and then binds a copy sorted by lap time. State is shared through static
 * collections and MainWindow's static fields, so the refresh updates MainWindow.windowHallOfFame
 * rather than the window that called it.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2021
{
    public partial class HallOfFame : Window
    {
        /// <summary>
        /// These are static so that FriendsLapTimesRefresh can reach them without an instance. They
        /// are null until the constructor runs, so a refresh before then fails on Count and ends in
        /// the catch block. Each unsorted collection gathers the rows, and its Sorted twin is the
        /// copy that is bound after a refresh.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrial;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrialSorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualy;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualySorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRace;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRaceSorted;

        public HallOfFame()
        {
            InitializeComponent();
            // Each list starts with one fixed row so the grid has content before any refresh, and
            // the first refresh clears it.
            FriendsLapTimesTrial = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends() { friendName="Alex", friendDate="1234234", friendLapTime="20:00:00"},
            };
            lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;

            FriendsLapTimesQualy = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends() { friendName="Alex", friendDate="1234234", friendLapTime="20:00:00"},
            };
            lst_friends.ItemsSource = FriendsLapTimesQualy;

            FriendsLapTimesRace = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends() { friendName="Alex", friendDate="1234234", friendLapTime="20:00:00"},
            };
            lst_friends_race.ItemsSource = FriendsLapTimesRace;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close and hiding the window keeps this instance and its controls alive.
        /// MainWindow.windowHallOfFame can then show it again, and later refreshes still have
        /// controls to update.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo box lists the track display names, which are the values of mTrack. The
            // numeric key is recovered from the name when the selection changes.
            List<String> displayKeys = MainWindow.mTrack.Values.ToList();
            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = displayKeys;  // Wichtig: item source nach initial nach einladen einmalig zuweisen.
                // Setting index 0 raises SelectionChanged, so the first track is loaded as soon as
                // the box appears.
                comboBox.SelectedIndex = 0;
            }
        }

        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                var selectedDescription = comboBox.SelectedItem as string;
                // This is a reverse lookup from display name to key. If names repeat, the first
                // matching pair wins. An unknown or null name gives the default pair, whose key is
                // 0.
                var key = MainWindow.mTrack.FirstOrDefault(x => x.Value == selectedDescription).Key;
                FriendsLapTimesRefresh(key);
            }
        }

        /// <summary>
        /// Runs the three sections one after another on the same connection. An exception anywhere
        /// stops the rest, so earlier sections stay refreshed and the current one is only partly
        /// filled. For example, with two friend ids and one Time Trial lap each on the track, the
        /// Time Trial list ends with three rows: the user's best lap plus one row per friend.
        /// </summary>
        public static void FriendsLapTimesRefresh(int trackId)
        {
            try
            {
                Stopwatch stopwatch = Stopwatch.StartNew();
                Console.WriteLine("Measuring time for Time Trial / Qualifying / Race - times");

                // Open connection for TrialTimes
                MainWindow.connection = new MySqlConnection(MainWindow.connString);
                // The connection object was just created, so it is closed at this point and this
                // check opens it.
                if (MainWindow.connection.State != System.Data.ConnectionState.Open)
                {
                    MainWindow.connection.Open();
                }

                //**************************  Beginn Trial Time **************************************
                if (FriendsLapTimesTrial.Count > 0)
                {
                    // Clearing the unsorted collection does not change the grid, which is bound to
                    // the Sorted copy after the first refresh.
                    FriendsLapTimesTrial.Clear();
                }
                // The user's own best lap comes from LookupFastLap, not from the Laptimes query
                // below. It is always added as the first row and labelled with pDriversName.
                var (driverLap, driverDate, driverCar, driverS1, driverS2, driverS3, driverName) = MainWindow.LookupFastLap(trackId, 3); // 1=Qualifying 2=Race, 3=Time Trial.

                // The label shows the user's best lap as date, lap time and car, separated by
                // spaces.
                MainWindow.windowHallOfFame.lb_TrialFast.Content = "Time Trial " + driverDate + " " + driverLap + " " + driverCar;
                FriendsLapTimesTrial.Add(new RaceLapTimeFriends() { friendName = MainWindow.pDriversName, friendDate = driverDate, friendLapTime = driverLap, friendS1 = driverS1, friendS2 = driverS2, friendS3 = driverS3, friendSession = driverName, friendCar = driverCar });

                Console.WriteLine("Anzahl Freunde: " + MainWindow.userIds.Count.ToString());
                // There is one query per friend id. Each query returns every matching lap, so a
                // friend with several Time Trial laps on this track gets several rows, not just a
                // best one.
                for (int i = 0; i < MainWindow.userIds.Count; i++)
                {
                    Console.WriteLine(MainWindow.userIds[i]);
                    // The friend's name is looked up once per id and reused for all of that
                    // friend's rows.
                    var userName = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                    Console.WriteLine("Getting Qualy data for " + userName);
                    string query = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND (Session='Time Trial');";
                    Console.WriteLine(query);
                    using (var cmd = new MySqlCommand(query, MainWindow.connection))
                    {
                        cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                        // The track is matched by its display name, not by the numeric key. This
                        // means trackId must exist in mTrack, or the indexer throws and the refresh
                        // is abandoned.
                        cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[trackId]);
                        Console.WriteLine("3: Reading");
                        // The reader is disposed before the next command runs, because a MySQL
                        // connection can have only one open reader at a time.
                        using (MySqlDataReader dr = cmd.ExecuteReader())
                        {
                            Console.WriteLine("3: Reading_Execution");
                            while (dr.Read())
                            {
                                // Columns are read by position (1 = date, 5 = driver name, 6 = car, 7
                                // = lap, 8 to 10 = sectors). This relies on the column order of
                                // the Laptimes table returned by SELECT *.
                                string date = MainWindow.convertDatum(dr[1].ToString());
                                string driverLapTime = MainWindow.timeFormat(Convert.ToDouble(dr[7]));
                                string driverS1Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[8]));
                                string driverS2Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[9]));
                                string driverS3Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[10]));
                                // Column 5, the driver name stored with the lap, goes into
                                // friendSession, while friendName holds the friend's account name.
                                string friendDriverName = dr[5].ToString();
                                string driverCarName = dr[6].ToString();

                                FriendsLapTimesTrial.Add(
                                new RaceLapTimeFriends()
                                {
                                    friendName = userName,
                                    friendDate = date,
                                    friendLapTime = driverLapTime,
                                    friendS1 = driverS1Time,
                                    friendS2 = driverS2Time,
                                    friendS3 = driverS3Time,
                                    friendSession = friendDriverName,
                                    friendCar = driverCarName
                                }
                                );
                            }
                        }
                    }
                }

                // The user's row is sorted together with the friends' rows. Ordering compares the
                // formatted lap time strings character by character, so it follows lap duration
                // only while timeFormat gives text of the same layout, for example "1:29.500"
                // before "1:30.100".
                FriendsLapTimesTrialSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesTrial.OrderBy(x => x.friendLapTime).ToList());
                // Binding the new sorted collection is what updates the grid. From this point the
                // unsorted collection is no longer shown.
                MainWindow.windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrialSorted;

                stopwatch.Stop();

                //**************************  Ende Trial Time **************************************

                //**************************  Beginn Qualifying ***************************************
                if (FriendsLapTimesQualy.Count > 0)
                {
                    FriendsLapTimesQualy.Clear();
                }
                // Qualifying repeats the Time Trial steps. Only the session filter, the label and
                // the target grid differ.
                var (driverLap2, driverDate2, driverCar2, driverS1_2, driverS2_2, driverS3_2, driverName2) = MainWindow.LookupFastLap(trackId, 1); // 1=Qualifying 2=Race, 3=Time Trial.

                MainWindow.windowHallOfFame.lb_QualFast.Content = "Qualifying " + driverDate2 + " " + driverLap2 + " " + driverCar2;
                FriendsLapTimesQualy.Add(new RaceLapTimeFriends() { friendName = MainWindow.pDriversName, friendDate = driverDate2, friendLapTime = driverLap2, friendS1 = driverS1_2, friendS2 = driverS2_2, friendS3 = driverS3_2, friendSession = driverName2, friendCar = driverCar2 });

                Console.WriteLine("Anzahl Freunde: " + MainWindow.userIds.Count.ToString());
                for (int i = 0; i < MainWindow.userIds.Count; i++)
                {
                    Console.WriteLine(MainWindow.userIds[i]);
                    var userName = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                    Console.WriteLine("Getting Qualy data for " + userName);
                    // Laps from any of the four qualifying session names are merged into one list.
                    string query = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND (Session='Short Q' OR Session='Q1' OR Session='Q2' or Session='Q3');";
                    Console.WriteLine(query);
                    using (var cmd = new MySqlCommand(query, MainWindow.connection))
                    {
                        cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                        cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[trackId]);
                        Console.WriteLine("3: Reading");
                        using (MySqlDataReader dr = cmd.ExecuteReader())
                        {
                            Console.WriteLine("3: Reading_Execution");
                            while (dr.Read())
                            {
                                string date = MainWindow.convertDatum(dr[1].ToString());
                                string driverLapTime = MainWindow.timeFormat(Convert.ToDouble(dr[7]));
                                string driverS1Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[8]));
                                string driverS2Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[9]));
                                string driverS3Time = MainWindow.timeFormatS2(Convert.ToDouble(dr[10]));
                                string friendDriverName = dr[5].ToString();
                                string driverCarName = dr[6].ToString();

                                FriendsLapTimesQualy.Add(
                                new RaceLapTimeFriends()
                                {
                                    friendName = userName,
                                    friendDate = date,
                                    friendLapTime = driverLapTime,
                                    friendS1 = driverS1Time,
                                    friendS2 = driverS2Time,
                                    friendS3 = driverS3Time,
                                    friendSession = friendDriverName,
                                    friendCar = driverCarName
                                }
                                );
                            }
                        }
                    }
                }

                // The sorted copy is built the same way as for Time Trial, using the same string
                // comparison of lap times.
                FriendsLapTimesQualySorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesQualy.OrderBy(x => x.friendLapTime).ToList());
                MainWindow.windowHallOfFame.lst_friends.ItemsSource = FriendsLapTimesQualySorted;

                stopwatch.Stop();
                //**************************  Ende Qualifying *******************************************

                //**************************  Beginn RACE ***************************************
                if (FriendsLapTimesRace.Count > 0)
                {
                    FriendsLapTimesRace.Clear();
                }
                var (driverLap3, driverDate3, driverCar3, driverS1_3, driverS2_3, driverS3_3, driverName3) = MainWindow.LookupFastLap(trackId, 2); // 1=Qualifying 2=Race, 3=Time Trial.

                MainWindow.windowHallOfFame.lb_RaceFast.Content = "Race " + driverDate3 + " " + driverLap3 + " " + driverCar3;
                FriendsLapTimesRace.Add(new RaceLapTimeFriends() { friendName = MainWindow.pDriversName, friendDate = driverDate3, friendLapTime = driverLap3, friendS1 = driverS1_3, friendS2 = driverS2_3, friendS3 = driverS3_3, friendSession = driverName3, friendCar = driverCar3 });

                for (int i = 0; i < MainWindow.userIds.Count; i++)
                {
                    Console.WriteLine(MainWindow.userIds[i]);
                    var userName = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                    Console.WriteLine("Getting Race data for " + userName);
                    // Unlike the other two queries, this filter matches a single session name.
                    string query = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND session = 'Race';";
                    Console.WriteLine(query);
                    // Only the Race section checks the connection before each query and opens it
                    // again if it is closed.
                    if (MainWindow.connection.State != System.Data.ConnectionState.Open)
                    {
                        MainWindow.connection.Open();
                    }
                    using (var cmd = new MySqlCommand(query, MainWindow.connection))
                    {
                        cmd.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                        cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[trackId]);
                        Console.WriteLine("3: Reading");
                        using (MySqlDataReader dr = cmd.ExecuteReader())
                        {
                            Console.WriteLine("3: Reading_Execution");
                            while (dr.Read())
                            {
                                string date = MainWindow.convertDatum(dr[1].ToString());
                                string driverLapTime = MainWindow.timeFormat(Convert.ToDouble(dr[7]));
                                // Race sectors use timeFormatS, while the other two sections use
                                // timeFormatS2, so sector text in this grid can have a different
                                // format.
                                string driverS1Time = MainWindow.timeFormatS(Convert.ToDouble(dr[8]));
                                string driverS2Time = MainWindow.timeFormatS(Convert.ToDouble(dr[9]));
                                string driverS3Time = MainWindow.timeFormatS(Convert.ToDouble(dr[10]));
                                string friendDriverName = dr[5].ToString();
                                string driverCarName = dr[6].ToString();

                                FriendsLapTimesRace.Add(
                                new RaceLapTimeFriends()
                                {
                                    friendName = userName,
                                    friendDate = date,
                                    friendLapTime = driverLapTime,
                                    friendS1 = driverS1Time,
                                    friendS2 = driverS2Time,
                                    friendS3 = driverS3Time,
                                    friendSession = friendDriverName,
                                    friendCar = driverCarName
                                }
                                );
                            }
                        }
                    }
                }

                // The Race list is sorted and bound in the same way, which completes the refresh
                // before the connection is closed.
                FriendsLapTimesRaceSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesRace.OrderBy(x => x.friendLapTime).ToList());
                MainWindow.windowHallOfFame.lst_friends_race.ItemsSource = FriendsLapTimesRaceSorted;

                //**************************  Ende RACE *******************************************

                MainWindow.connection.Close();
            }
            catch
            {
                // Any failure lands here, not only a failed connect. The lists keep the rows added
                // so far, and sections that were not reached keep their previous binding.
                Console.WriteLine("Can't establish mysql for Hall of Fame connection.");
            }
            finally
            {
                // This also runs after the close inside try. Closing an already closed connection
                // does nothing, so the connection ends up closed on both paths.
                MainWindow.connection.Close();
            }

        }

    }
}
