/*
 * Plain per-car records, one class for each packet kind named in its summary, with public mutable
 * fields and no methods, so any code holding a record can read or overwrite it at any time.
 * Several classes add fields after a Derived marker, which hold values kept alongside the packet
 * data. Unset fields keep the C# defaults: 0 for numbers, false for bools and null for strings.
 * Numbered groups such as wheels 1..4 or stints 1..8 are separate fields rather than arrays, so
 * they cannot be indexed in a loop.
 */
namespace TeamTelemetry_F1_2021.classes.F1_2021
{
    // Per-car records of the F1 2021 UDP packets (MainWindow.m_car_data*), plus values the app derives per car.
    // Index 1..4 of wheel values = RL, RR, FL, FR.

    /// <summary>Packet 0 (motion), one car.</summary>
    public class CarMotionData
    {
        /// <summary>
        /// Positions and velocities are floats, but the direction components on the next line are
        /// shorts, so they hold only whole numbers from -32768 to 32767.
        /// </summary>
        public float m_worldPositionX, m_worldPositionY, m_worldPositionZ, m_worldVelocityX, m_worldVelocityY, m_worldVelocityZ;
        public short m_worldForwardDirX, m_worldForwardDirY, m_worldForwardDirZ, m_worldRightDirX, m_worldRightDirY, m_worldRightDirZ;
        public float m_gForceLateral, m_gForceLongitudinal, m_gForceVertical, m_yaw, m_pitch, m_roll;
    }

    /// <summary>Packet 2 (lap data), one car; times in seconds.</summary>
    public class LapData
    {
        /// <summary>
        /// Times and distances from the packet are floats; with times in seconds, a lap of 1:32.456
        /// reads as 92.456.
        /// </summary>
        public float m_lastLapTime, m_currentLapTime, m_sector1Time, m_sector2Time, m_lapDistance, m_totalDistance, m_safetyCarDelta;
        public byte m_carPosition;
        /// <summary>
        /// The lap number is an int while the other packet counters here are bytes, so storing lap
        /// + 1 back into it needs no cast and cannot wrap at 255 as a byte would.
        /// </summary>
        public int m_currentLapNum;
        /// <summary>
        /// Status and count fields are bytes, 0 to 255, and an int result stored into one needs an
        /// explicit cast.
        /// </summary>
        public byte m_pitStatus, m_numPitStops, m_sector, m_currentLapInvalid, m_penalties, m_warnings, m_numUnservedDriveThroughPens,
            m_numUnservedStopGoPens, m_gridPosition, m_driverStatus, m_resultStatus, m_pitLaneTimerActive;
        /// <summary>
        /// These millisecond timers are shorts, so the largest value they hold is 32767 ms, about
        /// 32.8 s.
        /// </summary>
        public short m_pitLaneTimeInLaneInMS, m_pitStopTimerInMS;
        public byte m_pitStopShouldServePen;
        // Derived
        public float m_lapDistance_old, m_sector1_time_old, m_sector2_time_old, m_TS_pit, m_TS_pitArea, m_time_inPit, m_time_inPitArea;
        public byte m_carPosition_old, m_sector_old, m_currentLapInvalid_old, m_pitStatus_old, m_driverStatus_old, m_penalties_old, m_bestLapNum;
        public int m_car_data_lap_old, m_AnzahlPit, m_bestLapTyre, m_driverWarnings, m_overtake, m_overtaken, m_overtake_old, m_overtaken_old,
            LeadershipLaps, LeadershipLaps_old;
        /// <summary>
        /// These are doubles while the packet times above are floats: a float assigns to them
        /// implicitly, but a double stored back into a float field needs a cast and may lose
        /// digits.
        /// </summary>
        public double m_sector1TimeShow, m_sector2TimeShow, m_sector3Time, m_bestLapTime, m_bestLapTime_old, m_bestLapS1, m_bestLapS2, m_bestLapS3,
            m_bestLapS1_old, m_bestLapS2_old, m_bestLapS3_old, m_bestLapS1Q, m_bestLapS2Q, m_bestLapS3Q, m_timer, m_driverFirstDelta,
            m_timeDistance, m_timeDistance_old, m_sessionDistance, m_sessionDistance_old, LeadershipMileage, LeadershipMileage_old;
        /// <summary>
        /// All flags start false in a new record.
        /// </summary>
        public bool m_flashback, m_triggerNewLap, m_triggerOvertake, m_triggerOvertaken, m_OvertakeTimerRunning, m_OvertakenTimerRunning;
    }

