/*
 * Keeps one static reference per program window, creates all of them in CreateWindows and holds
 * the main window's button handlers that bring them up. Most handlers first set the window's open
 * flag and then call ShowWindow, which shows the window, restores it if minimized and activates
 * it. The stream window also gets a deferred step that makes it and its content visible. The
 * hall-of-fame button reloads the user list before showing its window.
 */
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    // The program's windows: one instance each, created once and only hidden when closed.
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static so that static code such as the track drawing can reach the windows; the fields
        /// are null until CreateWindows has run.
        /// </summary>
        public static WindowRace0 windowRace0;
        public static WindowRace1 windowRace1;
        public static WindowRace2 windowRace2;
        public static WindowRace3 windowRace3;
        public static WindowRace4 windowRace4;
        public static WindowRace5 windowRace5;
        public static WindowRaceSpeedo_V1 windowRaceSpeedo_V1;
        public static WindowStats windowStats;
        public static WindowDebug windowDebug;
        public static WindowBestLapTimings windowBestLapTimings;
        public static WindowRaceTrack windowRaceTrack;
        public static FinishWindow WindowFinish;
        public static SurveyWindow WindowSurvey_2021_12;
        public static TabWindow windowTab;
        public static VehicleStatus windowVehicleStatus;
        public static StreamWindow windowStream;
        public static RaceTimeTable windowRaceTimingTable;
        public static HallOfFame windowHallOfFame;
        public static Preferences windowPreferences;

        /// <summary>
        /// Only constructs the windows; none is shown here.
        /// </summary>
        private void CreateWindows()
        {
            windowRace0 = new WindowRace0();
            windowRace1 = new WindowRace1();
            windowRace2 = new WindowRace2();
            windowRace3 = new WindowRace3();
            windowRace4 = new WindowRace4();
            windowRace5 = new WindowRace5();
            windowRaceSpeedo_V1 = new WindowRaceSpeedo_V1();
            windowStats = new WindowStats();
            windowDebug = new WindowDebug();
            windowBestLapTimings = new WindowBestLapTimings();
            windowRaceTrack = new WindowRaceTrack();
            WindowFinish = new FinishWindow();
            WindowSurvey_2021_12 = new SurveyWindow();
            windowTab = new TabWindow();
            windowVehicleStatus = new VehicleStatus();
            windowStream = new StreamWindow();
            windowRaceTimingTable = new RaceTimeTable();
            windowHallOfFame = new HallOfFame();
            windowPreferences = new Preferences();
        }

        /// <summary>
        /// Restoring before Activate keeps a minimized window from staying in the taskbar when it
        /// is brought to the front.
        /// </summary>
        private static void ShowWindow(Window window)
        {
            window.Show();
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Activate();
        }

        // Each window's open flag tells UpdateText to fill it; its Closing handler clears the flag again.
        private void btn_Preferences_Click(object sender, RoutedEventArgs e)
        {
            // Preferences sets no open flag, unlike the other windows.
            ShowWindow(windowPreferences);
        }

        private void btn_TabWindow_Click(object sender, RoutedEventArgs e)
        {
            pTab = true;
            ShowWindow(windowTab);
        }

        private void btn_VehicleStatus_Click(object sender, RoutedEventArgs e)
        {
            pVehicleStatus = true;
            ShowWindow(windowVehicleStatus);
        }

        private void btn_StreamWindow_Click(object sender, RoutedEventArgs e)
        {
            pStreamWindow = true;
            ShowWindow(windowStream);
            // The stream window and its content start hidden and it hides itself once loaded: show both after that.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // The dispatcher call runs at ContextIdle, after pending work with higher
                // priority; the cast expects the window content to be a UIElement.
                windowStream.Visibility = Visibility.Visible;
                ((UIElement)windowStream.Content).Visibility = Visibility.Visible;
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void btn_RaceTimeTable_Click(object sender, RoutedEventArgs e)
        {
            pRaceTableTiming = true;
            ShowWindow(windowRaceTimingTable);
        }

        private void btn_BestLapTimings_Click(object sender, RoutedEventArgs e)
        {
            pBestLapTimings = true;
            ShowWindow(windowBestLapTimings);
        }

        private void btn_RaceTrack_Click(object sender, RoutedEventArgs e)
        {
            pRaceTrack = true;
            ShowWindow(windowRaceTrack);
        }

        private void btn_Debug_Click(object sender, RoutedEventArgs e)
        {
            pDebugWindow = true;
            ShowWindow(windowDebug);
        }

        private void btn_HallOfFame_Click(object sender, RoutedEventArgs e)
        {
            // The friends whose best laps the window lists.
            userIds = GetUserList();
            // The user list is reloaded on each click, before the window appears.
            ShowWindow(windowHallOfFame);
        }
    }
}
