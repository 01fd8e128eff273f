using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Effects;
using System.Media;
using System.Windows.Media.Animation;
using RestSharp;
using Newtonsoft.Json.Linq;

using System.Runtime.CompilerServices;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for RaceTimeTable.xaml
    /// </summary>
    public partial class RaceTimeTable : Window
    {

        public RaceTimeTable()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        //Hide the window instead of closing it
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The flag is cleared so the main window treats the table as not shown.
            MainWindow.pRaceTableTiming = false;
            // Cancelling keeps this window instance alive so it can be shown again later. Because
            // of this, Closed does not follow a close request handled here.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        //Change SelectedDriver
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked row's own item: PreviewMouseLeftButtonDown comes before the click selects it.
            RaceData currentData = ((ListViewItem)sender).DataContext as RaceData;

            if (currentData != null)
                MainWindow.drvIndex = MainWindow.m_Platz[currentData.DriverPos];

            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }

        //Timetable session time display. Clicking on it shows the finish window
        private void LbMSessionTimeLeft_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The finish window only opens once the final classification has been prepared.
            if (MainWindow.showFinish)
            {
                if (!MainWindow.WindowFinish.IsActive)
                    MainWindow.WindowFinish.Show();

                MainWindow.WindowFinish.Visibility = Visibility.Visible;

                if (!MainWindow.WindowFinish.IsFocused && !MainWindow.WindowFinish.IsActive)
                    MainWindow.WindowFinish.Activate();
            }
        }


        //Change between GAP and Interval mode
        private void lvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pLiveTimingDelta)
            {
                MainWindow.pLiveTimingDelta = false;

                // Column 6 is the seventh column, the gap/interval one. Both this table and the
                // tab table get the same header so their labels stay in step with the shared flag.
                var gridView = MainWindow.windowRaceTimingTable.LstNamesTemp.View as GridView;
                gridView.Columns[6].Header = "Gap";
                gridView = MainWindow.windowTab.lstNames_temp.View as GridView;
                gridView.Columns[6].Header = "Gap";
            }
            else
            {
                MainWindow.pLiveTimingDelta = true;

                var gridView = MainWindow.windowRaceTimingTable.LstNamesTemp.View as GridView;
                gridView.Columns[6].Header = "Interval";
                gridView = MainWindow.windowTab.lstNames_temp.View as GridView;
                gridView.Columns[6].Header = "Interval";
            }

            //make sure the delta is updated instantly
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;
        }
    }
}
