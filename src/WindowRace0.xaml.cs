using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Widget 0: the race-news banner (lb_RaceNews) that MainWindow fills and animates.
    /// </summary>
    public partial class WindowRace0 : Window
    {
        public WindowRace0()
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
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
