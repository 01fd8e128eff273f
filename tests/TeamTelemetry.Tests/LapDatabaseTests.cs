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
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            using var cmd = conn.CreateCommand();
            cmd.CommandText = SourceText.StringAfter("MainWindow.Methods.cs", "DatabaseTableSql =");
            cmd.ExecuteNonQuery();

            cmd.CommandText = SourceText.StringAfter("MainWindow.Methods.cs", "cmd.CommandText = DatabaseTableSql;");
            object[] values = { "202112141530", "42", "Monza", "Time Trial", "Max", 81.5, 26.1, 27.2, 28.2, 3, "Clear", 30, 22, 2,
                "Car A", "Team A", "Soft", 4.5, 330.0, 2.1, 60.0, 3.0, 1, 40.0, 100.0, 1.6, "", "" };
            string[] names = { "@date", "@session_id", "@track", "@session", "@driver", "@lap_time", "@s1", "@s2", "@s3", "@lap", "@weather",
                "@track_temp", "@air_temp", "@tyre_age", "@car", "@team", "@tyre", "@tyre_wear", "@top_speed", "@ers", "@full_load", "@coasting",
                "@fuel_mix", "@fuel_tank", "@fuel_load", "@fuel_lap", "@setup", "@file" };
            for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i], values[i]);
            cmd.ExecuteNonQuery();

            // LookupFastLap (time trial): 6 lap, 15 car, 7-9 sectors, 5 driver, 1 date.
            cmd.Parameters.Clear();
            cmd.CommandText = SourceText.StringAfter("MainWindow.3.xaml.cs", "else if (session == 3)");
            cmd.Parameters.AddWithValue("@track", "Monza");
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(81.5, reader.GetDouble(6));
                Assert.Equal("Car A", reader.GetString(15));
                Assert.Equal(27.2, reader.GetDouble(8));
                Assert.Equal("Max", reader.GetString(5));
                Assert.Equal(12, reader.GetString(1).Length);
            }

            // UpdateText's fuel average reads column 26 of the race laps.
            cmd.CommandText = "UPDATE database SET Session = 'Race';";
            cmd.ExecuteNonQuery();
            cmd.CommandText = SourceText.StringAfter("MainWindow.2.xaml.cs", "sqlite_cmd.CommandText =");
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(1.6, reader.GetDouble(26));
            }
        }
    }
}
