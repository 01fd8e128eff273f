using System;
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
            string server = Environment.GetEnvironmentVariable("TT_TEST_MYSQL");
            if (string.IsNullOrEmpty(server))
            {
                Assert.True(Environment.GetEnvironmentVariable("CI") != "true", "CI runs this test against the server .ci/run starts");
                return;
            }
            using var conn = new MySqlConnection(server);
            conn.Open();
            Exec(conn, "DROP DATABASE IF EXISTS teamtelemetry;");
            foreach (string statement in File.ReadAllText(Path.Combine(SourceText.Root(), "sql", "teamtelemetry_service.sql")).Split(';'))
            {
                if (statement.Trim().Length > 0) Exec(conn, statement);
            }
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
            using (var r = Reader(conn, SourceText.StringAfter("Friends.xaml.cs", "string query ="), ("@ttId", "8")))
            {
                Assert.True(r.Read());
                Assert.Equal(7UL, Convert.ToUInt64(r[2].ToString()));
                Assert.Equal(8UL, Convert.ToUInt64(r[3].ToString()));
                Assert.Equal(1, Convert.ToInt32(r[4].ToString()));
            }
            // Hall of fame: [1] date, [6] car, [7] lap, [8]-[10] sectors.
            using (var r = Reader(conn, SourceText.StringAfter("HallOfFame.xaml.cs", "string query ="), ("@userId", "7"), ("@track", "Monza")))
            {
                Assert.True(r.Read());
                Assert.Equal("20211214", r[1].ToString());
                Assert.Equal("Car A", r[6].ToString());
                Assert.Equal(81.5, Convert.ToDouble(r[7]));
                Assert.Equal(28.2, Convert.ToDouble(r[10]));
            }
            // A published multiplayer name, read back as Button_UpdateMulti and GetMultiplayerNames do: [4] id, [5] abbreviation, [6] name.
            Reader(conn, SourceText.StringAfter("MainWindow_Udp2021.cs", "MySqlCommand publishCommand = new MySqlCommand("), ("@session", "123"),
                ("@racenumber", "33"), ("@nation", "5"), ("@driverID", "120"), ("@driverAbrv", "MAX"), ("@driverName", "Max")).Close();
            using (var r = Reader(conn, SourceText.StringAfter("Preferences.xaml.cs", "string SQL_string ="), ("@session", "123")))
            {
                Assert.True(r.Read());
                Assert.Equal(120, Convert.ToInt16(r[4]));
                Assert.Equal("MAX", r[5].ToString());
                Assert.Equal("Max", r[6].ToString());
            }
        }

        private static void Exec(MySqlConnection conn, string sql)
        {
            using var cmd = new MySqlCommand(sql, conn);
            cmd.ExecuteNonQuery();
        }

        private static MySqlDataReader Reader(MySqlConnection conn, string sql, params (string, string)[] parameters)
        {
            var cmd = new MySqlCommand(sql, conn);
            foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value);
            return cmd.ExecuteReader();
        }
    }
}
