using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    public partial class TabWindow : Window
    {
        // Top speed list: rows in car order, then ranked (the list shows the ranked copy).
        private ObservableCollection<TopSpeed> topSpeedInfoTable;
        private ObservableCollection<TopSpeed> topSpeedInfoTableSorted;
        // true: the game's top speeds (m_car_topSpeedF1), false: the app's own (m_car_topSpeed); the column header flips it.
        private bool pTopSpeedSource;
        // Cell colours of the stats window rows (UpdateStats).
        private SolidColorBrush temp_bestS1Color, temp_bestS2Color, temp_bestS3Color, m_LapColor;
        private ObservableCollection<CareerHistory> careerHistoryData;
        // Samples of the loaded measurement, and the lap length in m of the last PrepareOptimizer run.
        private int laengeMessung1;
        private static int distance;
        private int tda_tracknumber;
        // Rows read from benchmark file 1 / 2.
        private int benchmarkCounter1, benchmarkCounter2;
        private double T2max, T2maxH, T2avgSum, T2avgSumH;
        // Number format of the setup CSV export.
        private const string V = "##.0";
    }
}
