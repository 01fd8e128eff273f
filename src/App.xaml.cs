using System.Windows;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
