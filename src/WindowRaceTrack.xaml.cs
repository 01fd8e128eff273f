using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Track map window: MainWindow draws the outline and the cars on myCanvasRaceTrack while pRaceTrack is set.
    /// </summary>
    public partial class WindowRaceTrack : Window
    {
        public WindowRaceTrack()
        {
            InitializeComponent();
            // Items in track-id order, so SelectedIndex is the track id.
            cmb_track.ItemsSource = MainWindow.mTrack.OrderBy(x => x.Key).Select(x => x.Value).ToList();
            chk_pitStop.IsChecked = MainWindow.pPitStopSim;
        }

        //Another track picked by hand: load and draw it (the game's track is already loaded when MainWindow sets the index)
        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int trackId = cmb_track.SelectedIndex;
            if (trackId < 0 || trackId == MainWindow.trackLoadedId)
                return;

            // Same steps as MainWindow's own track change.
            MainWindow.zx_start = MainWindow.track_x[trackId];
            MainWindow.zy_start = MainWindow.track_y[trackId];
            MainWindow.f_scale = MainWindow.track_scale[trackId] / 100.0;
            MainWindow.f_raster = MainWindow.track_raster[trackId];
            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            mainWindow.LoadTrack(trackId);
            mainWindow.DrawRaceTrackWindow(trackId);
        }

        private void chk_pitStop_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pPitStopSim = true;
        }

        private void chk_pitStop_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pPitStopSim = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //Hide the window instead of closing it
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow.pRaceTrack = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
