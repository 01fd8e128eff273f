/*
 * Manages the current user's friend list in a WPF window, backed by a MySQL Friends table in which
 * each row links two user ids with a numeric status. FriendsRefresh reads every row naming
 * MainWindow.ttId and turns the stored status into text as seen from the current user, filling the
 * static friendsData collection that the list is bound to. The accept, block and best-friend
 * buttons act on lstbox_friends, which mirrors the selection in lst_friends. After accepting or
 * blocking, the list is only rebuilt when Refresh is pressed.
 */
using Microsoft.Expression.Shapes;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für Friends.xaml
    /// </summary>

    public class FinishValues
    {
        /// <summary>
        /// Holds, for each of sector 1, 2, 3, lap, theory lap and speed trap, a driver name, the
        /// value, and a background and text brush; the theory lap value is a string while the
        /// others are doubles.
        /// </summary>
        public string DriverNameS1 { get; set; }
        public double DriverS1 { get; set; }
        public SolidColorBrush DriverS1Color { get; set; }
        public SolidColorBrush DriverS1TextColor { get; set; }
        public string DriverNameS2 { get; set; }
        public double DriverS2 { get; set; }
        public SolidColorBrush DriverS2Color { get; set; }
        public SolidColorBrush DriverS2TextColor { get; set; }
        public string DriverNameS3 { get; set; }
        public double DriverS3 { get; set; }
        public SolidColorBrush DriverS3Color { get; set; }
        public SolidColorBrush DriverS3TextColor { get; set; }
        public string DriverNameLap { get; set; }
        public double DriverLap { get; set; }
        public SolidColorBrush DriverLapColor { get; set; }
        public SolidColorBrush DriverLapTextColor { get; set; }
        public string DriverNameTheoryLap { get; set; }
        public string DriverTheoryLap { get; set; }
        public SolidColorBrush DriverTheoryLapColor { get; set; }
        public SolidColorBrush DriverTheoryLapTextColor { get; set; }
        public string DriverNameSpeedTrap { get; set; }
        public double DriverSpeedTrap { get; set; }
        public SolidColorBrush DriverSpeedTrapColor { get; set; }
        public SolidColorBrush DriverSpeedTrapTextColor { get; set; }
    }

    public class FriendData
    {
        /// <summary>
        /// One row in the friend list; FriendId is the other user's id, never the current user's.
        /// </summary>
        public string FriendName { get; set; }
        public string FriendId { get; set; }
        public string FriendStatus { get; set; }
        /// <summary>
        /// Yellow for the best friend and black otherwise, as set by FriendsRefresh.
        /// </summary>
        public SolidColorBrush BestFriendColor { get; set; }
    }

    public partial class Friends : Window
    {
        public Friends()
        {
            InitializeComponent();

            // Add records to the collection.
            friendsData = new ObservableCollection<FriendData>()
            {
                new FriendData() { FriendName="Alex", FriendId="1234234", FriendStatus="born"},
            };

            lst_friends.ItemsSource = friendsData;
        }
        /// <summary>
        /// Static and shared with FriendsRefresh, which needs it to be assigned by the constructor
        /// first; before that, Clear would throw outside its try block.
        /// </summary>
        public static ObservableCollection<FriendData> friendsData;
        /// <summary>
        /// Created once and reused, so pressing Add again shows the same window.
        /// </summary>
        public static FriendsAdd windowFriendsAdd = new FriendsAdd();

        private void lst_friends_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Binding to the live SelectedItems collection makes the button handlers act on every
            // selected friend.
            lstbox_friends.ItemsSource = lst_friends.SelectedItems;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        private void Click_AddFriend(object sender, RoutedEventArgs e)
        {
            windowFriendsAdd.Show();
            windowFriendsAdd.Activate();
        }

        private void Click_AllowRequest(object sender, RoutedEventArgs e)
        {
            // Runs once for each selected friend, opening a separate connection and showing a
            // message each time.
            foreach (FriendData item in lstbox_friends.Items)
            {
                Console.WriteLine("Allow FriendData request, FriendData id: {0}", item.FriendId);
                string query = "SELECT * FROM Friends where userFirstId = '" + item.FriendId + "' AND userSecondId = '" + MainWindow.ttId.ToString() + "';";
                Console.WriteLine(query);
            
                try
                {
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(query);

                        // Only the row where the friend is first id and the current user is second
                        // is changed, which is the row FriendsRefresh shows as an incoming request
                        // (status 2); a request the current user sent is not matched. Status 3
                        // reads as "You are friends".
                        query = "UPDATE Friends SET friendStatus = '3' where userFirstId = @friendId AND userSecondId = @ttId;";
                        Console.WriteLine(query);
                    
                        MySqlCommand command = new MySqlCommand(query, connection);
                        command.Parameters.AddWithValue("@friendId", item.FriendId);
                        command.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        command.ExecuteNonQuery();

                        connection.Close();

                        MessageBox.Show("You're now friends. Press Refreh to update list.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                    MessageBox.Show("Can't establish mysql connection.");
                }
            }
        }

        private void Click_BlockUser(object sender, RoutedEventArgs e)
        {
            foreach (FriendData item in lstbox_friends.Items)
            {
                Console.WriteLine("Block User, user id: {0}", item.FriendId);
                string query = "SELECT * FROM Friends where userFirstId = '" + item.FriendId + "' AND userSecondId = '" + MainWindow.ttId.ToString() + "';";
                Console.WriteLine(query);

                try
                {
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(query);

                        // The pair may be stored with either user as first id: status 4 means the first id
                        // has blocked, 5 the second id.
                        query = "UPDATE Friends SET friendStatus = '5' where userFirstId = @friendId AND userSecondId = @ttId;";
                        Console.WriteLine(query);
                        MySqlCommand command = new MySqlCommand(query, connection);
                        command.Parameters.AddWithValue("@friendId", item.FriendId);
                        command.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        command.ExecuteNonQuery();

                        query = "UPDATE Friends SET friendStatus = '4' where userFirstId = @ttId AND userSecondId = @friendId;";
                        Console.WriteLine(query);
                        command = new MySqlCommand(query, connection);
                        command.Parameters.AddWithValue("@friendId", item.FriendId);
                        command.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        command.ExecuteNonQuery();

                        connection.Close();

                        MessageBox.Show("You've blocked the user.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                    MessageBox.Show("Can't establish mysql connection.");
                }
            }
        }

        private void Click_Refresh(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        public static void FriendsRefresh()
        {
            // Indexed by the status after it has been adjusted to the current user's view; a
            // stored value above 6 throws an IndexOutOfRangeException, which the catch below turns
            // into the connection message.
            string[] status = { "No status", "Friend's answer is pending", "Allow FriendData request", "You are friends", "You have blocked FriendData request", "Your request has been blocked", "Both blocked" };

            // Clearing first means that a failure leaves the list empty rather than stale.
            friendsData.Clear();

            string query = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";
            try
            {
                // Uses the connection shared through MainWindow, opened only if needed and closed
                // again after reading.
                if (MainWindow.connection.State != ConnectionState.Open)
                {
                    MainWindow.connection.Open();
                }
                Console.WriteLine("Connected.");
                Console.WriteLine(query);

                using (MySqlCommand command = new MySqlCommand(query, MainWindow.connection))
                {
                    command.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                    using (MySqlDataReader dataReader = command.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Columns are read by position: index 2 and 3 are the pair's ids, 4 is
                            // the status.
                            string firstIdText = dataReader[2].ToString();
                            ulong uiDriverIdFirst = Convert.ToUInt64(firstIdText);
                            string secondIdText = dataReader[3].ToString();
                            ulong uiDriverIdSecond = Convert.ToUInt64(secondIdText);
                            int iStatus = Convert.ToInt32(dataReader[4].ToString());

                            // True only for stored status 1, a request from first id to second;
                            // the sender sees 1 ("Friend's answer is pending") and the receiver
                            // sees 2 ("Allow FriendData request").
                            if (iStatus > 0 && iStatus < 2)
                            {
                                if (MainWindow.ttId == uiDriverIdFirst)
                                {
                                    iStatus = 1;
                                }
                                if (MainWindow.ttId == uiDriverIdSecond)
                                {
                                    iStatus = 2;
                                }
                            }

                            // Stored 4 (first id blocked) and 5 (second id blocked) read the other way round for the second id.
                            if ((iStatus == 4 || iStatus == 5) && MainWindow.ttId == uiDriverIdSecond)
                            {
                                // Swaps 4 and 5 for the second id: a stored 4 (first id blocked)
                                // gives 9 - 4 = 5, "Your request has been blocked", and a stored 5
                                // gives 4, "You have blocked FriendData request".
                                iStatus = 9 - iStatus;
                            }

                            string sTTId = "";
                            string sName = "";
                            // The name and id shown are always taken from the other side of the
                            // pair.
                            if (MainWindow.ttId == uiDriverIdFirst)
                            {
                                sName = MainWindow.getUserName(secondIdText);
                                sTTId = uiDriverIdSecond.ToString();
                            }
                            if (MainWindow.ttId == uiDriverIdSecond)
                            {
                                sName = MainWindow.getUserName(firstIdText);
                                sTTId = uiDriverIdFirst.ToString();
                            }
                            SolidColorBrush sLabelColor;
                            // Either id is compared, so the row is highlighted whichever side the
                            // best friend is stored on.
                            if (MainWindow.ttBestFriend == uiDriverIdFirst || MainWindow.ttBestFriend == uiDriverIdSecond)
                            {
                                sLabelColor = Brushes.Yellow;
                            }
                            else
                            {
                                sLabelColor = Brushes.Black;
                            }

                            friendsData.Add(new FriendData() { FriendName = sName, FriendId = sTTId, FriendStatus = status[iStatus], BestFriendColor = sLabelColor });
                        }
                    }
                }

                MainWindow.connection.Close();
            }
            catch
            {
                Console.WriteLine("Can't establish mysql connection.");
                MessageBox.Show("Can't establish mysql connection.");
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and hiding the window keeps this instance usable, so it can be
            // shown again.
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
            // Reloads the main window's user list, so changes made here are picked up there.
            MainWindow.userIds = MainWindow.GetUserList();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Does the same reload if the window does close.
            this.Visibility = Visibility.Collapsed;
            MainWindow.userIds = MainWindow.GetUserList();
        }

        private void Click_BestFriend(object sender, RoutedEventArgs e)
        {
            foreach (FriendData item in lstbox_friends.Items)
            {
                // The check relies on the exact text from the status array in FriendsRefresh, so
                // changing that text breaks this comparison.
                if (item.FriendStatus == "You are friends")
                {
                    // With several friends selected, the last one in the list becomes the best
                    // friend.
                    MainWindow.ttBestFriend = Convert.ToUInt64(item.FriendId);
                }
                else
                {
                    MessageBox.Show("Not possible. You've to be friends first.");
                }
            }
            // Rebuilds the list so that the yellow highlight moves to the new best friend.
            FriendsRefresh();
        }
    }
}
