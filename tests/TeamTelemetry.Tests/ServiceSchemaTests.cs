/*
 * Loads the service schema script into a freshly dropped teamtelemetry database and runs the
 * program's own SQL against it, checking the column indices the program reads. Each test gets its
 * own fresh schema, so neither test sees the other's rows. Without TT_TEST_MYSQL, both tests
 * return early outside CI and fail inside it. The first test writes and reads through the
 * program's statements; the second compiles LookupFriendFastLap, FriendsRefresh and
 * Click_BlockUser and drives them as two signed-in users.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MySql.Data.MySqlClient;
using Xunit;

namespace TeamTelemetry.Tests
{
    // sql/teamtelemetry_service.sql against the program's own statements, which read the service's tables by column index.
    // Needs a MySQL/MariaDB server: .ci/run starts one and names it in TT_TEST_MYSQL.
    public class ServiceSchemaTests
    {
        [Fact]
        public void ProgramStatementsReadTheSchemaColumnsTheyExpect()
        {
            // A null connection means no server is named; the test then ends early and passes.
            using var conn = FreshSchema();
            if (conn == null)
            {
                return;
            }
            // User 7, named Max, and one Monza time-trial lap for user 7: the data the reads below
            // expect.
            Exec(conn, "INSERT INTO User (dateEntered, userId, userName) VALUES (now(), 7, 'Max');");
            Exec(conn, "INSERT INTO Laptimes (date, userId, track, Session, driverName, car, lapTime, S1, S2, S3) VALUES ('20211214', 7, 'Monza', 'Time Trial', 'Max', 'Car A', 81.5, 26.1, 27.2, 28.2);");

            // FriendsAdd / getUserName: [2] id, [4] name.
            using (var r = Reader(conn, SourceText.StringAfter("FriendsAdd.xaml.cs", "string checkUser ="), ("@userId", "7")))
            {
                Assert.True(r.Read());
                Assert.Equal("7", r[2].ToString());
                Assert.Equal("Max", r[4].ToString());
            }
            // FriendsAdd's request, then the Friends list: [2] first id, [3] second id, [4] status.
            Reader(conn, SourceText.StringAfter("FriendsAdd.xaml.cs", "string addFriend ="), ("@firstId", "7"), ("@secondId", "8")).Close();
            // The friends list read from user 8's side: the request just sent from 7 to 8 is
            // expected to be stored with status 1.
            using (var r = Reader(conn, SourceText.StringAfter("Friends.xaml.cs", "friendsData.Clear();"), ("@ttId", "8")))
            {
                Assert.True(r.Read());
                // Converting through text accepts whichever integer type the column uses.
                Assert.Equal(7UL, Convert.ToUInt64(r[2].ToString()));
                Assert.Equal(8UL, Convert.ToUInt64(r[3].ToString()));
                Assert.Equal(1, Convert.ToInt32(r[4].ToString()));
            }
            // Hall of fame: [1] date, [6] car, [7] lap, [8]-[10] sectors.
            using (var r = Reader(conn, SourceText.StringAfter("HallOfFame.xaml.cs", "string query ="), ("@userId", "7"), ("@track", "Monza")))
            {
                Assert.True(r.Read());
                // The date comes back exactly as it was inserted.
                Assert.Equal("20211214", r[1].ToString());
                Assert.Equal("Car A", r[6].ToString());
                Assert.Equal(81.5, Convert.ToDouble(r[7]));
                Assert.Equal(28.2, Convert.ToDouble(r[10]));
            }
            // A published multiplayer name, read back as Button_UpdateMulti and GetMultiplayerNames do: [4] id, [5] abbreviation, [6] name.
            Reader(conn, SourceText.StringAfter("MainWindow_Udp2021.cs", "MySqlCommand publishCommand = new MySqlCommand("), ("@session", "123"),
                ("@racenumber", "33"), ("@nation", "5"), ("@driverID", "120"), ("@driverAbrv", "MAX"), ("@driverName", "Max")).Close();
            // Preferences' read of the names published for session 123: driver id 120,
            // abbreviation "MAX" and name "Max" are expected at indices 4 to 6.
            using (var r = Reader(conn, SourceText.StringAfter("Preferences.xaml.cs", "string SQL_string ="), ("@session", "123")))
            {
                Assert.True(r.Read());
                Assert.Equal(120, Convert.ToInt16(r[4]));
                Assert.Equal("MAX", r[5].ToString());
                Assert.Equal("Max", r[6].ToString());
            }
        }

        // The friend's best lap (tab window) and the block of a friend (Friends window), through the program's own methods.
        [Fact]
        public void FriendsFastestLapAndBlockingAsEachSideSeesIt()
        {
            using var conn = FreshSchema();
            if (conn == null)
            {
                return;
            }
            // Two race laps by user 8 at Monza; the faster one, 81.5 in Car A on 20211214, is
            // expected.
            Exec(conn, "INSERT INTO Laptimes (date, userId, track, Session, driverName, car, lapTime, S1, S2, S3) VALUES " +
                "('20211214', 8, 'Monza', 'Race', 'Kim', 'Car A', 81.5, 26.1, 27.2, 28.2), ('20211215', 8, 'Monza', 'Race', 'Kim', 'Car B', 82.5, 26.5, 27.5, 28.5);");
            // A friendship row from user 7 to user 8 with status 3, in place before the block.
            Exec(conn, "INSERT INTO Friends (dateEntered, userFirstId, userSecondId, friendStatus) VALUES (now(), 7, 8, 3);");
            // SignIn sets the signed-in id and a connection on the shared MainWindow fields;
            // Select puts one entry in the list box so Click_BlockUser has a selection;
            // FirstStatus refreshes the list and returns the status of its first entry.
            string members = SourceMethod.Cut("MainWindow.Helpers.cs", "LookupFriendFastLap") + SourceMethod.Cut("Friends.xaml.cs", "FriendsRefresh") +
                SourceMethod.Cut("Friends.xaml.cs", "Click_BlockUser") + @"
                static string connString;
                static ulong ttBestFriend = 8;
                static Dictionary<int, string> mTrack = new Dictionary<int, string> { { 11, ""Monza"" } };
                static void SimpleDebugText(string text) { }
                static string timeFormat(double s) { return s.ToString(); }
                static string timeFormatS(double s) { return s.ToString(); }
                public class SolidColorBrush { }
                public static class Brushes { public static SolidColorBrush Yellow = new SolidColorBrush(), Black = new SolidColorBrush(); }
                public class FriendData { public string FriendName { get; set; } public string FriendId { get; set; } public string FriendStatus { get; set; } public SolidColorBrush BestFriendColor { get; set; } }
                public class ListBox { public List<FriendData> Items = new List<FriendData>(); }
                public static class MessageBox { public static void Show(string text) { } }
                public class RoutedEventArgs { }
                public static class MainWindow { public static ulong ttId, ttBestFriend; public static string connString; public static MySqlConnection connection; public static string getUserName(string id) { return id; } }
                public static ObservableCollection<FriendData> friendsData = new ObservableCollection<FriendData>();
                ListBox lstbox_friends = new ListBox();
                void SignIn(ulong id) { MainWindow.ttId = id; MainWindow.connString = connString; MainWindow.connection = new MySqlConnection(connString); }
                void Select(string friendId) { lstbox_friends.Items.Add(new FriendData { FriendId = friendId }); }
                string FirstStatus() { FriendsRefresh(); return friendsData[0].FriendStatus; }";
            var program = SourceMethod.Compile(members, "System", "System.Collections.Generic", "System.Collections.ObjectModel", "System.Data", "MySql.Data.MySqlClient");
            // Adding Database=teamtelemetry to the server's connection string selects the schema
            // FreshSchema loaded.
            program["connString"] = Environment.GetEnvironmentVariable("TT_TEST_MYSQL") + ";Database=teamtelemetry";

            // Track 11 maps to "Monza" through mTrack. timeFormat here is s.ToString(), so the lap
            // time is expected as 81.5.ToString(), with the date "14.12.2021" and the car "Car A".
            var lap = ((string, string, string, string, string, string, string))program.Call("LookupFriendFastLap", 11, 2);
            Assert.Equal((81.5.ToString(), "14.12.2021", "Car A"), (lap.Item1, lap.Item2, lap.Item3));

            // Driver 8 blocks driver 7, who sent the request: each side reads its own status.
            program.Call("SignIn", 8UL);
            program.Call("Select", "7");
            program.Call("Click_BlockUser", null, null);
            var seen = new List<object> { program.Call("FirstStatus") };
            program.Call("SignIn", 7UL);
            seen.Add(program.Call("FirstStatus"));
            Assert.Equal(new List<object> { "You have blocked FriendData request", "Your request has been blocked" }, seen);
        }

        // A connection to an empty service schema loaded from sql/teamtelemetry_service.sql; null where no server is named.
        private static MySqlConnection FreshSchema()
        {
            string server = Environment.GetEnvironmentVariable("TT_TEST_MYSQL");
            if (string.IsNullOrEmpty(server))
            {
                // With CI set to "true" a missing server fails the test, so a CI run cannot pass
                // without doing anything.
                Assert.True(Environment.GetEnvironmentVariable("CI") != "true", "CI runs this test against the server .ci/run starts");
                return null;
            }
            var conn = new MySqlConnection(server);
            conn.Open();
            // Dropping the database first means each call starts from an empty schema, even if an
            // earlier run left rows behind.
            Exec(conn, "DROP DATABASE IF EXISTS teamtelemetry;");
            // The script is split on ';' and run one statement at a time; empty pieces, such as
            // the text after the last ';', are skipped.
            foreach (string statement in File.ReadAllText(Path.Combine(SourceText.Root(), "sql", "teamtelemetry_service.sql")).Split(';'))
            {
                if (statement.Trim().Length > 0) Exec(conn, statement);
            }
            return conn;
        }

        private static void Exec(MySqlConnection conn, string sql)
        {
            using var cmd = new MySqlCommand(sql, conn);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns an open reader, and the caller must close it. MySQL allows only one open reader
        /// per connection, so statements run only for their effect are closed at once before the
        /// next command.
        /// </summary>
        private static MySqlDataReader Reader(MySqlConnection conn, string sql, params (string, string)[] parameters)
        {
            var cmd = new MySqlCommand(sql, conn);
            // Every value is bound as a string, and the server converts it to the column's type.
            foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value);
            return cmd.ExecuteReader();
        }
    }
}
