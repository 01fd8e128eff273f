/*
 * Checks that the program's lap table, the insert that writes a lap and the queries that read laps
 * back agree on column positions. The first test runs SQL taken from the program's source on an
 * in-memory SQLite database and reads the row by the indices the readers use. The second compiles
 * LookupFastLap with its format helpers and runs it against a temporary database file, then
 * against a path that cannot be opened.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The lap table `database`: created by Datenbank_Laden, written by messungStoppen, read by LookupFastLap and the fuel average.
    public class LapDatabaseTests
    {
        [Fact]
        public void StoredLapIsReadBackByTheReadersColumns()
        {
            // An in-memory SQLite database exists only while this connection is open, so nothing
            // is written to disk.
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = SourceText.StringAfter("MainWindow.Methods.cs", "DatabaseTableSql =");
            cmd.ExecuteNonQuery();

            // The program's insert statement; the arrays below bind its 28 parameters by position.
            cmd.CommandText = SourceText.StringAfter("MainWindow.Methods.cs", "cmd.CommandText = DatabaseTableSql;");
            // values[i] belongs to names[i]. When the row is read back, parameter i sits in column
            // i + 1: @lap_time (index 5, 81.5) is read as column 6, and @fuel_lap (index 25, 1.6)
            // as column 26. The insert writes nothing to column 0.
            object[] values = { "202112141530", "42", "Monza", "Time Trial", "Max", 81.5, 26.1, 27.2, 28.2, 3, "Clear", 30, 22, 2,
                "Car A", "Team A", "Soft", 4.5, 330.0, 2.1, 60.0, 3.0, 1, 40.0, 100.0, 1.6, "", "" };
            string[] names = { "@date", "@session_id", "@track", "@session", "@driver", "@lap_time", "@s1", "@s2", "@s3", "@lap", "@weather",
                "@track_temp", "@air_temp", "@tyre_age", "@car", "@team", "@tyre", "@tyre_wear", "@top_speed", "@ers", "@full_load", "@coasting",
                "@fuel_mix", "@fuel_tank", "@fuel_load", "@fuel_lap", "@setup", "@file" };
            // The loop relies on both arrays having the same length.
            for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i], values[i]);
            cmd.ExecuteNonQuery();

            // LookupFastLap (time trial): 6 lap, 15 car, 7-9 sectors, 5 driver, 1 date.
            cmd.Parameters.Clear();
            // The query that follows the session == 3 branch, which the comment above ties to time
            // trial; only @track is bound.
            cmd.CommandText = SourceText.StringAfter("MainWindow.Helpers.cs", "else if (session == 3)");
            cmd.Parameters.AddWithValue("@track", "Monza");
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(81.5, reader.GetDouble(6));
                Assert.Equal("Car A", reader.GetString(15));
                Assert.Equal(27.2, reader.GetDouble(8));
                Assert.Equal("Max", reader.GetString(5));
                // The stored date "202112141530" has 12 characters, so column 1 holds the whole
                // date string.
                Assert.Equal(12, reader.GetString(1).Length);
            }

            // UpdateText's fuel average reads column 26 of the race laps.
            cmd.CommandText = "UPDATE database SET Session = 'Race';";
            // The row is now a 'Race' lap, so the fuel-average query, which reads race laps, can
            // find it.
            cmd.ExecuteNonQuery();
            cmd.CommandText = SourceText.StringAfter("MainWindow.UpdateText.cs", "sqlite_cmd.CommandText =");
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(1.6, reader.GetDouble(26));
            }
        }

        // LookupFastLap, the personal best of a track and session kind (tab window, hall of fame), as the program compiles it.
        [Fact]
        public void LookupFastLapTakesTheFastestLapClosesTheFileAndInventsNoLap()
        {
            // LookupFastLap plus the static fields it refers to; mTrack maps track id 11 to
            // "Monza", the track of the rows inserted below.
            string members = SourceMethod.Cut("MainWindow.Helpers.cs", "LookupFastLap") + @"
                static SQLiteConnection sqlite_conn;
                static SQLiteCommand sqlite_cmd;
                static SQLiteDataReader sqlite_datareader;
                static string pathDatabaseFile;
                static Dictionary<int, string> mTrack = new Dictionary<int, string> { { 11, ""Monza"" } };
                static void SimpleDebugText(string text) { }";
            // The formatting helpers are compiled in as well, so the lookup's calls to them
            // resolve.
            foreach (string format in new[] { "NoTime", "MinSec", "SecOrMinSec", "timeFormat", "timeFormatS2" })
            {
                members += SourceMethod.Cut("MainWindow.Format.cs", format);
            }
            var main = SourceMethod.Compile(members, "System", "System.Linq", "System.Collections.Generic", "System.Data.SQLite");
            // A fresh Guid in the file name keeps repeated or parallel runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "tt_laps_" + Guid.NewGuid().ToString("N") + ".db");
            // The using block closes this connection before LookupFastLap opens the same file.
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using var cmd = new SQLiteCommand(SourceText.StringAfter("MainWindow.Methods.cs", "DatabaseTableSql ="), conn);
                cmd.ExecuteNonQuery();
                // Two Monza time-trial laps: 82.25 in Car B and 81.5 in Car A, stored with date
                // 202112141540.
                cmd.CommandText = "INSERT INTO database (Date, Track, Session, Driver, LapTime, S1, S2, S3, Car) VALUES " +
                    "('202112141530', 'Monza', 'Time Trial', 'Max', 82.25, 26.5, 27.5, 28.25, 'Car B'), ('202112141540', 'Monza', 'Time Trial', 'Max', 81.5, 26.1, 27.2, 28.2, 'Car A');";
                cmd.ExecuteNonQuery();
            }

            main["pathDatabaseFile"] = file;
            // Track 11 and session kind 3. From the seven returned strings, the first three are
            // checked: 81.5 seconds is shown as "1:21.500" (decimal separator from the current
            // culture), the date as "14.12.2021" and the car as "Car A".
            var best = ((string, string, string, string, string, string, string))main.Call("LookupFastLap", 11, 3);
            Assert.Equal(("1:" + (21.5).ToString("00.000"), "14.12.2021", "Car A"), (best.Item1, best.Item2, best.Item3));
            // The lookup is expected to leave its connection closed, which also lets the temporary
            // file be deleted.
            Assert.Equal(ConnectionState.Closed, ((SQLiteConnection)main["sqlite_conn"]).State);
            File.Delete(file);

            // A database that cannot be opened yields no lap rather than a made-up one.
            main["pathDatabaseFile"] = Path.Combine(file, "missing", "none.db");
            // The path now lies inside the deleted file's name, a folder that does not exist, so
            // opening fails and all three returned items are expected to be empty.
            var none = ((string, string, string, string, string, string, string))main.Call("LookupFastLap", 11, 3);
            Assert.Equal(("", "", ""), (none.Item1, none.Item2, none.Item3));
        }
    }
}
