/*
 * Plain data holder for one race of a league, with no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Internal by default, since no access modifier is given.
    /// </summary>
    class Race
    {
        public int LeagueID { get; set; }
        public int ID { get; set; }
        public int TrackID { get; set; }
        public Track RaceTrack { get; set; }
        public string Comments{ get; set; }
        /// <summary>
        /// Drivers and Screenshots stay null until assigned, because no initializer creates the
        /// lists.
        /// </summary>
        public List<Driver> Drivers { get; set; }
        public string LeagueName { get; set; }
        public string TimeZone { get; set; }
        public bool EditPoints { get; set; }
        public string RaceKey { get; set; }
        /// <summary>
        /// DateTime carries no zone of its own, so TimeZone is kept as a separate string.
        /// </summary>
        public DateTime Date { get; set; }
        public string VideoLink { get; set; }
        public List<string> Screenshots { get; set; }
    }
}
