/*
 * Decodes one received game telemetry UDP datagram according to its packet id and folds it into
 * the window's shared state: per-car arrays, lap and sector history, best-time records, pit and
 * overtake counters, radio-message lines, and trigger flags that the display code reads. Each
 * packet id from 0 to 11 has its own block, and most blocks walk the cars with a fixed record
 * stride. When udp_copy_active2Fanalab is set, several fields are also re-encoded into sendBytes
 * at positions of a second layout. The blocks rely on values other packet types left behind: lap
 * data reads stored telemetry, status and damage values, and the classification summary reads
 * averages built lap by lap. Every call ends by updating counters, optional overlay text files and
 * a JSON export, and throttled UpdateText calls.
 */
using LiveCharts;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handles one datagram. m_packetId, m_playerCarIndex, m_sessionTime and m_sessionUID are
        /// read here but never assigned, so they must already hold this datagram's values on entry.
        /// Blocks are not exclusive in form, but each tests a different id, so only one packet
        /// block runs per call; the counter, export and display section after the blocks runs for
        /// every packet type.
        /// </summary>
        private void Udp2021(byte[] receiveBytesUdp2021)
        {
            // Motion
            if (m_packetId == 0)
            {
                // Motion data begins at byte 24. offset is a per-car displacement added to fixed
                // field positions inside the record, so car 0 reads world X at 24, car 1 at 84 and
                // car 2 at 144.
                offset = 0;
                for (int car = 0; car < CARS; car++)
                {
                    // Within the 60-byte car record, positions, velocities, g-forces and the three
                    // angles are 4-byte floats. The two direction vectors are 2-byte signed
                    // integers at +48 to +58, so their reads use ToInt16 and their forwarded
                    // copies use length 2.
                    m_car_data0[car].m_worldPositionX = BitConverter.ToSingle(receiveBytesUdp2021, offset + 24);
                    m_car_data0[car].m_worldPositionY = BitConverter.ToSingle(receiveBytesUdp2021, offset + 28);
                    m_car_data0[car].m_worldPositionZ = BitConverter.ToSingle(receiveBytesUdp2021, offset + 32);
                    m_car_data0[car].m_worldVelocityX = BitConverter.ToSingle(receiveBytesUdp2021, offset + 36);
                    m_car_data0[car].m_worldVelocityY = BitConverter.ToSingle(receiveBytesUdp2021, offset + 40);
                    m_car_data0[car].m_worldVelocityZ = BitConverter.ToSingle(receiveBytesUdp2021, offset + 44);
                    m_car_data0[car].m_worldForwardDirX = BitConverter.ToInt16(receiveBytesUdp2021, offset + 48);
                    m_car_data0[car].m_worldForwardDirY = BitConverter.ToInt16(receiveBytesUdp2021, offset + 50);
                    m_car_data0[car].m_worldForwardDirZ = BitConverter.ToInt16(receiveBytesUdp2021, offset + 52);
                    m_car_data0[car].m_worldRightDirX = BitConverter.ToInt16(receiveBytesUdp2021, offset + 54);
                    m_car_data0[car].m_worldRightDirY = BitConverter.ToInt16(receiveBytesUdp2021, offset + 56);
                    m_car_data0[car].m_worldRightDirZ = BitConverter.ToInt16(receiveBytesUdp2021, offset + 58);
                    m_car_data0[car].m_gForceLateral = BitConverter.ToSingle(receiveBytesUdp2021, offset + 60);
                    m_car_data0[car].m_gForceLongitudinal = BitConverter.ToSingle(receiveBytesUdp2021, offset + 64);
                    m_car_data0[car].m_gForceVertical = BitConverter.ToSingle(receiveBytesUdp2021, offset + 68);
                    m_car_data0[car].m_yaw = BitConverter.ToSingle(receiveBytesUdp2021, offset + 72);
                    m_car_data0[car].m_pitch = BitConverter.ToSingle(receiveBytesUdp2021, offset + 76);
                    m_car_data0[car].m_roll = BitConverter.ToSingle(receiveBytesUdp2021, offset + 80);
                    // With forwarding on, each decoded value is written back into sendBytes at
                    // exactly the position it was read from, so the forwarded motion layout
                    // matches the incoming one byte for byte.
                    if (udp_copy_active2Fanalab)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldPositionX), 0, sendBytes, offset + 24, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldPositionY), 0, sendBytes, offset + 28, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldPositionZ), 0, sendBytes, offset + 32, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldVelocityX), 0, sendBytes, offset + 36, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldVelocityY), 0, sendBytes, offset + 40, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldVelocityZ), 0, sendBytes, offset + 44, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldForwardDirX), 0, sendBytes, offset + 48, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldForwardDirY), 0, sendBytes, offset + 50, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldForwardDirZ), 0, sendBytes, offset + 52, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldRightDirX), 0, sendBytes, offset + 54, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldRightDirY), 0, sendBytes, offset + 56, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_worldRightDirZ), 0, sendBytes, offset + 58, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_gForceLateral), 0, sendBytes, offset + 60, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_gForceLongitudinal), 0, sendBytes, offset + 64, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_gForceVertical), 0, sendBytes, offset + 68, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_yaw), 0, sendBytes, offset + 72, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_pitch), 0, sendBytes, offset + 76, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data0[car].m_roll), 0, sendBytes, offset + 80, 4);
                    }
                    // m_car_x and m_car_z keep only the two horizontal world coordinates for the
                    // track map. Slot 23 is later overwritten in the lap-data block with a delayed
                    // copy of the player's own logged position.
                    m_car_x[car] = m_car_data0[car].m_worldPositionX;
                    m_car_z[car] = m_car_data0[car].m_worldPositionZ;
                    // Advances one 60-byte car record. After the loop the player-only fields
                    // follow at absolute positions from 1344; they are not read through offset.
                    offset += 60;
                }
                // Player-only motion fields at fixed positions. Each wheel group is four
                // consecutive floats numbered 1 to 4; the sample arrays filled in the lap-data
                // block map 1, 2, 3 and 4 to rear-left, rear-right, front-left and front-right.
                m_suspensionPosition1 = BitConverter.ToSingle(receiveBytesUdp2021, 1344);
                m_suspensionPosition2 = BitConverter.ToSingle(receiveBytesUdp2021, 1348);
                m_suspensionPosition3 = BitConverter.ToSingle(receiveBytesUdp2021, 1352);
                m_suspensionPosition4 = BitConverter.ToSingle(receiveBytesUdp2021, 1356);
                m_suspensionVelocity1 = BitConverter.ToSingle(receiveBytesUdp2021, 1360);
                m_suspensionVelocity2 = BitConverter.ToSingle(receiveBytesUdp2021, 1364);
                m_suspensionVelocity3 = BitConverter.ToSingle(receiveBytesUdp2021, 1368);
                m_suspensionVelocity4 = BitConverter.ToSingle(receiveBytesUdp2021, 1372);
                m_suspensionAcceleration1 = BitConverter.ToSingle(receiveBytesUdp2021, 1376);
                m_suspensionAcceleration2 = BitConverter.ToSingle(receiveBytesUdp2021, 1380);
                m_suspensionAcceleration3 = BitConverter.ToSingle(receiveBytesUdp2021, 1384);
                m_suspensionAcceleration4 = BitConverter.ToSingle(receiveBytesUdp2021, 1388);
                m_wheelSpeed1 = BitConverter.ToSingle(receiveBytesUdp2021, 1392);
                m_wheelSpeed2 = BitConverter.ToSingle(receiveBytesUdp2021, 1396);
                m_wheelSpeed3 = BitConverter.ToSingle(receiveBytesUdp2021, 1400);
                m_wheelSpeed4 = BitConverter.ToSingle(receiveBytesUdp2021, 1404);
                m_wheelSlip1 = BitConverter.ToSingle(receiveBytesUdp2021, 1408);
                m_wheelSlip2 = BitConverter.ToSingle(receiveBytesUdp2021, 1412);
                m_wheelSlip3 = BitConverter.ToSingle(receiveBytesUdp2021, 1416);
                m_wheelSlip4 = BitConverter.ToSingle(receiveBytesUdp2021, 1420);
                m_localVelocityX = BitConverter.ToSingle(receiveBytesUdp2021, 1424);
                m_localVelocityY = BitConverter.ToSingle(receiveBytesUdp2021, 1428);
                m_localVelocityZ = BitConverter.ToSingle(receiveBytesUdp2021, 1432);
                m_angularVelocityX = BitConverter.ToSingle(receiveBytesUdp2021, 1436);
                m_angularVelocityY = BitConverter.ToSingle(receiveBytesUdp2021, 1440);
                m_angularVelocityZ = BitConverter.ToSingle(receiveBytesUdp2021, 1444);
                m_angularAccelerationX = BitConverter.ToSingle(receiveBytesUdp2021, 1448);
                m_angularAccelerationY = BitConverter.ToSingle(receiveBytesUdp2021, 1452);
                m_angularAccelerationZ = BitConverter.ToSingle(receiveBytesUdp2021, 1456);
                m_frontWheelsAngle = BitConverter.ToSingle(receiveBytesUdp2021, 1460);
                // Forwarding copies the player-only values back to the same absolute positions in
                // sendBytes.
                if (udp_copy_active2Fanalab)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionPosition1), 0, sendBytes, 1344, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionPosition2), 0, sendBytes, 1348, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionPosition3), 0, sendBytes, 1352, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionPosition4), 0, sendBytes, 1356, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionVelocity1), 0, sendBytes, 1360, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionVelocity2), 0, sendBytes, 1364, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionVelocity3), 0, sendBytes, 1368, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionVelocity4), 0, sendBytes, 1372, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionAcceleration1), 0, sendBytes, 1376, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionAcceleration2), 0, sendBytes, 1380, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionAcceleration3), 0, sendBytes, 1384, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_suspensionAcceleration4), 0, sendBytes, 1388, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSpeed1), 0, sendBytes, 1392, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSpeed2), 0, sendBytes, 1396, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSpeed3), 0, sendBytes, 1400, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSpeed4), 0, sendBytes, 1404, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSlip1), 0, sendBytes, 1408, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSlip2), 0, sendBytes, 1412, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSlip3), 0, sendBytes, 1416, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_wheelSlip4), 0, sendBytes, 1420, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_localVelocityX), 0, sendBytes, 1424, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_localVelocityY), 0, sendBytes, 1428, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_localVelocityZ), 0, sendBytes, 1432, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularVelocityX), 0, sendBytes, 1436, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularVelocityY), 0, sendBytes, 1440, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularVelocityZ), 0, sendBytes, 1444, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularAccelerationX), 0, sendBytes, 1448, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularAccelerationY), 0, sendBytes, 1452, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_angularAccelerationZ), 0, sendBytes, 1456, 4);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_frontWheelsAngle), 0, sendBytes, 1460, 4);
                }
                // Stores suspension velocity 3 (front-left in the sample mapping) for the player's
                // current lap number at slot m_s_TeleCnt. When the counter has reached 9999, that
                // packet is not stored and the counter drops to 0; the increment below then makes
                // the next slot 1.
                if (m_s_TeleCnt < 9999)
                {
                    m_s_suspension3Velocity[m_car_data2[m_playerCarIndex].m_currentLapNum, m_s_TeleCnt] = m_suspensionVelocity3;
                }
                else
                {
                    m_s_TeleCnt = 0;
                }
                // m_s_TeleCnt counts motion packets within the player's lap; the new-lap block
                // saves it into m_s_TeleCntMax and sets it back to 0 when the player crosses the
                // line.
                m_s_TeleCnt++;
                // counterUDP_DisplayMap grows only on motion packets; the map refresh near the end
                // of the method is paced by this counter rather than by counterUDP.
                counterUDP_DisplayMap++;
            }

            // Session
            if (m_packetId == 1)
            {
                // Session fields are single bytes from 24 to 42, except track length, time left
                // and duration, which are 2-byte signed integers at 28, 33 and 35.
                m_weather = receiveBytesUdp2021[24];
                m_trackTemperature = receiveBytesUdp2021[25];
                m_airTemperature = receiveBytesUdp2021[26];
                m_totalLaps = receiveBytesUdp2021[27];
                m_trackLength = BitConverter.ToInt16(receiveBytesUdp2021, 28);
                m_sessionType = receiveBytesUdp2021[30];
                m_trackId = receiveBytesUdp2021[31];
                m_era = receiveBytesUdp2021[32];
                m_sessionTimeLeft = BitConverter.ToInt16(receiveBytesUdp2021, 33);
                m_sessionDuration = BitConverter.ToInt16(receiveBytesUdp2021, 35);
                m_pitSpeedLimit = receiveBytesUdp2021[37];
                m_gamePaused = receiveBytesUdp2021[38];
                m_isSpectating = receiveBytesUdp2021[39];
                m_spectatorCarIndex = receiveBytesUdp2021[40];
                m_sliProNativeSupport = receiveBytesUdp2021[41];
                m_numMarshalZones = receiveBytesUdp2021[42];
                // Single-byte fields are forwarded by converting to a 2-byte short and copying
                // only its first byte; on a little-endian machine BitConverter puts the low byte
                // first, so that byte is the value itself.
                if (udp_copy_active2Fanalab)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_weather), 0, sendBytes, 24, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_trackTemperature), 0, sendBytes, 25, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_airTemperature), 0, sendBytes, 26, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_totalLaps), 0, sendBytes, 27, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_trackLength), 0, sendBytes, 28, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_sessionType), 0, sendBytes, 30, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_trackId), 0, sendBytes, 31, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_era), 0, sendBytes, 32, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_sessionTimeLeft), 0, sendBytes, 33, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes(m_sessionDuration), 0, sendBytes, 35, 2);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_pitSpeedLimit), 0, sendBytes, 37, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_gamePaused), 0, sendBytes, 38, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_isSpectating), 0, sendBytes, 39, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_spectatorCarIndex), 0, sendBytes, 40, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_sliProNativeSupport), 0, sendBytes, 41, 1);
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_numMarshalZones), 0, sendBytes, 42, 1);
                }
                // Marshal zones are 5-byte records starting at byte 43: a float start fraction
                // followed by a flag byte. The count byte is capped at 21 whatever it says. Zone 3
                // reads its start at 43 + 15 = 58 and its flag at 62.
                int zoneOffset = 0;
                int maxZoneFlag = 0;
                int numZones = Math.Min((int)m_numMarshalZones, 21);
                for (int zone = 0; zone < numZones; zone++)
                {
                    m_marshalZone[zone].m_zoneStart = BitConverter.ToSingle(receiveBytesUdp2021, 43 + zoneOffset);
                    m_marshalZone[zone].m_zoneFlag = receiveBytesUdp2021[47 + zoneOffset];
                    // maxZoneFlag keeps the largest flag value seen over all zones read. It starts
                    // at 0, so a session reporting no zones leaves m_zoneFlag at 0.
                    if (m_marshalZone[zone].m_zoneFlag > maxZoneFlag)
                    {
                        maxZoneFlag = m_marshalZone[zone].m_zoneFlag;
                    }
                    m_track_zoneStart[zone] = m_marshalZone[zone].m_zoneStart;
                    m_track_zoneFlag[zone] = m_marshalZone[zone].m_zoneFlag;
                    // The start fraction times track length gives the zone start in metres; for
                    // example 0.25 on a 5000 m track gives 1250.
                    m_zoneStartM[zone] = m_trackLength * m_track_zoneStart[zone];
                    zoneOffset += 5;
                }
                // Writes a value one metre beyond track length after the zones read, larger than
                // any distance inside a lap.
                m_zoneStartM[numZones + 1] = m_trackLength + 1;
                m_zoneFlag = maxZoneFlag;
                // The safety car byte sits at a fixed 148, which assumes a full table of 21 zone
                // records (43 + 21 × 5 = 148) no matter how many zones were valid.
                m_safetyCarStatus = receiveBytesUdp2021[148];
                if (udp_copy_active2Fanalab)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_safetyCarStatus), 0, sendBytes, 148, 1);
                }
                m_networkGame = receiveBytesUdp2021[149];
                // Forecast samples are 8-byte records from byte 151 (session type, time offset,
                // weather, track temperature and change, air temperature and change, rain
                // percentage), capped at 56; sample 2 starts at 167.
                m_numWeatherForecastSamples = receiveBytesUdp2021[150];
                int sampleOffset = 0;
                // Resets the forecast summary before the scan. weatherArrayStamp −1 means no
                // weather change found yet, the four session-boundary indices use 0 for not found,
                // and the nine race-time slots start at 9, kept only where no sample has the
                // matching time offset.
                weatherArrayStamp = -1;
                weatherArraySession2 = 0;
                weatherArraySession3 = 0;
                weatherArraySession4 = 0;
                weatherArraySession5 = 0;
                weatherRaceTime0 = 9;
                weatherRaceTime1 = 9;
                weatherRaceTime2 = 9;
                weatherRaceTime3 = 9;
                weatherRaceTime4 = 9;
                weatherRaceTime5 = 9;
                weatherRaceTime6 = 9;
                weatherRaceTime7 = 9;
                weatherRaceTime8 = 9;
                int numSamples = Math.Min((int)m_numWeatherForecastSamples, 56);
                for (int sample = 0; sample < numSamples; sample++)
                {
                    m_weatherForecastSample[sample].m_sessionType = receiveBytesUdp2021[151 + sampleOffset];
                    m_weatherForecastSample[sample].m_timeOffset = receiveBytesUdp2021[152 + sampleOffset];
                    m_weatherForecastSample[sample].m_weather = receiveBytesUdp2021[153 + sampleOffset];
                    m_weatherForecastSample[sample].m_trackTemperature = receiveBytesUdp2021[154 + sampleOffset];
                    m_weatherForecastSample[sample].m_trackTemperatureChange = receiveBytesUdp2021[155 + sampleOffset];
                    m_weatherForecastSample[sample].m_airTemperature = receiveBytesUdp2021[156 + sampleOffset];
                    m_weatherForecastSample[sample].m_airTemperatureChange = receiveBytesUdp2021[157 + sampleOffset];
                    m_weatherForecastSample[sample].m_rainPercentage = receiveBytesUdp2021[158 + sampleOffset];
                    // Only samples in the same session as sample 0 are searched. The first sample
                    // whose weather value lies on the other side of 3 from sample 0's weather sets
                    // the change time and type: stamp 1 for a move from below 3 to 3 or more,
                    // stamp 2 for the reverse. The −1 test keeps only the first such sample.
                    bool sameSession = m_weatherForecastSample[sample].m_sessionType == m_weatherForecastSample[0].m_sessionType;
                    if (m_weatherForecastSample[0].m_weather < 3 && m_weatherForecastSample[sample].m_weather >= 3 && weatherArrayStamp == -1 && sameSession)
                    {
                        weatherTimeStamp = m_weatherForecastSample[sample].m_timeOffset;
                        weatherTypeStamp = m_weatherForecastSample[sample].m_weather;
                        weatherArrayStamp = 1;
                    }
                    else if (m_weatherForecastSample[0].m_weather >= 3 && m_weatherForecastSample[sample].m_weather < 3 && weatherArrayStamp == -1 && sameSession)
                    {
                        weatherTimeStamp = m_weatherForecastSample[sample].m_timeOffset;
                        weatherTypeStamp = m_weatherForecastSample[sample].m_weather;
                        weatherArrayStamp = 2;
                    }
                    sampleOffset += 8;
                    // Session boundaries: Session2 is the first sample whose type differs from
                    // sample 0, Session3 the first differing from the sample at Session2, and so
                    // on. Each index is set once because 0 means unset. Types 5,5,6,6,7 give
                    // Session2 = 2 and Session3 = 4.
                    if (m_weatherForecastSample[sample].m_sessionType != m_weatherForecastSample[0].m_sessionType && weatherArraySession2 == 0)
                    {
                        weatherArraySession2 = sample;
                    }
                    if (m_weatherForecastSample[sample].m_sessionType != m_weatherForecastSample[weatherArraySession2].m_sessionType && weatherArraySession3 == 0)
                    {
                        weatherArraySession3 = sample;
                    }
                    // The extra ordering tests stop Session4 and Session5 from being set while the
                    // previous boundary is still 0, since a 0 index would compare against sample 0
                    // instead of the real previous session.
                    if (m_weatherForecastSample[sample].m_sessionType != m_weatherForecastSample[weatherArraySession3].m_sessionType && weatherArraySession4 == 0 && weatherArraySession2 < weatherArraySession3)
                    {
                        weatherArraySession4 = sample;
                    }
                    if (m_weatherForecastSample[sample].m_sessionType != m_weatherForecastSample[weatherArraySession4].m_sessionType && weatherArraySession5 == 0 && weatherArraySession3 < weatherArraySession4)
                    {
                        weatherArraySession5 = sample;
                    }
                    // For samples whose session type is 10 or more, the weather at time offsets 0,
                    // 5, 10, 15, 30, 45, 60, 90 and 120 fills the nine race-time slots in that
                    // order. An offset that never appears leaves its slot at the starting value 9.
                    if (m_weatherForecastSample[sample].m_sessionType >= 10)
                    {
                        int timeOffset = m_weatherForecastSample[sample].m_timeOffset;
                        if (timeOffset == 0) weatherRaceTime0 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 5) weatherRaceTime1 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 10) weatherRaceTime2 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 15) weatherRaceTime3 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 30) weatherRaceTime4 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 45) weatherRaceTime5 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 60) weatherRaceTime6 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 90) weatherRaceTime7 = m_weatherForecastSample[sample].m_weather;
                        if (timeOffset == 120) weatherRaceTime8 = m_weatherForecastSample[sample].m_weather;
                    }
                }
                // A change time different from the one seen in the previous session packet re-arms
                // the countdown: Start goes true and Start_old false, so the next test captures
                // the current time left as the reference point.
                if (weatherTimeStamp != m_timeOffset_old && (weatherArrayStamp == 1 || weatherArrayStamp == 2))
                {
                    weatherTimeStamp5Start = true;
                    weatherTimeStamp5Start_old = false;
                }
                // m_timeOffset_old must be copied after the comparison above; otherwise every
                // packet would look like a new change and keep resetting the reference.
                m_timeOffset_old = weatherTimeStamp;
                if (weatherTimeStamp5Start && !weatherTimeStamp5Start_old)
                {
                    // Captures time left once per armed change; the Start_old copy right after
                    // makes this happen only on the packet where Start first becomes true.
                    m_timeStampRainSession = m_sessionTimeLeft;
                }
                weatherTimeStamp5Start_old = weatherTimeStamp5Start;
                if (weatherTimeStamp5Start)
                {
                    // Countdown equals the forecast offset minus the time elapsed since capture
                    // divided by 60. With offset 15 captured at 3600 time left and 3300 left now:
                    // 15 − 300 / 60 = 10.
                    weatherTimeStamp5Timer = weatherTimeStamp - (m_timeStampRainSession - m_sessionTimeLeft) / 60;
                }
                // If every sample belongs to one session, no boundary was found; Session2 then
                // takes the sample count, marking the end of the list.
                if (weatherArraySession2 == 0)
                {
                    weatherArraySession2 = numSamples;
                }
                // Fields after the forecast table are at fixed positions from 599, again assuming
                // a full table of 56 samples (151 + 56 × 8 = 599).
                m_forecastAccuracy = receiveBytesUdp2021[599];
                m_aiDifficulty = receiveBytesUdp2021[600];
                m_seasonLinkIdentifier = BitConverter.ToUInt32(receiveBytesUdp2021, 601);
                m_weekendLinkIdentifier = BitConverter.ToUInt32(receiveBytesUdp2021, 605);
                m_sessionLinkIdentifier = BitConverter.ToUInt32(receiveBytesUdp2021, 609);
                m_pitStopWindowIdealLap = receiveBytesUdp2021[613];
                m_pitStopWindowLatestLap = receiveBytesUdp2021[614];
                m_pitStopRejoinPosition = receiveBytesUdp2021[615];
                m_steeringAssist = receiveBytesUdp2021[616];
                m_brakingAssist = receiveBytesUdp2021[617];
                m_gearboxAssist = receiveBytesUdp2021[618];
                m_pitAssist = receiveBytesUdp2021[619];
                m_pitReleaseAssist = receiveBytesUdp2021[620];
                m_ERSAssist = receiveBytesUdp2021[621];
                m_DRSAssist = receiveBytesUdp2021[622];
                m_dynamicRacingLine = receiveBytesUdp2021[623];
                m_dynamicRacingLineType = receiveBytesUdp2021[624];
                // A new weekend id is stored before ResetWeekEnd runs, so the reset happens once
                // and later session packets carrying the same id leave the data alone.
                if (m_weekendLinkIdentifier != m_weekendLinkIdentifier_old)
                {
                    Console.WriteLine("New Weekend Session detected: " + m_weekendLinkIdentifier.ToString());
                    SimpleDebugText(DateTime.Now.ToString() + ": New Weekend Session detected: " + m_weekendLinkIdentifier.ToString());
                    m_weekendLinkIdentifier_old = m_weekendLinkIdentifier;
                    ResetWeekEnd();
                }
                // A new session id only raises newSession; no data is cleared inside this block.
                if (m_sessionLinkIdentifier != m_sessionLinkIdentifier_old)
                {
                    Console.WriteLine("New Session detected: " + m_sessionLinkIdentifier.ToString());
                    SimpleDebugText(DateTime.Now.ToString() + ": New Session detected: " + m_sessionLinkIdentifier.ToString());
                    m_sessionLinkIdentifier_old = m_sessionLinkIdentifier;
                    newSession = true;
                }
                // m_sessionTime_old2 holds time left as it was at the start of the last lap-data
                // packet. A fall of more than 3 between then and this session packet marks every
                // car as in flashback and clears the completion mark of each car's current lap.
                if (m_sessionTime_old2 - m_sessionTimeLeft > 3d)
                {
                    Console.WriteLine("Time acc detected.");
                    for (int car = 0; car < CARS; car++)
                    {
                        m_car_data2[car].m_flashback = true;
                        data_lapComplete[car, m_car_data2[car].m_currentLapNum] = 0;
                    }
                }
            }

            // Lap data
            if (m_packetId == 2)
            {
                // Copies time left so the session block can measure how far it moved between this
                // lap-data packet and the next session packet.
                m_sessionTime_old2 = m_sessionTimeLeft;
                // inPit is recounted from 0 on every lap-data packet. offset walks the 43-byte
                // incoming records and offset2020 the 53-byte records of the forwarded layout,
                // both from byte 24.
                inPit = 0;
                offset = 24;
                offset2020 = 24;
                // activeCars counts cars whose result status is not 3 and fills carsActiveIdx from
                // index 0; entries beyond activeCars keep values from earlier packets.
                int activeCars = 0;
                for (int i = 0; i < CARS; i++)
                {
                    // Lap times arrive as integer milliseconds and become seconds, so 83456
                    // becomes 83.456. A last lap of 0 is replaced by 999.9, which the best-lap
                    // test below rejects through its below-999 limit.
                    m_car_data2[i].m_lastLapTime = BitConverter.ToInt32(receiveBytesUdp2021, offset) / 1000f;
                    if (m_car_data2[i].m_lastLapTime == 0d)
                    {
                        m_car_data2[i].m_lastLapTime = 999.9f;
                    }
                    m_car_data2[i].m_currentLapTime = BitConverter.ToInt32(receiveBytesUdp2021, offset + 4) / 1000f;
                    // Sector times are unsigned 16-bit milliseconds, so a single sector time can
                    // hold at most 65.535 seconds.
                    m_car_data2[i].m_sector1Time = BitConverter.ToUInt16(receiveBytesUdp2021, offset + 8) / 1000f;
                    m_car_data2[i].m_sector2Time = BitConverter.ToUInt16(receiveBytesUdp2021, offset + 10) / 1000f;
                    m_car_data2[i].m_lapDistance = BitConverter.ToSingle(receiveBytesUdp2021, offset + 12);
                    m_car_data2[i].m_totalDistance = BitConverter.ToSingle(receiveBytesUdp2021, offset + 16);
                    m_car_data2[i].m_safetyCarDelta = BitConverter.ToSingle(receiveBytesUdp2021, offset + 20);
                    m_car_data2[i].m_carPosition = receiveBytesUdp2021[offset + 24];
                    // m_Platz maps race position to car index and m_Platz_ID to driver id. Both
                    // are filled as the loop runs, so lookups made in the same iteration see this
                    // packet's mapping for cars already processed and the previous packet's
                    // mapping for the rest.
                    m_Platz[m_car_data2[i].m_carPosition] = i;
                    m_Platz_ID[m_car_data2[i].m_carPosition] = m_car_data4[i].m_driverId;
                    m_car_data2[i].m_currentLapNum = receiveBytesUdp2021[offset + 25];
                    m_car_data2[i].m_pitStatus = receiveBytesUdp2021[offset + 26];
                    m_car_data2[i].m_numPitStops = receiveBytesUdp2021[offset + 27];
                    m_car_data2[i].m_sector = receiveBytesUdp2021[offset + 28];
                    m_car_data2[i].m_currentLapInvalid = receiveBytesUdp2021[offset + 29];
                    m_car_data2[i].m_penalties = receiveBytesUdp2021[offset + 30];
                    m_car_data2[i].m_warnings = receiveBytesUdp2021[offset + 31];
                    m_car_data2[i].m_numUnservedDriveThroughPens = receiveBytesUdp2021[offset + 32];
                    m_car_data2[i].m_numUnservedStopGoPens = receiveBytesUdp2021[offset + 33];
                    m_car_penalty[i] = m_car_data2[i].m_penalties;
                    m_car_data2[i].m_gridPosition = receiveBytesUdp2021[offset + 34];
                    m_car_data2[i].m_driverStatus = receiveBytesUdp2021[offset + 35];
                    m_car_data2[i].m_resultStatus = receiveBytesUdp2021[offset + 36];
                    m_car_data2[i].m_pitLaneTimerActive = receiveBytesUdp2021[offset + 37];
                    m_car_data2[i].m_pitLaneTimeInLaneInMS = BitConverter.ToInt16(receiveBytesUdp2021, offset + 38);
                    m_car_data2[i].m_pitStopTimerInMS = BitConverter.ToInt16(receiveBytesUdp2021, offset + 40);
                    m_car_data2[i].m_pitStopShouldServePen = receiveBytesUdp2021[offset + 42];
                    // Distances accumulate only when lap distance grows. The drop at the line, say
                    // from 4990 to 5, or a flashback adds nothing for that packet, so session
                    // distance never decreases.
                    if (m_car_data2[i].m_lapDistance > m_car_data2[i].m_lapDistance_old)
                    {
                        m_car_data2[i].m_sessionDistance += m_car_data2[i].m_lapDistance - m_car_data2[i].m_lapDistance_old;
                        if (m_playerCarIndex == i)
                        {
                            TT_DistanceDriven += m_car_data2[i].m_lapDistance - m_car_data2[i].m_lapDistance_old;
                        }
                        // Leadership mileage adds only metres driven while in position 1 in
                        // session types of 10 or more.
                        if (m_car_data2[i].m_carPosition == 1 && m_sessionType >= 10)
                        {
                            m_car_data2[i].LeadershipMileage += m_car_data2[i].m_lapDistance - m_car_data2[i].m_lapDistance_old;
                        }
                    }
                    // The _old copies refreshed here and further down are the ones the final
                    // classification and career blocks read.
                    m_car_data2[i].m_sessionDistance_old = m_car_data2[i].m_sessionDistance;
                    // The forwarded lap layout differs: last and current lap at +0 and +4, best
                    // lap as a float at +12, and byte fields between +44 and +52 of each 53-byte
                    // record.
                    if (udp_copy_active2Fanalab)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((float)m_car_data2[i].m_bestLapTime), 0, sendBytes, offset2020 + 12, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data2[i].m_lastLapTime), 0, sendBytes, offset2020, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data2[i].m_currentLapTime), 0, sendBytes, offset2020 + 4, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_carPosition), 0, sendBytes, offset2020 + 44, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_driverStatus), 0, sendBytes, offset2020 + 51, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_sector), 0, sendBytes, offset2020 + 47, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_currentLapNum), 0, sendBytes, offset2020 + 45, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_pitStatus), 0, sendBytes, offset2020 + 46, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_driverStatus), 0, sendBytes, offset2020 + 51, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data2[i].m_resultStatus), 0, sendBytes, offset2020 + 52, 1);
                    }
                    if (m_car_data2[i].m_resultStatus != 3)
                    {
                        carsActiveIdx[activeCars] = i;
                        activeCars++;
                    }
                    // Driver status 3 clears the car's flashback mark, and the change from status
                    // 3 to 1 marks the current lap complete again.
                    if (m_car_data2[i].m_driverStatus == 3)
                    {
                        m_car_data2[i].m_flashback = false;
                    }
                    if (m_car_data2[i].m_driverStatus_old == 3 && m_car_data2[i].m_driverStatus == 1)
                    {
                        data_lapComplete[i, m_car_data2[i].m_currentLapNum] = 1;
                    }
                    // Car 2 therefore reads its record at 24 + 86 = 110 and writes its forwarded
                    // record at 24 + 106 = 130.
                    offset += 43;
                    offset2020 += 53;
                    m_position[i] = m_car_data2[i].m_carPosition;
                    // Only slots with a race number above 0 count toward inPit, which keeps empty
                    // car slots out.
                    if (m_car_data4[i].m_raceNumber > 0 && (m_car_data2[i].m_pitStatus > 0 || m_car_data2[i].m_driverStatus == 0))
                    {
                        inPit++;
                    }

                    // Pit entry
                    if (m_car_data2[i].m_pitStatus > 0 && m_car_data2[i].m_pitStatus_old == 0)
                    {
                        // Pit entry is the packet where pit status goes from 0 to above 0. Sector
                        // bests set on the lap into the pits are rolled back to the values saved
                        // after the last valid lap. The overall record is checked first because
                        // its test compares against the per-car value before that value is
                        // restored.
                        if (temp_bestS1R[i] == temp_verybestS1R && temp_bestS1R[i] < temp_bestS1R_old[i])
                        {
                            temp_verybestS1R = temp_verybestS1R_old;
                            m_bestS1_DriverID = m_bestS1_DriverID_old;
                            m_bestS1_DriverIndex = m_bestS1_DriverIndex_old;
                        }
                        if (temp_bestS1R[i] < temp_bestS1R_old[i])
                        {
                            temp_bestS1R[i] = temp_bestS1R_old[i];
                        }
                        if (temp_bestS2R[i] == temp_verybestS2R && temp_bestS2R[i] < temp_bestS2R_old[i])
                        {
                            temp_verybestS2R = temp_verybestS2R_old;
                            m_bestS2_DriverID = m_bestS2_DriverID_old;
                            m_bestS2_DriverIndex = m_bestS2_DriverIndex_old;
                        }
                        if (temp_bestS2R[i] < temp_bestS2R_old[i])
                        {
                            temp_bestS2R[i] = temp_bestS2R_old[i];
                        }
                        // In session types below 10 each pit entry, and each pit exit, adds one to
                        // the lap count used to average engine and gearbox wear.
                        if (m_sessionType < 10)
                        {
                            data_wearSumCount[i] += 1d;
                        }
                        // Session time at entry; pit exit subtracts it to get total time in the
                        // pit lane.
                        m_car_data2[i].m_TS_pit = m_sessionTime;
                        m_pitDriverIndex = i;
                        // A car above the pit limit at the entry packet records its speed from the
                        // previous telemetry packet as the trap speed. triggerW1 picks the warning
                        // the display shows and is only set while warnings are not filtered.
                        if (m_car_data6[i].m_speed > m_pitSpeedLimit)
                        {
                            m_car_data6[i].speed_trap = m_car_data6[i].m_speed_old;
                            if (!pWarningsFilter)
                            {
                                triggerW1 = 35;
                            }
                            // pSpeed 1 keeps km/h; any other value converts both numbers with
                            // mph_factor. If mph_factor were 0.5, a trap of 100 against a limit of
                            // 80 would show as 50 / 40.
                            if (pSpeed == 1)
                            {
                                m_penalty_Text = driverName[m_car_data4[m_pitDriverIndex].m_driverId] + " - Pit Speedtrap " + m_car_data6[m_pitDriverIndex].speed_trap.ToString("##") + " / " + m_pitSpeedLimit.ToString("##") + " km/h allowed";
                            }
                            else
                            {
                                double trapMph = m_car_data6[m_pitDriverIndex].speed_trap * mph_factor;
                                double limitMph = m_pitSpeedLimit * mph_factor;
                                m_penalty_Text = driverName[m_car_data4[m_pitDriverIndex].m_driverId] + " - Pit Speedtrap " + trapMph.ToString("##") + " / " + limitMph.ToString("##") + " mph allowed";
                            }
                            // data_counterRadioMessages is post-incremented, so each message takes
                            // the next slot and the counter ends one past the last message; it is
                            // set back to 0 when driver names are processed.
                            data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                        }
                        else
                        {
                            if (!pWarningsFilter)
                            {
                                triggerW1 = 30;
                            }
                            m_penalty_Text = driverName[m_car_data4[m_pitDriverIndex].m_driverId] + " is entering Pit  ";
                            data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                        }
                        // The lap count of the current stint, chosen by the number of stops so
                        // far, gets one more lap at entry; the fourth counter takes every stint
                        // after the third.
                        if (m_car_data2[i].m_AnzahlPit == 0)
                        {
                            m_car_data7[i].m_TyreHist1 += 1;
                        }
                        if (m_car_data2[i].m_AnzahlPit == 1)
                        {
                            m_car_data7[i].m_TyreHist2 += 1;
                        }
                        if (m_car_data2[i].m_AnzahlPit == 2)
                        {
                            m_car_data7[i].m_TyreHist3 += 1;
                        }
                        if (m_car_data2[i].m_AnzahlPit > 2)
                        {
                            m_car_data7[i].m_TyreHist4 += 1;
                        }
                        // m_AnzahlPit counts pit entries and selects the stint counters above; the
                        // pit-exit branch may take one back.
                        m_car_data2[i].m_AnzahlPit++;
                        triggerRaceTable = true;
                        triggerQLapTime = true;
                        // Saves tyre wear 1 at entry so pit exit can tell whether the tyres were
                        // changed.
                        m_car_data10[i].m_tyresWear1_old = m_car_data10[i].m_tyresWear1;
                    }
                    // Pit status moving from 1 to above 1 starts the inner pit area timer, and
                    // going from 2 back to 1 stops it, giving m_time_inPitArea.
                    if (m_car_data2[i].m_pitStatus > 1 && m_car_data2[i].m_pitStatus_old == 1)
                    {
                        m_car_data2[i].m_TS_pitArea = m_sessionTime;
                    }
                    if (m_car_data2[i].m_pitStatus == 1 && m_car_data2[i].m_pitStatus_old == 2)
                    {
                        m_car_data2[i].m_time_inPitArea = m_sessionTime - m_car_data2[i].m_TS_pitArea;
                    }

                    // Pit exit
                    if (m_car_data2[i].m_pitStatus == 0 && m_car_data2[i].m_pitStatus_old == 1)
                    {
                        // Pit exit is pit status 1 returning to 0; in session types below 10 it
                        // also adds one to the wear lap count.
                        if (m_sessionType < 10)
                        {
                            data_wearSumCount[i] += 1d;
                        }
                        m_car_data2[i].m_time_inPit = m_sessionTime - m_car_data2[i].m_TS_pit;
                        m_pitDriverIndex = i;
                        if (!pWarningsFilter)
                        {
                            triggerW1 = 31;
                        }
                        m_power_max = 0d;
                        // The exit message shows the compound name and both times with format
                        // 0.##, which drops trailing zeros, so 23.40 and 2.60 appear as 23.4 /
                        // 2.6.
                        m_penalty_Text = driverName[m_car_data4[m_pitDriverIndex].m_driverId] + " is leaving Pit on " + mTyreLong[m_car_data7[m_pitDriverIndex].m_tyreVisualCompound] + " (" + m_car_data2[m_pitDriverIndex].m_time_inPit.ToString("0.##") + " / " + m_car_data2[m_pitDriverIndex].m_time_inPitArea.ToString("0.##") + ")  ";
                        data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                        // The pit time is stored against the lap number held from the previous
                        // packet.
                        data_pitStop[m_pitDriverIndex, m_car_data2[m_pitDriverIndex].m_car_data_lap_old] = m_car_data2[m_pitDriverIndex].m_time_inPit;
                        // If tyre wear 1 moved by less than 3 between entry and exit in a session
                        // type below 10, the stop is treated as keeping the same tyres and one
                        // stop is taken back: 12.4 to 12.5 undoes it, 12.4 to 0.0 keeps it.
                        if (Math.Abs(m_car_data10[i].m_tyresWear1_old - m_car_data10[i].m_tyresWear1) < 3f && m_car_data2[i].m_AnzahlPit > 0 && m_sessionType < 10)
                        {
                            m_car_data2[i].m_AnzahlPit--;
                        }
                        // The compound on the car at exit becomes the type of the stint now
                        // starting: stint 2 after one stop, stint 3 after two, stint 4 after more.
                        if (m_car_data2[i].m_AnzahlPit == 1)
                        {
                            m_car_data7[i].m_TypTyreHist2 = m_car_data7[i].m_tyreVisualCompound;
                        }
                        if (m_car_data2[i].m_AnzahlPit == 2)
                        {
                            m_car_data7[i].m_TypTyreHist3 = m_car_data7[i].m_tyreVisualCompound;
                        }
                        if (m_car_data2[i].m_AnzahlPit > 2)
                        {
                            m_car_data7[i].m_TypTyreHist4 = m_car_data7[i].m_tyreVisualCompound;
                        }
                        // The gap timer is recomputed from the leader's time at the same lap and
                        // whole metre; a distance of 0 or below is skipped, since it is used as an
                        // array index.
                        if (m_car_data2[i].m_lapDistance > 0f)
                        {
                            m_car_data2[i].m_timer = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                        }
                        triggerRaceTable = true;
                        triggerQLapTime = true;
                    }
                    // m_penalty_DriverIndex ends up pointing at the last car in this packet whose
                    // penalty seconds differ from its stored old value.
                    if (m_car_data2[i].m_penalties != m_car_data2[i].m_penalties_old)
                    {
                        m_penalty_DriverIndex = i;
                    }

                    // Overtakes
                    if (m_car_data2[i].m_carPosition != m_car_data2[i].m_carPosition_old)
                    {
                        // A position change compares with the car's own previous position.
                        // m_carPosition_old is only updated inside this branch, so it holds the
                        // last position that differed.
                        triggerRaceTable = true;
                        // A move counts in the overtake statistics only in session types of 10 or
                        // more, with safety car status 0, and when the car now listed at the old
                        // position was not in the pits. The display triggers are set either way.
                        bool countable = m_sessionType >= 10 && m_car_data2[m_Platz[m_car_data2[i].m_carPosition_old]].m_pitStatus == 0 && m_safetyCarStatus == 0;
                        if (m_car_data2[i].m_carPosition < m_car_data2[i].m_carPosition_old)
                        {
                            if (countable)
                            {
                                // The gained and lost triggers are exclusive: setting one clears
                                // the other and stops the opposite timer.
                                m_car_data2[i].m_overtake++;
                            }
                            m_car_data2[i].m_triggerOvertake = true;
                            m_car_data2[i].m_triggerOvertaken = false;
                            m_car_data2[i].m_OvertakenTimerRunning = false;
                        }
                        else
                        {
                            if (countable)
                            {
                                m_car_data2[i].m_overtaken++;
                            }
                            m_car_data2[i].m_triggerOvertaken = true;
                            m_car_data2[i].m_triggerOvertake = false;
                            m_car_data2[i].m_OvertakeTimerRunning = false;
                        }
                        m_car_data2[i].m_carPosition_old = m_car_data2[i].m_carPosition;
                    }
                    // Per-packet mirrors of the overtake, overtaken and leadership counters; the
                    // career row reads m_overtake_old.
                    m_car_data2[i].m_overtake_old = m_car_data2[i].m_overtake;
                    m_car_data2[i].m_overtaken_old = m_car_data2[i].m_overtaken;
                    m_car_data2[i].LeadershipMileage_old = m_car_data2[i].LeadershipMileage;
                    // Any change of pit status, in either direction, asks for a race table redraw.
                    if (m_car_data2[i].m_pitStatus != m_car_data2[i].m_pitStatus_old)
                    {
                        triggerRaceTable = true;
                    }
                    m_car_data2[i].m_pitStatus_old = m_car_data2[i].m_pitStatus;

                    // Driver inputs
                    m_s_app[i, m_zaehler[i]] = m_car_data6[i].m_throttle;
                    // Driver inputs taken from the last telemetry packet are stored per car at
                    // index m_zaehler[i], which counts this car's lap-data packets within the
                    // current lap; throttle and brake arrive already scaled by 100.
                    m_s_brk[i, m_zaehler[i]] = m_car_data6[i].m_brake;
                    m_s_steer[i, m_zaehler[i]] = m_car_data6[i].m_steer;
                    m_s_lapTime[i, m_zaehler[i]] = m_car_data2[i].m_currentLapTime;
                    // Steering velocity is the steering change divided by the change in current
                    // lap time: 10 to 16 over 0.05 s gives 120 per second. If lap time did not
                    // advance, as when paused or at a new lap, it is 0. The first sample of a lap,
                    // index 1, has no predecessor and is skipped.
                    if (m_zaehler[i] > 1L)
                    {
                        double steerNow = m_s_steer[i, m_zaehler[i]];
                        double steerPrev = m_s_steer[i, m_zaehler[i] - 1L];
                        double timeNow = m_s_lapTime[i, m_zaehler[i]];
                        double timePrev = m_s_lapTime[i, m_zaehler[i] - 1L];
                        double steerVelocity;
                        if (timeNow > timePrev)
                        {
                            steerVelocity = (steerNow - steerPrev) / (timeNow - timePrev);
                        }
                        else
                        {
                            steerVelocity = 0d;
                        }
                        m_s_steerVel[i, m_zaehler[i]] = steerVelocity;
                    }
                    // Start-of-lap snapshots of fuel and tyre wear are taken when the sample
                    // counter has fallen since the last packet, which happens on the packet after
                    // a lap change, or when driver status goes from 3 to 4. They are filed under
                    // the lap number held from the previous packet, which by then is the new lap.
                    if (m_zaehler[i] < m_zaehler_old[i] || m_car_data2[i].m_driverStatus_old == 3 && m_car_data2[i].m_driverStatus == 4)
                    {
                        data_fuel_begin[i, m_car_data2[i].m_car_data_lap_old] = m_car_data7[i].m_fuelInTank;
                        data_tyre_begin[i, m_car_data2[i].m_car_data_lap_old] = m_car_data10[i].m_tyreWearWorst;
                        data_tyre_begin1[i, m_car_data2[i].m_car_data_lap_old] = m_car_data10[i].m_tyresWear1;
                        data_tyre_begin2[i, m_car_data2[i].m_car_data_lap_old] = m_car_data10[i].m_tyresWear2;
                        data_tyre_begin3[i, m_car_data2[i].m_car_data_lap_old] = m_car_data10[i].m_tyresWear3;
                        data_tyre_begin4[i, m_car_data2[i].m_car_data_lap_old] = m_car_data10[i].m_tyresWear4;
                    }
                    // The old counter must be copied before the new-lap block resets the counter,
                    // so the next packet sees the drop.
                    m_zaehler_old[i] = m_zaehler[i];
                    if (m_car_data2[i].m_driverStatus_old == 3 && m_car_data2[i].m_driverStatus == 4)
                    {
                        triggerNewLapW1 = true;
                    }

                    // New lap
                    if (m_car_data2[i].m_currentLapNum > m_car_data2[i].m_car_data_lap_old)
                    {
                        // A new lap is the lap number rising above the one from the previous
                        // packet. lapOld is the lap just finished and indexes every history row
                        // written below.
                        int lapOld = m_car_data2[i].m_car_data_lap_old;
                        // data_maxRunde tracks the highest finished lap of any car and bounds the
                        // statistics loop below.
                        if (lapOld > data_maxRunde)
                        {
                            data_maxRunde = m_car_data2[i].m_car_data_lap_old;
                        }
                        // Marks the new lap complete only when the lap just ended produced at
                        // least 10 samples.
                        if (m_zaehler[i] < 10L)
                        {
                            data_lapComplete[i, m_car_data2[i].m_currentLapNum] = 0;
                        }
                        else
                        {
                            data_lapComplete[i, m_car_data2[i].m_currentLapNum] = 1;
                        }
                        // The statistics pass is timed; data_KPITimeElasped stores the elapsed
                        // ticks.
                        stopWatchStatistics.Restart();
                        // Counts over the finished lap's samples: full load is throttle above 95,
                        // coasting is throttle and brake both below 1, steerSum adds absolute
                        // steering velocity. fullLoadCount starts at 1 and steerSum at 0.1, so 600
                        // samples with 300 at full load give (1 + 300) / 600 × 100 ≈ 50.17 %.
                        long fullLoadCount = 1L;
                        long coastingCount = 0L;
                        double steerSum = 0.1;
                        for (int sample = 0; sample < m_zaehler[i]; sample++)
                        {
                            if (m_s_app[i, sample] > 95d)
                            {
                                fullLoadCount++;
                            }
                            if (m_s_app[i, sample] < 1d && m_s_brk[i, sample] < 1d)
                            {
                                coastingCount++;
                            }
                            steerSum += Math.Abs(m_s_steerVel[i, sample]);
                        }
                        // The lap's KPIs are stored only when the finished lap is marked complete;
                        // the steering KPI is the mean absolute steering velocity per sample,
                        // capped at 100.
                        if (data_lapComplete[i, lapOld] == 1 && m_zaehler[i] > 0L)
                        {
                            data_KPIsteer[i, lapOld] = Math.Min(steerSum / m_zaehler[i], 100d);
                            data_fullLoad[i, lapOld] = (float)fullLoadCount / (float)m_zaehler[i] * 100f;
                            data_coasting[i, lapOld] = (float)coastingCount / (float)m_zaehler[i] * 100f;
                        }
                        m_car_data2[i].m_flashback = false;

                        // The session averages below are rebuilt from scratch over every finished
                        // lap of every counted car whenever any car finishes a lap, so the work
                        // grows with laps times cars.
                        double fullLoadSum = 0d;
                        double coastingSum = 0d;
                        double steerKpiSum = 0d;
                        long fullLoadLaps = 0L;
                        long coastingLaps = 0L;
                        long steerKpiLaps = 0L;
                        double fullLoadBest = 0d;
                        double coastingBest = 100d;
                        double steerKpiBest = 100d;
                        data_KPICollected = 0L;
                        // Wear sums are kept per compound code in 30-entry arrays. A lap counts
                        // only when complete with positive wheel-1 wear, and the compound code
                        // read from data_tyres selects the entry.
                        double[] wearSum1 = new double[30];
                        double[] wearSum2 = new double[30];
                        double[] wearSum3 = new double[30];
                        double[] wearSum4 = new double[30];
                        long[] wearLaps = new long[30];
                        for (int lap = 0; lap <= data_maxRunde; lap++)
                        {
                            for (int car = 0; car < m_num_cars_calc; car++)
                            {
                                int compound = data_tyres[car, lap];
                                if (data_lapComplete[car, lap] == 1 && data_tyreWear1[car, lap] > 0d)
                                {
                                    wearSum1[compound] += data_tyreWear1[car, lap];
                                    wearSum2[compound] += data_tyreWear2[car, lap];
                                    wearSum3[compound] += data_tyreWear3[car, lap];
                                    wearSum4[compound] += data_tyreWear4[car, lap];
                                    wearLaps[compound]++;
                                }
                                // Per-compound averages are recalculated on every inner pass;
                                // after the loops each holds the value from its last visit.
                                data_tyreWearAvrg1[compound] = wearSum1[compound] / wearLaps[compound];
                                data_tyreWearAvrg2[compound] = wearSum2[compound] / wearLaps[compound];
                                data_tyreWearAvrg3[compound] = wearSum3[compound] / wearLaps[compound];
                                data_tyreWearAvrg4[compound] = wearSum4[compound] / wearLaps[compound];
                                // Full load laps need a positive value; coasting and steering
                                // values must also stay below 100, which drops fully coasting laps
                                // and capped steering values. Best means highest full load but
                                // lowest coasting and steering, and the Idx fields record which
                                // car set each.
                                if (data_fullLoad[car, lap] > 0f && data_lapComplete[car, lap] == 1)
                                {
                                    fullLoadSum += data_fullLoad[car, lap];
                                    fullLoadLaps++;
                                    data_KPICollected++;
                                    if (data_fullLoad[car, lap] > fullLoadBest)
                                    {
                                        fullLoadBest = data_fullLoad[car, lap];
                                        data_fullLoadBestIdx = car;
                                    }
                                }
                                if (data_coasting[car, lap] > 0f && data_coasting[car, lap] < 100f && data_lapComplete[car, lap] == 1)
                                {
                                    coastingSum += data_coasting[car, lap];
                                    coastingLaps++;
                                    data_KPICollected++;
                                    if (data_coasting[car, lap] < coastingBest && data_coasting[car, lap] > 0f)
                                    {
                                        coastingBest = data_coasting[car, lap];
                                        data_coastingBestIdx = car;
                                    }
                                }
                                if (data_KPIsteer[car, lap] > 0d && data_KPIsteer[car, lap] < 100d && data_lapComplete[car, lap] == 1)
                                {
                                    steerKpiSum += data_KPIsteer[car, lap];
                                    steerKpiLaps++;
                                    data_KPICollected++;
                                    if (data_KPIsteer[car, lap] < steerKpiBest && data_KPIsteer[car, lap] > 0d)
                                    {
                                        steerKpiBest = data_KPIsteer[car, lap];
                                        data_KPIsteerBestIdx = car;
                                    }
                                }
                            }
                        }
                        // With no counted laps the averages and bests are reported as 0 instead of
                        // keeping the starting values of the searches.
                        if (fullLoadLaps > 0L)
                        {
                            data_fullLoadAvrg = fullLoadSum / fullLoadLaps;
                            data_fullLoadBest = fullLoadBest;
                        }
                        else
                        {
                            data_fullLoadAvrg = 0d;
                            data_fullLoadBest = 0d;
                        }
                        if (coastingLaps > 0L)
                        {
                            data_coastingAvrg = coastingSum / coastingLaps;
                            data_coastingBest = coastingBest;
                        }
                        else
                        {
                            data_coastingAvrg = 0d;
                            data_coastingBest = 0d;
                        }
                        if (steerKpiLaps > 0L)
                        {
                            data_KPIsteerAvrg = steerKpiSum / steerKpiLaps;
                            data_KPIsteerBest = steerKpiBest;
                        }
                        else
                        {
                            data_KPIsteerAvrg = 0d;
                            data_KPIsteerBest = 0d;
                        }
                        data_KPITimeElasped = stopWatchStatistics.ElapsedTicks;
                        stopWatchStatistics.Stop();

                        // Sector 3 is lap time minus the sector 1 and 2 times saved on the
                        // previous packet, since this packet's sector times already belong to the
                        // new lap. Formatting to 0.000 and parsing back, both in the current
                        // culture, rounds to milliseconds: 90.123 − 28.456 − 31.200 = 30.467.
                        m_car_data2[i].m_sector3Time = Convert.ToDouble((m_car_data2[i].m_lastLapTime - m_car_data2[i].m_sector1_time_old - m_car_data2[i].m_sector2_time_old).ToString("0.000"));
                        // The stored sector becomes this packet's sector, so the sector 1
                        // completion test below only fires once the sector value actually changes
                        // to 1.
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        // data_lap holds each car's last finished lap; the session history block
                        // also overwrites it with the reported lap count.
                        data_lap[i] = m_car_data2[i].m_car_data_lap_old;
                        // Per-lap history rows for the finished lap: validity, shown sectors, lap
                        // time, compound, worst wear, lap top speed, fuel left, position and ERS
                        // deployed. Lap top speed is then reset so the new lap starts from 0.
                        data_invalid[i, lapOld] = m_car_data2[i].m_currentLapInvalid_old;
                        data_s1[i, lapOld] = m_car_data2[i].m_sector1TimeShow;
                        data_s2[i, lapOld] = m_car_data2[i].m_sector2TimeShow;
                        data_s3[i, lapOld] = m_car_data2[i].m_sector3Time;
                        data_lapTime[i, lapOld] = m_car_data2[i].m_lastLapTime;
                        data_tyres[i, lapOld] = m_car_data7[i].m_tyreVisualCompound;
                        data_tyresWear[i, lapOld] = m_car_data10[i].m_tyreWearWorst;
                        data_topSpeed[i, lapOld] = m_car_data6[i].top_speedLap;
                        data_fuel[i, lapOld] = m_car_data7[i].m_fuelInTank;
                        m_car_data6[i].top_speedLap = 0f;
                        data_positon[i, lapOld] = m_car_data2[i].m_carPosition;
                        // LeadershipLaps counts laps finished in position 1; the classification
                        // block adds one more for the winner.
                        if (m_car_data2[i].m_carPosition == 1)
                        {
                            m_car_data2[i].LeadershipLaps++;
                        }
                        m_car_data2[i].LeadershipLaps_old = m_car_data2[i].LeadershipLaps;
                        data_ersDeployed[i, lapOld] = m_car_data7[i].m_ersDeployedThisLap;
                        // Consumption is computed only for complete laps after lap 0. Fuel used is
                        // start minus end, clamped at 0 so refuelling or a poor snapshot cannot go
                        // negative: 50.2 − 48.5 = 1.7.
                        if (lapOld > 0 && data_lapComplete[i, lapOld] == 1)
                        {
                            m_car_data7[i].fuelConsLastLap = Math.Max(0f, data_fuel_begin[i, lapOld] - data_fuel[i, lapOld]);
                            data_fuelSum[i] += m_car_data7[i].fuelConsLastLap;
                            data_fuelSumCount[i]++;
                            data_wearSumCount[i]++;
                            data_fuelAvrg[i] = data_fuelSum[i] / data_fuelSumCount[i];
                            // Per-lap wear is end-of-lap wear minus the snapshot taken at that
                            // lap's start, both for the worst tyre and for each wheel.
                            m_car_data10[i].tyreWearLastLap = data_tyresWear[i, lapOld] - data_tyre_begin[i, lapOld];
                            data_tyreWear1[i, lapOld] = m_car_data10[i].m_tyresWear1 - data_tyre_begin1[i, lapOld];
                            data_tyreWear2[i, lapOld] = m_car_data10[i].m_tyresWear2 - data_tyre_begin2[i, lapOld];
                            data_tyreWear3[i, lapOld] = m_car_data10[i].m_tyresWear3 - data_tyre_begin3[i, lapOld];
                            data_tyreWear4[i, lapOld] = m_car_data10[i].m_tyresWear4 - data_tyre_begin4[i, lapOld];
                            // Engine and gearbox averages divide the change since the session
                            // baselines, taken when names were processed, by the count of laps and
                            // stops. They are shown only once that count exceeds 2, otherwise 0.
                            if (data_wearSumCount[i] > 2d)
                            {
                                data_engineICEWearAvg[i] = (m_car_data10[i].m_engineICEWear - data_engineICEWearBegin[i]) / data_wearSumCount[i];
                                data_engineMGUHWearAvg[i] = (m_car_data10[i].m_engineMGUHWear - data_engineMGUHWearBegin[i]) / data_wearSumCount[i];
                                data_engineESWearAvg[i] = (m_car_data10[i].m_engineESWear - data_engineESWearBegin[i]) / data_wearSumCount[i];
                                data_engineCEWearAvg[i] = (m_car_data10[i].m_engineCEWear - data_engineCEWearBegin[i]) / data_wearSumCount[i];
                                data_engineMGUKWearAvg[i] = (m_car_data10[i].m_engineMGUKWear - data_engineMGUKWearBegin[i]) / data_wearSumCount[i];
                                data_engineTCWearAvg[i] = (m_car_data10[i].m_engineTCWear - data_engineTCWearBegin[i]) / data_wearSumCount[i];
                                data_engineDamageAvg[i] = (m_car_data10[i].m_engineDamage - data_engineDamageBegin[i]) / data_wearSumCount[i];
                                data_gearDamageAvg[i] = (m_car_data10[i].m_gearBoxDamage - data_gearDamageBegin[i]) / data_wearSumCount[i];
                            }
                            else
                            {
                                data_engineICEWearAvg[i] = 0d;
                                data_engineMGUHWearAvg[i] = 0d;
                                data_engineESWearAvg[i] = 0d;
                                data_engineCEWearAvg[i] = 0d;
                                data_engineMGUKWearAvg[i] = 0d;
                                data_engineTCWearAvg[i] = 0d;
                                data_engineDamageAvg[i] = 0d;
                                data_gearDamageAvg[i] = 0d;
                            }
                            // Per-compound averages accept only laps with wear strictly between 0
                            // and 10 while not in the pits, which leaves out the lap with a tyre
                            // change. The groups pair codes 18/26, 17/25 and 16/24, and code 23
                            // stands alone.
                            bool wearValid = m_car_data10[i].tyreWearLastLap > 0d && m_car_data10[i].tyreWearLastLap < 10d;
                            if ((m_car_data7[i].m_tyreVisualCompound == 18 || m_car_data7[i].m_tyreVisualCompound == 26) && m_car_data2[i].m_pitStatus == 0 && wearValid)
                            {
                                data_tyreWearHardLaps[i]++;
                                data_tyreWearHardWear[i] = m_car_data10[i].tyreWearLastLap;
                                data_tyreWearHardSum[i] += m_car_data10[i].tyreWearLastLap;
                                data_tyreWearHardAvrg[i] = data_tyreWearHardSum[i] / data_tyreWearHardLaps[i];
                            }
                            if ((m_car_data7[i].m_tyreVisualCompound == 17 || m_car_data7[i].m_tyreVisualCompound == 25) && m_car_data2[i].m_pitStatus == 0 && wearValid)
                            {
                                data_tyreWearMediumLaps[i]++;
                                data_tyreWearMediumWear[i] = m_car_data10[i].tyreWearLastLap;
                                data_tyreWearMediumSum[i] += m_car_data10[i].tyreWearLastLap;
                                data_tyreWearMediumAvrg[i] = data_tyreWearMediumSum[i] / data_tyreWearMediumLaps[i];
                            }
                            if ((m_car_data7[i].m_tyreVisualCompound == 16 || m_car_data7[i].m_tyreVisualCompound == 24) && m_car_data2[i].m_pitStatus == 0 && wearValid)
                            {
                                data_tyreWearSoftLaps[i]++;
                                data_tyreWearSoftWear[i] = m_car_data10[i].tyreWearLastLap;
                                data_tyreWearSoftSum[i] += m_car_data10[i].tyreWearLastLap;
                                data_tyreWearSoftAvrg[i] = data_tyreWearSoftSum[i] / data_tyreWearSoftLaps[i];
                            }
                            if (m_car_data7[i].m_tyreVisualCompound == 23 && wearValid && m_car_data2[i].m_pitStatus == 0)
                            {
                                data_tyreWearSuperSoftLaps[i]++;
                                data_tyreWearSuperSoftWear[i] = m_car_data10[i].tyreWearLastLap;
                                data_tyreWearSuperSoftSum[i] += m_car_data10[i].tyreWearLastLap;
                                data_tyreWearSuperSoftAvrg[i] = data_tyreWearSuperSoftSum[i] / data_tyreWearSuperSoftLaps[i];
                            }
                        }
                        // A car on track at the lap change adds a lap to its current stint; in the
                        // pits the entry branch has already counted that lap.
                        if (m_car_data2[i].m_pitStatus == 0)
                        {
                            if (m_car_data2[i].m_AnzahlPit == 0)
                            {
                                m_car_data7[i].m_TyreHist1 += 1;
                            }
                            if (m_car_data2[i].m_AnzahlPit == 1)
                            {
                                m_car_data7[i].m_TyreHist2 += 1;
                            }
                            if (m_car_data2[i].m_AnzahlPit == 2)
                            {
                                m_car_data7[i].m_TyreHist3 += 1;
                            }
                            if (m_car_data2[i].m_AnzahlPit > 2)
                            {
                                m_car_data7[i].m_TyreHist4 += 1;
                            }
                        }
                        // Sector 3 bests are checked at the lap change because sector 3 has no
                        // completion packet of its own. Invalid laps and laps before names are
                        // ready are ignored; a new overall record moves its holder and triggers
                        // the displays.
                        if (m_car_data2[i].m_sector3Time < temp_bestS3R[i] && m_car_data2[i].m_currentLapInvalid_old != 1 && getNamesReady)
                        {
                            temp_bestS3R[i] = m_car_data2[i].m_sector3Time;
                            if (m_car_data2[i].m_sector3Time < temp_verybestS3R)
                            {
                                temp_verybestS3R = m_car_data2[i].m_sector3Time;
                                m_bestS3_DriverID = m_car_data4[i].m_driverId;
                                m_bestS3_DriverIndex = i;
                                triggerW1SectorDisplay = true;
                                if (i == m_playerCarIndex && !pWarningsFilter)
                                {
                                    triggerW1 = 3;
                                }
                                triggerRaceTable = true;
                            }
                        }

                        // Personal best lap
                        if (m_car_data2[i].m_lastLapTime <= temp_bestLap[i] && m_car_data2[i].m_lastLapTime > 0d && m_car_data2[i].m_lastLapTime < 999d && m_car_data2[i].m_sector1TimeShow > 0d && m_car_data2[i].m_sector2TimeShow > 0d && m_car_data2[i].m_currentLapInvalid_old == 0)
                        {
                            // A personal best needs a lap time above 0 and below the 999.9
                            // sentinel, both shown sectors and a valid lap. The <= lets an equal
                            // time refresh the stored trace.
                            temp_bestLap[i] = m_car_data2[i].m_lastLapTime;
                            m_car_data2[i].m_bestLapTime = m_car_data2[i].m_lastLapTime;
                            if (m_car_data2[i].m_bestLapTime == 0d)
                            {
                                SimpleDebugText(DateTime.Now.ToString() + ": Hier stimmt was nicht.");
                            }
                            m_s_BestLapNum[i] = m_car_data2[i].m_car_data_lap_old;
                            m_s_BestLapAvailable[i] = true;
                            // The lap trace is copied only when the car had positive distance on
                            // the previous packet. Time and distance samples are copied, the lap
                            // time is appended at index m_zaehler[i], one past the last sample,
                            // and distance 0 is forced at index 0.
                            if ((int)m_car_data2[i].m_lapDistance_old > 0)
                            {
                                SimpleDebugText(DateTime.Now.ToString() + ": Driver " + m_car_data4[i].m_name + " BestLap: " + m_s_BestLapNum[i].ToString() + " Anzahl Messpunkte: " + m_zaehler[i].ToString() + " Time: " + timeFormat(m_s_lapTime[i, m_zaehler[i] - 1L]));
                                for (int sample = 0; sample < m_zaehler[i]; sample++)
                                {
                                    m_s_lapBestTime[i, sample] = m_s_lapTime[i, sample];
                                    m_s_BestLapDistance[i, sample] = m_s_LapDistance[i, sample];
                                }
                                m_s_lapBestTime[i, m_zaehler[i]] = m_car_data2[i].m_bestLapTime;
                                m_s_zaehlerBestLapTime[i] = (int)m_zaehler[i];
                                m_s_BestLapDistance[i, 0] = 0d;
                                SimpleDebugText(DateTime.Now.ToString() + ": Driver " + m_car_data4[i].m_name + " BestLap: " + m_s_BestLapNum[i].ToString() + " Anzahl Messpunkte: " + m_s_zaehlerBestLapTime[i].ToString() + " Time: " + timeFormat(m_s_lapBestTime[i, m_zaehler[i]]));
                            }
                            m_car_data2[i].m_bestLapS1Q = m_car_data2[i].m_sector1TimeShow;
                            m_car_data2[i].m_bestLapS2Q = m_car_data2[i].m_sector2TimeShow;
                            m_car_data2[i].m_bestLapS3Q = m_car_data2[i].m_sector3Time;
                            m_car_data2[i].m_bestLapTyre = m_car_data7[i].m_tyreVisualCompound;
                            triggerQLapTime = true;
                        }
                        // For the player only: when the best lap improved, the per-metre lap time
                        // trace is copied into m_s_time_tS up to the metres reached, making it the
                        // stored best-lap trace.
                        if (m_car_data2[i].m_bestLapTime < m_car_data2[i].m_bestLapTime_old && m_car_data2[i].m_bestLapTime > 0d && m_playerCarIndex == i && m_car_data2[i].m_currentLapInvalid_old != 1)
                        {
                            if ((int)m_car_data2[i].m_lapDistance_old > 0)
                            {
                                Array.Copy(m_s_time_t, m_s_time_tS, (int)m_car_data2[i].m_lapDistance_old);
                            }
                            if (m_car_data2[i].m_lapDistance_old > 0f && data_lapTime[i, lapOld] == m_car_data2[i].m_bestLapTime)
                            {
                                bestPersonalTimeOnShow = true;
                            }
                            bestPersonalDriver = m_playerCarIndex;
                        }
                        // For the player, not spectating, with more than 20 samples, measurement
                        // is stopped through messungStoppen when measurement or database output is
                        // enabled, and the DRS counter restarts.
                        if (i == m_playerCarIndex && m_isSpectating == 0 && m_zaehler[m_playerCarIndex] > 20L)
                        {
                            if (pMeasurement || pDatabase)
                            {
                                messungStoppen();
                            }
                            m_drs_counter = 0;
                        }
                        // Resets the per-lap sample counter; the increment at the end of the loop
                        // body makes the first stored sample of the new lap index 1.
                        // counterCurrentLap 0 makes the telemetry block clear its temperature sums
                        // on its next packet.
                        m_zaehler[i] = 0L;
                        m_car_data6[i].counterCurrentLap = 0;
                        triggerRaceTable = true;
                        triggerTabTable = true;
                        triggerQLapTimeStage1 = true;
                        triggerNewLapAllpTab = true;
                        // triggerNewLap is raised only for the car chosen by drvIndex while
                        // statistics are on; stage 1 was set just above, so that part of the test
                        // always passes here.
                        if (triggerQLapTimeStage1 && drvIndex == i && pStats)
                        {
                            triggerNewLap = true;
                        }
                        // Tells the leader block below to stamp metre 0 of the new lap; that block
                        // clears the flag only for the car in position 1.
                        m_car_data2[i].m_triggerNewLap = true;

                        // Player charts
                        if (m_playerCarIndex == i)
                        {
                            // Player charts start: the DRS sums restart for the new lap. Fuel per
                            // lap is charted only when strictly between 0 and 10.
                            m_drs1_sum = 0d;
                            m_drs2_sum = 0d;
                            m_drs3_sum = 0d;
                            if (m_car_data7[m_playerCarIndex].fuelConsLastLap > 0f && m_car_data7[m_playerCarIndex].fuelConsLastLap < 10f)
                            {
                                myChartFuel[m_playerCarIndex]++;
                                windowTab.SeriesCollectionFuel[0].Values.Add((double)m_car_data7[m_playerCarIndex].fuelConsLastLap);
                                triggerChart = true;
                            }
                            // Once the chart counter passes 20, one point is removed from the
                            // start of the fuel series so the chart keeps a moving window.
                            if (myChart_cnt > 20)
                            {
                                myChart_cnt--;
                                if (windowTab.SeriesCollectionFuel[0].Values.Count > 0)
                                {
                                    windowTab.SeriesCollectionFuel[0].Values.RemoveAt(0);
                                }
                            }
                            // Tyre wear points go to series 0 to 3 by compound group with the same
                            // 0 to 10 filter used for the averages. The Min fields treat 0 as
                            // unset, so the first accepted value always becomes the minimum.
                            if (m_isSpectating == 0)
                            {
                                double lastWear = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                bool playerWearValid = lastWear > 0d && lastWear < 10d;
                                if ((m_car_data7[i].m_tyreVisualCompound == 18 || m_car_data7[i].m_tyreVisualCompound == 26) && m_car_data2[m_playerCarIndex].m_pitStatus == 0 && playerWearValid)
                                {
                                    windowTab.SeriesCollectionTyreWear[0].Values.Add(m_car_data10[m_playerCarIndex].tyreWearLastLap);
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap < m_car_data10[m_playerCarIndex].tyreWearHardMin || m_car_data10[m_playerCarIndex].tyreWearHardMin == 0d)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearHardMin = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap > m_car_data10[m_playerCarIndex].tyreWearHardMax)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearHardMax = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    triggerChart = true;
                                }
                                if ((m_car_data7[i].m_tyreVisualCompound == 17 || m_car_data7[i].m_tyreVisualCompound == 25) && m_car_data2[m_playerCarIndex].m_pitStatus == 0 && playerWearValid)
                                {
                                    windowTab.SeriesCollectionTyreWear[1].Values.Add(m_car_data10[m_playerCarIndex].tyreWearLastLap);
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap < m_car_data10[m_playerCarIndex].tyreWearMediumMin || m_car_data10[m_playerCarIndex].tyreWearMediumMin == 0d)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearMediumMin = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap > m_car_data10[m_playerCarIndex].tyreWearMediumMax)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearMediumMax = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    triggerChart = true;
                                }
                                if ((m_car_data7[i].m_tyreVisualCompound == 16 || m_car_data7[i].m_tyreVisualCompound == 24) && m_car_data2[m_playerCarIndex].m_pitStatus == 0 && playerWearValid)
                                {
                                    windowTab.SeriesCollectionTyreWear[2].Values.Add(m_car_data10[m_playerCarIndex].tyreWearLastLap);
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap < m_car_data10[m_playerCarIndex].tyreWearSoftMin || m_car_data10[m_playerCarIndex].tyreWearSoftMin == 0d)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearSoftMin = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap > m_car_data10[m_playerCarIndex].tyreWearSoftMax)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearSoftMax = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    triggerChart = true;
                                }
                                if (m_car_data7[i].m_tyreVisualCompound == 23 && playerWearValid && m_car_data2[m_playerCarIndex].m_pitStatus == 0)
                                {
                                    windowTab.SeriesCollectionTyreWear[3].Values.Add(m_car_data10[m_playerCarIndex].tyreWearLastLap);
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap < m_car_data10[m_playerCarIndex].tyreWearSuperSoftMin || m_car_data10[m_playerCarIndex].tyreWearSuperSoftMin == 0d)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearSuperSoftMin = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    if (m_car_data10[m_playerCarIndex].tyreWearLastLap > m_car_data10[m_playerCarIndex].tyreWearSuperSoftMax)
                                    {
                                        m_car_data10[m_playerCarIndex].tyreWearSuperSoftMax = m_car_data10[m_playerCarIndex].tyreWearLastLap;
                                    }
                                    triggerChart = true;
                                }
                                // Temperature series take the lap-average inner temperatures in
                                // order 3, 4, 1, 2, which with the sample mapping is front-left,
                                // front-right, rear-left, rear-right. Past 20 laps the oldest
                                // point of each of the four series is removed.
                                if (m_car_data6[m_playerCarIndex].m_tyresInnerTemp3CurrLap > 0d)
                                {
                                    myChartTyreTemp[m_playerCarIndex]++;
                                    windowTab.SeriesCollectionTyreTemp[0].Values.Add(m_car_data6[m_playerCarIndex].m_tyresInnerTemp3CurrLap);
                                    windowTab.SeriesCollectionTyreTemp[1].Values.Add(m_car_data6[m_playerCarIndex].m_tyresInnerTemp4CurrLap);
                                    windowTab.SeriesCollectionTyreTemp[2].Values.Add(m_car_data6[m_playerCarIndex].m_tyresInnerTemp1CurrLap);
                                    windowTab.SeriesCollectionTyreTemp[3].Values.Add(m_car_data6[m_playerCarIndex].m_tyresInnerTemp2CurrLap);
                                    if (myChartTyreTemp[m_playerCarIndex] > 20)
                                    {
                                        myChartTyreTemp[m_playerCarIndex]--;
                                        for (int series = 0; series < 4; series++)
                                        {
                                            if (windowTab.SeriesCollectionTyreTemp[series].Values.Count > 0)
                                            {
                                                windowTab.SeriesCollectionTyreTemp[series].Values.RemoveAt(0);
                                            }
                                        }
                                    }
                                }
                                // The engine power chart receives the highest power estimate of
                                // the lap, then the maximum restarts for the next lap.
                                windowTab.SeriesCollectionEnginePower[0].Values.Add(m_power_max);
                                m_power_max = 0d;
                            }
                        }
                        // Refreshed after the player's improvement test, so the next lap is
                        // compared against this lap's best.
                        m_car_data2[i].m_bestLapTime_old = m_car_data2[i].m_bestLapTime;

                        // Fastest lap of the session
                        if (m_car_data2[i].m_bestLapTime < temp_FastestLapTime && m_car_data2[i].m_bestLapTime > 0d && m_car_data2[i].m_currentLapInvalid_old != 1 && getNamesReady)
                        {
                            // A best lap beating the session record sets the holder, lap number
                            // and the _finish copies that the classification block reports.
                            temp_FastestLapTime = m_car_data2[i].m_bestLapTime;
                            m_car_data2[i].m_bestLapNum = (byte)data_lap[i];
                            temp_FastestLapTimeLap = m_car_data2[i].m_bestLapNum;
                            if (i != m_playerCarIndex)
                            {
                                triggerW1SectorDisplayEnemy = true;
                            }
                            m_bestLap_DriverID = m_car_data4[i].m_driverId;
                            m_bestLap_DriverID_finish = m_bestLap_DriverID;
                            temp_FastestLapTime_finish = temp_FastestLapTime;
                            temp_FastestLapTimeLap_finish = temp_FastestLapTimeLap;
                            m_bestLap_DriverIndex = (byte)i;
                            fastestTimeOnShow = true;
                            if (!pWarningsFilter)
                            {
                                triggerW1 = 11;
                            }
                        }
                        // The session record and qualifying sector bests are then rebuilt from
                        // every car's stored best, so a record undone elsewhere does not linger.
                        // The same validity and names-ready rules apply to the lap record.
                        temp_verybestS1Q = 999.9f;
                        temp_verybestS2Q = 999.9f;
                        temp_verybestS3Q = 999.9f;
                        temp_FastestLapTime = 999.9f;
                        for (int car = 0; car < CARS; car++)
                        {
                            if (m_car_data2[car].m_bestLapS1Q < temp_verybestS1Q && m_car_data2[car].m_bestLapS1Q > 0d)
                            {
                                temp_verybestS1Q = m_car_data2[car].m_bestLapS1Q;
                            }
                            if (m_car_data2[car].m_bestLapS2Q < temp_verybestS2Q && m_car_data2[car].m_bestLapS2Q > 0d)
                            {
                                temp_verybestS2Q = m_car_data2[car].m_bestLapS2Q;
                            }
                            if (m_car_data2[car].m_bestLapS3Q < temp_verybestS3Q && m_car_data2[car].m_bestLapS3Q > 0d)
                            {
                                temp_verybestS3Q = m_car_data2[car].m_bestLapS3Q;
                            }
                            if (m_car_data2[car].m_bestLapTime < temp_FastestLapTime && m_car_data2[car].m_bestLapTime > 0d && m_car_data2[car].m_currentLapInvalid_old != 1 && getNamesReady)
                            {
                                temp_FastestLapTime = m_car_data2[car].m_bestLapTime;
                                temp_FastestLapTimeLap = m_car_data2[car].m_bestLapNum;
                                if (car != m_playerCarIndex)
                                {
                                    triggerW1SectorDisplay = true;
                                }
                                m_bestLap_DriverID = m_car_data4[car].m_driverId;
                                m_bestLap_DriverID_finish = m_bestLap_DriverID;
                                temp_FastestLapTime_finish = temp_FastestLapTime;
                                temp_FastestLapTimeLap_finish = temp_FastestLapTimeLap;
                                m_bestLap_DriverIndex = (byte)car;
                                fastestTimeOnShow = true;
                            }
                        }
                        triggerQLapTime = true;
                        // After a valid lap with a best time, every current best value is copied
                        // to its _old partner; these are the rollback points used at pit entry, on
                        // invalid laps and just below.
                        if (m_car_data2[i].m_currentLapInvalid_old == 0 && m_car_data2[i].m_bestLapTime > 0d)
                        {
                            temp_bestLap_old[i] = temp_bestLap[i];
                            temp_FastestLapTimeOld = temp_FastestLapTime;
                            m_bestLap_DriverID_old = m_bestLap_DriverID;
                            m_bestLap_DriverIndex_old = m_bestLap_DriverIndex;
                            temp_bestS1R_old[i] = temp_bestS1R[i];
                            temp_bestS2R_old[i] = temp_bestS2R[i];
                            temp_bestS3R_old[i] = temp_bestS3R[i];
                            temp_verybestS1R_old = temp_verybestS1R;
                            m_bestS1_DriverID_old = m_bestS1_DriverID;
                            m_bestS1_DriverIndex_old = m_bestS1_DriverIndex;
                            temp_verybestS2R_old = temp_verybestS2R;
                            m_bestS2_DriverID_old = m_bestS2_DriverID;
                            m_bestS2_DriverIndex_old = m_bestS2_DriverIndex;
                            temp_verybestS3R_old = temp_verybestS3R;
                            m_bestS3_DriverID_old = m_bestS3_DriverID;
                            m_bestS3_DriverIndex_old = m_bestS3_DriverIndex;
                        }
                        // If the finished lap is recorded invalid, every best value returns to its
                        // rollback point, so the lap's time cannot stand as a best.
                        if (data_invalid[i, lapOld] == 1)
                        {
                            temp_bestLap[i] = temp_bestLap_old[i];
                            temp_FastestLapTime = temp_FastestLapTimeOld;
                            m_bestLap_DriverID = m_bestLap_DriverID_old;
                            m_bestLap_DriverIndex = m_bestLap_DriverIndex_old;
                            m_car_data2[i].m_bestLapTime = temp_bestLap_old[i];
                            temp_bestS1R[i] = temp_bestS1R_old[i];
                            temp_bestS2R[i] = temp_bestS2R_old[i];
                            temp_bestS3R[i] = temp_bestS3R_old[i];
                            temp_verybestS1R = temp_verybestS1R_old;
                            m_bestS1_DriverID = m_bestS1_DriverID_old;
                            m_bestS1_DriverIndex = m_bestS1_DriverIndex_old;
                            temp_verybestS2R = temp_verybestS2R_old;
                            m_bestS2_DriverID = m_bestS2_DriverID_old;
                            m_bestS2_DriverIndex = m_bestS2_DriverIndex_old;
                            temp_verybestS3R = temp_verybestS3R_old;
                            m_bestS3_DriverID = m_bestS3_DriverID_old;
                            m_bestS3_DriverIndex = m_bestS3_DriverIndex_old;
                        }
                        if (i == m_playerCarIndex)
                        {
                            // On the player's lap change the motion-packet counter is saved as the
                            // lap maximum and restarted, and display mode 1 is requested.
                            m_s_TeleCntMax = m_s_TeleCnt;
                            m_s_TeleCnt = 0;
                            triggerW1Display = 1;
                        }
                    }

                    // Sector 1 completed
                    if (m_car_data2[i].m_sector == 1 && (m_car_data2[i].m_sector_old == 0 || m_car_data2[i].m_sector_old == 2) && m_car_data2[i].m_sector1Time > 0f)
                    {
                        // Sector 1 completion: sector becomes 1 coming from 0 or 2 with a positive
                        // time. Shown times are rounded to milliseconds through text formatting
                        // and later sectors are cleared.
                        m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("#.000"));
                        m_car_data2[i].m_sector2TimeShow = 0d;
                        m_car_data2[i].m_sector3Time = 0d;
                        if (m_playerCarIndex == i)
                        {
                            triggerW1Display = 2;
                        }
                        triggerRaceTable = true;
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        // A sector 1 best is accepted only for a valid lap, with names ready, and
                        // with the time no more than 1 s below current lap time, meaning the
                        // sector was just completed: 28.5 with a current lap of 28.6 passes, with
                        // 40.0 it does not.
                        if (m_car_data2[i].m_sector1TimeShow < temp_bestS1R[i] && m_car_data2[i].m_currentLapInvalid != 1 && getNamesReady && !(m_car_data2[i].m_sector1TimeShow < m_car_data2[i].m_currentLapTime - 1f))
                        {
                            temp_bestS1R[i] = m_car_data2[i].m_sector1TimeShow;
                            if (m_car_data2[i].m_sector1TimeShow < temp_verybestS1R)
                            {
                                temp_verybestS1R = m_car_data2[i].m_sector1TimeShow;
                                m_bestS1_DriverID = m_car_data4[i].m_driverId;
                                m_bestS1_DriverIndex = i;
                                triggerW1SectorDisplay = true;
                                if (i == m_playerCarIndex && !pWarningsFilter)
                                {
                                    triggerW1 = 1;
                                }
                                triggerRaceTable = true;
                            }
                        }
                    }

                    // Sector 2 completed
                    if (m_car_data2[i].m_sector == 2 && m_car_data2[i].m_sector_old == 1 && m_car_data2[i].m_sector2Time > 0f)
                    {
                        // Sector 2 completion refreshes both shown times, so sector 1 still shows
                        // a value even if its own change was not seen.
                        m_car_data2[i].m_sector1TimeShow = Convert.ToDouble(m_car_data2[i].m_sector1Time.ToString("#.000"));
                        m_car_data2[i].m_sector2TimeShow = Convert.ToDouble(m_car_data2[i].m_sector2Time.ToString("#.000"));
                        m_car_data2[i].m_sector3Time = 0d;
                        if (m_playerCarIndex == i)
                        {
                            triggerW1Display = 3;
                        }
                        triggerRaceTable = true;
                        m_car_data2[i].m_sector_old = m_car_data2[i].m_sector;
                        if (m_car_data2[i].m_sector2TimeShow < temp_bestS2R[i] && m_car_data2[i].m_currentLapInvalid != 1 && getNamesReady)
                        {
                            temp_bestS2R[i] = m_car_data2[i].m_sector2TimeShow;
                            if (m_car_data2[i].m_sector2TimeShow < temp_verybestS2R)
                            {
                                temp_verybestS2R = m_car_data2[i].m_sector2TimeShow;
                                m_bestS2_DriverID = m_car_data4[i].m_driverId;
                                m_bestS2_DriverIndex = i;
                                triggerW1SectorDisplay = true;
                                if (i == m_playerCarIndex && !pWarningsFilter)
                                {
                                    triggerW1 = 2;
                                }
                                triggerRaceTable = true;
                            }
                        }
                    }

                    // Leader timing reference
                    if (m_car_data2[i].m_carPosition == 1 && m_sessionType >= 10)
                    {
                        // Leader timing table: in session types of 10 or more the car in position
                        // 1 stamps the session time at its lap and whole metre into
                        // m_s_time_deltaFirst. m_leader_DriverID receives the car index.
                        m_leader_DriverID = i;
                        if (m_car_data2[i].m_lapDistance > 0f && m_driverFirstLapDistanceOld > 0d)
                        {
                            int lap = m_car_data2[i].m_currentLapNum;
                            m_s_time_deltaFirst[lap, (int)m_car_data2[i].m_lapDistance] = m_sessionTime;
                            int meterGap = (int)m_car_data2[i].m_lapDistance - (int)m_driverFirstLapDistanceOld;
                            // Skipped metres are filled by linear interpolation: 50.0 s at metre
                            // 100 and 50.1 s at metre 104 fill metres 101 to 103 with 50.025,
                            // 50.05 and 50.075.
                            if (meterGap > 1)
                            {
                                int fromMeter = (int)m_driverFirstLapDistanceOld;
                                int toMeter = (int)m_car_data2[i].m_lapDistance;
                                double timePerMeter = (m_sessionTime - m_s_time_deltaFirst[lap, (int)m_driverFirstLapDistanceOld]) / ((int)m_car_data2[i].m_lapDistance - m_driverFirstLapDistanceOld);
                                int step = 1;
                                for (int meter = fromMeter + 1; meter < toMeter; meter++)
                                {
                                    m_s_time_deltaFirst[lap, meter] = m_s_time_deltaFirst[lap, (int)m_driverFirstLapDistanceOld] + step * timePerMeter;
                                    step++;
                                }
                            }
                        }
                        if (m_car_data2[i].m_triggerNewLap)
                        {
                            // On the leader's first packet after a lap change, metre 0 of the new
                            // lap receives the session time as its starting point.
                            m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, 0] = m_sessionTime;
                            m_car_data2[i].m_triggerNewLap = false;
                        }
                        m_driverFirstLapDistanceOld = m_car_data2[i].m_lapDistance;
                        if (m_car_data2[m_playerCarIndex].m_lapDistance > 0f)
                        {
                            // Player gap to the leader is now minus the leader's time at the
                            // player's lap and metre; a lapped player reads the leader's time from
                            // the same lap number, so the gap includes a lap time.
                            m_driverFirstDelta = m_sessionTime - m_s_time_deltaFirst[m_car_data2[m_playerCarIndex].m_currentLapNum, (int)m_car_data2[m_playerCarIndex].m_lapDistance];
                        }
                    }
                    if (m_car_data2[i].m_lapDistance > 0f)
                    {
                        // Each car gets the same kind of gap. In session types below 10 both gap
                        // fields are instead the car's best lap minus the session's fastest lap.
                        m_car_data2[i].m_driverFirstDelta = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                    }
                    if (m_sessionType >= 10 && m_car_data2[i].m_lapDistance > 0f)
                    {
                        m_car_data2[i].m_timer = m_sessionTime - m_s_time_deltaFirst[m_car_data2[i].m_currentLapNum, (int)m_car_data2[i].m_lapDistance];
                    }
                    if (m_sessionType < 10)
                    {
                        m_car_data2[i].m_timer = m_car_data2[i].m_bestLapTime - temp_FastestLapTime;
                        m_car_data2[i].m_driverFirstDelta = m_car_data2[i].m_timer;
                    }

                    // Player time per meter
                    if (m_car_data2[m_playerCarIndex].m_lapDistance > 0f && m_car_data2[m_playerCarIndex].m_lapDistance_old > 0f)
                    {
                        // Player per-metre lap time: m_s_time_t holds the current lap time when
                        // the player passed each metre, with the same gap filling as the leader
                        // table. It is skipped while either distance is not positive.
                        m_s_time_t[(int)m_car_data2[m_playerCarIndex].m_lapDistance] = m_car_data2[m_playerCarIndex].m_currentLapTime;
                        int lastMeter = (int)m_car_data2[m_playerCarIndex].m_lapDistance_old;
                        if ((int)m_car_data2[m_playerCarIndex].m_lapDistance - lastMeter > 1 && lastMeter > 0)
                        {
                            int toMeter = (int)m_car_data2[m_playerCarIndex].m_lapDistance;
                            double timePerMeter = (m_car_data2[m_playerCarIndex].m_currentLapTime - m_s_time_t[lastMeter]) / (m_car_data2[m_playerCarIndex].m_lapDistance - m_car_data2[m_playerCarIndex].m_lapDistance_old);
                            int step = 1;
                            for (int meter = lastMeter + 1; meter < toMeter; meter++)
                            {
                                m_s_time_t[meter] = m_s_time_t[lastMeter] + step * timePerMeter;
                                step++;
                            }
                        }
                    }
                    // Previous-packet copies are taken only after every comparison above, because
                    // the next packet's distance, lap and sector tests read them.
                    m_car_data2[i].m_lapDistance_old = m_car_data2[i].m_lapDistance;
                    m_car_data2[i].m_car_data_lap_old = m_car_data2[i].m_currentLapNum;
                    // The lap distance sample goes to the same index as the input samples of this
                    // packet.
                    m_s_LapDistance[i, m_zaehler[i]] = m_car_data2[i].m_lapDistance_old;

                    // Lap became invalid
                    if (m_car_data2[i].m_currentLapInvalid_old != m_car_data2[i].m_currentLapInvalid && m_car_data2[i].m_currentLapInvalid == 1)
                    {
                        // When the lap turns invalid, sector bests equal to this lap's shown times
                        // go back to their saved values. The overall record is restored first,
                        // since its test compares against the per-car value.
                        triggerW1SectorDisplayEnemy = true;
                        triggerW1SectorDisplay = true;
                        if (temp_bestS1R[i] == m_car_data2[i].m_sector1TimeShow)
                        {
                            if (temp_verybestS1R == temp_bestS1R[i])
                            {
                                temp_verybestS1R = temp_verybestS1R_old;
                                m_bestS1_DriverID = m_bestS1_DriverID_old;
                                m_bestS1_DriverIndex = m_bestS1_DriverIndex_old;
                            }
                            temp_bestS1R[i] = temp_bestS1R_old[i];
                        }
                        if (temp_bestS2R[i] == m_car_data2[i].m_sector2TimeShow)
                        {
                            if (temp_verybestS2R == temp_bestS2R[i])
                            {
                                temp_verybestS2R = temp_verybestS2R_old;
                                m_bestS2_DriverID = m_bestS2_DriverID_old;
                                m_bestS2_DriverIndex = m_bestS2_DriverIndex_old;
                            }
                            temp_bestS2R[i] = temp_bestS2R_old[i];
                        }
                    }
                    // These copies let the next packet detect changes in validity, sector times
                    // and stored sector bests.
                    m_car_data2[i].m_currentLapInvalid_old = m_car_data2[i].m_currentLapInvalid;
                    m_car_data2[i].m_sector1_time_old = m_car_data2[i].m_sector1Time;
                    m_car_data2[i].m_sector2_time_old = m_car_data2[i].m_sector2Time;
                    m_car_data2[i].m_bestLapS1_old = m_car_data2[i].m_bestLapS1;
                    m_car_data2[i].m_bestLapS2_old = m_car_data2[i].m_bestLapS2;
                    m_car_data2[i].m_bestLapS3_old = m_car_data2[i].m_bestLapS3;

                    // Player measurement samples
                    if (i == m_playerCarIndex)
                    {
                        // Player sample rows share the per-lap counter index and combine motion,
                        // telemetry and player-only fields from the latest packet of each type;
                        // wheel index 1 to 4 maps to rl, rr, fl, fr.
                        long sample = m_zaehler[i];
                        m_s_lapDistanceNew[sample] = m_car_data2[i].m_lapDistance;
                        m_s_zeit[sample] = m_sessionTime;
                        m_s_x[sample] = m_car_data0[i].m_worldPositionX;
                        m_s_z[sample] = m_car_data0[i].m_worldPositionZ;
                        m_s_susp_pos_rl[sample] = m_suspensionPosition1;
                        m_s_susp_pos_rr[sample] = m_suspensionPosition2;
                        m_s_susp_pos_fl[sample] = m_suspensionPosition3;
                        m_s_susp_pos_fr[sample] = m_suspensionPosition4;
                        m_s_susp_pos_vel_rl[sample] = m_suspensionVelocity1;
                        m_s_susp_pos_vel_rr[sample] = m_suspensionVelocity2;
                        m_s_susp_pos_vel_fl[sample] = m_suspensionVelocity3;
                        m_s_susp_pos_vel_fr[sample] = m_suspensionVelocity4;
                        m_s_engineSpeed[sample] = m_car_data6[i].m_engineRPM;
                        m_s_gear[sample] = m_car_data6[i].m_gear;
                        m_s_vehv[sample] = m_car_data6[i].m_speed;
                        m_s_tyresSurfaceTemperature_rl[sample] = m_car_data6[i].m_tyresSurfaceTemperature1;
                        m_s_tyresSurfaceTemperature_rr[sample] = m_car_data6[i].m_tyresSurfaceTemperature2;
                        m_s_tyresSurfaceTemperature_fl[sample] = m_car_data6[i].m_tyresSurfaceTemperature3;
                        m_s_tyresSurfaceTemperature_fr[sample] = m_car_data6[i].m_tyresSurfaceTemperature4;
                        m_s_tyresInnerTemperature_rl[sample] = m_car_data6[i].m_tyresInnerTemperature1;
                        m_s_tyresInnerTemperature_rr[sample] = m_car_data6[i].m_tyresInnerTemperature2;
                        m_s_tyresInnerTemperature_fl[sample] = m_car_data6[i].m_tyresInnerTemperature3;
                        m_s_tyresInnerTemperature_fr[sample] = m_car_data6[i].m_tyresInnerTemperature4;
                        m_s_brake_rl[sample] = m_car_data6[i].m_brakesTemperature1;
                        m_s_brake_rr[sample] = m_car_data6[i].m_brakesTemperature2;
                        m_s_brake_fl[sample] = m_car_data6[i].m_brakesTemperature3;
                        m_s_brake_fr[sample] = m_car_data6[i].m_brakesTemperature4;
                        m_s_wheelSlip_rl[sample] = m_wheelSlip1;
                        m_s_wheelSlip_rr[sample] = m_wheelSlip2;
                        m_s_wheelSlip_fl[sample] = m_wheelSlip3;
                        m_s_wheelSlip_fr[sample] = m_wheelSlip4;
                        m_s_wheelSpeed_rl[sample] = m_wheelSpeed1;
                        m_s_wheelSpeed_rr[sample] = m_wheelSpeed2;
                        m_s_wheelSpeed_fl[sample] = m_wheelSpeed3;
                        m_s_wheelSpeed_fr[sample] = m_wheelSpeed4;
                        m_s_gForceLateral[sample] = m_car_data0[i].m_gForceLateral;
                        m_s_gForceLongitudinal[sample] = m_car_data0[i].m_gForceLongitudinal;
                        m_s_gForceVertical[sample] = m_car_data0[i].m_gForceVertical;
                        m_s_yaw[sample] = m_car_data0[i].m_yaw;
                        m_s_pitch[sample] = m_car_data0[i].m_pitch;
                        m_s_roll[sample] = m_car_data0[i].m_roll;
                        // m_s_tyresSurface_g_fl is indexed by front-left surface temperature, a
                        // byte from 0 to 255, and keeps the highest absolute lateral g seen at
                        // each temperature.
                        if (Math.Abs(m_s_gForceLateral[sample]) > m_s_tyresSurface_g_fl[m_s_tyresSurfaceTemperature_fl[sample]])
                        {
                            m_s_tyresSurface_g_fl[m_s_tyresSurfaceTemperature_fl[sample]] = Math.Abs(m_s_gForceLateral[sample]);
                        }
                        m_s_sector[sample] = m_car_data2[i].m_sector;
                        // Power estimate, run when the global packet counter is a multiple of 20,
                        // after 200 samples and off pit: a fixed factor times longitudinal g times
                        // distance step is summed over the last 100 samples, divided by their
                        // duration times 100 and clamped at 0. m_power_max keeps the lap maximum
                        // for the chart.
                        if (sample > 200L && counterUDP % 20L == 0L && m_car_data2[i].m_pitStatus == 0)
                        {
                            m_power = 0d;
                            m_powerA = 0d;
                            int powerWindow = 100;
                            long windowStart = sample - powerWindow;
                            for (long s = windowStart; s < sample; s++)
                            {
                                double distanceStep = m_s_lapDistanceNew[s] - m_s_lapDistanceNew[s - 1L];
                                m_power += 1430d * m_s_gForceLongitudinal[s] * distanceStep;
                                m_powerA += 1430d * m_s_VehA[s] * distanceStep;
                            }
                            double duration = m_s_zeit[windowStart + powerWindow] - m_s_zeit[windowStart];
                            m_power /= duration * 100d;
                            m_powerA /= duration * 100d;
                            m_power = Math.Max(m_power, 0d);
                            m_powerA = Math.Max(m_powerA, 0d);
                            if (m_power > m_power_max)
                            {
                                m_power_max = m_power;
                            }
                            if (m_powerA > m_powerA_max)
                            {
                                m_powerA_max = m_powerA;
                            }
                        }
                    }
                    // The counter restarts at 0 on reaching 99999 or when driver status leaves 3;
                    // the increment that follows makes it 1.
                    if (m_zaehler[i] == 99999L || m_car_data2[i].m_driverStatus_old == 3 && m_car_data2[i].m_driverStatus != 3)
                    {
                        m_zaehler[i] = 0L;
                    }
                    m_zaehler[i]++;
                    if (m_car_data2[i].m_driverStatus != m_car_data2[i].m_driverStatus_old)
                    {
                        triggerRaceTable = true;
                    }
                    m_car_data2[i].m_driverStatus_old = m_car_data2[i].m_driverStatus;
                }
                // Marks that a lap-data packet was processed; the participants block waits for
                // this before it reads names.
                getBestTimesReady = true;
                // m_driverFront is the car one position ahead, found through m_Platz. It keeps a
                // value only for positions above 1 in session type 10 and is otherwise −1.
                if (m_car_data2[m_playerCarIndex].m_carPosition > 0)
                {
                    m_driverFront = m_Platz[m_car_data2[m_playerCarIndex].m_carPosition - 1];
                }
                if (m_car_data2[m_playerCarIndex].m_carPosition > 1 && m_sessionType == 10 && m_driverFront >= 0)
                {
                    if ((int)m_car_data2[m_driverFront].m_lapDistance >= 0)
                    {
                        // The car ahead stamps session time at its lap and metre into
                        // m_s_time_deltaFront.
                        m_s_time_deltaFront[m_car_data2[m_driverFront].m_currentLapNum, (int)m_car_data2[m_driverFront].m_lapDistance] = m_sessionTime;
                    }
                    if (m_driverFrontLapDistanceOld < 0d)
                    {
                        m_driverFrontLapDistanceOld = 0d;
                    }
                }
                else
                {
                    m_driverFront = -1;
                }
                // m_driverBehind is the car one place back; it becomes −1 when the player is at or
                // beyond m_numCars, outside session type 10, or when the lookup gave a negative
                // index.
                m_driverBehind = m_Platz[m_car_data2[m_playerCarIndex].m_carPosition + 1];
                if (m_car_data2[m_playerCarIndex].m_carPosition >= m_numCars || m_sessionType != 10 || m_driverBehind < 0)
                {
                    m_driverBehind = -1;
                }
                // Player world position is logged in ten slots per second of session time: 123.45
                // s goes to slot 1234.
                m_s_xP[(int)(m_sessionTime * 10d)] = m_car_data0[m_playerCarIndex].m_worldPositionX;
                m_s_zP[(int)(m_sessionTime * 10d)] = m_car_data0[m_playerCarIndex].m_worldPositionZ;
                // Ghost car: slot 23 of the map arrays gets the logged player position from slot
                // (session time − tempLastTime − pitStopDur) × 10, and tempLastTime freezes while
                // the player is in the pits. Session time 300, last lap 90 and pitStopDur 20 give
                // slot 1900, the position at 190 s.
                if ((int)m_sessionTime > pitStopDur && (m_sessionTime - m_car_data2[m_playerCarIndex].m_lastLapTime) * 10d - pitStopDur * 10 > 0d)
                {
                    if (m_car_data2[m_playerCarIndex].m_pitStatus == 0)
                    {
                        tempLastTime = m_car_data2[m_playerCarIndex].m_lastLapTime;
                    }
                    int ghostIndex = (int)((m_sessionTime - tempLastTime) * 10d - pitStopDur * 10);
                    if (ghostIndex >= 0)
                    {
                        m_car_x[23] = m_s_xP[ghostIndex];
                        m_car_z[23] = m_s_zP[ghostIndex];
                    }
                }
            }

            // Events
            if (m_packetId == 3)
            {
                // The 4-byte event code at 24 is built from bytes below 123 only and decoded as
                // UTF-8. The comparisons below are exact, so a code that lost a byte matches none
                // of them.
                byte[] codeBytes = new byte[4];
                byte[] asciiBytes = new byte[4];
                offset = 24;
                int asciiCount = 0;
                for (int c = 0; c < 4; c++)
                {
                    codeBytes[c] = receiveBytesUdp2021[offset + c];
                    if (codeBytes[c] < 123)
                    {
                        asciiBytes[asciiCount] = codeBytes[c];
                        asciiCount++;
                    }
                }
                byte[] eventBytes = new byte[asciiCount];
                Array.Copy(asciiBytes, eventBytes, asciiCount);
                string eventCode = Encoding.UTF8.GetString(eventBytes);
                // Event details start at byte 28. Events that use a car index for a name lookup
                // check it against CARS first.
                offset = 28;
                // SPTP stores the reported speed, a float at 29, as the car's top speed and files
                // it under the lap number held for that car.
                if (eventCode == "SPTP" && receiveBytesUdp2021[offset] < CARS)
                {
                    vehicleIdx = receiveBytesUdp2021[offset];
                    speed = BitConverter.ToSingle(receiveBytesUdp2021, offset + 1);
                    m_penalty_Text = "Speed trap " + driverName[m_car_data4[vehicleIdx].m_driverId] + "   " + speed.ToString() + " km/h";
                    m_car_topSpeedF1[vehicleIdx] = speed;
                    m_car_topSpeedF1_old[vehicleIdx] = speed;
                    data_topSpeedC[vehicleIdx, m_car_data2[vehicleIdx].m_car_data_lap_old] = speed;
                    triggerTabStat = true;
                }
                // SSTA shows a message without logging a radio line; triggerW1 20 is the value
                // shared by generic event messages.
                if (eventCode == "SSTA")
                {
                    m_penalty_Text = "Session started.";
                    triggerW1 = 20;
                }
                if (eventCode == "SEND")
                {
                    m_penalty_Text = "Session ended.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    triggerW1 = 20;
                }
                if (eventCode == "FTLP")
                {
                    // FTLP only records the car index and sets no message.
                    vehicleIdx = receiveBytesUdp2021[offset];
                }
                if (eventCode == "RTMT" && receiveBytesUdp2021[offset] < CARS)
                {
                    vehicleIdx = receiveBytesUdp2021[offset];
                    m_penalty_Text = driverName[m_car_data4[vehicleIdx].m_driverId] + " has retired.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    triggerW1 = 20;
                }
                if (eventCode == "SGSV" && receiveBytesUdp2021[offset] < CARS)
                {
                    vehicleIdx = receiveBytesUdp2021[offset];
                    m_penalty_Text = driverName[m_car_data4[vehicleIdx].m_driverId] + " has served his penalty.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    triggerW1 = 20;
                }
                if (eventCode == "DRSE")
                {
                    m_penalty_Text = "DRS enabled.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    if (!pWarningsFilter)
                    {
                        triggerW1 = 20;
                    }
                }
                if (eventCode == "DRSD")
                {
                    m_penalty_Text = "DRS disabled.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    if (!pWarningsFilter)
                    {
                        triggerW1 = 20;
                    }
                }
                if (eventCode == "TMPT")
                {
                    vehicleIdx = receiveBytesUdp2021[offset];
                    m_penalty_Text = "TeamMate in Pits.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    if (!pWarningsFilter)
                    {
                        triggerW1 = 20;
                    }
                }
                if (eventCode == "CHQF")
                {
                    m_penalty_Text = "Chequered flag.";
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    triggerW1 = 20;
                }
                if (eventCode == "RCWN" && receiveBytesUdp2021[offset] < CARS)
                {
                    vehicleIdx = receiveBytesUdp2021[offset];
                    m_penalty_Text = "RaceWinner: " + driverName[m_car_data4[vehicleIdx].m_driverId];
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text;
                    triggerW1 = 20;
                }
                if (eventCode == "PENA" && receiveBytesUdp2021[offset + 2] < CARS)
                {
                    // PENA details sit in bytes 28 to 34: penalty type, infringement type, car,
                    // other car, time, lap and places gained; the index check above is on the car
                    // byte at 30.
                    penaltyType = receiveBytesUdp2021[offset];
                    infringementType = receiveBytesUdp2021[offset + 1];
                    vehicleIdx = receiveBytesUdp2021[offset + 2];
                    otherVehicleIdx = receiveBytesUdp2021[offset + 3];
                    time = receiveBytesUdp2021[offset + 4];
                    lapNum = receiveBytesUdp2021[offset + 5];
                    placesGained = receiveBytesUdp2021[offset + 6];
                    m_penalty_Text = driverName[m_car_data4[vehicleIdx].m_driverId] + " - " + mPenaltyType[penaltyType] + " - " + mInfringementType[infringementType];
                    // A time from 1 to 254 is appended with a running total: 5 seconds on a car
                    // already holding 10 shows (5 secs / in sum 15).
                    if (time > 0 && time < 255)
                    {
                        m_penalty_Text = m_penalty_Text + " (" + time.ToString() + " secs / in sum " + (m_car_data2[vehicleIdx].m_penalties + time).ToString() + ")";
                    }
                    string extraText = "";
                    // Penalty type 5 increments a per-car counter and adds a singular or plural
                    // line.
                    if (penaltyType == 5)
                    {
                        m_car_data2[vehicleIdx].m_driverWarnings++;
                        if (m_car_data2[vehicleIdx].m_driverWarnings == 1)
                        {
                            extraText = "\n" + driverName[m_car_data4[vehicleIdx].m_driverId] + " has now 1 warning.";
                        }
                        else
                        {
                            extraText = "\n" + driverName[m_car_data4[vehicleIdx].m_driverId] + " has now " + m_car_data2[vehicleIdx].m_driverWarnings.ToString() + " warnings.";
                        }
                    }
                    // Infringement types 3 and 4 add the other car's name when its index is valid,
                    // placed before any warning text.
                    if ((infringementType == 3 || infringementType == 4) && otherVehicleIdx < CARS)
                    {
                        extraText = " Involving " + driverName[m_car_data4[otherVehicleIdx].m_driverId] + extraText;
                    }
                    data_radioMessages[data_counterRadioMessages++] = DateTime.Now.ToString() + ":;" + m_penalty_Text + extraText;
                    m_penalty_Text += extraText;
                    triggerRaceTable = true;
                    triggerW1 = 20;
                }
                if (eventCode == "FLBK")
                {
                    SimpleDebugText(DateTime.Now.ToString() + ": Flashback detected.");
                    // FLBK marks every car as in flashback; the lap-data block clears the mark on
                    // status 3 or on the next lap change.
                    for (int car = 0; car < CARS; car++)
                    {
                        m_car_data2[car].m_flashback = true;
                    }
                }
                if (eventCode == "BUTN")
                {
                    // BUTN: the 32-bit button mask at 28 is ANDed with two configured masks; the
                    // first advances displayCycle and the second displayTabCycle, each skipping
                    // views turned off in the settings.
                    m_buttonStatus = BitConverter.ToUInt32(receiveBytesUdp2021, offset);
                    uint button1Pressed = m_buttonStatus & (uint)pButton1;
                    uint button2Pressed = m_buttonStatus & (uint)pButton2;
                    if (button1Pressed > 0u)
                    {
                        // In session types below 10, values 1, 2 and 5 are always skipped and 3
                        // and 4 unless enabled, so the cycle runs over 0, 3, 4 and 6. From 0 with
                        // both disabled it lands on 6, and from 6 it wraps to 0.
                        if (m_sessionType < 10)
                        {
                            displayCycle++;
                            if (displayCycle == 1)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 2)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 3 && !pW2Interval)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 4 && !pW2LastLapTimes)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 5)
                            {
                                displayCycle++;
                            }
                            if (displayCycle > 6)
                            {
                                displayCycle = 0;
                            }
                        }
                        else
                        {
                            // In session types of 10 or more, each value from 1 to 6 is skipped
                            // when its setting is off; 0 is never skipped and anything past 6
                            // wraps to 0.
                            displayCycle++;
                            if (displayCycle == 1 && !pW2Penalty)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 2 && !pW2Stops)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 3 && !pW2Interval)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 4 && !pW2LastLapTimes)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 5 && !pW2PositionChange)
                            {
                                displayCycle++;
                            }
                            if (displayCycle == 6 && !pW2PositionOnly)
                            {
                                displayCycle++;
                            }
                            if (displayCycle > 6)
                            {
                                displayCycle = 0;
                            }
                        }
                        triggerButton = true;
                    }
                    if (button2Pressed > 0u)
                    {
                        // Tab cycle: values 0 to 5 are tried in order, skipping disabled tabs, and
                        // tab 2 is also skipped in session types of 10 or more. Past 5 it wraps to
                        // 0 when the statistics tab is on; otherwise it restarts at 1 and runs the
                        // skips again.
                        displayTabCycle++;
                        if (displayTabCycle == 0 && !pTabStatistics)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 1 && !pTabRaceTrack)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 2 && m_sessionType >= 10)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 2 && !pTabQBest)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 3 && !pTabRaceLive)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 4 && !pTabVehicleStatus)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle == 5 && !pTabRival)
                        {
                            displayTabCycle++;
                        }
                        if (displayTabCycle > 5 && !pTabStatistics)
                        {
                            displayTabCycle = 1;
                            if (displayTabCycle == 1 && !pTabRaceTrack)
                            {
                                displayTabCycle++;
                            }
                            if (displayTabCycle == 2 && m_sessionType >= 10)
                            {
                                displayTabCycle++;
                            }
                            if (displayTabCycle == 2 && !pTabQBest)
                            {
                                displayTabCycle++;
                            }
                            if (displayTabCycle == 3 && !pTabRaceLive)
                            {
                                displayTabCycle++;
                            }
                            if (displayTabCycle == 4 && !pTabVehicleStatus)
                            {
                                displayTabCycle++;
                            }
                            if (displayTabCycle == 5 && !pTabRival)
                            {
                                displayTabCycle++;
                            }
                        }
                        if (displayTabCycle > 5 && pTabStatistics)
                        {
                            displayTabCycle = 0;
                        }
                        triggerTabTable = true;
                        triggerButton2 = true;
                    }
                    m_buttonStatus_old = m_buttonStatus;
                }
            }

            // Participants
            if (m_packetId == 4)
            {
                // The car count at 24 is compared with the previous one; a change clears both
                // names-ready flags so names are processed again.
                m_numCars = receiveBytesUdp2021[24];
                m_numCarsMyCalc = 0;
                if (udp_copy_active2Fanalab)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes((short)m_numCars), 0, sendBytes, 24, 1);
                }
                if (m_numCars != m_numCars_old)
                {
                    getNamesReady = false;
                    getNamesReadyRead = false;
                    numMaxCarIdx = 0;
                    SimpleDebugText(DateTime.Now.ToString() + ": Number of players has been changed.");
                }
                m_numCars_old = m_numCars;
                offset = 25;
                // Names are processed once per reset, only after a lap-data packet has been
                // handled and more than 500 packets of any kind have arrived, so the other per-car
                // arrays already hold data when names are mapped.
                if (!getNamesReady && getBestTimesReady && counterUDP > 500L)
                {
                    offset = 25;
                    SimpleDebugText(DateTime.Now.ToString() + ": Session " + mSession[m_sessionType] + " (" + m_sessionType.ToString() + ") started | Network: " + m_networkGame.ToString());
                    // raceNumbers and nationalities collect values for the duplicate check; slots
                    // for cars that skip the name branch stay 0, and the check ignores race number
                    // 0.
                    int[] raceNumbers = new int[23];
                    int[] nationalities = new int[256];
                    for (int car = 0; car < CARS; car++)
                    {
                        // Each participant record is 56 bytes from 25: ai flag, driver id, network
                        // id, team, my-team flag, race number and nationality at +0 to +6, the
                        // name at +7 and the telemetry setting at +55.
                        m_car_data4[car].m_aiControlled = receiveBytesUdp2021[offset];
                        m_car_data4[car].m_driverId = receiveBytesUdp2021[offset + 1];
                        m_car_data[car].m_driverId = m_car_data4[car].m_driverId;
                        m_car_data4[car].m_networkId = receiveBytesUdp2021[offset + 2];
                        // In network games every car with a network id other than 255 gets driver
                        // id = network id + 120, and every per-driver array below is indexed by
                        // that value.
                        if (m_networkGame == 1 && m_car_data4[car].m_networkId != 255)
                        {
                            m_car_data4[car].m_driverId = (byte)(m_car_data4[car].m_networkId + 120);
                        }
                        m_DriverId[car] = m_car_data4[car].m_driverId;
                        m_car_data4[car].m_teamId = receiveBytesUdp2021[offset + 3];
                        m_car_data4[car].m_myTeam = receiveBytesUdp2021[offset + 4];
                        m_car_data4[car].m_raceNumber = receiveBytesUdp2021[offset + 5];
                        if (car == m_playerCarIndex)
                        {
                            tempPlayerRaceNumber = m_car_data4[car].m_raceNumber;
                        }
                        m_car_data4[car].m_nationality = receiveBytesUdp2021[offset + 6];
                        // A car counts as valid, and fills the per-driver race number, nationality
                        // and team, offline when its race number is above 0 and it has a position
                        // or a driver id; online when its network id is not 255, or it is an AI
                        // with driver id other than 255.
                        if ((m_car_data4[car].m_raceNumber > 0 && m_car_data2[car].m_carPosition > 0 || m_car_data4[car].m_driverId > 0) && (m_networkGame == 0 && m_car_data4[car].m_raceNumber > 0)
                            || (m_car_data4[car].m_networkId != 255 && m_networkGame == 1 || m_car_data4[car].m_driverId != 255 && m_car_data4[car].m_aiControlled == 1 && m_networkGame == 1))
                        {
                            m_numCarsMyCalc++;
                            m_racenumber[m_car_data4[car].m_driverId] = m_car_data4[car].m_raceNumber;
                            m_driverNation[m_car_data4[car].m_driverId] = m_car_data4[car].m_nationality;
                            m_teamID[m_car_data4[car].m_driverId] = m_car_data4[car].m_teamId;
                        }
                        m_car_data4[car].m_yourTelemetry = receiveBytesUdp2021[offset + 55];
                        // Names are decoded only for drivers whose m_driverRen entry is 0.
                        if (!getNamesReady && m_driverRen[m_DriverId[car]] == 0)
                        {
                            byte[] nameBytes = new byte[48];
                            byte[] asciiName = new byte[48];
                            int nameLength = 0;
                            // The name field, up to 46 bytes, keeps bytes below 123 and stops
                            // after the first zero, which is kept and then dropped by the length −
                            // 1 copy: "Max" plus a zero gives length 4, copies 3 and yields "Max".
                            for (int b = 0; b < 46; b++)
                            {
                                nameBytes[b] = receiveBytesUdp2021[offset + 7 + b];
                                if (nameBytes[b] < 123)
                                {
                                    asciiName[nameLength] = nameBytes[b];
                                    nameLength++;
                                }
                                if (nameBytes[b] == 0)
                                {
                                    b = 46;
                                }
                            }
                            byte[] nameTrimmed = new byte[nameLength - 1];
                            Array.Copy(asciiName, nameTrimmed, nameLength - 1);
                            string receivedName = Encoding.UTF8.GetString(nameTrimmed);
                            string paddedName = receivedName;
                            // Padding the name to 15 characters and the id to 3 only aligns the
                            // debug line.
                            int padding = 15 - receivedName.Length;
                            for (int p = 0; p < padding; p++)
                            {
                                paddedName += " ";
                            }
                            string paddedDriverId = m_car_data4[car].m_driverId.ToString();
                            padding = 3 - paddedDriverId.Length;
                            for (int p = 0; p < padding; p++)
                            {
                                paddedDriverId += " ";
                            }
                            raceNumbers[car] = m_car_data4[car].m_raceNumber;
                            nationalities[car] = m_car_data4[car].m_nationality;
                            SimpleDebugText(paddedName + "\t  DrvID: " + paddedDriverId + "\t TeamId: " + m_car_data4[car].m_teamId.ToString("00") + "   RaceNumber: " + m_car_data4[car].m_raceNumber.ToString("00") + "   Nationality: " + m_car_data4[car].m_nationality.ToString("00") + "    Pos: " + m_car_data2[car].m_carPosition.ToString("00") + "   i: " + car.ToString("00") + "   Tyre: " + m_car_data7[car].m_tyreVisualCompound.ToString("00") + "   Net: " + m_car_data4[car].m_networkId.ToString());
                            m_car_data4[car].m_name = receivedName;
                            m_driverIdAbr[car] = m_car_data4[car].m_driverId;
                            string currentName = m_car_data4[car].m_name;
                            // Generic player names in several languages, or an empty name for a
                            // placed car online, are replaced by the pMultiPlayerCreator template
                            // when renaming is allowed. %car%, %driverid%, %team% and %racenumber%
                            // are filled from the car, so "%team% #%racenumber%" gives the team
                            // name, then " #44" for race number 44.
                            if (currentName == "Player" || currentName == "Spieler" || (currentName == "" && m_car_data2[car].m_carPosition > 0 && m_networkGame == 1) || currentName == "Joueur" || currentName == "Giocatore" || currentName == "Jogador")
                            {
                                if (multiplayerRenamingAllowance)
                                {
                                    string creatorName = pMultiPlayerCreator;
                                    bool hasCar = creatorName.Contains("%car%");
                                    bool hasDriverId = creatorName.Contains("%driverid%");
                                    bool hasTeam = creatorName.Contains("%team%");
                                    bool hasRaceNumber = creatorName.Contains("%racenumber%");
                                    if (hasCar)
                                    {
                                        creatorName = creatorName.Replace("%car%", mF1Car[m_car_data4[car].m_teamId]);
                                    }
                                    if (hasDriverId)
                                    {
                                        creatorName = creatorName.Replace("%driverid%", m_car_data4[car].m_driverId.ToString());
                                    }
                                    if (hasTeam)
                                    {
                                        creatorName = creatorName.Replace("%team%", mTeam[m_car_data4[car].m_teamId]);
                                    }
                                    if (hasRaceNumber)
                                    {
                                        creatorName = creatorName.Replace("%racenumber%", m_car_data4[car].m_raceNumber.ToString());
                                    }
                                    m_car_data4[car].m_name = creatorName;
                                    if (creatorName == "")
                                    {
                                        Console.WriteLine("Danger");
                                    }
                                    driverName[m_car_data4[car].m_driverId] = m_car_data4[car].m_name;
                                }
                            }
                            // Online names are stored, then stripped of tab and line-break
                            // characters and all spaces; each multiFilter entry is applied through
                            // getBetween, and any result longer than one character replaces the
                            // name. The abbreviation is the first 8 characters, and an empty name
                            // calls ResetUDPData.
                            if (m_car_data4[car].m_name.Length > 0 && m_networkGame == 1 && multiplayerRenamingAllowance)
                            {
                                string onlineName = m_car_data4[car].m_name;
                                driverName[m_car_data4[car].m_driverId] = m_car_data4[car].m_name;
                                m_car_data[car].m_name = m_car_data4[car].m_name;
                                string cleanedName = Regex.Replace(onlineName, "[\n\r\t]", " ").Replace(" ", string.Empty);
                                foreach (string filter in multiFilter)
                                {
                                    if (getBetween(cleanedName, filter).Length > 1)
                                    {
                                        m_car_data4[car].m_name = getBetween(cleanedName, filter);
                                    }
                                }
                                driverAbr[m_car_data4[car].m_driverId] = m_car_data4[car].m_name.Substring(0, Math.Min(8, m_car_data4[car].m_name.Length));
                                m_car_data[car].m_nameAbrv = driverAbr[m_car_data4[car].m_driverId];
                                if (m_car_data4[car].m_name.Length == 0)
                                {
                                    ResetUDPData();
                                }
                            }
                            // Online AI cars whose received name equals a value in either
                            // multiplayer name map are renamed to the modern name and abbreviation
                            // stored under the same key.
                            if (m_networkGame == 1 && m_car_data4[car].m_aiControlled == 1)
                            {
                                foreach (KeyValuePair<int, string> entry in mDriversNameModernMulti)
                                {
                                    if (entry.Value == m_car_data4[car].m_name)
                                    {
                                        m_car_data4[car].m_name = mDriversNameModern[entry.Key];
                                        driverAbr[m_car_data4[car].m_driverId] = driverAbrModern[entry.Key];
                                        driverName[m_car_data4[car].m_driverId] = mDriversNameModern[entry.Key];
                                        m_car_data[car].m_name = mDriversNameModern[entry.Key];
                                        m_car_data[car].m_nameAbrv = driverAbrModern[entry.Key];
                                    }
                                }
                                foreach (KeyValuePair<int, string> entry in mDriversNameModernLongMulti)
                                {
                                    if (entry.Value == m_car_data4[car].m_name)
                                    {
                                        m_car_data4[car].m_name = mDriversNameModern[entry.Key];
                                        driverAbr[m_car_data4[car].m_driverId] = driverAbrModern[entry.Key];
                                        driverName[m_car_data4[car].m_driverId] = mDriversNameModern[entry.Key];
                                        m_car_data[car].m_name = mDriversNameModern[entry.Key];
                                        m_car_data[car].m_nameAbrv = driverAbrModern[entry.Key];
                                    }
                                }
                            }
                            else if (car == m_playerCarIndex && pTakeOver && m_isSpectating == 0 && m_car_data4[car].m_raceNumber > 0)
                            {
                                // The player's own car takes the configured names when pTakeOver
                                // is set, the player is not spectating and the car has a race
                                // number.
                                driverAbr[m_car_data4[car].m_driverId] = pDriversAbrName;
                                driverName[m_car_data4[car].m_driverId] = pDriversName;
                                mDriversNameModernLong[m_car_data4[car].m_driverId] = pDriversNameLong;
                                m_car_data4[car].m_name = pDriversName;
                                m_car_data[car].m_name = pDriversName;
                                m_car_data[car].m_nameAbrv = pDriversAbrName;
                            }
                            else if (m_networkGame == 0 && m_sessionType != 13 && m_car_data4[car].m_raceNumber > 0)
                            {
                                // Offline, except session type 13, names come from
                                // mDriversNameModern by driver id; a missing key throws and the
                                // catch keeps the received name as both name and abbreviation.
                                try
                                {
                                    Console.WriteLine("Id: {0} - Name: {1} will be assigned to {2}", m_car_data4[car].m_driverId, m_car_data4[car].m_name, mDriversNameModern[m_car_data4[car].m_driverId]);
                                    m_car_data4[car].m_name = mDriversNameModern[m_car_data4[car].m_driverId];
                                    driverAbr[m_car_data4[car].m_driverId] = driverAbrModern[m_car_data4[car].m_driverId];
                                    driverName[m_car_data4[car].m_driverId] = mDriversNameModern[m_car_data4[car].m_driverId];
                                }
                                catch
                                {
                                    Console.WriteLine("Drivers name not found for driverID:" + m_car_data4[car].m_driverId.ToString() + "  i: " + car.ToString());
                                    driverAbr[m_car_data4[car].m_driverId] = m_car_data4[car].m_name;
                                    driverName[m_car_data4[car].m_driverId] = m_car_data4[car].m_name;
                                    m_car_data[car].m_name = m_car_data4[car].m_name;
                                    m_car_data[car].m_nameAbrv = m_car_data4[car].m_name;
                                }
                            }
                            if (m_isSpectating == 0 && car == m_playerCarIndex)
                            {
                                global_driverID = m_car_data4[car].m_driverId;
                            }
                            // Set when any car's name was processed; getNamesReady is raised below
                            // only in that case.
                            getNamesReadyRead = true;
                        }
                        offset += 56;
                    }

                    // Each pair of cars is compared once (other < car). A shared non-zero race
                    // number plus the same nationality, outside session type 13, counts as a
                    // duplicate and is listed in douplicatesString.
                    counterDouplicates = 0;
                    douplicatesString = "";
                    for (int car = 0; car < CARS; car++)
                    {
                        for (int other = 0; other < car; other++)
                        {
                            if (raceNumbers[car] == raceNumbers[other] && nationalities[car] == nationalities[other] && car != other && raceNumbers[car] != 0 && m_sessionType != 13)
                            {
                                counterDouplicates++;
                                string duplicateText = driverName[m_car_data4[car].m_driverId] + " has same racenumber (" + raceNumbers[car].ToString() + ") and nationality (" + nationalities[car].ToString() + ") as " + driverName[m_car_data4[other].m_driverId];
                                douplicatesString = douplicatesString + duplicateText + Environment.NewLine;
                                SimpleDebugText(duplicateText);
                            }
                        }
                    }
                    SimpleDebugText("Found " + counterDouplicates.ToString() + " duplicate race number assignments in " + m_numCarsMyCalc.ToString() + " valid driver assignments");
                    triggerRivalSelection = true;

                    // The player's entry is published to the MySQL table with parameters.
                    // multiPublish is cleared before the attempt, so even a failed attempt is not
                    // repeated until it is set again.
                    if (m_networkGame == 1 && pMultiSQL && !getNamesReady && multiPublish && m_isSpectating == 0)
                    {
                        multiPublish = false;
                        Console.WriteLine("Connecting to Database.");
                        try
                        {
                            using (MySqlConnection connection = new MySqlConnection(connString))
                            {
                                connection.Open();
                                Console.WriteLine("Connected.");
                                MySqlCommand publishCommand = new MySqlCommand("INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, now(), @racenumber, @nation, @driverID, @driverAbrv, @driverName);", connection);
                                publishCommand.Parameters.AddWithValue("@session", m_sessionUID_private.ToString());
                                publishCommand.Parameters.AddWithValue("@racenumber", m_car_data4[m_playerCarIndex].m_raceNumber.ToString());
                                publishCommand.Parameters.AddWithValue("@nation", m_car_data4[m_playerCarIndex].m_nationality.ToString());
                                publishCommand.Parameters.AddWithValue("@driverID", m_car_data4[m_playerCarIndex].m_driverId.ToString());
                                publishCommand.Parameters.AddWithValue("@driverAbrv", pDriversAbrName);
                                publishCommand.Parameters.AddWithValue("@driverName", pDriversName);
                                publishCommand.ExecuteNonQuery();
                                Console.WriteLine("Success - driver name publish on Server.");
                                connection.Close();
                            }
                        }
                        catch
                        {
                            Console.WriteLine("Can't connect to mysql database (Multiplayer_V2 publish)");
                        }
                    }
                    if (getNamesReadyRead)
                    {
                        getNamesReady = true;
                    }
                    // Records the session these names belong to; the classification block compares
                    // against it so a session is summarised only once.
                    m_sessionUID_old = m_sessionUID;
                    ResetUDPData();
                    // Session type 13 counts as a single car for loops bounded by m_num_cars_calc.
                    if (m_sessionType == 13)
                    {
                        m_numCarsMyCalc = 1;
                    }
                    // Unless getNamesReset is set, the current lap's fuel, position, ERS and wear
                    // rows are seeded for the counted cars and lap top speed restarts. This loop
                    // still uses the previous m_num_cars_calc; the new count is assigned further
                    // down.
                    for (int car = 0; car < m_num_cars_calc; car++)
                    {
                        if (!getNamesReset)
                        {
                            data_fuel[car, m_car_data2[car].m_car_data_lap_old] = m_car_data7[car].m_fuelInTank;
                            data_positon[car, m_car_data2[car].m_car_data_lap_old] = m_car_data2[car].m_carPosition;
                            data_ersDeployed[car, m_car_data2[car].m_car_data_lap_old] = m_car_data7[car].m_ersDeployedThisLap;
                            data_tyresWear[car, m_car_data2[car].m_car_data_lap_old] = m_car_data10[car].m_tyreWearWorst;
                            m_car_data6[car].top_speedLap = 0f;
                        }
                    }
                    // Every best-time record returns to the 999.9 sentinel so any real time beats
                    // it; finish_sessionId 0 allows the next classification to be summarised.
                    temp_verybestS1 = 999.9f;
                    temp_verybestS2 = 999.9f;
                    temp_verybestS3 = 999.9f;
                    temp_verybestS1R = 999.9f;
                    temp_verybestS2R = 999.9f;
                    temp_verybestS3R = 999.9f;
                    temp_verybestS1R_old = 999.9f;
                    temp_verybestS2R_old = 999.9f;
                    temp_verybestS3R_old = 999.9f;
                    temp_verybestS1Q = 999.9f;
                    temp_verybestS2Q = 999.9f;
                    temp_verybestS3Q = 999.9f;
                    data_maxRunde = 0;
                    finish_sessionId = 0ul;
                    for (int car = 0; car < CARS; car++)
                    {
                        temp_bestS1[car] = 999.9f;
                        temp_bestS2[car] = 999.9f;
                        temp_bestS3[car] = 999.9f;
                        temp_bestS1R[car] = 999.9f;
                        temp_bestS2R[car] = 999.9f;
                        temp_bestS3R[car] = 999.9f;
                        temp_bestS1R_old[car] = 999.9f;
                        temp_bestS2R_old[car] = 999.9f;
                        temp_bestS3R_old[car] = 999.9f;
                        temp_bestLap[car] = 999.9f;
                        m_car_data7[car].m_TypTyreHist1 = 0;
                        m_car_data7[car].m_TypTyreHist2 = 0;
                        m_car_data7[car].m_TypTyreHist3 = 0;
                        m_car_data7[car].m_TypTyreHist4 = 0;
                        m_car_data7[car].m_TypTyreHist5 = 0;
                        m_car_data7[car].m_TypTyreHist6 = 0;
                        m_car_data7[car].m_TypTyreHist7 = 0;
                        m_car_data7[car].m_TypTyreHist8 = 0;
                        m_car_data7[car].m_TyreHist1 = 0;
                        m_car_data7[car].m_TyreHist2 = 0;
                        m_car_data7[car].m_TyreHist3 = 0;
                        m_car_data7[car].m_TyreHist4 = 0;
                        m_car_data7[car].m_TyreHist5 = 0;
                        m_car_data7[car].m_TyreHist6 = 0;
                        m_car_data7[car].m_TyreHist7 = 0;
                        m_car_data7[car].m_TyreHist8 = 0;
                        data_fuelSum[car] = 0d;
                        data_fuelSumCount[car] = 0d;
                        // Aligning old pit status with the current one stops a car already in the
                        // pits from registering a pit entry on the next packet. Engine and gearbox
                        // baselines for the per-lap averages are taken here.
                        m_car_data2[car].m_pitStatus_old = m_car_data2[car].m_pitStatus;
                        data_wearSumCount[car] = 0d;
                        data_engineICEWearBegin[car] = m_car_data10[car].m_engineICEWear;
                        data_engineMGUHWearBegin[car] = m_car_data10[car].m_engineMGUHWear;
                        data_engineESWearBegin[car] = m_car_data10[car].m_engineESWear;
                        data_engineCEWearBegin[car] = m_car_data10[car].m_engineCEWear;
                        data_engineMGUKWearBegin[car] = m_car_data10[car].m_engineMGUKWear;
                        data_engineTCWearBegin[car] = m_car_data10[car].m_engineTCWear;
                        data_engineDamageBegin[car] = m_car_data10[car].m_engineDamage;
                        data_gearDamageBegin[car] = m_car_data10[car].m_gearBoxDamage;
                    }
                    for (int car = 0; car < m_num_cars_calc; car++)
                    {
                        // Shown sector times are restored from each car's history row for its last
                        // finished lap; a sector 3 above 90 is shown as 0.
                        int lap = data_lap[car];
                        m_car_data2[car].m_sector1TimeShow = data_s1[car, lap];
                        m_car_data2[car].m_sector2TimeShow = data_s2[car, lap];
                        m_car_data2[car].m_sector1Time = (float)data_s1[car, lap];
                        m_car_data2[car].m_sector2Time = (float)data_s2[car, lap];
                        if (data_s3[car, lap] > 90d)
                        {
                            m_car_data2[car].m_sector3Time = 0d;
                        }
                        else
                        {
                            m_car_data2[car].m_sector3Time = data_s3[car, lap];
                        }
                    }
                    Console.WriteLine("Time Show in Packet 4 updated.");
                    // Team slot 255 takes the configured team name.
                    mTeam[255] = pTeamName;

                    // Earlier sessions of this weekend
                    if (pDatabase)
                    {
                        // Earlier sessions of this weekend are loaded from the local Career table,
                        // newest first. Columns are read by position (5, 10, 27, 29, 30), so the
                        // table layout must keep them there. Since rows arrive newest first, the
                        // oldest row of each session type is written last and is the one kept.
                        try
                        {
                            Datenbank_Laden();
                            sqlite_cmd = sqlite_conn.CreateCommand();
                            sqlite_cmd.CommandText = "SELECT * FROM Career WHERE WeekEndId = @weekendId ORDER BY Date DESC;";
                            sqlite_cmd.Parameters.AddWithValue("@weekendId", m_weekendLinkIdentifier.ToString());
                            sqlite_datareader = sqlite_cmd.ExecuteReader();
                            while (sqlite_datareader.Read())
                            {
                                int sessionType = sqlite_datareader.GetInt16(5);
                                double bestLapTime = sqlite_datareader.GetDouble(10);
                                int sessionPosition = sqlite_datareader.GetInt16(27);
                                double overallBestLapTime = sqlite_datareader.GetDouble(29);
                                string overallBestLapDriver = sqlite_datareader.GetString(30);
                                // Results go into arrays indexed by the player's race number;
                                // session types 1 to 3 and 5 to 7 each have a slot, and other
                                // types are ignored.
                                switch (sessionType)
                                {
                                    case 1:
                                        m_bestLapP1[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionP1[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapP1Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                    case 2:
                                        m_bestLapP2[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionP2[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapP2Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                    case 3:
                                        m_bestLapP3[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionP3[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapP3Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                    case 5:
                                        m_bestLapQ1[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionQ1[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapQ1Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                    case 6:
                                        m_bestLapQ2[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionQ2[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapQ2Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                    case 7:
                                        m_bestLapQ3[tempPlayerRaceNumber] = bestLapTime;
                                        m_bestPositionQ3[tempPlayerRaceNumber] = sessionPosition;
                                        m_bestLapQ3Overall = "Best lap time in session: " + timeFormat(overallBestLapTime) + " " + overallBestLapDriver;
                                        break;
                                }
                            }
                            sqlite_datareader.Close();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Can't read data..");
                            SimpleDebugText(DateTime.Now.ToString() + ": Trackmap / can't load history data. Reason: " + ex.Message);
                        }
                    }
                    // Radio messages restart at slot 0 for the new session, and m_num_cars_calc
                    // takes the count just computed.
                    data_counterRadioMessages = 0;
                    triggerRaceTable = true;
                    triggerTabStat = true;
                    triggerQLapTime = true;
                    m_num_cars_calc = m_numCarsMyCalc;
                    triggerW1SectorDisplay = true;
                    showFinish = false;
                    getNamesReset = false;
                    SimpleDebugText(DateTime.Now.ToString() + ": Driver names received and processed.");
                    SimpleDebugText(DateTime.Now.ToString() + ": pWidget0: " + pWidget0.ToString() + " | pWidget1: " + pWidget1.ToString() + " | pWidget2: " + pWidget2.ToString() + " | pWidget3: " + pWidget3.ToString() + " | pWidget4: " + pWidget4.ToString() + " | pWidget5: " + pWidget5.ToString());
                    SimpleDebugText(DateTime.Now.ToString() + ": pRaceTableTiming: " + pRaceTableTiming.ToString() + " | pBestLapTimings: " + pBestLapTimings.ToString() + " | pRaceTrack: " + pRaceTrack.ToString() + " | pTabRaceTrack: " + pTabRaceTrack.ToString() + " | pTabRaceLive: " + pTabRaceLive.ToString() + " | pTabStatistics: " + pTabStatistics.ToString() + " | pTabQBest: " + pTabQBest.ToString() + " | pTabVehicleStatus: " + pTabVehicleStatus.ToString() + " | pTab: " + pTab.ToString() + " | pMeasurement: " + pMeasurement.ToString() + " | pDatabase: " + pDatabase.ToString());
                    SimpleDebugText(DateTime.Now.ToString() + ": UDP package format: " + m_packetFormat.ToString() + " / Version:" + m_gameMajorVersion.ToString() + "." + m_gameMinorVersion.ToString());
                    SimpleDebugText(DateTime.Now.ToString() + ": UDP counter: " + counterUDP.ToString() + " / : UDP packages per second:" + counterUDP_StatPerSecond.ToString());
                    // GC.GetTotalMemory(true) forces a collection before measuring, so this pause
                    // happens once per name processing pass.
                    long memoryMb = GC.GetTotalMemory(true) / 1024L / 1024L;
                    SimpleDebugText(DateTime.Now.ToString() + ": Memory Usage: " + memoryMb.ToString() + " MB");
                }
            }

            // Car setups
            if (m_packetId == 5)
            {
                // Setup records are 49 bytes per car, mirrored into flat per-car arrays; only
                // brake bias is forwarded, at +27 of the same 49-byte layout.
                offset = 24;
                offset2020 = 24;
                for (int car = 0; car < CARS; car++)
                {
                    m_car_data5[car].m_frontWing = receiveBytesUdp2021[offset];
                    m_car_data5[car].m_rearWing = receiveBytesUdp2021[offset + 1];
                    m_car_data5[car].m_onThrottle = receiveBytesUdp2021[offset + 2];
                    m_car_data5[car].m_offThrottle = receiveBytesUdp2021[offset + 3];
                    m_car_data5[car].m_frontCamber = BitConverter.ToSingle(receiveBytesUdp2021, offset + 4);
                    m_car_data5[car].m_rearCamber = BitConverter.ToSingle(receiveBytesUdp2021, offset + 8);
                    m_car_data5[car].m_frontToe = BitConverter.ToSingle(receiveBytesUdp2021, offset + 12);
                    m_car_data5[car].m_rearToe = BitConverter.ToSingle(receiveBytesUdp2021, offset + 16);
                    m_car_data5[car].m_frontSuspension = receiveBytesUdp2021[offset + 20];
                    m_car_data5[car].m_rearSuspension = receiveBytesUdp2021[offset + 21];
                    m_car_data5[car].m_frontAntiRollBar = receiveBytesUdp2021[offset + 22];
                    m_car_data5[car].m_rearAntiRollBar = receiveBytesUdp2021[offset + 23];
                    m_car_data5[car].m_frontSuspensionHeight = receiveBytesUdp2021[offset + 24];
                    m_car_data5[car].m_rearSuspensionHeight = receiveBytesUdp2021[offset + 25];
                    m_car_data5[car].m_brakePressure = receiveBytesUdp2021[offset + 26];
                    m_car_data5[car].m_brakeBias = receiveBytesUdp2021[offset + 27];
                    m_car_data5[car].m_rearLeftTyrePressure = BitConverter.ToSingle(receiveBytesUdp2021, offset + 28);
                    m_car_data5[car].m_rearRightTyrePressure = BitConverter.ToSingle(receiveBytesUdp2021, offset + 32);
                    m_car_data5[car].m_frontLeftTyrePressure = BitConverter.ToSingle(receiveBytesUdp2021, offset + 36);
                    m_car_data5[car].m_frontRightTyrePressure = BitConverter.ToSingle(receiveBytesUdp2021, offset + 40);
                    m_car_data5[car].m_ballast = receiveBytesUdp2021[offset + 44];
                    // Fuel load is a float at the odd position +45, straight after the ballast
                    // byte.
                    m_car_data5[car].m_fuelLoad = BitConverter.ToSingle(receiveBytesUdp2021, offset + 45);
                    frontWing[car] = m_car_data5[car].m_frontWing;
                    rearWing[car] = m_car_data5[car].m_rearWing;
                    onThrottle[car] = m_car_data5[car].m_onThrottle;
                    offThrottle[car] = m_car_data5[car].m_offThrottle;
                    frontCamber[car] = m_car_data5[car].m_frontCamber;
                    rearCamber[car] = m_car_data5[car].m_rearCamber;
                    frontToe[car] = m_car_data5[car].m_frontToe;
                    rearToe[car] = m_car_data5[car].m_rearToe;
                    frontSuspension[car] = m_car_data5[car].m_frontSuspension;
                    rearSuspension[car] = m_car_data5[car].m_rearSuspension;
                    frontAntiRollBar[car] = m_car_data5[car].m_frontAntiRollBar;
                    rearAntiRollBar[car] = m_car_data5[car].m_rearAntiRollBar;
                    frontSuspensionHeight[car] = m_car_data5[car].m_frontSuspensionHeight;
                    rearSuspensionHeight[car] = m_car_data5[car].m_rearSuspensionHeight;
                    brakePressure[car] = m_car_data5[car].m_brakePressure;
                    brakeBias[car] = m_car_data5[car].m_brakeBias;
                    rearLeftTyrePressure[car] = m_car_data5[car].m_rearLeftTyrePressure;
                    rearRightTyrePressure[car] = m_car_data5[car].m_rearRightTyrePressure;
                    frontLeftTyrePressure[car] = m_car_data5[car].m_frontLeftTyrePressure;
                    frontRightTyrePressure[car] = m_car_data5[car].m_frontRightTyrePressure;
                    ballast[car] = m_car_data5[car].m_ballast;
                    fuelLoad[car] = m_car_data5[car].m_fuelLoad;
                    if (udp_copy_active2Fanalab)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data5[car].m_brakeBias), 0, sendBytes, offset2020 + 27, 1);
                    }
                    offset += 49;
                    offset2020 += 49;
                }
            }

            // Car telemetry
            if (m_packetId == 6)
            {
                // Telemetry records are 60 bytes per car in and 58 out. Throttle, steer and brake
                // floats are multiplied by 100 before storage, and the forwarded copies carry the
                // scaled values.
                offset = 24;
                offset2020 = 24;
                for (int car = 0; car < CARS; car++)
                {
                    m_car_data6[car].m_speed = BitConverter.ToInt16(receiveBytesUdp2021, offset);
                    m_car_speed[car] = m_car_data6[car].m_speed;
                    m_car_data6[car].m_throttle = BitConverter.ToSingle(receiveBytesUdp2021, offset + 2) * 100f;
                    m_car_data6[car].m_steer = BitConverter.ToSingle(receiveBytesUdp2021, offset + 6) * 100f;
                    m_car_data6[car].m_brake = BitConverter.ToSingle(receiveBytesUdp2021, offset + 10) * 100f;
                    m_car_data6[car].m_clutch = receiveBytesUdp2021[offset + 14];
                    m_car_data6[car].m_gear = receiveBytesUdp2021[offset + 15];
                    m_car_data6[car].m_engineRPM = BitConverter.ToInt16(receiveBytesUdp2021, offset + 16);
                    m_car_data6[car].m_drs = receiveBytesUdp2021[offset + 18];
                    m_car_data6[car].m_revLightsPercent = receiveBytesUdp2021[offset + 19];
                    m_car_data6[car].m_revLightsBitValue = BitConverter.ToInt16(receiveBytesUdp2021, offset + 20);
                    m_car_data6[car].m_brakesTemperature1 = BitConverter.ToInt16(receiveBytesUdp2021, offset + 22);
                    m_car_data6[car].m_brakesTemperature2 = BitConverter.ToInt16(receiveBytesUdp2021, offset + 24);
                    m_car_data6[car].m_brakesTemperature3 = BitConverter.ToInt16(receiveBytesUdp2021, offset + 26);
                    m_car_data6[car].m_brakesTemperature4 = BitConverter.ToInt16(receiveBytesUdp2021, offset + 28);
                    m_car_data6[car].m_tyresSurfaceTemperature1 = receiveBytesUdp2021[offset + 30];
                    m_car_data6[car].m_tyresSurfaceTemperature2 = receiveBytesUdp2021[offset + 31];
                    m_car_data6[car].m_tyresSurfaceTemperature3 = receiveBytesUdp2021[offset + 32];
                    m_car_data6[car].m_tyresSurfaceTemperature4 = receiveBytesUdp2021[offset + 33];
                    m_car_data6[car].m_tyresInnerTemperature1 = receiveBytesUdp2021[offset + 34];
                    m_car_data6[car].m_tyresInnerTemperature2 = receiveBytesUdp2021[offset + 35];
                    m_car_data6[car].m_tyresInnerTemperature3 = receiveBytesUdp2021[offset + 36];
                    m_car_data6[car].m_tyresInnerTemperature4 = receiveBytesUdp2021[offset + 37];
                    m_car_data6[car].m_engineTemperature = BitConverter.ToInt16(receiveBytesUdp2021, offset + 38);
                    m_car_data6[car].m_tyresPressure1 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 40);
                    m_car_data6[car].m_tyresPressure2 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 44);
                    m_car_data6[car].m_tyresPressure3 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 48);
                    m_car_data6[car].m_tyresPressure4 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 52);
                    m_car_data6[car].m_surfaceType1 = receiveBytesUdp2021[offset + 56];
                    m_car_data6[car].m_surfaceType2 = receiveBytesUdp2021[offset + 57];
                    m_car_data6[car].m_surfaceType3 = receiveBytesUdp2021[offset + 58];
                    m_car_data6[car].m_surfaceType4 = receiveBytesUdp2021[offset + 59];
                    if (udp_copy_active2Fanalab)
                    {
                        // The forwarded layout leaves out rev lights and brake temperatures, so
                        // the tyre temperatures land 2 bytes earlier, at +28 instead of +30.
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data6[car].m_speed), 0, sendBytes, offset2020, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data6[car].m_throttle), 0, sendBytes, offset2020 + 2, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data6[car].m_steer), 0, sendBytes, offset2020 + 6, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data6[car].m_brake), 0, sendBytes, offset2020 + 10, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_clutch), 0, sendBytes, offset2020 + 14, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_gear), 0, sendBytes, offset2020 + 15, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data6[car].m_engineRPM), 0, sendBytes, offset2020 + 16, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_drs), 0, sendBytes, offset2020 + 18, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresSurfaceTemperature1), 0, sendBytes, offset2020 + 28, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresSurfaceTemperature2), 0, sendBytes, offset2020 + 29, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresSurfaceTemperature3), 0, sendBytes, offset2020 + 30, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresSurfaceTemperature4), 0, sendBytes, offset2020 + 31, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresInnerTemperature1), 0, sendBytes, offset2020 + 32, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresInnerTemperature2), 0, sendBytes, offset2020 + 33, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresInnerTemperature3), 0, sendBytes, offset2020 + 34, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data6[car].m_tyresInnerTemperature4), 0, sendBytes, offset2020 + 35, 1);
                    }
                    offset += 60;
                    offset2020 += 58;
                    // Top speeds ignore readings of 380 or more. top_speed lasts the session,
                    // while top_speedLap is reset at each lap change.
                    if (m_car_data6[car].m_speed > m_car_data6[car].top_speed && m_car_data6[car].m_speed < 380)
                    {
                        m_car_data6[car].top_speed = m_car_data6[car].m_speed;
                        m_car_topSpeed[car] = m_car_data6[car].m_speed;
                    }
                    if (m_car_data6[car].m_speed > m_car_data6[car].top_speedLap && m_car_data6[car].m_speed < 380)
                    {
                        m_car_data6[car].top_speedLap = m_car_data6[car].m_speed;
                    }
                    // Gear 255 shows as R and 0 as N; every other value is shown as its number.
                    int gear = m_car_data6[car].m_gear;
                    m_car_data6[car].m_gear_w = gear.ToString();
                    if (gear == 255)
                    {
                        m_car_data6[car].m_gear_w = "R";
                    }
                    if (gear == 0)
                    {
                        m_car_data6[car].m_gear_w = "N";
                    }
                    // The previous speed is what the pit-entry check records as the trap speed.
                    m_car_data6[car].m_speed_old = m_car_data6[car].m_speed;
                    // Lap-average inner tyre temperature: sums clear when the lap counter is 0,
                    // set at the lap change, then each packet adds its reading and divides by the
                    // count with an integer result. Readings 90, 92 and 94 give 276 / 3 = 92.
                    if (m_car_data6[car].counterCurrentLap == 0)
                    {
                        m_car_data6[car].m_tyresInnerTemp1SumLastLap = 0L;
                        m_car_data6[car].m_tyresInnerTemp2SumLastLap = 0L;
                        m_car_data6[car].m_tyresInnerTemp3SumLastLap = 0L;
                        m_car_data6[car].m_tyresInnerTemp4SumLastLap = 0L;
                    }
                    m_car_data6[car].counterCurrentLap++;
                    m_car_data6[car].m_tyresInnerTemp1SumLastLap += m_car_data6[car].m_tyresInnerTemperature1;
                    m_car_data6[car].m_tyresInnerTemp1CurrLap = (int)(m_car_data6[car].m_tyresInnerTemp1SumLastLap / m_car_data6[car].counterCurrentLap);
                    m_car_data6[car].m_tyresInnerTemp2SumLastLap += m_car_data6[car].m_tyresInnerTemperature2;
                    m_car_data6[car].m_tyresInnerTemp2CurrLap = (int)(m_car_data6[car].m_tyresInnerTemp2SumLastLap / m_car_data6[car].counterCurrentLap);
                    m_car_data6[car].m_tyresInnerTemp3SumLastLap += m_car_data6[car].m_tyresInnerTemperature3;
                    m_car_data6[car].m_tyresInnerTemp3CurrLap = (int)(m_car_data6[car].m_tyresInnerTemp3SumLastLap / m_car_data6[car].counterCurrentLap);
                    m_car_data6[car].m_tyresInnerTemp4SumLastLap += m_car_data6[car].m_tyresInnerTemperature4;
                    m_car_data6[car].m_tyresInnerTemp4CurrLap = (int)(m_car_data6[car].m_tyresInnerTemp4SumLastLap / m_car_data6[car].counterCurrentLap);
                }
            }

            // Car status
            if (m_packetId == 7)
            {
                // Status records are 47 bytes in and 60 out. Fuel, RPM and DRS fields keep their
                // positions, while in the forwarded layout flags move to +42 and the ERS fields
                // start at +43.
                offset = 24;
                offset2020 = 24;
                for (int car = 0; car < CARS; car++)
                {
                    m_car_data7[car].m_tractionControl = receiveBytesUdp2021[offset];
                    m_car_data7[car].m_antiLockBrakes = receiveBytesUdp2021[offset + 1];
                    m_car_data7[car].m_fuelMix = receiveBytesUdp2021[offset + 2];
                    m_car_data7[car].m_frontBrakeBias = receiveBytesUdp2021[offset + 3];
                    m_car_data7[car].m_pitLimiterStatus = receiveBytesUdp2021[offset + 4];
                    m_car_data7[car].m_fuelInTank = BitConverter.ToSingle(receiveBytesUdp2021, offset + 5);
                    m_car_data7[car].m_fuelCapacity = BitConverter.ToSingle(receiveBytesUdp2021, offset + 9);
                    m_car_data7[car].m_fuelRemainingLaps = BitConverter.ToSingle(receiveBytesUdp2021, offset + 13);
                    m_car_data7[car].m_maxRPM = BitConverter.ToInt16(receiveBytesUdp2021, offset + 17);
                    m_car_data7[car].m_idleRPM = BitConverter.ToInt16(receiveBytesUdp2021, offset + 19);
                    m_car_data7[car].m_maxGears = receiveBytesUdp2021[offset + 21];
                    m_car_data7[car].m_drsAllowed = receiveBytesUdp2021[offset + 22];
                    m_car_data7[car].m_drsActivationDistance = BitConverter.ToInt16(receiveBytesUdp2021, offset + 23);
                    m_car_data7[car].m_actualTyreCompound = receiveBytesUdp2021[offset + 25];
                    m_car_data7[car].m_tyreVisualCompound = receiveBytesUdp2021[offset + 26];
                    // A visual compound of 255 is replaced by 20 before it is stored or used as an
                    // index in history rows.
                    if (m_car_data7[car].m_tyreVisualCompound == 255)
                    {
                        m_car_data7[car].m_tyreVisualCompound = 20;
                    }
                    m_tyreVisualCompound[car] = m_car_data7[car].m_tyreVisualCompound;
                    m_car_data7[car].m_tyresAgeLaps = receiveBytesUdp2021[offset + 27];
                    m_car_data7[car].m_vehicleFiaFlags = receiveBytesUdp2021[offset + 28];
                    m_fiaFlag[car] = m_car_data7[car].m_vehicleFiaFlags;
                    m_car_data7[car].m_ersStoreEnergy = BitConverter.ToSingle(receiveBytesUdp2021, offset + 29);
                    m_car_data7[car].m_ersDeployMode = receiveBytesUdp2021[offset + 33];
                    m_car_data7[car].m_ersHarvestedThisLapMGUK = BitConverter.ToSingle(receiveBytesUdp2021, offset + 34);
                    m_car_data7[car].m_ersHarvestedThisLapMGUH = BitConverter.ToSingle(receiveBytesUdp2021, offset + 38);
                    m_car_data7[car].m_ersDeployedThisLap = BitConverter.ToSingle(receiveBytesUdp2021, offset + 42);
                    m_car_data7[car].m_networkPaused = receiveBytesUdp2021[offset + 46];
                    if (udp_copy_active2Fanalab)
                    {
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_tractionControl), 0, sendBytes, offset2020, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_antiLockBrakes), 0, sendBytes, offset2020 + 1, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_fuelMix), 0, sendBytes, offset2020 + 2, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_frontBrakeBias), 0, sendBytes, offset2020 + 3, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_pitLimiterStatus), 0, sendBytes, offset2020 + 4, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_fuelInTank), 0, sendBytes, offset2020 + 5, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_fuelCapacity), 0, sendBytes, offset2020 + 9, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_fuelRemainingLaps), 0, sendBytes, offset2020 + 13, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_maxRPM), 0, sendBytes, offset2020 + 17, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_idleRPM), 0, sendBytes, offset2020 + 19, 2);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_maxGears), 0, sendBytes, offset2020 + 21, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_drsAllowed), 0, sendBytes, offset2020 + 22, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_vehicleFiaFlags), 0, sendBytes, offset2020 + 42, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_ersStoreEnergy), 0, sendBytes, offset2020 + 43, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes((short)m_car_data7[car].m_ersDeployMode), 0, sendBytes, offset2020 + 47, 1);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_ersHarvestedThisLapMGUK), 0, sendBytes, offset2020 + 48, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_ersHarvestedThisLapMGUH), 0, sendBytes, offset2020 + 52, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(m_car_data7[car].m_ersDeployedThisLap), 0, sendBytes, offset2020 + 56, 4);
                    }
                    offset += 47;
                    offset2020 += 60;
                    // FIA flag values outside 0 to 4 are forced to 0 after forwarding; m_fiaFlag
                    // already took the raw value above.
                    if (m_car_data7[car].m_vehicleFiaFlags < 0 || m_car_data7[car].m_vehicleFiaFlags > 4)
                    {
                        m_car_data7[car].m_vehicleFiaFlags = 0;
                    }
                }
                // DRS_Reaction runs once after every car's status is decoded.
                DRS_Reaction();
            }

            // Final classification
            if (m_packetId == 8)
            {
                // Classification: car count at 24 and 37-byte records from 25. Best lap is
                // milliseconds turned into seconds, and total race time is an 8-byte double.
                offset = 24;
                m_numCarsClassification = receiveBytesUdp2021[offset];
                offset++;
                for (int car = 0; car < CARS; car++)
                {
                    m_car_data8[car].m_position = receiveBytesUdp2021[offset];
                    m_car_data8[car].m_numLaps = receiveBytesUdp2021[offset + 1];
                    m_car_data8[car].m_gridPosition = receiveBytesUdp2021[offset + 2];
                    m_car_data8[car].m_points = receiveBytesUdp2021[offset + 3];
                    m_car_data8[car].m_numPitStops = receiveBytesUdp2021[offset + 4];
                    m_car_data8[car].m_resultStatus = receiveBytesUdp2021[offset + 5];
                    m_car_data8[car].m_bestLapTime = BitConverter.ToUInt32(receiveBytesUdp2021, offset + 6) / 1000f;
                    m_car_data8[car].m_totalRaceTime = BitConverter.ToDouble(receiveBytesUdp2021, offset + 10);
                    m_car_data8[car].m_penaltiesTime = receiveBytesUdp2021[offset + 18];
                    m_car_data8[car].m_numPenalties = receiveBytesUdp2021[offset + 19];
                    m_car_data8[car].m_numTyreStints = receiveBytesUdp2021[offset + 20];
                    m_car_data8[car].m_tyreStintsActual1 = receiveBytesUdp2021[offset + 21];
                    m_car_data8[car].m_tyreStintsActual2 = receiveBytesUdp2021[offset + 22];
                    m_car_data8[car].m_tyreStintsActual3 = receiveBytesUdp2021[offset + 23];
                    m_car_data8[car].m_tyreStintsActual4 = receiveBytesUdp2021[offset + 24];
                    m_car_data8[car].m_tyreStintsActual5 = receiveBytesUdp2021[offset + 25];
                    m_car_data8[car].m_tyreStintsActual6 = receiveBytesUdp2021[offset + 26];
                    m_car_data8[car].m_tyreStintsActual7 = receiveBytesUdp2021[offset + 27];
                    m_car_data8[car].m_tyreStintsActual8 = receiveBytesUdp2021[offset + 28];
                    m_car_data8[car].m_tyreStintsVisual1 = receiveBytesUdp2021[offset + 29];
                    m_car_data8[car].m_tyreStintsVisual2 = receiveBytesUdp2021[offset + 30];
                    m_car_data8[car].m_tyreStintsVisual3 = receiveBytesUdp2021[offset + 31];
                    m_car_data8[car].m_tyreStintsVisual4 = receiveBytesUdp2021[offset + 32];
                    m_car_data8[car].m_tyreStintsVisual5 = receiveBytesUdp2021[offset + 33];
                    m_car_data8[car].m_tyreStintsVisual6 = receiveBytesUdp2021[offset + 34];
                    m_car_data8[car].m_tyreStintsVisual7 = receiveBytesUdp2021[offset + 35];
                    m_car_data8[car].m_tyreStintsVisual8 = receiveBytesUdp2021[offset + 36];
                    offset += 37;
                }
            }
            // The summary runs once per session: finish_sessionId is compared with the id stored
            // when names were processed and set before any work, so repeated classification
            // packets are ignored until names are processed again.
            if (m_packetId == 8 && finish_sessionId != m_sessionUID_old)
            {
                finish_sessionId = m_sessionUID_old;
                // Session type and track come from the copies made at the end of every call, so
                // they hold the previous packet's values.
                finish_session_type = m_sessionType_old;
                finish_trackId = m_trackId_old_Renaming;
                finish_playerCarIdx = m_playerCarIndex_old;
                // The player's finishing position selects the row of the final arrays used for the
                // career record.
                finish_playerPosition = m_car_data8[finish_playerCarIdx].m_position;
                finish_engineMGUHWear = data_engineMGUHWearAvg[finish_playerCarIdx];
                finish_engineESWear = data_engineESWearAvg[finish_playerCarIdx];
                finish_engineCEWear = data_engineCEWearAvg[finish_playerCarIdx];
                finish_engineICEWear = data_engineICEWearAvg[finish_playerCarIdx];
                finish_engineMGUKWear = data_engineMGUKWearAvg[finish_playerCarIdx];
                finish_engineTCWear = data_engineTCWearAvg[finish_playerCarIdx];
                finish_gearBoxDamage = data_gearDamageAvg[finish_playerCarIdx];
                finish_engineDamage = data_engineDamageAvg[finish_playerCarIdx];
                finish_pMaxPowerAvg = 832.11;
                float startReactionTime = 0f;
                SimpleDebugText(DateTime.Now.ToString() + ": Leaderboard " + mSession2[m_sessionType_old] + " ===== " + m_sessionUID_old.ToString());
                // Starts at 999.9 and takes the lowest non-zero best lap among classified cars,
                // with its driver.
                double fastestLapTime = 999.9f;
                for (int car = 0; car < m_numCarsClassification && car < CARS; car++)
                {
                    // Final arrays are indexed by finishing position, so rows end up in race order
                    // whatever the car order.
                    int pos = m_car_data8[car].m_position;
                    finalDriverPos[pos] = m_car_data8[car].m_position;
                    finalDriverGridPos[pos] = m_car_data8[car].m_gridPosition;
                    finalDriverName[pos] = driverName[m_car_data4[car].m_driverId];
                    finalDriverNationalty[pos] = m_car_data4[car].m_nationality;
                    finalDriverId[pos] = m_car_data4[car].m_driverId;
                    finalDriverTeam[pos] = m_car_data4[car].m_teamId;
                    finalDriverRaceNumber[pos] = m_car_data4[car].m_raceNumber;
                    finalDriverResult[pos] = mResultStatus[m_car_data8[car].m_resultStatus];
                    finalDriverLaps[pos] = m_car_data8[car].m_numLaps;
                    if (m_car_data8[car].m_position == 1)
                    {
                        finish_laps = m_car_data8[car].m_numLaps;
                    }
                    finalBestLapTime[pos] = m_car_data8[car].m_bestLapTime;
                    finalBestS1[pos] = m_car_data2[car].m_bestLapS1_old;
                    finalBestS2[pos] = m_car_data2[car].m_bestLapS2_old;
                    finalBestS3[pos] = m_car_data2[car].m_bestLapS3_old;
                    // Overall sector records and their holders are the same for every row; they
                    // are assigned on each pass of the loop.
                    finalBestS1R = temp_verybestS1R;
                    finalBestS2R = temp_verybestS2R;
                    finalBestS3R = temp_verybestS3R;
                    finalBestS1Driver = driverName[m_bestS1_DriverID];
                    finalBestS2Driver = driverName[m_bestS2_DriverID];
                    finalBestS3Driver = driverName[m_bestS3_DriverID];
                    int raceNumber = m_car_data4[car].m_raceNumber;
                    // Best lap and position per race number for the weekend view; session types 1,
                    // 2, 3 or 4, 5, 6, and 7 to 9 fill six slots.
                    if (finish_session_type == 1)
                    {
                        m_bestLapP1[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionP1[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (finish_session_type == 2)
                    {
                        m_bestLapP2[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionP2[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (finish_session_type == 3 || finish_session_type == 4)
                    {
                        m_bestLapP3[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionP3[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (finish_session_type == 5)
                    {
                        m_bestLapQ1[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionQ1[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (finish_session_type == 6)
                    {
                        m_bestLapQ2[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionQ2[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (finish_session_type == 7 || finish_session_type == 8 || finish_session_type == 9)
                    {
                        m_bestLapQ3[raceNumber] = m_car_data8[car].m_bestLapTime;
                        m_bestPositionQ3[raceNumber] = m_car_data8[car].m_position;
                    }
                    if (m_car_data8[car].m_bestLapTime < fastestLapTime && m_car_data8[car].m_bestLapTime != 0f)
                    {
                        fastestLapTime = m_car_data8[car].m_bestLapTime;
                        finish_fastest_laptimeDriver = finalDriverName[pos];
                    }
                    finalTotalRaceTime[pos] = m_car_data8[car].m_totalRaceTime;
                    finalPenaltyTime[pos] = m_car_data8[car].m_penaltiesTime;
                    finalNumPenalty[pos] = m_car_data8[car].m_numPenalties;
                    finalNumPitstops[pos] = m_car_data8[car].m_numPitStops;
                    finalNumPoints[pos] = m_car_data8[car].m_points;
                    // Points are kept only for session types of 10 or more.
                    if (finish_session_type < 10)
                    {
                        finalNumPoints[pos] = 0;
                    }
                    // Leadership laps are laps finished in position 1, plus one for the winner.
                    // Distances are metres turned into kilometres, so 305400 becomes 305 after
                    // Convert.ToInt16 rounds.
                    finalLeadershipLaps[pos] = m_car_data2[car].LeadershipLaps_old;
                    finalDistanceDriven[pos] = Convert.ToInt16(m_car_data2[car].m_sessionDistance_old / 1000f);
                    if (m_car_data8[car].m_position == 1)
                    {
                        finalLeadershipLaps[pos]++;
                    }
                    finalLeadershipMileage[pos] = Convert.ToInt16(m_car_data2[car].LeadershipMileage_old / 1000f);
                    finalTopSpeed[pos] = m_car_topSpeedF1_old[car];
                    finish_tyreStintsActual1[pos] = m_car_data8[car].m_tyreStintsActual1;
                    finish_tyreStintsActual2[pos] = m_car_data8[car].m_tyreStintsActual2;
                    finish_tyreStintsActual3[pos] = m_car_data8[car].m_tyreStintsActual3;
                    finish_tyreStintsActual4[pos] = m_car_data8[car].m_tyreStintsActual4;
                    finish_tyreStintsActual5[pos] = m_car_data8[car].m_tyreStintsActual5;
                    finish_tyreStintsActual6[pos] = m_car_data8[car].m_tyreStintsActual6;
                    finish_tyreStintsActual7[pos] = m_car_data8[car].m_tyreStintsActual7;
                    finish_tyreStintsActual8[pos] = m_car_data8[car].m_tyreStintsActual8;
                    finish_tyreStintsVisual1[pos] = m_car_data8[car].m_tyreStintsVisual1;
                    finish_tyreStintsVisual2[pos] = m_car_data8[car].m_tyreStintsVisual2;
                    finish_tyreStintsVisual3[pos] = m_car_data8[car].m_tyreStintsVisual3;
                    finish_tyreStintsVisual4[pos] = m_car_data8[car].m_tyreStintsVisual4;
                    finish_tyreStintsVisual5[pos] = m_car_data8[car].m_tyreStintsVisual5;
                    finish_tyreStintsVisual6[pos] = m_car_data8[car].m_tyreStintsVisual6;
                    finish_tyreStintsVisual7[pos] = m_car_data8[car].m_tyreStintsVisual7;
                    finish_tyreStintsVisual8[pos] = m_car_data8[car].m_tyreStintsVisual8;
                    finalNumTyreStints[pos] = m_car_data8[car].m_numTyreStints;
                    finish_tyres1Typ[pos] = m_car_data7[car].m_TypTyreHist1;
                    finish_tyres2Typ[pos] = m_car_data7[car].m_TypTyreHist2;
                    finish_tyres3Typ[pos] = m_car_data7[car].m_TypTyreHist3;
                    finish_tyres4Typ[pos] = m_car_data7[car].m_TypTyreHist4;
                    finish_tyres5Typ[pos] = m_car_data7[car].m_TypTyreHist5;
                    finish_tyres6Typ[pos] = m_car_data7[car].m_TypTyreHist6;
                    finish_tyres7Typ[pos] = m_car_data7[car].m_TypTyreHist7;
                    finish_tyres8Typ[pos] = m_car_data7[car].m_TypTyreHist8;
                    finish_tyresHist1[pos] = m_car_data7[car].m_TyreHist1;
                    finish_tyresHist2[pos] = m_car_data7[car].m_TyreHist2;
                    finish_tyresHist3[pos] = m_car_data7[car].m_TyreHist3;
                    finish_tyresHist4[pos] = m_car_data7[car].m_TyreHist4;
                    finish_tyresHist5[pos] = m_car_data7[car].m_TyreHist5;
                    finish_tyresHist6[pos] = m_car_data7[car].m_TyreHist6;
                    finish_tyresHist7[pos] = m_car_data7[car].m_TyreHist7;
                    finish_tyresHist8[pos] = m_car_data7[car].m_TyreHist8;
                    SimpleDebugText(m_sessionUID_old.ToString() + "|" + pOnlineSessionName + "|" + finalDriverPos[pos].ToString() + "|" + finalDriverGridPos[pos].ToString() + "|" + finalDriverName[pos].ToString() + "|" + finalDriverRaceNumber[pos].ToString() + "|" + finalDriverResult[pos].ToString() + "|" + finalDriverLaps[pos].ToString() + "|" + timeFormat(finalBestLapTime[pos]) + "|" + timeRemaining(finalTotalRaceTime[pos]) + "|" + finalPenaltyTime[pos].ToString() + "|" + finalNumPenalty[pos].ToString() + "|" + finalNumPitstops[pos].ToString() + "|" + finalNumPoints[pos].ToString() + "|" + finalNumTyreStints[pos].ToString());
                }
                finishNumDrivers = m_numCarsClassification;
                // Position history for the finish chart: the final position goes in at lap
                // finish_laps, each lap's position is copied to the row of the car's finishing
                // position, and laps with no recorded position (0) take the final position.
                for (int car = 0; car < m_numCarsClassification && car < CARS; car++)
                {
                    data_positon[car, finish_laps] = m_car_data8[car].m_position;
                    for (int lap = 0; lap <= finish_laps; lap++)
                    {
                        finishDataPosition[m_car_data8[car].m_position, lap] = data_positon[car, lap];
                        if (data_positon[car, lap] == 0)
                        {
                            finishDataPosition[m_car_data8[car].m_position, lap] = m_car_data8[car].m_position;
                        }
                    }
                    finishDataPosition[m_car_data8[car].m_position, finish_laps] = data_positon[car, finish_laps];
                }
                finish_fastest_laptime = fastestLapTime;
                finish_fastest_laptimeLap = temp_FastestLapTimeLap_finish;
                finishFastLapDriver = finish_fastest_laptimeDriver;
                // The overall best-lap text goes into the slot for the finished session type, with
                // the same type grouping as above.
                string overallText = "Best lap time in session: " + timeFormat(finish_fastest_laptime) + " " + finish_fastest_laptimeDriver;
                if (finish_session_type == 1)
                {
                    m_bestLapP1Overall = overallText;
                }
                if (finish_session_type == 2)
                {
                    m_bestLapP2Overall = overallText;
                }
                if (finish_session_type == 3 || finish_session_type == 4)
                {
                    m_bestLapP3Overall = overallText;
                }
                if (finish_session_type == 5)
                {
                    m_bestLapQ1Overall = overallText;
                }
                if (finish_session_type == 6)
                {
                    m_bestLapQ2Overall = overallText;
                }
                if (finish_session_type == 7 || finish_session_type == 8 || finish_session_type == 9)
                {
                    m_bestLapQ3Overall = overallText;
                }

                // Online database
                if (pOnlineDatabase)
                {
                    // The logged copy of the connection string is cut just before ";password=", so
                    // the password text is left out of the debug lines.
                    connOnline = "Server=" + pOnlineDatabaseHost + "; Database=" + pOnlineDatabaseDatabase + ";port=" + pOnlinePort + ";User Id=" + pOnlineUsername + ";password=" + pOnlinePassword + ";SslMode=Preferred";
                    string connectionWithoutPassword = connOnline.Substring(0, connOnline.IndexOf(";password="));
                    DebugText(DateTime.Now.ToString() + ": Trying to open Online Database (Final Class) " + connectionWithoutPassword);
                    Console.WriteLine(DateTime.Now.ToString() + ": Trying to open Online Database (FinalClassification): " + connectionWithoutPassword);
                    try
                    {
                        using (MySqlConnection connection = new MySqlConnection(connOnline))
                        {
                            connection.Open();
                            DebugText(DateTime.Now.ToString() + " Online Database (FinalClassification) opened.");
                            DebugText(DateTime.Now.ToString() + " Attempting to write data:");
                            // One row per position from 1 to finishNumDrivers. The gap column
                            // holds total race time for position 1 (or its best lap in session
                            // types below 10); for others the best-lap delta below 10, "+ n Laps"
                            // when lap counts differ, else the race time delta. A winner on 57
                            // laps and a car on 55 give "+ 2 Laps".
                            for (int pos = 1; pos <= finishNumDrivers; pos++)
                            {
                                string gapText = "";
                                if (pos > 1)
                                {
                                    if (finish_session_type < 10)
                                    {
                                        gapText = timeFormatDelta(finalBestLapTime[pos] - finalBestLapTime[1]);
                                    }
                                    else if (finalDriverLaps[pos] != finalDriverLaps[1])
                                    {
                                        gapText = "+ " + (finalDriverLaps[1] - finalDriverLaps[pos]).ToString() + " Laps";
                                    }
                                    else
                                    {
                                        gapText = timeFormatDelta(finalTotalRaceTime[pos] - finalTotalRaceTime[1]);
                                    }
                                }
                                else
                                {
                                    gapText = timeFormat(finalTotalRaceTime[1]);
                                }
                                if (pos == 1 && m_sessionType < 10)
                                {
                                    gapText = timeFormat(finalBestLapTime[pos]);
                                }
                                int points = finalNumPoints[pos];
                                if (m_sessionType < 10)
                                {
                                    points = 0;
                                }
                                MySqlCommand insertCommand = new MySqlCommand("INSERT INTO FinalClassification (sessionId, sessionName, driverPos, driverGridPos, driverName, driverRaceNumber, driverResult, driverLaps, bestLapTime,totalRaceTime, penaltyTime, numPenalty, numPitstops, numPoints, sessionType, driverTeam, driverNationalty, driverStatus) VALUES (@sessionId, @sessionName, @driverPos, @driverGridPos, @driverName, @driverRaceNumber, @driverResult, @driverLaps, @bestLapTime, @totalRaceTime, @penaltyTime, @numPenalty, @numPitstops, @numPoints, @sessionType, @driverTeam, @driverNationalty, @driverStatus);", connection);
                                insertCommand.Parameters.AddWithValue("@sessionId", finish_sessionId.ToString());
                                insertCommand.Parameters.AddWithValue("@sessionName", pOnlineSessionName);
                                insertCommand.Parameters.AddWithValue("@driverPos", finalDriverPos[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@driverGridPos", finalDriverGridPos[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@driverName", finalDriverName[pos]);
                                insertCommand.Parameters.AddWithValue("@driverRaceNumber", finalDriverRaceNumber[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@driverResult", finalDriverResult[pos]);
                                insertCommand.Parameters.AddWithValue("@driverLaps", finalDriverLaps[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@bestLapTime", timeFormat(finalBestLapTime[pos]));
                                insertCommand.Parameters.AddWithValue("@totalRaceTime", gapText);
                                insertCommand.Parameters.AddWithValue("@penaltyTime", finalPenaltyTime[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@numPenalty", finalNumPenalty[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@numPitstops", finalNumPitstops[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@numPoints", points.ToString());
                                insertCommand.Parameters.AddWithValue("@sessionType", mSession2[finish_session_type]);
                                insertCommand.Parameters.AddWithValue("@driverTeam", mTeam[finalDriverTeam[pos]]);
                                insertCommand.Parameters.AddWithValue("@driverNationalty", finalDriverNationalty[pos].ToString());
                                insertCommand.Parameters.AddWithValue("@driverStatus", finalDriverResult[pos]);
                                DebugText(insertCommand.CommandText);
                                Console.WriteLine(insertCommand.CommandText);
                                insertCommand.ExecuteNonQuery();
                            }
                            SimpleDebugText(DateTime.Now.ToString() + ": Data was written in Database Table FinalClassification / Session ID: " + finish_sessionId.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure clears pOnlineDatabase, so later sessions do not try the
                        // online write again until it is set again.
                        Console.WriteLine("Can't write into online database (final classification).");
                        Console.WriteLine(ex);
                        pOnlineDatabase = false;
                        SimpleDebugText(DateTime.Now.ToString() + ": Can't write into Online Database (final classification)");
                        SimpleDebugText(DateTime.Now.ToString() + ": Reason: " + ex.Message);
                    }
                }

                // Local career database
                if (pDatabase && m_isSpectating == 0)
                {
                    // The career row is written only when not spectating. Date and time form a
                    // yyyyMMddHHmm key, so 9:05 gives 0905 as the time part; CareerTableSql runs
                    // first to create the table, and en-US formatting makes decimals use a point.
                    string dateText = DateTime.Now.ToString("yyyyMMdd");
                    string timeText = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
                    DebugText(DateTime.Now.ToString() + " Local Database (Career) attempting to write.");
                    try
                    {
                        string insertCareer = "";
                        Datenbank_Laden();
                        sqlite_cmd = sqlite_conn.CreateCommand();
                        sqlite_cmd.CommandText = CareerTableSql;
                        sqlite_cmd.ExecuteNonQuery();
                        culture = CultureInfo.CreateSpecificCulture("en-US");
                        string[] careerValues = new string[]
                        {
                            dateText + timeText,
                            m_seasonLinkIdentifier.ToString(),
                            m_weekendLinkIdentifier_old.ToString(),
                            m_sessionLinkIdentifier_old.ToString(),
                            finish_session_type.ToString(),
                            mTrack[m_trackId_old],
                            mWeather[m_weather],
                            m_trackTemperature.ToString(),
                            m_airTemperature.ToString(),
                            finalBestLapTime[finish_playerPosition].ToString(culture),
                            finalBestS1[finish_playerPosition].ToString(culture),
                            finalBestS2[finish_playerPosition].ToString(culture),
                            finalBestS3[finish_playerPosition].ToString(culture),
                            finalTopSpeed[finish_playerPosition].ToString(culture),
                            finish_engineICEWear.ToString(culture),
                            finish_engineMGUHWear.ToString(culture),
                            finish_engineESWear.ToString(culture),
                            finish_engineCEWear.ToString(culture),
                            finish_engineMGUKWear.ToString(culture),
                            finish_engineTCWear.ToString(culture),
                            data_tyreWearSoftAvrg[finish_playerCarIdx].ToString(culture),
                            data_tyreWearMediumAvrg[finish_playerCarIdx].ToString(culture),
                            data_tyreWearHardAvrg[finish_playerCarIdx].ToString(culture),
                            data_tyreWearSuperSoftAvrg[finish_playerCarIdx].ToString(culture),
                            data_fuelAvrg[finish_playerCarIdx].ToString(culture),
                            mF1Car[finalDriverTeam[finish_playerPosition]],
                            finalDriverPos[finish_playerPosition].ToString(),
                            finalDriverGridPos[finish_playerPosition].ToString(),
                            finish_fastest_laptime.ToString(culture),
                            finishFastLapDriver,
                            finalDriverLaps[finish_playerPosition].ToString(),
                            finalNumPenalty[finish_playerPosition].ToString(),
                            finalPenaltyTime[finish_playerPosition].ToString(),
                            finalNumPitstops[finish_playerPosition].ToString(),
                            finalNumPoints[finish_playerPosition].ToString(),
                            finalDriverResult[finish_playerPosition],
                            "bestLap___Path",
                            m_era.ToString(),
                            m_car_data2[finish_playerCarIdx].m_overtake_old.ToString(),
                            finalLeadershipMileage[finish_playerPosition].ToString(),
                            finalLeadershipLaps[finish_playerPosition].ToString(),
                            mTeam[finalDriverTeam[finish_playerPosition]],
                            finish_gearBoxDamage.ToString(culture),
                            finish_engineDamage.ToString(culture),
                            finalDriverName[1],
                            finish_pMaxPowerAvg.ToString(culture),
                            startReactionTime.ToString(culture),
                            finalDriverName[finish_playerPosition],
                            m_aiDifficulty.ToString(),
                            finalDistanceDriven[finish_playerPosition].ToString()
                        };
                        insertCareer = "INSERT INTO Career (Date, SeasonId, WeekendId, SessionId, SessionType, Track, WeatherWorst, TrackTemp, AirTemp, BestLapTime, BestS1, BestS2, BestS3, TopSpeed, m_engineICEWear,m_engineMGUHWear, m_engineESWear, m_engineCEWear, m_engineMGUKWear, m_engineTCWear, AvgTyreWearSoft, AvgTyreWearMedium, AvgTyreWearHard, AvgTyreWearSuperSoft, AvgFuelCons, SessionCar, SessionPosition, SessionGridPos, OverAllBestLapTime, OverAllBestLapTimeDriver, LapsDriven, numPenalty, numPenaltyTime, numPitstops, numPoints, DriverStatus, BestLapMeasurementFile, FormulaType, Overtakes, LeadershipMileage, LeadershipLaps, Team, m_gearBoxDamage, m_engineDamage, RaceWinner, pMaxPowerAvg, startReactionTime, driverName, AiLevel, DistanceDriven) VALUES (";
                        // The 50 values are bound as @p0 to @p49 in array order, so the array must
                        // keep the same order as the column list in the statement.
                        for (int v = 0; v < careerValues.Length; v++)
                        {
                            insertCareer += (v > 0 ? ", " : "") + "@p" + v.ToString();
                            sqlite_cmd.Parameters.AddWithValue("@p" + v.ToString(), careerValues[v]);
                        }
                        insertCareer += ");";
                        DebugText(DateTime.Now.ToString() + insertCareer);
                        sqlite_cmd.CommandText = insertCareer;
                        sqlite_cmd.ExecuteNonQuery();
                        SimpleDebugText(DateTime.Now.ToString() + ": Session ended. Data (Session:  " + mSession[finish_session_type] + ") written to Career database");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Can't write to local database (Career)");
                        SimpleDebugText(DateTime.Now.ToString() + ": Session ended. Can't write to database (Career)");
                        SimpleDebugText(DateTime.Now.ToString() + ": Reason: " + ex.Message);
                    }
                    finally
                    {
                        // The SQLite connection is closed in every case through finally.
                        sqlite_conn.Close();
                    }
                }
                // After the summary, prepFinish is raised and the display updated. Names and
                // abbreviations are reset from the modern name maps, undoing online and player
                // renames until names are processed again.
                prepFinish = true;
                UpdateText(m_playerCarIndex);
                foreach (KeyValuePair<int, string> entry in driverAbrModern)
                {
                    driverAbr[entry.Key] = entry.Value;
                }
                foreach (KeyValuePair<int, string> entry in mDriversNameModern)
                {
                    driverName[entry.Key] = entry.Value;
                }
            }

            // Lobby info
            if (m_packetId == 9)
            {
                // Lobby records are 53 bytes from 25: ai flag, team, nationality, name at +3, car
                // number at +51 and ready status at +52. The name uses the same decoding as the
                // participants block, and the loop stops at CARS whatever the player count says.
                m_numPlayers = receiveBytesUdp2021[24];
                m_numCarsMyCalc = 0;
                offset = 25;
                for (int player = 0; player < m_numPlayers && player < CARS; player++)
                {
                    m_car_data9[player].m_aiControlled = receiveBytesUdp2021[offset];
                    m_car_data9[player].m_teamId = receiveBytesUdp2021[offset + 1];
                    m_car_data9[player].m_nationality = receiveBytesUdp2021[offset + 2];
                    m_car_data9[player].m_carNumber = receiveBytesUdp2021[offset + 51];
                    m_car_data9[player].m_readyStatus = receiveBytesUdp2021[offset + 52];
                    byte[] nameBytes = new byte[48];
                    byte[] asciiName = new byte[48];
                    int nameLength = 0;
                    for (int b = 0; b < 46; b++)
                    {
                        nameBytes[b] = receiveBytesUdp2021[offset + 3 + b];
                        if (nameBytes[b] < 123)
                        {
                            asciiName[nameLength] = nameBytes[b];
                            nameLength++;
                        }
                        if (nameBytes[b] == 0)
                        {
                            b = 46;
                        }
                    }
                    byte[] nameTrimmed = new byte[nameLength - 1];
                    Array.Copy(asciiName, nameTrimmed, nameLength - 1);
                    m_car_data9[player].m_name = Encoding.UTF8.GetString(nameTrimmed);
                    offset += 53;
                }
                m_numPlayers_old = m_numPlayers;
            }

            // Car damage
            if (m_packetId == 10)
            {
                // Damage records are 39 bytes per car: four wear floats, then single bytes for
                // tyre, brake, wing, floor, diffuser, sidepod, DRS, gearbox, engine and engine
                // component values.
                offset = 24;
                for (int car = 0; car < CARS; car++)
                {
                    m_car_data10[car].m_tyresWear1 = BitConverter.ToSingle(receiveBytesUdp2021, offset);
                    m_car_data10[car].m_tyresWear2 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 4);
                    m_car_data10[car].m_tyresWear3 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 8);
                    m_car_data10[car].m_tyresWear4 = BitConverter.ToSingle(receiveBytesUdp2021, offset + 12);
                    m_car_data10[car].m_tyresDamage1 = receiveBytesUdp2021[offset + 16];
                    m_car_data10[car].m_tyresDamage2 = receiveBytesUdp2021[offset + 17];
                    m_car_data10[car].m_tyresDamage3 = receiveBytesUdp2021[offset + 18];
                    m_car_data10[car].m_tyresDamage4 = receiveBytesUdp2021[offset + 19];
                    m_car_data10[car].m_brakesDamage1 = receiveBytesUdp2021[offset + 20];
                    m_car_data10[car].m_brakesDamage2 = receiveBytesUdp2021[offset + 21];
                    m_car_data10[car].m_brakesDamage3 = receiveBytesUdp2021[offset + 22];
                    m_car_data10[car].m_brakesDamage4 = receiveBytesUdp2021[offset + 23];
                    m_car_data10[car].m_frontLeftWingDamage = receiveBytesUdp2021[offset + 24];
                    m_car_data10[car].m_frontRightWingDamage = receiveBytesUdp2021[offset + 25];
                    m_car_data10[car].m_rearWingDamage = receiveBytesUdp2021[offset + 26];
                    m_car_data10[car].m_floorDamage = receiveBytesUdp2021[offset + 27];
                    m_car_data10[car].m_diffuserDamage = receiveBytesUdp2021[offset + 28];
                    m_car_data10[car].m_sidepodDamage = receiveBytesUdp2021[offset + 29];
                    m_car_data10[car].m_drsFault = receiveBytesUdp2021[offset + 30];
                    m_car_data10[car].m_gearBoxDamage = receiveBytesUdp2021[offset + 31];
                    m_car_data10[car].m_engineDamage = receiveBytesUdp2021[offset + 32];
                    m_car_data10[car].m_engineMGUHWear = receiveBytesUdp2021[offset + 33];
                    m_car_data10[car].m_engineESWear = receiveBytesUdp2021[offset + 34];
                    m_car_data10[car].m_engineCEWear = receiveBytesUdp2021[offset + 35];
                    m_car_data10[car].m_engineICEWear = receiveBytesUdp2021[offset + 36];
                    m_car_data10[car].m_engineMGUKWear = receiveBytesUdp2021[offset + 37];
                    m_car_data10[car].m_engineTCWear = receiveBytesUdp2021[offset + 38];
                    offset += 39;
                    // Worst wear is the highest of the four wheels: 12.1, 14.8, 9.0 and 10.2 give
                    // 14.8. It is the value the lap statistics store per lap.
                    m_car_data10[car].m_tyreWearWorst = Math.Max(Math.Max(Math.Max(m_car_data10[car].m_tyresWear1, m_car_data10[car].m_tyresWear2), m_car_data10[car].m_tyresWear3), m_car_data10[car].m_tyresWear4);
                }
            }

            // Session history
            if (m_packetId == 11 && getNamesReadyRead && receiveBytesUdp2021[24] < CARS)
            {
                // Session history for one car, its index at 24, handled only after names were
                // read. Lap numbers from the header pass through LapIndex, so any value above 100
                // becomes 0.
                int carIdx = receiveBytesUdp2021[24];
                int numLaps = LapIndex(receiveBytesUdp2021[25]);
                int bestLapNum = LapIndex(receiveBytesUdp2021[27]);
                int bestS1LapNum = LapIndex(receiveBytesUdp2021[28]);
                int bestS2LapNum = LapIndex(receiveBytesUdp2021[29]);
                int bestS3LapNum = LapIndex(receiveBytesUdp2021[30]);
                // data_lap takes the reported lap count, replacing the value set at lap changes.
                data_lap[carIdx] = numLaps;
                if (carIdx > numMaxCarIdx)
                {
                    numMaxCarIdx = carIdx;
                }
                // 100 lap records of 11 bytes from 31 (lap ms, three sector ms, validity flags)
                // fill rows 1 to 100. Flags 15, all four low bits set, mean valid; anything else
                // marks the lap invalid. The stint table follows at 31 + 1100 = 1131.
                offset = 31;
                for (int lap = 1; lap <= 100; lap++)
                {
                    double lapTime = BitConverter.ToUInt32(receiveBytesUdp2021, offset) / 1000d;
                    double s1 = BitConverter.ToUInt16(receiveBytesUdp2021, offset + 4) / 1000d;
                    double s2 = BitConverter.ToUInt16(receiveBytesUdp2021, offset + 6) / 1000d;
                    double s3 = BitConverter.ToUInt16(receiveBytesUdp2021, offset + 8) / 1000d;
                    byte validFlags = receiveBytesUdp2021[offset + 10];
                    data_s1[carIdx, lap] = s1;
                    data_s2[carIdx, lap] = s2;
                    data_s3[carIdx, lap] = s3;
                    data_lapTime[carIdx, lap] = lapTime;
                    if (validFlags == 15)
                    {
                        data_invalid[carIdx, lap] = 0;
                    }
                    else
                    {
                        data_invalid[carIdx, lap] = 1;
                    }
                    offset += 11;
                }
                // While the car is in sector 0 and the history row numLaps − 1 has a sector 3, its
                // shown sectors are taken from that row.
                if (numLaps > 0 && data_s3[carIdx, numLaps - 1] > 0d && m_car_data2[carIdx].m_sector == 0)
                {
                    m_car_data2[carIdx].m_sector1TimeShow = data_s1[carIdx, numLaps - 1];
                    m_car_data2[carIdx].m_sector2TimeShow = data_s2[carIdx, numLaps - 1];
                    m_car_data2[carIdx].m_sector3Time = data_s3[carIdx, numLaps - 1];
                }
                // The reported best lap is adopted only if valid, positive and faster than the
                // current personal best, so history can only improve it. Qualifying sector bests
                // then compare this lap's sectors, and a new session record moves the holder and
                // the _finish copies.
                if (bestLapNum > 0 && data_invalid[carIdx, bestLapNum] == 0 && data_lapTime[carIdx, bestLapNum] > 0d && data_lapTime[carIdx, bestLapNum] < temp_bestLap[carIdx])
                {
                    m_car_data2[carIdx].m_bestLapTime = data_lapTime[carIdx, bestLapNum];
                    m_car_data2[carIdx].m_bestLapNum = (byte)bestLapNum;
                    m_s_BestLapNum[carIdx] = m_car_data2[carIdx].m_bestLapNum;
                    if (m_car_data2[carIdx].m_bestLapTime > 0d)
                    {
                        temp_bestLap[carIdx] = m_car_data2[carIdx].m_bestLapTime;
                    }
                    m_car_data2[carIdx].m_bestLapS1Q = data_s1[carIdx, bestLapNum];
                    m_car_data2[carIdx].m_bestLapS2Q = data_s2[carIdx, bestLapNum];
                    m_car_data2[carIdx].m_bestLapS3Q = data_s3[carIdx, bestLapNum];
                    triggerQLapTime = true;
                    if (data_s1[carIdx, bestLapNum] < temp_verybestS1Q)
                    {
                        temp_verybestS1Q = data_s1[carIdx, bestLapNum];
                    }
                    if (data_s2[carIdx, bestLapNum] < temp_verybestS2Q)
                    {
                        temp_verybestS2Q = data_s2[carIdx, bestLapNum];
                    }
                    if (data_s3[carIdx, bestLapNum] < temp_verybestS3Q)
                    {
                        temp_verybestS3Q = data_s3[carIdx, bestLapNum];
                    }
                    if (m_car_data2[carIdx].m_bestLapTime < temp_FastestLapTime && m_car_data2[carIdx].m_bestLapTime > 0d && m_car_data2[carIdx].m_currentLapInvalid_old != 1 && getNamesReady)
                    {
                        temp_FastestLapTime = m_car_data2[carIdx].m_bestLapTime;
                        temp_FastestLapTimeLap = m_car_data2[carIdx].m_bestLapNum;
                        if (carIdx != m_playerCarIndex)
                        {
                            triggerW1SectorDisplayEnemy = true;
                        }
                        temp_FastestLapTime_old = temp_FastestLapTime;
                        m_bestLap_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestLap_DriverID_finish = m_bestLap_DriverID;
                        temp_FastestLapTime_finish = temp_FastestLapTime;
                        temp_FastestLapTimeLap_finish = temp_FastestLapTimeLap;
                        m_bestLap_DriverIndex = (byte)carIdx;
                        fastestTimeOnShow = true;
                        if (!pWarningsFilter)
                        {
                            triggerW1 = 11;
                        }
                    }
                }
                // If the reported best lap is flagged invalid, rows 0 to 100 are scanned for the
                // lowest valid positive lap not above the current best, and that lap becomes the
                // best.
                if (data_invalid[carIdx, bestLapNum] == 1)
                {
                    Console.WriteLine("Wir haben ein Problem mit der Bestzeit bei Fahrer " + carIdx.ToString());
                    for (int lap = 0; lap <= 100; lap++)
                    {
                        if (data_lapTime[carIdx, lap] > 0d && data_lapTime[carIdx, lap] <= m_car_data2[carIdx].m_bestLapTime && data_invalid[carIdx, lap] == 0)
                        {
                            m_car_data2[carIdx].m_bestLapTime = data_lapTime[carIdx, lap];
                            m_car_data2[carIdx].m_bestLapNum = (byte)lap;
                            if (m_car_data2[carIdx].m_bestLapTime > 0d)
                            {
                                temp_bestLap[carIdx] = m_car_data2[carIdx].m_bestLapTime;
                            }
                        }
                    }
                }
                // The same recovery for sector bests: the sector best resets to 999.9, the scan
                // keeps the lowest valid positive time, and a result beating the overall record
                // takes it over.
                if (data_invalid[carIdx, bestS1LapNum] == 1)
                {
                    Console.WriteLine("Wir haben ein Problem mit der S1 Bestzeit bei Fahrer " + carIdx.ToString());
                    m_car_data2[carIdx].m_bestLapS1 = 999.9;
                    for (int lap = 0; lap <= 100; lap++)
                    {
                        if (data_s1[carIdx, lap] > 0d && data_s1[carIdx, lap] <= m_car_data2[carIdx].m_bestLapS1 && data_invalid[carIdx, lap] == 0)
                        {
                            m_car_data2[carIdx].m_bestLapS1 = data_s1[carIdx, lap];
                            temp_bestS1R[carIdx] = m_car_data2[carIdx].m_bestLapS1;
                        }
                    }
                    if (m_car_data2[carIdx].m_bestLapS1 < temp_verybestS1R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS1R = m_car_data2[carIdx].m_bestLapS1;
                        m_bestS1_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS1_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                if (data_invalid[carIdx, bestS2LapNum] == 1)
                {
                    m_car_data2[carIdx].m_bestLapS2 = 999.9;
                    Console.WriteLine("Wir haben ein Problem mit der S2 Bestzeit bei Fahrer " + carIdx.ToString());
                    for (int lap = 0; lap <= 100; lap++)
                    {
                        if (data_s2[carIdx, lap] > 0d && data_s2[carIdx, lap] <= m_car_data2[carIdx].m_bestLapS2 && data_invalid[carIdx, lap] == 0)
                        {
                            m_car_data2[carIdx].m_bestLapS2 = data_s2[carIdx, lap];
                            temp_bestS2R[carIdx] = m_car_data2[carIdx].m_bestLapS2;
                        }
                    }
                    if (m_car_data2[carIdx].m_bestLapS2 < temp_verybestS2R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS2R = m_car_data2[carIdx].m_bestLapS2;
                        m_bestS2_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS2_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                if (data_invalid[carIdx, bestS3LapNum] == 1)
                {
                    m_car_data2[carIdx].m_bestLapS3 = 999.9;
                    Console.WriteLine("Wir haben ein Problem mit der S3 Bestzeit bei Fahrer " + carIdx.ToString());
                    for (int lap = 0; lap <= 100; lap++)
                    {
                        if (data_s3[carIdx, lap] > 0d && data_s3[carIdx, lap] <= m_car_data2[carIdx].m_bestLapS3 && data_invalid[carIdx, lap] == 0)
                        {
                            m_car_data2[carIdx].m_bestLapS3 = data_s3[carIdx, lap];
                            temp_bestS3R[carIdx] = m_car_data2[carIdx].m_bestLapS3;
                        }
                    }
                    if (m_car_data2[carIdx].m_bestLapS3 < temp_verybestS3R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS3R = m_car_data2[carIdx].m_bestLapS3;
                        m_bestS3_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS3_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                // Reported sector bests on valid laps replace the stored ones. For sectors 2 and
                // 3, a new value slower than the stored per-car best sets triggerS_Recalc, since
                // the overall record may have come from the replaced value.
                if (bestS1LapNum > 0 && data_s1[carIdx, bestS1LapNum] > 0d && getNamesReady && data_invalid[carIdx, bestS1LapNum] == 0)
                {
                    m_car_data2[carIdx].m_bestLapS1 = data_s1[carIdx, bestS1LapNum];
                    temp_bestS1R[carIdx] = m_car_data2[carIdx].m_bestLapS1;
                    if (m_car_data2[carIdx].m_bestLapS1 < temp_verybestS1R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS1R = m_car_data2[carIdx].m_bestLapS1;
                        m_bestS1_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS1_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                if (bestS2LapNum > 0 && data_s2[carIdx, bestS2LapNum] > 0d && getNamesReady && data_invalid[carIdx, bestS2LapNum] == 0)
                {
                    m_car_data2[carIdx].m_bestLapS2 = data_s2[carIdx, bestS2LapNum];
                    if (m_car_data2[carIdx].m_bestLapS2 > temp_bestS2R[carIdx])
                    {
                        triggerS_Recalc = true;
                    }
                    temp_bestS2R[carIdx] = m_car_data2[carIdx].m_bestLapS2;
                    if (m_car_data2[carIdx].m_bestLapS2 < temp_verybestS2R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS2R = m_car_data2[carIdx].m_bestLapS2;
                        m_bestS2_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS2_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                if (bestS3LapNum > 0 && data_s3[carIdx, bestS3LapNum] > 0d && getNamesReady && data_invalid[carIdx, bestS3LapNum] == 0)
                {
                    m_car_data2[carIdx].m_bestLapS3 = data_s3[carIdx, bestS3LapNum];
                    if (m_car_data2[carIdx].m_bestLapS3 > temp_bestS3R[carIdx])
                    {
                        triggerS_Recalc = true;
                    }
                    temp_bestS3R[carIdx] = m_car_data2[carIdx].m_bestLapS3;
                    if (m_car_data2[carIdx].m_bestLapS3 < temp_verybestS3R && m_car_data2[carIdx].m_currentLapInvalid_old != 1)
                    {
                        temp_verybestS3R = m_car_data2[carIdx].m_bestLapS3;
                        m_bestS3_DriverID = m_car_data4[carIdx].m_driverId;
                        m_bestS3_DriverIndex = carIdx;
                        triggerW1SectorDisplay = true;
                        triggerRaceTable = true;
                    }
                }
                // Rebuilds all three overall sector records from every car's stored sector bests,
                // ignoring zero values and cars whose current lap is invalid.
                if (triggerS_Recalc)
                {
                    temp_verybestS1R = 999.9f;
                    temp_verybestS2R = 999.9f;
                    temp_verybestS3R = 999.9f;
                    for (int car = 0; car < CARS; car++)
                    {
                        if (m_car_data2[car].m_bestLapS1 < temp_verybestS1R && m_car_data2[car].m_bestLapS1 > 0d && m_car_data2[car].m_currentLapInvalid_old != 1)
                        {
                            temp_verybestS1R = m_car_data2[car].m_bestLapS1;
                            m_bestS1_DriverID = m_car_data4[car].m_driverId;
                            m_bestS1_DriverIndex = car;
                        }
                        if (m_car_data2[car].m_bestLapS2 < temp_verybestS2R && m_car_data2[car].m_bestLapS2 > 0d && m_car_data2[car].m_currentLapInvalid_old != 1)
                        {
                            temp_verybestS2R = m_car_data2[car].m_bestLapS2;
                            m_bestS2_DriverID = m_car_data4[car].m_driverId;
                            m_bestS2_DriverIndex = car;
                        }
                        if (m_car_data2[car].m_bestLapS3 < temp_verybestS3R && m_car_data2[car].m_bestLapS3 > 0d && m_car_data2[car].m_currentLapInvalid_old != 1)
                        {
                            temp_verybestS3R = m_car_data2[car].m_bestLapS3;
                            m_bestS3_DriverID = m_car_data4[car].m_driverId;
                            m_bestS3_DriverIndex = car;
                        }
                    }
                    triggerS_Recalc = false;
                }

                // Tyre stints
                int stintEndLap = 0;
                // Stints: up to 8 records of 3 bytes, end lap first and compound at +2. A finished
                // stint lasts end + 1 − previous end laps; end 255 is the running stint. Ends 12
                // and 30, then 255 at current lap 40, give 13, 18 and 8 laps over rows 1–13, 14–31
                // and 32–40.
                int previousEndLap = 0;
                for (int stint = 1; stint <= 8; stint++)
                {
                    int endLap = receiveBytesUdp2021[offset];
                    int compound = receiveBytesUdp2021[offset + 2];
                    offset += 3;
                    if (endLap != 255 && endLap > 0)
                    {
                        int lapsOnSet = endLap + 1 - previousEndLap;
                        switch (stint)
                        {
                            case 1: m_car_data7[carIdx].m_TyreHist1 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist1 = compound; break;
                            case 2: m_car_data7[carIdx].m_TyreHist2 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist2 = compound; break;
                            case 3: m_car_data7[carIdx].m_TyreHist3 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist3 = compound; break;
                            case 4: m_car_data7[carIdx].m_TyreHist4 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist4 = compound; break;
                            case 5: m_car_data7[carIdx].m_TyreHist5 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist5 = compound; break;
                            case 6: m_car_data7[carIdx].m_TyreHist6 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist6 = compound; break;
                            case 7: m_car_data7[carIdx].m_TyreHist7 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist7 = compound; break;
                            case 8: m_car_data7[carIdx].m_TyreHist8 = lapsOnSet; m_car_data7[carIdx].m_TypTyreHist8 = compound; break;
                        }
                        stintEndLap = endLap + 1;
                        for (int lap = previousEndLap + 1; lap <= stintEndLap; lap++)
                        {
                            data_tyres[carIdx, lap] = compound;
                        }
                        previousEndLap = stintEndLap;
                    }
                    // The running stint counts laps up to the current lap number and sets the stop
                    // count to the stint number minus one.
                    if (endLap == 255)
                    {
                        int lapsOnSet = m_car_data2[carIdx].m_currentLapNum - previousEndLap - 1;
                        switch (stint)
                        {
                            case 1: m_car_data7[carIdx].m_TypTyreHist1 = compound; m_car_data7[carIdx].m_TyreHist1 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 0; break;
                            case 2: m_car_data7[carIdx].m_TypTyreHist2 = compound; m_car_data7[carIdx].m_TyreHist2 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 1; break;
                            case 3: m_car_data7[carIdx].m_TypTyreHist3 = compound; m_car_data7[carIdx].m_TyreHist3 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 2; break;
                            case 4: m_car_data7[carIdx].m_TypTyreHist4 = compound; m_car_data7[carIdx].m_TyreHist4 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 3; break;
                            case 5: m_car_data7[carIdx].m_TypTyreHist5 = compound; m_car_data7[carIdx].m_TyreHist5 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 4; break;
                            case 6: m_car_data7[carIdx].m_TypTyreHist6 = compound; m_car_data7[carIdx].m_TyreHist6 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 5; break;
                            case 7: m_car_data7[carIdx].m_TypTyreHist7 = compound; m_car_data7[carIdx].m_TyreHist7 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 6; break;
                            case 8: m_car_data7[carIdx].m_TypTyreHist8 = compound; m_car_data7[carIdx].m_TyreHist8 = lapsOnSet; m_car_data2[carIdx].m_AnzahlPit = 7; break;
                        }
                        for (int lap = previousEndLap + 1; lap <= m_car_data2[carIdx].m_currentLapNum; lap++)
                        {
                            data_tyres[carIdx, lap] = compound;
                        }
                        m_car_data7[carIdx].m_NumberStints = stint;
                        // m_NumberOfLapsDriven holds the end of the last finished stint, not the
                        // current lap.
                        m_car_data7[carIdx].m_NumberOfLapsDriven = stintEndLap;
                    }
                }
                // The best lap's compound is read from the stint rows at the best lap number.
                m_car_data2[carIdx].m_bestLapTyre = data_tyres[carIdx, bestLapNum];
            }

            // Previous-packet copies that the classification block reads on a later call.
            m_sessionTime_old = m_sessionTime;
            m_sessionType_old = m_sessionType;
            m_trackId_old_Renaming = m_trackId;
            counterUDP++;
            statusData = true;
            // reset_btn is raised once, on the fifth packet.
            if (counterUDP == 5L)
            {
                reset_btn = true;
            }
            // While stage 1 is set, triggerQLapTime is raised again after more than 20 packets
            // since the stage began; cntQLapTime follows the counter while stage 1 is clear, so it
            // marks where the stage started.
            if (triggerQLapTimeStage1)
            {
                if (counterUDP - cntQLapTime > 20L)
                {
                    triggerQLapTime = true;
                }
            }
            else
            {
                cntQLapTime = counterUDP;
            }

            // Stream overlay and JSON export
            if (counterUDP % pStreamLabsCycle == 0L && (pStreamLabs || pJsonExport))
            {
                // Every pStreamLabsCycle packets, overlay text files are rewritten and the JSON
                // export refreshed. Each overlay file holds one line and is opened with append
                // false, so its content is replaced.
                if (pStreamLabs)
                {
                    StreamWriter writer = new StreamWriter(Path.Combine(pathStreamLabs, "p1-name.txt"), false, Encoding.Default);
                    writer.WriteLine(driverName[m_Platz_ID[1]]);
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerGap2Leader.txt"), false, Encoding.Default);
                    writer.WriteLine(timeFormatDelta(m_driverFirstDelta));
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "p1FastestLap.txt"), false, Encoding.Default);
                    writer.WriteLine(timeFormat(temp_FastestLapTime));
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerPentalties.txt"), false, Encoding.Default);
                    writer.WriteLine(m_car_data2[m_playerCarIndex].m_penalties.ToString());
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerRaceNumber.txt"), false, Encoding.Default);
                    writer.WriteLine(m_car_data4[m_playerCarIndex].m_raceNumber.ToString());
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerLastLap.txt"), false, Encoding.Default);
                    writer.WriteLine(timeFormat(m_car_data2[m_playerCarIndex].m_lastLapTime));
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerName.txt"), false, Encoding.Default);
                    writer.WriteLine(driverName[m_car_data4[m_playerCarIndex].m_driverId]);
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "playerPosition.txt"), false, Encoding.Default);
                    writer.WriteLine(m_car_data2[m_playerCarIndex].m_carPosition.ToString());
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "raceUpdateInformation.txt"), false, Encoding.Default);
                    writer.WriteLine(m_penalty_Text);
                    writer.Close();
                    writer = new StreamWriter(Path.Combine(pathStreamLabs, "weather.txt"), false, Encoding.Default);
                    // Weather text: stamp 1 gives the new weather in N minutes, stamp 2 gives when
                    // the rain stops (offset 0 reads as rain till the end), no change with current
                    // weather 3 or more gives rain all the time, and anything else no rain
                    // expected.
                    string weatherText;
                    if (weatherTypeStamp >= 0 && weatherArrayStamp == 1)
                    {
                        weatherText = mWeather[weatherTypeStamp] + " in " + weatherTimeStamp.ToString() + " minutes";
                    }
                    else if (weatherTypeStamp >= 0 && weatherArrayStamp == 2)
                    {
                        if (weatherTimeStamp == 0d)
                        {
                            weatherText = "Rain till the end";
                        }
                        else
                        {
                            weatherText = "Stop raining in " + weatherTimeStamp.ToString() + " min";
                        }
                    }
                    else if (weatherArrayStamp == -1 && m_weather >= 3)
                    {
                        weatherText = "Rain all the time";
                    }
                    else
                    {
                        weatherText = "No rain expected";
                    }
                    writer.WriteLine(weatherText);
                    writer.Close();
                }
                if (pJsonExport)
                {
                    // The JSON export lists every car slot, empty ones included, with name, race
                    // state and setup; Points is always 0.
                    List<Json_Driver> drivers = new List<Json_Driver>();
                    JsonExport export = new JsonExport();
                    for (int car = 0; car < CARS; car++)
                    {
                        Json_Driver driver = new Json_Driver
                        {
                            DriverName = driverName[m_car_data4[car].m_driverId],
                            DriverID = m_car_data4[car].m_driverId,
                            TeamID = m_car_data4[car].m_teamId,
                            RacePosition = m_car_data2[car].m_carPosition,
                            Penalties = m_car_data2[car].m_penalties.ToString() + " s",
                            Points = 0,
                            RaceStatus = mResultStatus[m_car_data2[car].m_resultStatus],
                            FastestLap = timeFormat(m_car_data2[car].m_bestLapTime),
                            RaceID = m_car_data4[car].m_raceNumber,
                            RaceStops = m_car_data2[car].m_numPitStops,
                            Gap = timeFormatDelta(m_car_data2[car].m_driverFirstDelta),
                            FrontWing = m_car_data5[car].m_frontWing,
                            RearWing = m_car_data5[car].m_rearWing,
                            OnThrottle = m_car_data5[car].m_onThrottle,
                            OffThrottle = m_car_data5[car].m_offThrottle,
                            FrontCamber = m_car_data5[car].m_frontCamber,
                            RearCamber = m_car_data5[car].m_rearCamber,
                            FrontToe = m_car_data5[car].m_frontToe,
                            RearToe = m_car_data5[car].m_rearToe,
                            FrontSuspension = m_car_data5[car].m_frontSuspension,
                            RearSuspension = m_car_data5[car].m_rearSuspension,
                            FrontAntiRollBar = m_car_data5[car].m_frontAntiRollBar,
                            RearAntiRollBar = m_car_data5[car].m_rearAntiRollBar,
                            FrontSuspensionHeight = m_car_data5[car].m_frontSuspensionHeight,
                            RearSuspensionHeight = m_car_data5[car].m_rearSuspensionHeight,
                            BrakePressure = m_car_data5[car].m_brakePressure,
                            BrakeBias = m_car_data5[car].m_brakeBias,
                            RearLeftTyrePressure = m_car_data5[car].m_rearLeftTyrePressure,
                            RearRightTyrePressure = m_car_data5[car].m_rearRightTyrePressure,
                            FrontLeftTyrePressure = m_car_data5[car].m_frontLeftTyrePressure,
                            FrontRightTyrePressure = m_car_data5[car].m_frontRightTyrePressure,
                            Ballast = m_car_data5[car].m_ballast,
                            FuelLoad = m_car_data5[car].m_fuelLoad
                        };
                        drivers.Add(driver);
                    }
                    export.SessionInfo = new JsonSessionInfo { Track = mTrack[m_trackId], TrackTemperature = m_trackTemperature };
                    export.Driver = drivers;
                    string exportPath = Path.Combine(telemetryDirectory, "JsonExport.json");
                    // The old file is deleted first because FileMode.OpenOrCreate does not
                    // truncate; a shorter document would otherwise leave old bytes at the end.
                    if (File.Exists(exportPath))
                    {
                        File.Delete(exportPath);
                    }
                    using (FileStream fileStream = File.Open(exportPath, FileMode.OpenOrCreate))
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
                    {
                        jsonWriter.Formatting = Formatting.Indented;
                        new JsonSerializer().Serialize(jsonWriter, export);
                    }
                }
            }
            // ResetUDPData runs after every packet, whatever its type.
            ResetUDPData();
            // Advanced debug prints the participant table for the first 9 packets, since
            // counterUDP has already been incremented.
            if (pDebugInfoAdvance && counterUDP < 10L)
            {
                for (int car = 0; car < CARS; car++)
                {
                    SimpleDebugText(m_car_data4[car].m_name + "\t  DrvID: " + m_car_data4[car].m_driverId.ToString() + "\t TeamId: " + m_car_data4[car].m_teamId.ToString("00") + "\t  NatID: " + m_car_data4[car].m_nationality.ToString() + "   RaceNumber: " + m_car_data4[car].m_raceNumber.ToString("00") + "    Pos: " + m_car_data2[car].m_carPosition.ToString("00") + "   i: " + car.ToString("00") + "   Tyre: " + m_car_data7[car].m_tyreVisualCompound.ToString("00") + "   Net: " + m_car_data4[car].m_networkId.ToString());
                }
            }
            // Every 970 packets the player's distance to the car ahead is the player's gap minus
            // that car's gap, found through m_Platz.
            if (counterUDP % 970L == 0L)
            {
                m_car_data2[m_playerCarIndex].m_timeDistance = m_car_data2[m_playerCarIndex].m_driverFirstDelta - m_car_data2[m_Platz[m_car_data2[m_playerCarIndex].m_carPosition - 1]].m_driverFirstDelta;
            }
            // Map redraw when the motion counter is a multiple of pRaceTrackTask and the packet is
            // not an event. That counter only grows on motion packets, so the test can pass on
            // several packets in a row; other packets refresh text on counts divisible by 11, 67
            // or 97.
            if (counterUDP_DisplayMap % pRaceTrackTask == 0L && m_packetId != 3)
            {
                triggerMapDisplay = true;
                UpdateText(m_playerCarIndex);
            }
            else if (counterUDP % 11L == 0L || counterUDP % 67L == 0L || counterUDP % 97L == 0L && m_packetId != 3)
            {
                triggerMapDisplay = false;
                UpdateText(m_playerCarIndex);
            }
            // Multiplayer names are fetched every 1000 packets.
            if (counterUDP % 1000L == 0L)
            {
                GetMultiplayerNames();
                counterMultiplayerOnline++;
            }
            // Packets per second is the rise of counterUDP over a stopwatch interval just over one
            // second.
            if (udpStopWatch.Elapsed.TotalMilliseconds > 1000d)
            {
                counterUDP_StatPerSecond = counterUDP - counterUDP_Stat;
                counterUDP_Stat = counterUDP;
                udpStopWatch.Restart();
            }
            counterUDP_old = counterUDP;
        }

        /// <summary>
        /// Turns any lap byte above 100 into 0 so later uses stay within the 0 to 100 lap rows this
        /// method reads and writes.
        /// </summary>
        private static int LapIndex(byte lap)
        {
            return lap <= 100 ? lap : 0;
        }
    }
}