    /// <summary>Packet 4 (participants), one car.</summary>
    public class ParticipantData
    {
        public byte m_aiControlled, m_driverId, m_networkId, m_teamId, m_myTeam, m_raceNumber, m_nationality;
        /// <summary>
        /// The name is null until assigned, so a call such as m_name.Length on a fresh record
        /// throws.
        /// </summary>
        public string m_name;
        public byte m_yourTelemetry;
    }

    /// <summary>Packet 5 (car setups), one car.</summary>
    public class CarSetupData
    {
        public byte m_frontWing, m_rearWing, m_onThrottle, m_offThrottle;
        public float m_frontCamber, m_rearCamber, m_frontToe, m_rearToe;
        public byte m_frontSuspension, m_rearSuspension, m_frontAntiRollBar, m_rearAntiRollBar, m_frontSuspensionHeight, m_rearSuspensionHeight,
            m_brakePressure, m_brakeBias;
        public float m_rearLeftTyrePressure, m_rearRightTyrePressure, m_frontLeftTyrePressure, m_frontRightTyrePressure;
        public byte m_ballast;
        public float m_fuelLoad;
    }

    /// <summary>Packet 6 (car telemetry), one car; throttle/steer/brake in percent.</summary>
    public class CarTelemetryData
    {
        /// <summary>
        /// Speed and engine RPM are shorts, holding at most 32767.
        /// </summary>
        public short m_speed;
        public float m_throttle, m_steer, m_brake;
        public byte m_clutch, m_gear;
        public short m_engineRPM;
        public byte m_drs, m_revLightsPercent;
        public short m_revLightsBitValue, m_brakesTemperature1, m_brakesTemperature2, m_brakesTemperature3, m_brakesTemperature4;
        /// <summary>
        /// Tyre temperatures are bytes, 0 to 255, while the brake temperatures above are shorts.
        /// </summary>
        public byte m_tyresSurfaceTemperature1, m_tyresSurfaceTemperature2, m_tyresSurfaceTemperature3, m_tyresSurfaceTemperature4,
            m_tyresInnerTemperature1, m_tyresInnerTemperature2, m_tyresInnerTemperature3, m_tyresInnerTemperature4;
        public short m_engineTemperature;
        public float m_tyresPressure1, m_tyresPressure2, m_tyresPressure3, m_tyresPressure4;
        public byte m_surfaceType1, m_surfaceType2, m_surfaceType3, m_surfaceType4;
        // Derived
        public short m_speed_old, speed_trap;
        public float top_speed, top_speedLap;
        /// <summary>
        /// Both gear texts are null in a new record.
        /// </summary>
        public string m_gear_w, m_gear_w_old;
        public int counterCurrentLap, m_tyresInnerTemp1CurrLap, m_tyresInnerTemp2CurrLap, m_tyresInnerTemp3CurrLap, m_tyresInnerTemp4CurrLap;
        /// <summary>
        /// The last-lap sums are long, which holds up to about 9.2 × 10^18, while the current-lap
        /// values above are int.
        /// </summary>
        public long m_tyresInnerTemp1SumLastLap, m_tyresInnerTemp2SumLastLap, m_tyresInnerTemp3SumLastLap, m_tyresInnerTemp4SumLastLap;
    }

    /// <summary>Packet 7 (car status), one car.</summary>
    public class CarStatusData
    {
        public byte m_tractionControl, m_antiLockBrakes, m_fuelMix, m_frontBrakeBias, m_pitLimiterStatus;
        public float m_fuelInTank, m_fuelCapacity, m_fuelRemainingLaps;
        public short m_maxRPM, m_idleRPM;
        public byte m_maxGears, m_drsAllowed;
        public short m_drsActivationDistance;
        public byte m_actualTyreCompound, m_tyreVisualCompound, m_tyresAgeLaps, m_vehicleFiaFlags;
        public float m_ersStoreEnergy;
        public byte m_ersDeployMode;
        public float m_ersHarvestedThisLapMGUK, m_ersHarvestedThisLapMGUH, m_ersDeployedThisLap;
        public byte m_networkPaused;
        // Derived: tyre history (visual compound and laps per stint)
        public float fuelConsLastLap;
        /// <summary>
        /// There are eight numbered slots for the compound type and eight for laps, matching the
        /// eight stint fields of FinalClassificationData; no slot exists for a ninth stint.
        /// </summary>
        public int m_TypTyreHist1, m_TypTyreHist2, m_TypTyreHist3, m_TypTyreHist4, m_TypTyreHist5, m_TypTyreHist6, m_TypTyreHist7, m_TypTyreHist8,
            m_TyreHist1, m_TyreHist2, m_TyreHist3, m_TyreHist4, m_TyreHist5, m_TyreHist6, m_TyreHist7, m_TyreHist8, m_NumberStints, m_NumberOfLapsDriven;
    }

