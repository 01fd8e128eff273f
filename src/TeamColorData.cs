/*
 * Maps a team ID and name to a colour kept as a string.
 */
namespace TeamTelemetry_F1_2021
{
    public class TeamColorData
    {
        public int ID { get; set; }
        public string TeamColor { get; set; }
        public string Name { get; set; }
    }

}
