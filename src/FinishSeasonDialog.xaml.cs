using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// "Save Season" dialog of the career tab: names the season of the selected career rows and appends
    /// "id;name" to CareerSeasonIDTable.csv, the table TabWindow.getSeasonIdTable reads.
    /// </summary>
    public partial class FinishSeasonDialog : Window
    {
        public FinishSeasonDialog()
        {
            InitializeComponent();
        }

        // The id comes from the career rows selected when the menu was last used (Show and Activate on each use).
        private void Window_Activated(object sender, System.EventArgs e)
        {
            lb_SeasonId.Content = MainWindow.windowTab.seasonIdSelected;
        }

        private void Bt_SaveSeasonId_Click(object sender, RoutedEventArgs e)
        {
            string seasonId = lb_SeasonId.Content?.ToString() ?? "";
            if (seasonId == "" || tb_SeasonName.Text == "")
            {
                MessageBox.Show("Select a career entry of the season and enter a name.");
                return;
            }
            if (MainWindow.CareerSessionIdTable.ContainsKey(seasonId))
            {
                MessageBox.Show("Season Id " + seasonId + " is already saved as " + MainWindow.CareerSessionIdTable[seasonId] + ".");
                return;
            }
            try
            {
                using (StreamWriter w = new StreamWriter(Path.Combine(MainWindow.telemetryDirectory, "CareerSeasonIDTable.csv"), true, System.Text.Encoding.Default))
                {
                    w.WriteLine(seasonId + ";" + tb_SeasonName.Text);
                }
            }
            catch
            {
                MessageBox.Show("Can't write save-file. Is it open somewhere?");
                return;
            }
            // Reload the table and the season choice of the career tab.
            TabWindow.getSeasonIdTable();
            MainWindow.windowTab.cmb_CareerSessionId.ItemsSource = MainWindow.CareerSessionIdTable.Values.ToList();
            Hide();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // TabWindow keeps one static instance; a closed window could not be shown again.
            e.Cancel = true;
            Hide();
        }
    }
}
