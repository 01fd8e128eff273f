/*
 * Plain data record for a track: numeric ID, name, float length, image string, game and country.
 */
namespace TeamTelemetry_F1_2021
{
    class Track
    {
        public int TrackID { get; set; }
        public string Name { get; set; }
        public float TrackLength { get; set; }
        public string Image { get; set; }
        public string Game { get; set; }
        public string Country { get; set; }
    }
}
