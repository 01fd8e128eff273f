using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Final classification: the ranking of sectors, laps and speed trap that prepareFinish puts into MainWindow.finishList.
    /// </summary>
    public partial class FinishWindow : Window
    {
        public FinishWindow()
        {
            InitializeComponent();
            LstFinish.ItemsSource = MainWindow.finishList;
            LstClassification.ItemsSource = MainWindow.finishClassification;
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

        //Show the laps of the finished session of the driver in that place
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (((ListViewItem)sender).DataContext is RaceData row)
                MainWindow.UpdateStats(row.DriverPos, 3);
        }
    }

    /// <summary>
    /// Seconds as lap time, or as sector time with ConverterParameter "S".
    /// </summary>
    public class FinishTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double seconds = System.Convert.ToDouble(value);
            return (parameter as string) == "S" ? MainWindow.timeFormatS(seconds) : MainWindow.timeFormat(seconds);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
