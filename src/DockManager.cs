using System;
using System.Windows;
using static TeamTelemetry_F1_2021.MainWindow;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Save, load and reset of the windows' positions and sizes. They are kept in the settings pWin*
    /// (pWinRace = race track, QTime = best lap timings, RaceTime = timing table, Vehicle, Tab, Stream), which
    /// Preferences' Save writes to the settings file; each window's flag tells whether a position is stored.
    /// </summary>
    public static class DockManager
    {
        private static void Save(Window w, out bool stored, out double x, out double y, out double width, out double height)
        {
            stored = !double.IsNaN(w.Left);    // a window never shown has no position yet
            x = w.Left;
            y = w.Top;
            width = double.IsNaN(w.Width) ? w.ActualWidth : w.Width;
            height = double.IsNaN(w.Height) ? w.ActualHeight : w.Height;
        }

        private static void Load(Window w, bool stored, double x, double y, double width, double height)
        {
            if (!stored) return;
            w.Left = x;
            w.Top = y;
            if (width > 0) w.Width = width;
            if (height > 0) w.Height = height;
        }

        public static void saveLayout()
        {
            Save(windowRaceTrack, out pWinRace, out pWinRaceX, out pWinRaceY, out pWinRaceWidth, out pWinRaceHeight);
            Save(windowBestLapTimings, out pWinQTime, out pWinQTimeX, out pWinQTimeY, out pWinQTimeWidth, out pWinQTimeHeight);
            Save(windowRaceTimingTable, out pWinRaceTime, out pWinRaceTimeX, out pWinRaceTimeY, out pWinRaceTimeWidth, out pWinRaceTimeHeight);
            Save(windowVehicleStatus, out pWinVehicle, out pWinVehicleX, out pWinVehicleY, out pWinVehicleSizeX, out pWinVehicleSizeY);
            Save(windowTab, out pWinTab, out pWinTabX, out pWinTabY, out pWinTabSizeX, out pWinTabSizeY);
            Save(windowStream, out pWinStream, out pWinStreamX, out pWinStreamY, out pWinStreamSizeX, out pWinStreamSizeY);
        }

        public static void loadLayout()
        {
            Load(windowRaceTrack, pWinRace, pWinRaceX, pWinRaceY, pWinRaceWidth, pWinRaceHeight);
            Load(windowBestLapTimings, pWinQTime, pWinQTimeX, pWinQTimeY, pWinQTimeWidth, pWinQTimeHeight);
            Load(windowRaceTimingTable, pWinRaceTime, pWinRaceTimeX, pWinRaceTimeY, pWinRaceTimeWidth, pWinRaceTimeHeight);
            Load(windowVehicleStatus, pWinVehicle, pWinVehicleX, pWinVehicleY, pWinVehicleSizeX, pWinVehicleSizeY);
            Load(windowTab, pWinTab, pWinTabX, pWinTabY, pWinTabSizeX, pWinTabSizeY);
            Load(windowStream, pWinStream, pWinStreamX, pWinStreamY, pWinStreamSizeX, pWinStreamSizeY);
        }

        // "Default" centres every window on the primary screen, no larger than it, and forgets the stored
        // positions; any other name loads the stored layout.
        public static void LoadCurrentDockingLayout(string layout)
        {
            if (layout != "Default")
            {
                loadLayout();
                return;
            }
            pWinRace = pWinQTime = pWinRaceTime = pWinVehicle = pWinTab = pWinStream = false;
            Rect area = SystemParameters.WorkArea;
            foreach (Window w in new Window[] { windowRaceTrack, windowBestLapTimings, windowRaceTimingTable, windowVehicleStatus, windowTab, windowStream })
            {
                if (w.Width > area.Width) w.Width = area.Width;
                if (w.Height > area.Height) w.Height = area.Height;
                w.Left = area.Left + (area.Width - (double.IsNaN(w.Width) ? w.ActualWidth : w.Width)) / 2;
                w.Top = area.Top + (area.Height - (double.IsNaN(w.Height) ? w.ActualHeight : w.Height)) / 2;
            }
        }
    }
}
