using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Review request opened from lb_Version_Loaded. TT_SurveyDone: 1 = asked, 2 = done (no more asking).
    /// </summary>
    public partial class SurveyWindow : Window
    {
        public SurveyWindow()
        {
            InitializeComponent();
        }

        private void Click_Done(object sender, RoutedEventArgs e)
        {
            MainWindow.TT_SurveyDone = 2;
            Close();
        }

        private void Click_Later(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //Hide the window instead of closing it; the answer is stored in the ini file
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only a shown survey counts as asked (closing at program end reaches here as well).
            if (IsVisible)
            {
                MainWindow.TT_SurveyDone = Math.Max(MainWindow.TT_SurveyDone, 1);
                MainWindow.WriteIniFile();
            }
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }
    }
}
