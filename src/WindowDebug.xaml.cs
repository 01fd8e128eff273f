using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Raw telemetry values for debugging, filled by MainWindow while pDebugInfo and pDebugWindow are set.
    /// </summary>
    public partial class WindowDebug : Window
    {
        public WindowDebug()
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
            MainWindow.pDebugWindow = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
