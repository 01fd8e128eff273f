/*
 * Holds one driver's top speed twice, as a string and a float, with nothing keeping them
 * consistent.
 */
namespace TeamTelemetry_F1_2021
{

    public class TopSpeed
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string topSpeed { get; set; }
        public float topSpeedSort { get; set; }
    }
}
