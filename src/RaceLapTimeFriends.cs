/*
 * Holds one lap-time entry for a friend, with name, date, lap and sector times, session and car
 * all stored as strings.
 */
namespace TeamTelemetry_F1_2021
{
    public class RaceLapTimeFriends
    {
        public string friendName { get; set; }
        public string friendDate { get; set; }
        public string friendLapTime { get; set; }
        public string friendS1 { get; set; }
        public string friendS2 { get; set; }
        public string friendS3 { get; set; }
        public string friendSession { get; set; }
        public string friendCar{ get; set; }
    }
}
