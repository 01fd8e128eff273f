using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Widget 1: position, driver, running lap time or delta, best lap and the sector banner.
    /// </summary>
    public partial class WindowRace1 : Window
    {
        public WindowRace1()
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
