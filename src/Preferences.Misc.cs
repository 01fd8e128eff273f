using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        private void pChk_W1Race_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking clears the disabled flag; visibility then follows pWidget1 alone.
            MainWindow.pW1RaceDisabled = false;
            if (MainWindow.pWidget1) 
            { MainWindow.windowRace1.Show();
                MainWindow.windowRace1.Topmost = true;
            }
            else
            { MainWindow.windowRace1.Hide(); }
        }

        private void Button_Benchmark(object sender, RoutedEventArgs e)
        {
            MainWindow.windowTab.tb_benchmark.Visibility = Visibility.Visible;
            // Index 9 must match the position of the benchmark tab in tab_info, so reordering the
            // tabs breaks this.
            MainWindow.windowTab.tab_info.SelectedIndex = 9;
            MainWindow.windowTab.Show();
            MainWindow.windowTab.Focus();
        }

        private void OnlineSessionName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Stored on every keystroke, so the name is never left stale or partly typed.
            MainWindow.pOnlineSessionName = ((TextBox)sender).Text;
        }
    }
}
