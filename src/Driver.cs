namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// One entry of the rival selection list: car index and shown name (bound by DisplayMemberPath/SelectedValuePath).
    /// </summary>
    public class Driver
    {
        public int Idx { get; set; }
        public string Name { get; set; }
    }
}
