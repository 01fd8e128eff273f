using System;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2021.Pages
{
    /// <summary>
    /// The sync dialog of the member table in Preferences: lists each driver row with the member chosen for it.
    /// Sync writes the chosen members into the rows (target onlineAPIs.RacingHubUserMembers.syncTo, set by the
    /// sync button) and keeps syncing later choices; closing without Sync ends the syncing.
    /// </summary>
    public partial class RHS_MultiPlay : Window
    {
        private readonly Preferences ov;

        public RHS_MultiPlay(Preferences ov)
        {
            InitializeComponent();
            this.ov = ov;
            Owner = ov;
        }

        private ComboBox Member(int row) => (ComboBox)ov.FindName("cmb_Drv" + (row + 1));

        // Fills the list: row number, the row's name and the member chosen for it.
        public void Carbon1(object sender, RoutedEventArgs e)
        {
            lb_rows.Items.Clear();
            for (int row = 0; row < 22; row++)
            {
                string name = ((TextBox)ov.FindName("tb_DrvNamLong" + (row + 1))).Text;
                lb_rows.Items.Add((row + 1) + ": " + name + "  <-  " + (Member(row).SelectedItem ?? "-"));
            }
        }

        private void Button_Sync(object sender, RoutedEventArgs e)
        {
            for (int row = 0; row < 22; row++)
            {
                if (Member(row).SelectedItem != null) ov.updateSyncToDriver(onlineAPIs.RacingHubUserMembers.syncTo, row, Member(row));
            }
            DialogResult = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (DialogResult != true) onlineAPIs.RacingHubUserMembers.syncTo = 0;
        }
    }
}
