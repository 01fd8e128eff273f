/*
 * Plain data classes with no behaviour: JsonExport groups one JsonSessionInfo with a list of
 * Json_Driver entries, and each entry holds one driver's result fields and car setup values.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace TeamTelemetry_F1_2021
{
    internal class JsonExport
    {
        public JsonSessionInfo SessionInfo { get; set; }
        /// <summary>
        /// This list stays null until it is assigned, so a consumer must create it before adding
        /// drivers.
        /// </summary>
        public List<Json_Driver> Driver { get; set; }
    }

    /// <summary>
    /// FastestLap, Gap and Penalties are strings, so they carry text that is already formatted
    /// rather than numbers. The setup values declared as byte can only hold 0 to 255.
    /// </summary>
    internal class Json_Driver
    {
        public string DriverName { get; set; }
        public int DriverID { get; set; }
        public int TeamID { get; set; }
        public int RacePosition { get; set; }
        public string Penalties { get; set; }
        public int Points { get; set; }
        public string RaceStatus { get; set; }
        public string FastestLap { get; set; }
        public int RaceID { get; set; }
        public int RaceStops { get; set; }
        public string Gap { get; set; }
        public byte FrontWing { get; set; }
        public byte RearWing { get; set; }
        public byte OnThrottle { get; set; }
        public byte OffThrottle { get; set; }
        public float FrontCamber { get; set; }
        public float RearCamber { get; set; }
        public float FrontToe { get; set; }
        public float RearToe { get; set; }
        public byte FrontSuspension { get; set; }
        public byte RearSuspension { get; set; }
        public byte FrontAntiRollBar { get; set; }
        public byte RearAntiRollBar { get; set; }
        public byte FrontSuspensionHeight { get; set; }
        public byte RearSuspensionHeight { get; set; }
        public byte BrakePressure { get; set; }
        public byte BrakeBias { get; set; }
        public float RearLeftTyrePressure { get; set; }
        public float RearRightTyrePressure { get; set; }
        public float FrontLeftTyrePressure { get; set; }
        public float FrontRightTyrePressure { get; set; }
        public byte Ballast { get; set; }
        public float FuelLoad { get; set; }
    }

    internal class JsonSessionInfo
    {
        public string Track { get; set; }
        /// <summary>
        /// The track is stored as text, while the temperature is a whole number.
        /// </summary>
        public int TrackTemperature { get; set; }
    }
}
