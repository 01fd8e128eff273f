/*
 * Groups one Race with a list of Driver objects; both stay null until set.
 */
using System.Collections.Generic;

namespace TeamTelemetry_F1_2021
{
    class TelemetryRaceDriversViewModel
    {
        public Race Race { get; set; }
        public List<Driver> Drivers { get; set; }
    }
}
