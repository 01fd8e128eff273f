/*
 * Holds the static state that the MainWindow parts and the other windows read and write: packet
 * records per car, settings with their start values, session scalars, per-car and per-lap arrays,
 * telemetry sample buffers, final classification arrays, UI triggers and database handles. Every
 * array here is allocated when the class is first touched, and its size comes from the constants
 * CARS, LAPS, POS, SAMPLES, METERS and DRIVERS or from a literal. NewElements and Filled fill
 * arrays with fresh objects or with a start value. The fields are public and static, so any window
 * can reach them without a MainWindow instance. DockManager, for example, imports them with using
 * static and writes the pWin* settings directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using MySql.Data.MySqlClient;
using TeamTelemetry_F1_2021.classes.F1_2021;

namespace TeamTelemetry_F1_2021
{
    // Race state shared by all MainWindow parts and the other windows (static fields).
    // Sizes: 22 cars, 256 laps, 23/24 positions (position 1-based, +1 read ahead), 100000 samples, 10000 metres.
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Every array below takes its length from these constants or from a literal. Changing CARS
        /// resizes all per-car arrays at once, and a car index must stay in 0..21. LAPS bounds the
        /// lap index to 0..255. DRIVERS sizes the arrays indexed by driver id.
        /// </summary>
        const int CARS = 22, LAPS = 256, POS = 24, SAMPLES = 100000, METERS = 10000, DRIVERS = 300;

        /// <summary>
        /// Builds an array of n separate instances, so each slot can be used at once. A plain new
        /// T[n] of a class type would hold only nulls. Each slot gets its own object, so changing
        /// one record does not touch another.
        /// </summary>
        static T[] NewElements<T>(int n) where T : new()
        {
            T[] a = new T[n];
            for (int i = 0; i < n; i++) a[i] = new T();
            return a;
        }

        /// <summary>
        /// Writes the same value into every slot. The calls here pass only value types (byte 255
        /// and double 999.9f), so each slot holds an independent copy. A reference type would make
        /// all slots share one object.
        /// </summary>
        static T[] Filled<T>(int n, T value)
        {
            T[] a = new T[n];
            for (int i = 0; i < n; i++) a[i] = value;
            return a;
        }

        // 3a: packet records per car
        public static CarMotionData[] m_car_data0 = NewElements<CarMotionData>(CARS);
        /// <summary>
        /// Sized 100 rather than CARS, so indices 22..99 also address existing default records
        /// instead of throwing IndexOutOfRangeException.
        /// </summary>
        public static LapData[] m_car_data2 = NewElements<LapData>(100); // index 99: "no car" of Update_W1(…, 99)
        /// <summary>
        /// Like the other per-car records here, it holds CARS (22) slots indexed by car index.
        /// </summary>
        public static ParticipantData[] m_car_data4 = NewElements<ParticipantData>(CARS);
        public static CarSetupData[] m_car_data5 = NewElements<CarSetupData>(CARS);
        public static CarTelemetryData[] m_car_data6 = NewElements<CarTelemetryData>(CARS);
        public static CarStatusData[] m_car_data7 = NewElements<CarStatusData>(CARS);
        public static FinalClassificationData[] m_car_data8 = NewElements<FinalClassificationData>(CARS);
        public static LobbyInfoData[] m_car_data9 = NewElements<LobbyInfoData>(CARS);
        public static CarDamageData[] m_car_data10 = NewElements<CarDamageData>(CARS);
        public static CarDriverInfo[] m_car_data = NewElements<CarDriverInfo>(CARS);
        /// <summary>
        /// 21 entries, the same length as m_track_zoneStart and m_track_zoneFlag below, so a zone
        /// index must stay below 21 in all three.
        /// </summary>
        public static MarshalZone[] m_marshalZone = NewElements<MarshalZone>(21);
        /// <summary>
        /// 58 entries; the weatherArray* indices below point into this array and must stay below
        /// 58.
        /// </summary>
        public static WeatherForecastSample[] m_weatherForecastSample = NewElements<WeatherForecastSample>(58);

        // 3c: settings (settings file / Preferences); the start values are used when no settings file exists yet
        public static string pDriversName, pDriversAbrName, pDriversNameLong, pTeamCarName, pTeamName, pMultiFilter = "", pMultiPlayerCreator = "",
            pW4Selection = "Legacy", pOnlineDatabaseHost, pOnlinePassword, pOnlinePort, pOnlineUsername, pOnlineDatabaseDatabase,
            pSideTableFontPath = "Arial Rounded MT Bold", pathDatabaseFile, udp_copy_address1 = "", udp_copy_address2 = "", udp_copy_address2Fanalab = "", pOnlineSessionName;
        /// <summary>
        /// Null until a setting assigns it.
        /// </summary>
        public static Uri pTeamLogoUri;
        /// <summary>
        /// None of these has an initializer, so each starts as false. Among them are the pWin*
        /// flags that DockManager.Load checks before it applies a stored window position.
        /// </summary>
        public static bool pDisplayInGameWindow, pWidget0, pWidget1, pWidget2, pWidget3, pWidget4, pWidget5, pClockOn, pW1RaceDisabled, pTimeRemain,
            pW2Interval, pW2LastLapTimes, pW2Penalty, pW2TyreWear, pW2Stops, pW2PositionChange, pW2PositionOnly, pTabStatistics, pTabRaceTrack,
            pTabQBest, pTabRaceLive, pTabVehicleStatus, pTeamLogo, pTakeOver, pTakeColor, pTakeColorTeammate, pTeamColorOverwrite, pDebugInfo,
            pWinRace, pWinQTime, pWinRaceTime, pWinVehicle, pWinTab, pWinStream, pMultiSQL, pStreamLabs, pJsonExport, pPitStopSim, pDatabase,
            pMeasurement, pOnlineDatabase, pAutoSaveResult, udp_copy_active1, udp_copy_active2, udp_copy_active2Fanalab;
        /// <summary>
        /// In a multi-name declaration an initializer binds only to its own name, so only pTabRival
        /// starts as true. pBestLapTimings and the rest of this line start as false.
        /// </summary>
        public static bool pTabRival = true, pBestLapTimings, pRaceTableTiming, pRaceTrack, pTab, pVehicleStatus, pStreamWindow, pStats, pDebugWindow,
            pDebugInfoAdvance, pLiveTimingDelta, pWarningsFilter;
        // divisors of packet counters must stay > 0
        public static int pW2TyreWearSelect = 1, pW2Update = 31, pTeamColorHEX, pButton1, pButton2, pSpeed = 1, pStreamLabsCycle = 900, pOnlineFreq,
            udp_copy_port1, udp_copy_port2, udp_copy_port2Fanalab, pRaceTrackTask = 2, pVehicleStatusTask = 60;
        /// <summary>
        /// Only the pWidget*Size fields (100) and pSideTableFontSize (20) have start values; the
        /// rest start at 0. DockManager.Load skips a width or height that is not above 0. With
        /// pWinRace true and pWinRaceWidth 0, for example, the race window moves but keeps its own
        /// width.
        /// </summary>
        public static double pWidget0X, pWidget0Y, pWidget1X, pWidget1Y, pWidget2X, pWidget2Y, pWidget3X, pWidget3Y, pWidget4X, pWidget4Y,
            pWidget5X, pWidget5Y, pWidget0Size = 100, pWidget1Size = 100, pWidget2Size = 100, pWidget3Size = 100, pWidget4Size = 100, pWidget5Size = 100, pDrFactor1, pW4Opacity,
            pWinRaceX, pWinRaceY, pWinRaceHeight, pWinRaceWidth, pWinQTimeX, pWinQTimeY, pWinQTimeHeight, pWinQTimeWidth,
            pWinRaceTimeX, pWinRaceTimeY, pWinRaceTimeHeight, pWinRaceTimeWidth, pWinVehicleX, pWinVehicleY, pWinVehicleSizeX, pWinVehicleSizeY,
            pWinTabX, pWinTabY, pWinTabSizeX, pWinTabSizeY, pWinStreamX, pWinStreamY, pWinStreamSizeX, pWinStreamSizeY, pSideTableFontSize = 20;

        // 3d: packet header and receive loop
        public static int m_packetFormat, m_gameMajorVersion, m_gameMinorVersion, m_packetVersion, m_packetId, lengthPackage, offset, offset2020;
        public static ulong m_sessionUID;
        public static float m_sessionTime;
        public static uint m_frameIdentifier;
        public static byte m_playerCarIndex;
        /// <summary>
        /// Allocated once at 1464 bytes; its length never changes, so data longer than that cannot
        /// be placed in it.
        /// </summary>
        public static byte[] sendBytes = new byte[1464];

        // 3d: session scalars
        public static byte m_weather, m_trackTemperature, m_airTemperature, m_totalLaps, m_sessionType, m_trackId, m_era, m_pitSpeedLimit, m_gamePaused,
            m_isSpectating, m_spectatorCarIndex, m_sliProNativeSupport, m_numMarshalZones, m_safetyCarStatus, m_networkGame,
            m_numWeatherForecastSamples, m_forecastAccuracy, m_aiDifficulty, m_pitStopWindowIdealLap, m_pitStopWindowLatestLap,
            m_pitStopRejoinPosition, m_steeringAssist, m_brakingAssist, m_gearboxAssist, m_pitAssist, m_pitReleaseAssist, m_ERSAssist, m_DRSAssist,
            m_dynamicRacingLine, m_dynamicRacingLineType, m_numCars, m_numCars_old, m_numCarsClassification, m_numPlayers, m_numPlayers_old,
            m_sessionType_old, m_trackId_old, m_trackId_old_Renaming, m_playerCarIndex_old;
        /// <summary>
        /// short fields hold at most 32767.
        /// </summary>
        public static short m_trackLength, m_sessionTimeLeft, m_sessionDuration;
        public static uint m_seasonLinkIdentifier, m_weekendLinkIdentifier, m_sessionLinkIdentifier, m_weekendLinkIdentifier_old,
            m_sessionLinkIdentifier_old, m_buttonStatus, m_buttonStatus_old;
        public static ulong m_sessionUID_old, m_sessionUID_private;
        public static float m_sessionTime_old;
        public static int m_sessionTime_old2, m_timeStampRainSession, m_timeOffset_old, m_zoneFlag, m_numCarsMyCalc, m_num_cars_calc, numMaxCarIdx, inPit;

        // 3d: player motion (packet 0 tail)
        public static float m_suspensionPosition1, m_suspensionPosition2, m_suspensionPosition3, m_suspensionPosition4,
            m_suspensionVelocity1, m_suspensionVelocity2, m_suspensionVelocity3, m_suspensionVelocity4,
            m_suspensionAcceleration1, m_suspensionAcceleration2, m_suspensionAcceleration3, m_suspensionAcceleration4,
            m_wheelSpeed1, m_wheelSpeed2, m_wheelSpeed3, m_wheelSpeed4, m_wheelSlip1, m_wheelSlip2, m_wheelSlip3, m_wheelSlip4,
            m_localVelocityX, m_localVelocityY, m_localVelocityZ, m_angularVelocityX, m_angularVelocityY, m_angularVelocityZ,
            m_angularAccelerationX, m_angularAccelerationY, m_angularAccelerationZ, m_frontWheelsAngle;

        // 3d: event scratch and marshal zones
        public static byte vehicleIdx, otherVehicleIdx, penaltyType, infringementType, time, lapNum, placesGained;
        public static float speed;
        /// <summary>
        /// m_track_zoneStart matches the 21 marshal zones; m_zoneStartM holds 23 values.
        /// </summary>
        public static float[] m_track_zoneStart = new float[21], m_zoneStartM = new float[23];
        public static byte[] m_track_zoneFlag = new byte[21];

        // 3d: per car / per position / per driver id
        public static int[] m_Platz = new int[POS], m_Platz_ID = new int[POS], carsActiveIdx = new int[CARS];
        public static byte[] m_DriverId = new byte[CARS], m_driverIdAbr = new byte[CARS], m_position = new byte[CARS], m_car_penalty = new byte[CARS],
            m_tyreVisualCompound = new byte[CARS], m_fiaFlag = new byte[CARS];
        /// <summary>
        /// Sized POS (24), two slots more than the CARS-sized arrays around it.
        /// </summary>
        public static float[] m_car_x = new float[POS], m_car_z = new float[POS];
        public static short[] m_car_speed = new short[CARS];
        public static float[] m_car_topSpeed = new float[CARS], m_car_topSpeedF1 = new float[CARS], m_car_topSpeedF1_old = new float[CARS];
        public static byte[] frontWing = new byte[CARS], rearWing = new byte[CARS], onThrottle = new byte[CARS], offThrottle = new byte[CARS],
            frontSuspension = new byte[CARS], rearSuspension = new byte[CARS], frontAntiRollBar = new byte[CARS], rearAntiRollBar = new byte[CARS],
            frontSuspensionHeight = new byte[CARS], rearSuspensionHeight = new byte[CARS], brakePressure = new byte[CARS], brakeBias = new byte[CARS],
            ballast = new byte[CARS];
        public static float[] frontCamber = new float[CARS], rearCamber = new float[CARS], frontToe = new float[CARS], rearToe = new float[CARS],
            rearLeftTyrePressure = new float[CARS], rearRightTyrePressure = new float[CARS], frontLeftTyrePressure = new float[CARS],
            frontRightTyrePressure = new float[CARS], fuelLoad = new float[CARS];
        /// <summary>
        /// Indexed by driver id. A byte id runs from 0 to 255, so it always falls inside the 300
        /// slots. m_driverNation starts at 255 in every slot, so an unwritten slot reads 255;
        /// m_racenumber and m_teamID start at 0.
        /// </summary>
        public static byte[] m_racenumber = new byte[DRIVERS], m_driverNation = Filled(DRIVERS, (byte)255), m_teamID = new byte[DRIVERS];
        public static int[] m_driverRen = new int[DRIVERS];

        // 3d: best times (999.9 = none)
        public static double temp_FastestLapTime = 999.9f, temp_FastestLapTime_old = 999.9f, temp_FastestLapTimeOld = 999.9f,
            temp_FastestLapTime_finish = 999.9f, temp_verybestS1Q = 999.9f, temp_verybestS2Q = 999.9f, temp_verybestS3Q = 999.9f,
            temp_verybestS1R = 999.9f, temp_verybestS2R = 999.9f, temp_verybestS3R = 999.9f, temp_verybestS1R_old = 999.9f,
            temp_verybestS2R_old = 999.9f, temp_verybestS3R_old = 999.9f, temp_verybestS1 = 999.9f, temp_verybestS2 = 999.9f, temp_verybestS3 = 999.9f;
        /// <summary>
        /// Each per-car slot starts at the same widened 999.9f value as the scalar best times
        /// above.
        /// </summary>
        public static double[] temp_bestS1R = Filled(CARS, (double)999.9f), temp_bestS2R = Filled(CARS, (double)999.9f),
            temp_bestS3R = Filled(CARS, (double)999.9f), temp_bestS1R_old = Filled(CARS, (double)999.9f), temp_bestS2R_old = Filled(CARS, (double)999.9f),
            temp_bestS3R_old = Filled(CARS, (double)999.9f), temp_bestS1 = Filled(CARS, (double)999.9f), temp_bestS2 = Filled(CARS, (double)999.9f),
            temp_bestS3 = Filled(CARS, (double)999.9f), temp_bestLap = Filled(CARS, (double)999.9f), temp_bestLap_old = Filled(CARS, (double)999.9f);
        /// <summary>
        /// byte fields, so any lap or id kept here wraps past 255.
        /// </summary>
        public static byte temp_FastestLapTimeLap, temp_FastestLapTimeLap_finish, m_bestLap_DriverID, m_bestLap_DriverID_old, m_bestLap_DriverID_finish,
            m_bestLap_DriverIndex, m_bestLap_DriverIndex_old, m_bestS1_DriverID, m_bestS2_DriverID, m_bestS3_DriverID, m_bestS1_DriverID_old,
            m_bestS2_DriverID_old, m_bestS3_DriverID_old, tempPlayerRaceNumber, global_driverID;
        /// <summary>
        /// m_driverFront and m_driverBehind start at -1, which is not a valid array index, so they
        /// point at no car until assigned. The other ints here start at 0.
        /// </summary>
        public static int m_bestS1_DriverIndex, m_bestS2_DriverIndex, m_bestS3_DriverIndex, m_bestS1_DriverIndex_old, m_bestS2_DriverIndex_old,
            m_bestS3_DriverIndex_old, m_leader_DriverID, m_driverFront = -1, m_driverBehind = -1, m_pitDriverIndex, m_penalty_DriverIndex, bestPersonalDriver;
        public static double m_driverFrontDelta, m_driverBehindDelta, m_driverFirstDelta, m_driverFirstLapDistanceOld, m_driverFrontLapDistanceOld;
        public static bool fastestTimeOnShow, bestPersonalTimeOnShow;
        /// <summary>
        /// nextTime starts in the minutes:seconds.milliseconds form "00:00.000".
        /// </summary>
        public static string m_penalty_Text, nextTime = "00:00.000";

        // 3d: weekend history by race number
        public static double[] m_bestLapP1 = new double[256], m_bestLapP2 = new double[256], m_bestLapP3 = new double[256],
            m_bestLapQ1 = new double[256], m_bestLapQ2 = new double[256], m_bestLapQ3 = new double[256];
        public static int[] m_bestPositionP1 = new int[256], m_bestPositionP2 = new int[256], m_bestPositionP3 = new int[256],
            m_bestPositionQ1 = new int[256], m_bestPositionQ2 = new int[256], m_bestPositionQ3 = new int[256];
        /// <summary>
        /// These start as empty strings rather than null, so they can be joined or measured before
        /// any best lap is known.
        /// </summary>
        public static string m_bestLapP1Overall = "", m_bestLapP2Overall = "", m_bestLapP3Overall = "", m_bestLapQ1Overall = "", m_bestLapQ2Overall = "",
            m_bestLapQ3Overall = "";

        // 3d: per car and lap [CARS, LAPS], lap statistics and averages
        public static double[,] data_s1 = new double[CARS, LAPS], data_s2 = new double[CARS, LAPS], data_s3 = new double[CARS, LAPS],
            data_lapTime = new double[CARS, LAPS], data_KPIsteer = new double[CARS, LAPS];
        public static byte[,] data_invalid = new byte[CARS, LAPS], data_positon = new byte[CARS, LAPS];
        public static int[,] data_tyres = new int[CARS, LAPS], data_lapComplete = new int[CARS, LAPS];
        public static float[,] data_tyresWear = new float[CARS, LAPS], data_topSpeed = new float[CARS, LAPS], data_topSpeedC = new float[CARS, LAPS],
            data_fuel = new float[CARS, LAPS], data_fuel_begin = new float[CARS, LAPS], data_ersDeployed = new float[CARS, LAPS],
            data_fullLoad = new float[CARS, LAPS], data_coasting = new float[CARS, LAPS], data_pitStop = new float[CARS, LAPS],
            data_tyre_begin = new float[CARS, LAPS], data_tyre_begin1 = new float[CARS, LAPS], data_tyre_begin2 = new float[CARS, LAPS],
            data_tyre_begin3 = new float[CARS, LAPS], data_tyre_begin4 = new float[CARS, LAPS], data_tyreWear1 = new float[CARS, LAPS],
            data_tyreWear2 = new float[CARS, LAPS], data_tyreWear3 = new float[CARS, LAPS], data_tyreWear4 = new float[CARS, LAPS];
        /// <summary>
        /// One entry per car.
        /// </summary>
        public static int[] data_lap = new int[CARS];
        public static int data_maxRunde, data_counterRadioMessages;
        /// <summary>
        /// 10000 slots, each null until a message string is stored in it.
        /// </summary>
        public static string[] data_radioMessages = new string[10000];
        /// <summary>
        /// 30 slots each, not CARS, so these are not indexed by car.
        /// </summary>
        public static double[] data_tyreWearAvrg1 = new double[30], data_tyreWearAvrg2 = new double[30], data_tyreWearAvrg3 = new double[30],
            data_tyreWearAvrg4 = new double[30];
        /// <summary>
        /// Per-car double accumulators, each starting at 0.
        /// </summary>
        public static double[] data_fuelSum = new double[CARS], data_fuelSumCount = new double[CARS], data_fuelAvrg = new double[CARS],
            data_wearSumCount = new double[CARS],
            data_engineICEWearBegin = new double[CARS], data_engineICEWearAvg = new double[CARS], data_engineMGUHWearBegin = new double[CARS],
            data_engineMGUHWearAvg = new double[CARS], data_engineESWearBegin = new double[CARS], data_engineESWearAvg = new double[CARS],
            data_engineCEWearBegin = new double[CARS], data_engineCEWearAvg = new double[CARS], data_engineMGUKWearBegin = new double[CARS],
            data_engineMGUKWearAvg = new double[CARS], data_engineTCWearBegin = new double[CARS], data_engineTCWearAvg = new double[CARS],
            data_engineDamageBegin = new double[CARS], data_engineDamageAvg = new double[CARS], data_gearDamageBegin = new double[CARS],
            data_gearDamageAvg = new double[CARS],
            data_tyreWearHardSum = new double[CARS], data_tyreWearHardAvrg = new double[CARS], data_tyreWearHardWear = new double[CARS],
            data_tyreWearMediumSum = new double[CARS], data_tyreWearMediumAvrg = new double[CARS], data_tyreWearMediumWear = new double[CARS],
            data_tyreWearSoftSum = new double[CARS], data_tyreWearSoftAvrg = new double[CARS], data_tyreWearSoftWear = new double[CARS],
            data_tyreWearSuperSoftSum = new double[CARS], data_tyreWearSuperSoftAvrg = new double[CARS], data_tyreWearSuperSoftWear = new double[CARS];
        /// <summary>
        /// Per-car lap counts for each compound, starting at 0.
        /// </summary>
        public static int[] data_tyreWearHardLaps = new int[CARS], data_tyreWearMediumLaps = new int[CARS], data_tyreWearSoftLaps = new int[CARS],
            data_tyreWearSuperSoftLaps = new int[CARS];
        public static double data_fullLoadAvrg, data_fullLoadBest, data_coastingAvrg, data_coastingBest, data_KPIsteerAvrg, data_KPIsteerBest;
        public static int data_fullLoadBestIdx, data_coastingBestIdx, data_KPIsteerBestIdx;
        public static long data_KPICollected, data_KPITimeElasped;

        // 3d: telemetry samples (per car [CARS, SAMPLES], player [SAMPLES], lap time by metre)
        public static long[] m_zaehler = new long[CARS], m_zaehler_old = new long[CARS];
        /// <summary>
        /// Each [CARS, SAMPLES] float array holds 22 × 100000 = 2,200,000 values, about 8.8 MB, so
        /// these four take about 35 MB. All of it is allocated when the class is first used, before
        /// any packet arrives. Arrays this size live on the .NET large object heap.
        /// </summary>
        public static float[,] m_s_app = new float[CARS, SAMPLES], m_s_brk = new float[CARS, SAMPLES], m_s_steer = new float[CARS, SAMPLES],
            m_s_LapDistance = new float[CARS, SAMPLES];
        /// <summary>
        /// As doubles these take about 17.6 MB each, about 70 MB for the four.
        /// </summary>
        public static double[,] m_s_steerVel = new double[CARS, SAMPLES], m_s_lapTime = new double[CARS, SAMPLES],
            m_s_lapBestTime = new double[CARS, SAMPLES], m_s_BestLapDistance = new double[CARS, SAMPLES];
        /// <summary>
        /// One flag per car, starting false.
        /// </summary>
        public static bool[] m_s_BestLapAvailable = new bool[CARS];
        public static int[] m_s_BestLapNum = new int[CARS], m_s_zaehlerBestLapTime = new int[CARS];
        /// <summary>
        /// Player-only buffers; a sample index must stay in 0..99999.
        /// </summary>
        public static float[] m_s_lapDistanceNew = new float[SAMPLES], m_s_zeit = new float[SAMPLES], m_s_x = new float[SAMPLES],
            m_s_z = new float[SAMPLES], m_s_susp_pos_rl = new float[SAMPLES], m_s_susp_pos_rr = new float[SAMPLES],
            m_s_susp_pos_fl = new float[SAMPLES], m_s_susp_pos_fr = new float[SAMPLES], m_s_susp_pos_vel_rl = new float[SAMPLES],
            m_s_susp_pos_vel_rr = new float[SAMPLES], m_s_susp_pos_vel_fl = new float[SAMPLES], m_s_susp_pos_vel_fr = new float[SAMPLES],
            m_s_wheelSlip_rl = new float[SAMPLES], m_s_wheelSlip_rr = new float[SAMPLES], m_s_wheelSlip_fl = new float[SAMPLES],
            m_s_wheelSlip_fr = new float[SAMPLES], m_s_wheelSpeed_rl = new float[SAMPLES], m_s_wheelSpeed_rr = new float[SAMPLES],
            m_s_wheelSpeed_fl = new float[SAMPLES], m_s_wheelSpeed_fr = new float[SAMPLES], m_s_gForceLateral = new float[SAMPLES],
            m_s_gForceLongitudinal = new float[SAMPLES], m_s_gForceVertical = new float[SAMPLES], m_s_yaw = new float[SAMPLES],
            m_s_pitch = new float[SAMPLES], m_s_roll = new float[SAMPLES], m_s_VehA = new float[SAMPLES];
        /// <summary>
        /// short samples, so each value must fit in -32768..32767.
        /// </summary>
        public static short[] m_s_engineSpeed = new short[SAMPLES], m_s_vehv = new short[SAMPLES], m_s_brake_rl = new short[SAMPLES],
            m_s_brake_rr = new short[SAMPLES], m_s_brake_fl = new short[SAMPLES], m_s_brake_fr = new short[SAMPLES];
        /// <summary>
        /// byte samples, so each value must fit in 0..255.
        /// </summary>
        public static byte[] m_s_gear = new byte[SAMPLES], m_s_sector = new byte[SAMPLES],
            m_s_tyresSurfaceTemperature_rl = new byte[SAMPLES], m_s_tyresSurfaceTemperature_rr = new byte[SAMPLES],
            m_s_tyresSurfaceTemperature_fl = new byte[SAMPLES], m_s_tyresSurfaceTemperature_fr = new byte[SAMPLES],
            m_s_tyresInnerTemperature_rl = new byte[SAMPLES], m_s_tyresInnerTemperature_rr = new byte[SAMPLES],
            m_s_tyresInnerTemperature_fl = new byte[SAMPLES], m_s_tyresInnerTemperature_fr = new byte[SAMPLES];
        /// <summary>
        /// Only 256 slots, unlike the SAMPLES-sized player buffers around it.
        /// </summary>
        public static float[] m_s_tyresSurface_g_fl = new float[256];
        /// <summary>
        /// The second dimension is the literal 10000, the same as METERS, but it is not tied to
        /// that constant.
        /// </summary>
        public static float[,] m_s_suspension3Velocity = new float[LAPS, 10000];
        public static int m_s_TeleCnt, m_s_TeleCntMax;
        /// <summary>
        /// [LAPS, METERS] doubles: 256 × 10000 = 2,560,000 values, about 20.5 MB each. The metre
        /// index must stay in 0..9999, so a lap distance of 10000 m or more does not fit.
        /// </summary>
        public static double[,] m_s_time_deltaFirst = new double[LAPS, METERS], m_s_time_deltaFront = new double[LAPS, METERS];
        /// <summary>
        /// Indexed by metre, 0..9999.
        /// </summary>
        public static double[] m_s_time_t = new double[METERS], m_s_time_tS = new double[METERS];
        // player position by session time (index = seconds * 10) for the pit-stop ghost
        public static float[] m_s_xP = new float[200000], m_s_zP = new float[200000];
        /// <summary>
        /// Start at 0.
        /// </summary>
        public static double m_power, m_powerA, m_power_max, m_powerA_max;
        public static float tempLastTime;
        public static int pitStopDur;

        // 3d: final classification (per position [POS], per position and lap [POS, LAPS])
        public static ulong finish_sessionId;
        /// <summary>
        /// Final classification scalars, each a byte in 0..255.
        /// </summary>
        public static byte finish_session_type, finish_trackId, finish_playerCarIdx, finish_playerPosition, finish_laps, finish_fastest_laptimeLap,
            finishNumDrivers;
        public static double finish_fastest_laptime, finish_engineMGUHWear, finish_engineESWear, finish_engineCEWear, finish_engineICEWear,
            finish_engineMGUKWear, finish_engineTCWear, finish_gearBoxDamage, finish_engineDamage, finish_pMaxPowerAvg;
        public static string finish_fastest_laptimeDriver, finishFastLapDriver, finalBestS1Driver, finalBestS2Driver, finalBestS3Driver;
        /// <summary>
        /// Per-position arrays with POS (24) slots, filled from the final classification.
        /// </summary>
        public static byte[] finalDriverPos = new byte[POS], finalDriverGridPos = new byte[POS], finalDriverNationalty = new byte[POS],
            finalDriverId = new byte[POS], finalDriverTeam = new byte[POS], finalDriverRaceNumber = new byte[POS], finalDriverLaps = new byte[POS],
            finalPenaltyTime = new byte[POS], finalNumPenalty = new byte[POS], finalNumPitstops = new byte[POS], finalNumTyreStints = new byte[POS],
            finish_tyreStintsActual1 = new byte[POS], finish_tyreStintsActual2 = new byte[POS], finish_tyreStintsActual3 = new byte[POS],
            finish_tyreStintsActual4 = new byte[POS], finish_tyreStintsActual5 = new byte[POS], finish_tyreStintsActual6 = new byte[POS],
            finish_tyreStintsActual7 = new byte[POS], finish_tyreStintsActual8 = new byte[POS], finish_tyreStintsVisual1 = new byte[POS],
            finish_tyreStintsVisual2 = new byte[POS], finish_tyreStintsVisual3 = new byte[POS], finish_tyreStintsVisual4 = new byte[POS],
            finish_tyreStintsVisual5 = new byte[POS], finish_tyreStintsVisual6 = new byte[POS], finish_tyreStintsVisual7 = new byte[POS],
            finish_tyreStintsVisual8 = new byte[POS];
        /// <summary>
        /// Each string slot stays null until written.
        /// </summary>
        public static string[] finalDriverName = new string[POS], finalDriverResult = new string[POS];
        public static float[] finalBestLapTime = new float[POS], finalTopSpeed = new float[POS];
        /// <summary>
        /// Per-position totals and sector bests, starting at 0.
        /// </summary>
        public static double[] finalTotalRaceTime = new double[POS], finalBestS1 = new double[POS],
            finalBestS2 = new double[POS], finalBestS3 = new double[POS];
        public static double finalBestS1R, finalBestS2R, finalBestS3R;
        /// <summary>
        /// Per-position ints with POS slots, one array for each of the eight tyre stints.
        /// </summary>
        public static int[] finalNumPoints = new int[POS], finalLeadershipLaps = new int[POS], finish_tyres1Typ = new int[POS],
            finish_tyres2Typ = new int[POS], finish_tyres3Typ = new int[POS], finish_tyres4Typ = new int[POS], finish_tyres5Typ = new int[POS],
            finish_tyres6Typ = new int[POS], finish_tyres7Typ = new int[POS], finish_tyres8Typ = new int[POS], finish_tyresHist1 = new int[POS],
            finish_tyresHist2 = new int[POS], finish_tyresHist3 = new int[POS], finish_tyresHist4 = new int[POS], finish_tyresHist5 = new int[POS],
            finish_tyresHist6 = new int[POS], finish_tyresHist7 = new int[POS], finish_tyresHist8 = new int[POS];
        /// <summary>
        /// short per position, so values stop at 32767.
        /// </summary>
        public static short[] finalDistanceDriven = new short[POS], finalLeadershipMileage = new short[POS];
        /// <summary>
        /// [POS, LAPS]: position first, then lap; POS slots in the first dimension and LAPS slots
        /// in the second.
        /// </summary>
        public static double[,] finishDataS1 = new double[POS, LAPS], finishDataS2 = new double[POS, LAPS], finishDataS3 = new double[POS, LAPS],
            finishDataLapTime = new double[POS, LAPS], finishDataKPIsteer = new double[POS, LAPS];
        public static byte[,] finishDataInvalidLap = new byte[POS, LAPS], finishDataPosition = new byte[POS, LAPS];
        public static int[,] finishDataTyre = new int[POS, LAPS];
        public static float[,] finishDataTyreWear = new float[POS, LAPS], finishDataFuel = new float[POS, LAPS], finishERSDeployed = new float[POS, LAPS],
            finishDataFullLoad = new float[POS, LAPS], finishDataCoasting = new float[POS, LAPS], finishDataTopSpeed = new float[POS, LAPS];
        /// <summary>
        /// Both start false.
        /// </summary>
        public static bool prepFinish, showFinish;

        // 3d: UI state, triggers and counters
        public static SolidColorBrush colorDriver, m_LastLapColor, m_bestLapColor, temp_bestS1Color, temp_bestS2Color, temp_bestS3Color, myTeamBrush;
        /// <summary>
        /// Created at class load with the same family name as the start value of
        /// pSideTableFontPath.
        /// </summary>
        public static FontFamily family = new FontFamily("Arial Rounded MT Bold");
        /// <summary>
        /// ObservableCollection raises change events that WPF bindings follow. WPF expects a bound
        /// collection to be changed on the UI thread. RivalNameItems feeds the rival list through
        /// the Driver properties Idx and Name.
        /// </summary>
        public static ObservableCollection<RaceData> raceData_temp = new ObservableCollection<RaceData>();
        public static ObservableCollection<RaceStats> raceStats = new ObservableCollection<RaceStats>();
        public static ObservableCollection<BestLapTimingsClass> bestLapTime = new ObservableCollection<BestLapTimingsClass>();
        public static ObservableCollection<Driver> RivalNameItems = new ObservableCollection<Driver>();
        /// <summary>
        /// Empty lists at start, never null.
        /// </summary>
        public static List<RaceTrackDescription> myTrackDesc = new List<RaceTrackDescription>();
        public static List<string> ChangeLogLines = new List<string>();
        public static string versionWeb, teamtelemetry_version, douplicatesString;
        /// <summary>
        /// _cntRaceDriverSession starts at 22, the same as CARS; widthOld starts at 750; the others
        /// start at 0.
        /// </summary>
        public static double widthOld = 750, f_scale, f_raster, zx_start, zy_start, m1_s1, m1_s2, fuelConsAvg, timeStampNews, driverDRSreaction,
            driver_launchTime, _cntRaceDriverSession = 22;
        /// <summary>
        /// trackLoadedId starts at -1, which can never equal a byte track id such as m_trackId
        /// until it is assigned. The other ints start at 0.
        /// </summary>
        public static int triggerW1, triggerW1_old, triggerW1Display, displayCycle, displayTabCycle, drvIndex, statsDriverIdx, counterTrigger,
            counterSafety, counterDouplicates, counterMultiplayerOnline, counterFrameIdError, m_drs_status, m_drs_counter, myChart_cnt,
            myChartEngineTemp, tyreThres1, tyreThresTabWindow, trackLoadedId = -1;
        /// <summary>
        /// One int per car for each chart series.
        /// </summary>
        public static int[] myChartFuel = new int[CARS], myChartTyreTemp = new int[CARS];
        public static double m_drs1_sum, m_drs2_sum, m_drs3_sum;
        /// <summary>
        /// long counters, starting at 0.
        /// </summary>
        public static long counterUDP, counterUDP_old, counterUDP_Stat, counterUDP_StatPerSecond, counterUDP_DisplayMap, cntQLapTime;
        /// <summary>
        /// All start false except multiPublish and multiplayerRenamingAllowance, which start true.
        /// </summary>
        public static bool triggerRaceTable, triggerTabTable, triggerQLapTime, triggerQLapTimeStage1, triggerNewLap, triggerNewLapAllpTab,
            triggerNewLapW1, triggerW1SectorDisplay, triggerW1SectorDisplayEnemy, triggerMapDisplay, triggerButton, triggerButton2, triggerChart,
            triggerTabStat, triggerRivalSelection, triggerS_Recalc, triggerPlayerChange, windowRaceAnim, drsStatusAnim, statusData, statusWidget,
            newSession, reset, reset_btn, getBestTimesReady, getNamesReady, getNamesReadyRead, getNamesReset, multiPublish = true,
            multiplayerRenamingAllowance = true;
        /// <summary>
        /// Both start as DateTime.MinValue until assigned.
        /// </summary>
        public static DateTime d, resetTimeStamp;
        public static byte rivalPlayerIndex;
        // weather forecast: first rain change (stamp) and session boundaries in m_weatherForecastSample; race times 9 = unknown
        public static int weatherArrayStamp = -1, weatherArraySession2, weatherArraySession3, weatherArraySession4, weatherArraySession5,
            weatherTypeStamp, weatherTimeStamp, weatherRaceTime0 = 9, weatherRaceTime1 = 9, weatherRaceTime2 = 9, weatherRaceTime3 = 9,
            weatherRaceTime4 = 9, weatherRaceTime5 = 9, weatherRaceTime6 = 9, weatherRaceTime7 = 9, weatherRaceTime8 = 9;
        public static bool weatherTimeStamp5Start, weatherTimeStamp5Start_old;
        public static double weatherTimeStamp5Timer;
        /// <summary>
        /// Null until timers are created and assigned.
        /// </summary>
        public static System.Timers.Timer aTimerGreen, aTimerRed;
        /// <summary>
        /// The Stopwatch objects exist from the start but do not run until Start is called.
        /// </summary>
        public static Stopwatch stopWatchStatistics = new Stopwatch(), udpStopWatch = new Stopwatch();

        // 3d: paths, ini counters, databases
        public static string telemetryDirectory, pathMeasString, pathSetupString, pathStreamLabs, pathTracks, debugfile, setupName, setupComment,
            connString, connOnline;
        /// <summary>
        /// Start at 0.
        /// </summary>
        public static int TT_AppStarted, TT_SurveyDone, TT_Understood, TT_TrackDescriptionImport;
        public static double TT_DistanceDriven;
        /// <summary>
        /// A single shared connection, command and reader for SQLite, null until opened or created.
        /// Every window that uses them works through these same instances.
        /// </summary>
        public static SQLiteConnection sqlite_conn;
        public static SQLiteCommand sqlite_cmd;
        public static SQLiteDataReader sqlite_datareader;
        /// <summary>
        /// Null until a MySQL connection is created.
        /// </summary>
        public static MySqlConnection connection;
        public static ulong ttId, ttBestFriend;
        /// <summary>
        /// Empty list at start.
        /// </summary>
        public static List<ulong> userIds = new List<ulong>();
        /// <summary>
        /// CareerSessionIdTable maps a season id string to its name. FinishSeasonDialog checks
        /// ContainsKey before it appends a season, so an id already present is refused. The default
        /// string comparer is ordinal and case-sensitive, so "12" and " 12" count as different
        /// keys.
        /// </summary>
        public static Dictionary<string, string> CareerSessionIdTable = new Dictionary<string, string>(), dirSessionId = new Dictionary<string, string>();
        /// <summary>
        /// InvariantCulture always uses '.' as the decimal mark, so "1.5" parses as 1.5 whatever
        /// the system locale, as long as the code passes this culture to Parse or ToString.
        /// </summary>
        public static CultureInfo culture = CultureInfo.InvariantCulture;
        /// <summary>
        /// Starts as an empty array rather than null, so a loop over it runs zero times before any
        /// filter is set.
        /// </summary>
        public static string[] multiFilter = new string[0];
    }
}
