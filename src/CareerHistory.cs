namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// One row of the career history grid (TabWindow.LstCareerHistory), read from the Career table.
    /// Id is the row's Date column value, the key the delete menu uses.
    /// </summary>
    public class CareerHistory
    {
        public long Id { get; set; }
        public string Date { get; set; }
        public long SeasonId { get; set; }
        public long WeekEndId { get; set; }
        public long SessionId { get; set; }
        public string SessionType { get; set; }
        public string Track { get; set; }
        public int Pos { get; set; }
        public string DriverGridPos { get; set; }
        public string Car { get; set; }
        public string DriverBestLapTime { get; set; }
        public int DriverNumPenalty { get; set; }
        public int DriverPenaltyTime { get; set; }
        public int DriverNumPitStops { get; set; }
        public int DriverPoints { get; set; }
        public string DriverStatus { get; set; }
        public double TyreWearSoft { get; set; }
        public double TyreWearMedium { get; set; }
        public double TyreWearHard { get; set; }
    }
}
