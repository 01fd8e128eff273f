/*
 * Lets the user name a multiplayer session id and saves the pair as a semicolon-separated line
 * appended to a CSV in the telemetry directory. It then reloads MainWindow's session dictionary
 * and rebinds the preferences combo box. Closing is cancelled so the same window instance can be
 * shown again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaktionslogik für MultiPlayerSessionIDSave.xaml
    /// </summary>
    public partial class MultiPlayerSessionIDSave : Window
    {

        public MultiPlayerSessionIDSave()
        {
            InitializeComponent();
        }



        private void Bt_SaveMultiPlayerSessionId_Click(object sender, RoutedEventArgs e)
        {
            string saveMultiPlayerSessionIdFile = System.IO.Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv");

            // The id label's text is the key into dirSessionId; an id already present stops the
            // save, so the file never gets a second line for it.
            if (MainWindow.dirSessionId.ContainsKey(lb_SessionId.Content.ToString()))
            {
                MessageBox.Show("Session Id " + lb_SessionId.Content?.ToString() + " is already existing!");
                return;

            }
            try
            {
                // AppendText creates the file if missing, adding e.g. "1234;League Night".
                using (StreamWriter w = File.AppendText(saveMultiPlayerSessionIdFile))
                {
                    w.WriteLine(lb_SessionId.Content?.ToString()+ ";" + tb_SessionName.Text);
                    w.Close();
                }
            }
            catch
            {
                // After a failed write, the code still refreshes the list and hides the window.
                MessageBox.Show("Can't write save-file. Is it open somewhere?");
            }
            // refresh drop down
            MainWindow.getDirectorySessionId();
            // The combo box shows the dictionary's values, the session names reloaded from the
            // file.
            MainWindow.windowPreferences.cmb_MultiPlayerSessionID.ItemsSource = MainWindow.dirSessionId.Values.ToList();
            this.Visibility = Visibility.Collapsed;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the window alive for reuse; it is only hidden.
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }
    }
}
