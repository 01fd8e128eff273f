using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Qualifying best laps of all drivers (rows of BestLapTimingsClass), filled by MainWindow while pBestLapTimings is set.
    /// </summary>
    public partial class WindowBestLapTimings : Window
    {
        public WindowBestLapTimings()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //Hide the window instead of closing it
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow.pBestLapTimings = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
