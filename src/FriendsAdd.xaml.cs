/*
 * Lets the signed-in user send a friend request to another user by id, using the shared MySQL
 * connection held on MainWindow. The click handler runs three steps in order on that connection:
 * it checks that the target user exists, checks that no Friends row already links the two users,
 * and then inserts one. Closing the window only hides it, so the same instance stays alive and can
 * be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using MySql.Data.MySqlClient;
using System.Windows.Threading;
using System.Net.Http;
using Newtonsoft.Json;
using System.ComponentModel;

namespace TeamTelemetry_F1_2021
{
    public partial class FriendsAdd : Window
    {
        public FriendsAdd()
        {
            InitializeComponent();
        }

        
        private void Click_SendFriendRequest(object sender, RoutedEventArgs e)
        {
            try
            {
                // The connection is shared and opened only when needed, and it is left open
                // afterwards for other callers.
                if(MainWindow.connection.State != System.Data.ConnectionState.Open)
                {
                    MainWindow.connection.Open();
                }
                Console.WriteLine("Connected.");
                bool userexists = false;
                string checkUser = "SELECT * FROM User where userId = @userId;";
                using (MySqlCommand check = new MySqlCommand(checkUser, MainWindow.connection))
                {
                    check.Parameters.AddWithValue("@userId", FriendRequestUserId.Text);
                    using (MySqlDataReader reader = check.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Only an exact text match of the third column against the typed id
                            // counts, so padded or reformatted input reports "User unknown."
                            if( reader[2].ToString() == FriendRequestUserId.Text )
                            {
                                userexists = true;
                            }
                        }
                    }
                }

                if(userexists)
                {
                    bool relationshipexists = false;
                    // A pair may be stored with the current user in either column, so rows
                    // matching on either side are fetched and then checked against the typed id.
                    string checkRelationship = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";
                    using (MySqlCommand check2 = new MySqlCommand(checkRelationship, MainWindow.connection))
                    {
                        check2.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        using (MySqlDataReader reader = check2.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Columns 2 and 3 hold the two user ids; typed text that is not a
                                // valid unsigned number makes Convert.ToUInt64 throw, which ends
                                // in the catch below.
                                UInt64 UserId1 = Convert.ToUInt64(reader[2].ToString());
                                UInt64 UserId2 = Convert.ToUInt64(reader[3].ToString());
                                if ( Convert.ToUInt64(FriendRequestUserId.Text) == UserId1
                                  || Convert.ToUInt64(FriendRequestUserId.Text) == UserId2)
                                {
                                    relationshipexists = true;
                                }
                            }
                        }
                    }

                    if (!relationshipexists)
                    {
                        // The current user is always stored as first id and the target as second,
                        // with friendStatus '1' and the server's now() as the entry date.
                        string addFriend = "INSERT INTO Friends (dateEntered, " +
                        "userFirstId, userSecondId, friendStatus) VALUES (now()" +
                        ", @firstId, @secondId, '1');";
                        Console.WriteLine(addFriend);
                        MySqlCommand insert = new MySqlCommand(addFriend, MainWindow.connection);
                        insert.Parameters.AddWithValue("@firstId", MainWindow.ttId.ToString());
                        insert.Parameters.AddWithValue("@secondId", FriendRequestUserId.Text);
                        insert.ExecuteNonQuery();
                        MessageBox.Show("User added. Press Refresh to update list.");
                    }
                    else
                    {
                        MessageBox.Show("There is already a relationship.");
                    }
                    // Close runs only once the target user exists; after "User unknown." the
                    // window stays open so the id can be corrected.
                    Close();
                }
                else
                {
                    MessageBox.Show("User unknown.");
                }
            }
            catch
            {
                // Any failure while connecting, querying, converting or inserting lands here, and
                // the exception details are dropped.
                Console.WriteLine("Can't add data to friendlist");
                MessageBox.Show("Can't add data to friendlist");
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding the window keeps this instance reusable instead of
            // disposing it.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }
    }
}
