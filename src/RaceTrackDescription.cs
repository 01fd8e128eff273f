namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// One text label of a track map (track settings file line "pos;text;align;x;y").
    /// </summary>
    public class RaceTrackDescription
    {
        public int descPos { get; set; }
        public string descText { get; set; }
        public string descAllignment { get; set; }
        public double descOffsetX { get; set; }
        public double descOffsetY { get; set; }
    }
}
