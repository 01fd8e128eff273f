using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Widget 4, "Speedo_V1" variant: speed, revs, throttle and brake arcs with ERS, fuel, tyre and wing status.
    /// </summary>
    public partial class WindowRaceSpeedo_V1 : Window
    {
        public WindowRaceSpeedo_V1()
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