    /// <summary>Packet 8 (final classification), one car.</summary>
    public class FinalClassificationData
    {
        public byte m_position, m_numLaps, m_gridPosition, m_points, m_numPitStops, m_resultStatus;
        public float m_bestLapTime;
        /// <summary>
        /// The total race time is a double while the best lap time is a float.
        /// </summary>
        public double m_totalRaceTime;
        /// <summary>
        /// The actual and visual stint fields are numbered 1..8, the same count as the tyre-history
        /// slots of CarStatusData.
        /// </summary>
        public byte m_penaltiesTime, m_numPenalties, m_numTyreStints,
            m_tyreStintsActual1, m_tyreStintsActual2, m_tyreStintsActual3, m_tyreStintsActual4,
            m_tyreStintsActual5, m_tyreStintsActual6, m_tyreStintsActual7, m_tyreStintsActual8,
            m_tyreStintsVisual1, m_tyreStintsVisual2, m_tyreStintsVisual3, m_tyreStintsVisual4,
            m_tyreStintsVisual5, m_tyreStintsVisual6, m_tyreStintsVisual7, m_tyreStintsVisual8;
    }

    /// <summary>Packet 9 (lobby info), one player.</summary>
    public class LobbyInfoData
    {
        public byte m_aiControlled, m_teamId, m_nationality;
        public string m_name;
        public byte m_carNumber, m_readyStatus;
    }

    /// <summary>Packet 10 (car damage), one car; wear/damage in percent.</summary>
    public class CarDamageData
    {
        public float m_tyresWear1, m_tyresWear2, m_tyresWear3, m_tyresWear4;
        /// <summary>
        /// Unlike the float tyre wear above, these damage and wear values are whole-number bytes.
        /// </summary>
        public byte m_tyresDamage1, m_tyresDamage2, m_tyresDamage3, m_tyresDamage4, m_brakesDamage1, m_brakesDamage2, m_brakesDamage3, m_brakesDamage4,
            m_frontLeftWingDamage, m_frontRightWingDamage, m_rearWingDamage, m_floorDamage, m_diffuserDamage, m_sidepodDamage, m_drsFault,
            m_gearBoxDamage, m_engineDamage, m_engineMGUHWear, m_engineESWear, m_engineCEWear, m_engineICEWear, m_engineMGUKWear, m_engineTCWear;
        // Derived
        public float m_tyreWearWorst, m_tyresWear1_old, m_tyresWearEst1, m_tyresWearEst2, m_tyresWearEst3, m_tyresWearEst4;
        /// <summary>
        /// The minimum and maximum wear values form one pair per compound named. They start at 0,
        /// so a minimum that was never set reads as 0 rather than as no value.
        /// </summary>
        public double tyreWearLastLap, tyreWearSoftMin, tyreWearSoftMax, tyreWearMediumMin, tyreWearMediumMax, tyreWearHardMin, tyreWearHardMax,
            tyreWearSuperSoftMin, tyreWearSuperSoftMax;
    }

    /// <summary>Driver id and names the app keeps per car.</summary>
    public class CarDriverInfo
    {
        public byte m_driverId;
        /// <summary>
        /// Both names are null until set.
        /// </summary>
        public string m_name, m_nameAbrv;
    }

    /// <summary>Packet 1 marshal zone: start as fraction of the lap, FIA flag.</summary>
    public class MarshalZone
    {
        /// <summary>
        /// Taken as a fraction of the lap, a zone start of 0.25 on a 5000 m lap lies 1250 m past
        /// the line.
        /// </summary>
        public float m_zoneStart;
        public byte m_zoneFlag;
    }

    /// <summary>Packet 1 weather forecast sample.</summary>
    public class WeatherForecastSample
    {
        /// <summary>
        /// All forecast values, including the temperature changes, are bytes, so none of them can
        /// be negative.
        /// </summary>
        public byte m_sessionType, m_timeOffset, m_weather, m_trackTemperature, m_trackTemperatureChange, m_airTemperature, m_airTemperatureChange,
            m_rainPercentage;
    }
}
