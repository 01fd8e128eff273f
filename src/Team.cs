/*
 * Plain data record for a team: league ID, own ID, name, colour string and active flag.
 */
namespace TeamTelemetry_F1_2021
{
    public class Team
    {
        
        public int LeagueId { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public bool Active { get; set; }

    }
}
