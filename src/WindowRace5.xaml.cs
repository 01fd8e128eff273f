using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Widget 5: the mini track map. Outline and car positions use MainWindow's shared track drawing.
    /// </summary>
    public partial class WindowRace5 : Window
    {
        public WindowRace5()
        {
            InitializeComponent();
        }

        public void DrawRaceTrack(int trackId)
        {
            MainWindow.DrawRaceTrackOn(myCanvasRaceTrack, myPolyline, trackId);
        }

        public void DrawRaceTrackPosition(int trackId)
        {
            MainWindow.DrawRaceTrackPositionOn(myCanvasRaceTrack, trackId);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //Hide the window instead of closing it
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
