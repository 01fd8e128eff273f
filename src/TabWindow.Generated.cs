/*
 * Holds TabWindow's typed references to the elements named in TabWindow.xaml, loads that markup,
 * and hooks click handlers into two ListViewItem styles. InitializeComponent loads the markup at
 * most once per instance, guarded by _contentLoaded. While loading, WPF hands each element to the
 * connector in TabWindow.Connector.cs, which fills these fields, and hands style targets to
 * Connect below. Every field is null until that load has run, so code that reads them must run
 * after InitializeComponent.
 */
namespace TeamTelemetry_F1_2021
{
    // What the markup compiler's TabWindow.g.cs would give; the csproj drops that file because TabWindow.Connector.cs holds the
    // connector. Fields: the named elements of TabWindow.xaml, typed as TabWindow.Connector.cs casts them. Generated from TabWindow.Connector.cs.
    public partial class TabWindow : System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Each field is assigned by the connector with a cast to the type declared here. If an
        /// element's type changes in TabWindow.xaml, the type here and that cast must change with
        /// it, or the cast throws InvalidCastException while loading.
        /// </summary>
        internal System.Windows.Controls.TabControl tab_info;
        /// <summary>
        /// One field per tab page, listed together because they share a type. Code that selects or
        /// hides a page reaches it through these references rather than by name lookup.
        /// </summary>
        internal System.Windows.Controls.TabItem tab_Statistic, tb_Track, tb_Best, tb_Timing, tb_vehicle, tb_Rival, tb_setup, tb_career, tb_racePrep,
            tb_benchmark;
        /// <summary>
        /// Declaring several names on one line changes nothing about them: each is a separate field
        /// and is assigned separately.
        /// </summary>
        internal System.Windows.Controls.ListView lst_raceStatsTab, lst_BestLapTimings, lstNames_temp;
        /// <summary>
        /// All text labels of every tab share this one declaration. Any label that is missing from
        /// the markup, or is never reached by the connector, stays null, and writing its Content
        /// then throws NullReferenceException.
        /// </summary>
        internal System.Windows.Controls.Label lb_m_sessionTimeLeft, lb_bestLapTimeLap, lb_bestLapTime, lb_bestLapTimeDriver, lb_S1_VeryBest,
            lb_S1_VeryBestDriver, lb_S2_VeryBest, lb_S2_VeryBestDriver, lb_S3_VeryBest, lb_S3_VeryBestDriver, lb_PersonalBestSession,
            lb_YourBestLapTime, lb_PersonalTimeDiff, lb_S1_YourVeryBest, lb_S1_YourVeryBestDiff, lb_S2_YourVeryBest, lb_S2_YourVeryBestDiff,
            lb_S3_YourVeryBest, lb_S3_YourVeryBestDiff, lb_PersonalBest, lb_HYourBestLapTime, lb_S1_HYourVeryBest, lb_S2_HYourVeryBest,
            lb_S3_HYourVeryBest, lb_FriendBest, lb_FriendBestLapTime, lb_S1_FriendVeryBest, lb_S2_FriendVeryBest, lb_S3_FriendVeryBest,
            lb_WeatherTime1, lb_WeatherTime2, lb_WeatherTime3, lb_WeatherTime4, lb_WeatherTime5, lb_WeatherTime6, lb_WeatherTime7, lb_WeatherAcc1,
            lb_WeatherAcc2, lb_WeatherAcc3, lb_WeatherAcc4, lb_WeatherAcc5, lb_WeatherAcc6, lb_WeatherAcc7, lb_temp0, lb_temp1, lb_temp2, lb_temp3,
            lb_temp4, lb_temp5, lb_temp6, lb_temp7, lb_WeatherSession, lb_WeatherSession2, lb_WeatherSession3, lb_WeatherSession4,
            lb_WeatherSessionRace, lb_trackLength, lb_m_session_time_left, lb_theoBestTime, lb_carsOnTrack, lb_m_session_time_left2, lb_carsOnTrack2,
            lb_ERS, lb_FuelMix, lb_Pit, lb_DRS, lb_TrackStatus, lb_deltaSC, lb_FLW_Damage, lb_FRW_Damage, lb_FL_tyreWear, lb_FL_tempInner,
            lb_FL_tempOuter, lb_FL_tempBrake, lb_FR_tyreWear, lb_FR_tempInner, lb_FR_tempOuter, lb_FR_tempBrake, lb_RL_tyreWear, lb_RL_tempInner,
            lb_RL_tempOuter, lb_RL_tempBrake, lb_RR_tyreWear, lb_RR_tempInner, lb_RR_tempOuter, lb_RR_tempBrake, lb_RW_Damage, lb_FloorDamage,
            lb_DiffuserDamage, lb_SidepodDamage, lb_ICE_Damage, lb_GB_Damage, lb_EngineTemp, lb_Track, lb_Weather, lb_AirTemp, lb_TrackTemp, lb_Fuel,
            lb_ExtraFuel, lb_FuelLastLap, lb_FuelAvg, lb_AvrgFuelConsTrack, lb_TyreWearLastLap, lb_TyreLapsToGo, lb_PitStopWindow, lb_ICEWear,
            lb_MGUKWear, lb_MGUHWear, lb_ESWear, lb_TCWear, lb_CEWear, lb_PowerOnline, lb_DistanceDriven, lb_ERSMGUK, lb_ERSMGUH, lb_ERSD, lb_ERSS,
            lb_P1, lb_P2, lb_P3, lb_Q1, lb_Q2, lb_Q3, lb_FLAvg, lb_FRAvg, lb_RLAvg, lb_RRAvg, lb_Avrg_SuperSoft, lb_Avrg_Soft, lb_Avrg_Medium,
            lb_Avrg_Hard, lb_FullLoad, lb_Coasting, lb_KPE_Steer, lb_topSpeed, lb_FullLoadBest, lb_FullLoadAvrg, lb_FullLoadPersonal,
            lb_CoastingBest, lb_CoastingAvrg, lb_CoastingPersonal, lb_KPISteerBest, lb_KPISteerAvrg, lb_KPISteerPersonal, lb_DataCollected,
            lb_DriverTeam, lb_DriverRaceNumber, lb_DriverAI, lb_DriverStatus, lb_DriverStops, lb_DriverWarnings, lb_DriverPenalty, lb_DriverPublic,
            lbRivalName, lbRivalStatus, lbRivalPosition, lbRivalTeam, lbRivalTelemetry, lbRivalVehicleSpeed, lbRivalStops, lbRivalWarnings,
            lbRivalPenalties, lbRivalPenaltyTime, lbRivalNumUnservedDriveThroughPens, lbRivalNumUnservedStopGoPens, lbRivalWingR, lbRivalWingL,
            lbDriverCurrentLap, lbBestTimeL3, lbBestTimeL2, lbBestTimeL1, lbRivalBestTime, lbRivalBestTimeS1, lbRivalBestTimeS2, lbRivalBestTimeS3,
            lbPersonalBestTime, lbPersonalBestTimeS1, lbPersonalBestTimeS2, lbPersonalBestTimeS3, lb_PersonalBestTimeDiff, lb_PersonalBestS1Diff,
            lb_PersonalBestS2Diff, lb_PersonalBestS3Diff, lbRivalBestTimeL3, lbRivalBestTimeL2, lbRivalBestTimeL1, lbPersonalBestTimeL3,
            lbPersonalBestTimeL2, lbPersonalBestTimeL1, lb_PersonalBestL3Diff, lb_PersonalBestL2Diff, lb_PersonalBestL1Diff, lbRivalBestLapAv,
            lbPersonalBestLapAv, lb_measSetupComment, lb_setupMeas_FrontWingAero, lb_setup_FrontWingAero, lb_setupMeas_RearWingAero,
            lb_setup_RearWingAero, lb_setupMeas_BrakePressure, lb_setup_BrakePressure, lb_setupMeas_FrontBrakeBias, lb_setup_FrontBrakeBias,
            lb_setupMeas_DiffOnThrottle, lb_setup_DiffOnThrottle, lb_setupMeas_DiffOffThrottle, lb_setup_DiffOffThrottle, lb_setupMeas_FrontCamber,
            lb_setup_FrontCamber, lb_setupMeas_RearCamber, lb_setup_RearCamber, lb_setupMeas_FrontToe, lb_setup_FrontToe, lb_setupMeas_RearToe,
            lb_setup_RearToe, lb_setupMeas_FrontSusp, lb_setup_FrontSusp, lb_setupMeas_RearSusp, lb_setup_RearSusp, lb_setupMeas_FrontRollBar,
            lb_setup_FrontRollBar, lb_setupMeas_RearRollBar, lb_setup_RearRollBar, lb_setupMeas_FrontRideHeight, lb_setup_FrontRideHeight,
            lb_setupMeas_RearRideHeight, lb_setup_RearRideHeight, lb_setupMeas_FrontLeftTyrePressure, lb_setup_FrontLeftTyrePressure,
            lb_setupMeas_FrontRightTyrePressure, lb_setup_FrontRightTyrePressure, lb_setupMeas_RearLeftTyrePressure, lb_setup_RearLeftTyrePressure,
            lb_setupMeas_RearRightTyrePressure, lb_setup_RearRightTyrePressure, lb_setupMeas_FuelLoad, lb_setup_FuelLoad, lb_SetupNumber,
            lb_setupPath, lb_trackName, lb_labNum, lb_selection, lb_date, lb_weather, lb_airtemp, lb_tracktemp, lb_car, lb_lapTime, lb_S1, lb_S2,
            lb_S3, lb_tyre, lb_Telemetry1_label1, lb_Telemetry1_label2, lb_tyreTempBest, lb_hist_lo_Rebound_FL, lb_hist_lo_Bump_FL,
            lb_hist_lo_Rebound_FR, lb_hist_lo_Bump_FR, lb_hist_lo_Rebound_RL, lb_hist_lo_Bump_RL, lb_hist_lo_Rebound_RR, lb_hist_lo_Bump_RR,
            lb_seasonId, lb_weekendId, lb_sessionId, lb_aiDiff, lb_kmDriven, lb_Pole, lb_AvgQualPos, lb_Q3Achieved, lb_StartReaction, lb_Wins,
            lb_Podiums, lb_AvgRacePos, lb_BestResult, lb_FastestLaps, lb_Overtakes, lb_Starts, lb_DnF, lb_Retirements, lb_Disqualifications,
            lb_PenSum, lb_LeadershipDistance, lb_LeadershipLaps, lb_Points, lb_LapsDriven, lb_benchmarkFile1, lb_benchmarkFile2, lb_b1GPUmax,
            lb_b1GPUavg, lb_b1GPUmin, lb_b1GPU95, lb_b2GPUmax, lb_b2GPUavg, lb_b2GPUmin, lb_b2GPU95, lb_b1PowerMax, lb_b1PowerAvg, lb_b1PowerMin,
            lb_b2PowerMax, lb_b2PowerAvg, lb_b2PowerMin, lb_b1CPUMax, lb_b1CPUAvg, lb_b1CPUMin, lb_b2CPUMax, lb_b2CPUAvg, lb_b2CPUMin, lb_b1FPSMax,
            lb_b1FPSAvg, lb_b1FPSMin, lb_b2FPSMax, lb_b2FPSAvg, lb_b2FPSMin, lb_b1TempMax, lb_b1TempAvg, lb_b1TempMin, lb_b2TempMax, lb_b2TempAvg,
            lb_b2TempMin, lb_b1TempHMax, lb_b1TempHAvg, lb_b1TempHMin, lb_b2TempHMax, lb_b2TempHAvg, lb_b2TempHMin;
        internal MaterialDesignThemes.Wpf.PackIcon iconWeather0, iconWeather1, iconWeather2, iconWeather3, iconWeather4, iconWeather5, iconWeather6,
            iconWeather7, iconWeather8, iconWeather9, iconWeather10, iconWeather11, iconWeather12, iconWeather13, iconWeather14, iconWeather15,
            iconWeather16, iconWeather17, iconWeather18, iconWeather19, iconWeather20, iconWeather21, iconWeather22, iconWeather23, iconWeather24,
            iconWeather25, iconWeather26, iconWeather27, iconWeather28, ic_FL_tyreDamage, ic_FL_tempInner, ic_FL_tempOuter, ic_FR_tyreDamage,
            ic_FR_tempInner, ic_FR_tempOuter, ic_RL_tyreDamage, ic_RL_tempInner, ic_RL_tempOuter, ic_RR_tyreDamage, ic_RR_tempInner, ic_RR_tempOuter,
            ic_AirDir, ic_TrackDir, iconRaceWeather0, iconRaceWeather1, iconRaceWeather2, iconRaceWeather3, iconRaceWeather4, iconRaceWeather5,
            iconRaceWeather6, iconRaceWeather7, iconRaceWeather8;
        /// <summary>
        /// Declared as a ListBox rather than a Label despite its lb_ prefix, so its text goes in
        /// through Items or ItemsSource, not Content.
        /// </summary>
        internal System.Windows.Controls.ListBox lb_radioMsg;
        /// <summary>
        /// There are two canvases: one for the track outline and one for the car positions drawn
        /// over it.
        /// </summary>
        internal System.Windows.Controls.Canvas myCanvasRaceTrack, myCanvasRaceTrackPosition;
        internal System.Windows.Shapes.Polyline myPolyline, myPolyline2;
        internal System.Windows.Shapes.Rectangle rec_ERS, rec_FuelMix, rec_Pit, rec_DRS, rec_TrackStatus, rec_FL_Brake, rec_FL_TyreWear,
            rec_FR_Brake, rec_FR_TyreWear, rec_RL_Brake, rec_RL_TyreWear, rec_RR_Brake, rec_RR_TyreWear, rec_RW_Damage, rec_ICE_Damage,
            rec_Gearbox_Damage, rec_lb_ICEWear, rec_lb_MGUKWear, rec_lb_MGUHWear, rec_lb_ESWear, rec_lb_TCWear, rec_lb_CEWear, rec_lb_ERSNotUsed,
            rec_lb_ERSUse, rec_lb_TyreTempFL, rec_lb_TyreTempFR, rec_lb_TyreTempRL, rec_lb_TyreTempRR, rec_FullLoadBest, rec_FullLoadAvrg,
            rec_FullLoadPersonal, rec_CoastingBest, rec_CoastingAvrg, rec_CoastingPersonal, rec_KPISteerBest, rec_KPISteerAvrg, rec_KPISteerPersonal;
        /// <summary>
        /// These are LiveCharts WPF charts. Their Series and axes are set on these instances at run
        /// time, so each chart must exist in the markup before that happens.
        /// </summary>
        internal LiveCharts.Wpf.CartesianChart myChartEnginePower, myChartEngineTemp, myChartTyreTemp, myChartTyreWear, myChartFuel,
            chart_RivalComparison, myTelemetry1, myTelemetryEPMGear, myHistogrammFL, myHistogrammFR, myHistogrammRL, myHistogrammRR, myTelemetry3,
            chart_CareerHistory, myRacePrepWeatherInfo1, myRacePrepWeatherInfo2, chart_GPUUsage, chart_GPUPower, chart_CPUUsage, chart_FPS,
            chart_TempFan;
        internal System.Windows.Shapes.Polygon rec_FLW_Damage, rec_FRW_Damage;
        internal MahApps.Metro.IconPacks.PackIconMaterial ic_FL_tempBrake, ic_FR_tempBrake, ic_RL_tempBrake, ic_RR_tempBrake;
        internal System.Windows.Controls.TextBox tb_TyreWearThresTabWindow, tb_setupComment, tb_setupName;
        /// <summary>
        /// These are group boxes that frame sections of the tabs. Code can reach a whole section
        /// through them, for example to change its visibility.
        /// </summary>
        internal System.Windows.Controls.GroupBox gr_SessionBest, gr_TyreInfo, gr_DriverInfo, grRivalInfo, grLapInfo, grLapCompare, grSetupInfo,
            grDetailInfo, grWeatherInfo;
        internal System.Windows.Controls.Image img_RivalNation;
        /// <summary>
        /// Most selectors use the cmd_ prefix, but cmb_CareerSessionId uses cmb_. Both are
        /// ComboBoxes.
        /// </summary>
        internal System.Windows.Controls.ComboBox cmd_RivalSelection, cmd_RivalLapSelection, cmd_TelemetryScenario1, cmd_TelemetryScenario2,
            cmd_TelemetryScenario3, cmb_CareerSessionId;
        internal System.Windows.Controls.Button btn_RivalLapCompRefresh, btn_RivalLoadMeasurement, btn_PersonalLoadMeasurement;
        /// <summary>
        /// This is the only DataGrid. careerHistoryData in TabWindow.Fields.cs is an
        /// ObservableCollection of CareerHistory, which fits an ItemsSource binding for this grid.
        /// </summary>
        internal System.Windows.Controls.DataGrid LstCareerHistory;
        /// <summary>
        /// Set on the first InitializeComponent call, so any later call returns at once instead of
        /// loading the markup onto the same instance again.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Loads TabWindow.xaml (compiled to BAML); the loader hands each named or hooked element to Connect.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/TeamTelemetry_F1_2021;component/tabwindow.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        // Ids 2 and 3: the EventSetters of the two ListViewItem styles in Window.Resources (best laps, live timing).
        [System.Diagnostics.DebuggerNonUserCode()]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // A single local is reused, but each case assigns a new EventSetter, so the two styles
            // never share a setter object.
            System.Windows.EventSetter eventSetter;
            // Only ids 2 and 3 do anything here; every other id falls through the switch
            // untouched. These ids must agree with the ones WPF hands out for TabWindow.xaml, so
            // changes to the markup can shift which style gets which handler.
            switch (connectionId)
            {
                // PreviewMouseLeftButtonDown is a tunnelling event, so the handler sees the click
                // on a row before the row's own left-button handling does.
                case 2:
                    eventSetter = new System.Windows.EventSetter();
                    eventSetter.Event = System.Windows.UIElement.PreviewMouseLeftButtonDownEvent;
                    // The handler must match MouseButtonEventHandler, taking (object,
                    // MouseButtonEventArgs), because the delegate is built directly from the
                    // method.
                    eventSetter.Handler = new System.Windows.Input.MouseButtonEventHandler(this.ListViewItem_PreviewMouseLeftButtonDown);
                    ((System.Windows.Style)(target)).Setters.Add(eventSetter);
                    // Setters can be added only while the style is unsealed. WPF seals a style
                    // once it is used, so this must happen during loading, before any ListViewItem
                    // picks up the style.
                    break;
                // This case follows the same steps as case 2 for the second style, so clicks in
                // the two lists reach separate handlers.
                case 3:
                    eventSetter = new System.Windows.EventSetter();
                    eventSetter.Event = System.Windows.UIElement.PreviewMouseLeftButtonDownEvent;
                    // Handlers are bound by method name, so renaming either handler means changing
                    // it here too.
                    eventSetter.Handler = new System.Windows.Input.MouseButtonEventHandler(this.ListViewItemTiming_PreviewMouseLeftButtonDown);
                    ((System.Windows.Style)(target)).Setters.Add(eventSetter);
                    // Nothing else is needed after the setter is added; the style then applies the
                    // handler to every ListViewItem that uses it.
                    break;
            }
        }
    }
}
