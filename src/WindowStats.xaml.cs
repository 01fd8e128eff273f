using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Lap statistics of one driver, filled by MainWindow.UpdateStats.
    /// </summary>
    public partial class WindowStats : Window
    {
        // Source of the last UpdateStats call: 1 live session, 2 with the final best times, 3 final classification.
        public int modeCall;

        public WindowStats()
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
            // Cleared so a new lap of this driver no longer refreshes the hidden window.
            MainWindow.pStats = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
