/*
 * Sorts four wheels' suspension velocity samples into ten 25-unit bins and shows the results as
 * histogram columns. For each wheel, updateDiagram reads the first laengeMessung1 entries of that
 * wheel's mR_susVel array and writes the percentages of the two bins nearest zero into the wheel's
 * Rebound and Bump labels. It then adds one ColumnSeries of the bin counts to that wheel's
 * SeriesCollectionHistogram. The same local counters are reused for each wheel in the order FL,
 * FR, RL, RR, so they are reset between wheels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Rebuilds all four histograms from the current measurement arrays. Each mR_susVel array
        /// must hold at least laengeMessung1 entries. If laengeMessung1 is zero, no samples are
        /// read, and the double divisions give NaN, so the labels show a not-a-number text instead
        /// of a percentage.
        /// </summary>
        private void updateDiagram()
        {
            // Each chart's existing series are cleared first, so the series added below is not
            // drawn next to older ones.
            if (myHistogrammFL.Series.Count > 0)
            {
                myHistogrammFL.Series.Clear();
            }

            if (myHistogrammFR.Series.Count > 0)
            {
                myHistogrammFR.Series.Clear();
            }

            if (myHistogrammRL.Series.Count > 0)
            {
                myHistogrammRL.Series.Clear();
            }

            if (myHistogrammRR.Series.Count > 0)
            {
                myHistogrammRR.Series.Clear();
            }

            // The counters map to bins from lowest to highest: counter1 counts values below -100,
            // counter2 to counter9 count half-open 25-wide ranges such as [-100,-75) and [75,100),
            // and counter10 counts values of 100 and above.
            int counter1 = 0, counter2 = 0, counter3 = 0, counter4 = 0, counter5 = 0,
            counter6 = 0, counter7 = 0, counter8 = 0, counter9 = 0, counter10 = 0;
            double mitelwert = 0;
            double bump = 0;
            double rebound = 0;

            for (int i = 0; i < laengeMessung1; i++)
            {
                mitelwert += mR_susVelFL[i];

                // The else-if chain tests thresholds in rising order, so each sample falls into
                // the first bin whose upper bound it is below. For example, -30 is not below -50
                // but is below -25, so it counts in counter4. For a double, "< -0" is the same
                // test as "< 0".
                if (mR_susVelFL[i] < -100)
                    counter1++;
                else if (mR_susVelFL[i] < -75)
                    counter2++;
                else if (mR_susVelFL[i] < -50)
                    counter3++;
                else if (mR_susVelFL[i] < -25)
                    counter4++;
                else if (mR_susVelFL[i] < -0)
                    counter5++;
                else if (mR_susVelFL[i] < 25)
                    counter6++;
                else if (mR_susVelFL[i] < 50)
                    counter7++;
                else if (mR_susVelFL[i] < 75)
                    counter8++;
                else if (mR_susVelFL[i] < 100)
                    counter9++;
                else counter10++;
            }

            mitelwert = mitelwert / laengeMessung1;
            // Rebound is the share of samples in [-25,0), and bump is the share in [0,25), both in
            // percent. The cast to double avoids integer division. For example, 37 of 150 samples
            // gives 24.67, which the "0" format rounds to "25%".
            rebound = (double)counter5 / laengeMessung1 * 100;
            bump = (double)counter6 / laengeMessung1 * 100;

            lb_hist_lo_Rebound_FL.Content = rebound.ToString("0") + "%";
            lb_hist_lo_Bump_FL.Content = bump.ToString("0") + "%";

            SeriesCollectionHistogramFL.Add(new ColumnSeries
            {
                Title = "Suspension Velocity FL",
                Fill = Brushes.CornflowerBlue,
                Values = new ChartValues<double> { 0, counter1, counter2, counter3, counter4, counter5, counter6, counter7, counter8, counter9, counter10 }
            });

            // The same locals are reused for the next wheel. Without this reset, the FR counts
            // would include the FL samples.
            counter1 = 0; counter2 = 0; counter3 = 0; counter4 = 0; counter5 = 0;
            counter6 = 0; counter7 = 0; counter8 = 0; counter9 = 0; counter10 = 0;
            mitelwert = 0;
            bump = 0;
            rebound = 0;

            for (int i = 0; i < laengeMessung1; i++)
            {
                mitelwert += mR_susVelFR[i];

                // The binning is the same as for FL, applied to the front-right array.
                if (mR_susVelFR[i] < -100)
                    counter1++;
                else if (mR_susVelFR[i] < -75)
                    counter2++;
                else if (mR_susVelFR[i] < -50)
                    counter3++;
                else if (mR_susVelFR[i] < -25)
                    counter4++;
                else if (mR_susVelFR[i] < -0)
                    counter5++;
                else if (mR_susVelFR[i] < 25)
                    counter6++;
                else if (mR_susVelFR[i] < 50)
                    counter7++;
                else if (mR_susVelFR[i] < 75)
                    counter8++;
                else if (mR_susVelFR[i] < 100)
                    counter9++;
                else counter10++;
            }

            mitelwert = mitelwert / laengeMessung1;
            rebound = (double)counter5 / laengeMessung1 * 100;
            bump = (double)counter6 / laengeMessung1 * 100;

            // The FR labels get the same rebound and bump percentages, computed from counter5 and
            // counter6.
            lb_hist_lo_Rebound_FR.Content = rebound.ToString("0") + "%";
            lb_hist_lo_Bump_FR.Content = bump.ToString("0") + "%";

            SeriesCollectionHistogramFR.Add(new ColumnSeries
            {
                Title = "Suspension Velocity FR",
                Fill = Brushes.LightBlue,
                Values = new ChartValues<double> { 0, counter1, counter2, counter3, counter4, counter5, counter6, counter7, counter8, counter9, counter10 }
            });

            // The counters are reset again before the rear-left wheel is counted.
            counter1 = 0; counter2 = 0; counter3 = 0; counter4 = 0; counter5 = 0;
            counter6 = 0; counter7 = 0; counter8 = 0; counter9 = 0; counter10 = 0;
            mitelwert = 0;
            bump = 0;
            rebound = 0;

            for (int i = 0; i < laengeMessung1; i++)
            {
                mitelwert += mR_susVelRL[i];

                // The binning is the same, applied to the rear-left array.
                if (mR_susVelRL[i] < -100)
                    counter1++;
                else if (mR_susVelRL[i] < -75)
                    counter2++;
                else if (mR_susVelRL[i] < -50)
                    counter3++;
                else if (mR_susVelRL[i] < -25)
                    counter4++;
                else if (mR_susVelRL[i] < -0)
                    counter5++;
                else if (mR_susVelRL[i] < 25)
                    counter6++;
                else if (mR_susVelRL[i] < 50)
                    counter7++;
                else if (mR_susVelRL[i] < 75)
                    counter8++;
                else if (mR_susVelRL[i] < 100)
                    counter9++;
                else counter10++;
            }

            mitelwert = mitelwert / laengeMessung1;
            rebound = (double)counter5 / laengeMessung1 * 100;
            bump = (double)counter6 / laengeMessung1 * 100;

            lb_hist_lo_Rebound_RL.Content = rebound.ToString("0") + "%";
            lb_hist_lo_Bump_RL.Content = bump.ToString("0") + "%";

            // The rear-left series uses a green fill, and the rear-right series uses light green.
            SeriesCollectionHistogramRL.Add(new ColumnSeries
            {
                Title = "Suspension Velocity RL",
                Fill = Brushes.Green,
                Values = new ChartValues<double> { 0, counter1, counter2, counter3, counter4, counter5, counter6, counter7, counter8, counter9, counter10 }
            });

            // The counters are reset before the last wheel, rear-right.
            counter1 = 0; counter2 = 0; counter3 = 0; counter4 = 0; counter5 = 0;
            counter6 = 0; counter7 = 0; counter8 = 0; counter9 = 0; counter10 = 0;
            mitelwert = 0;
            bump = 0;
            rebound = 0;

            for (int i = 0; i < laengeMessung1; i++)
            {
                mitelwert += mR_susVelRR[i];

                // The binning is the same, applied to the rear-right array. The resulting series
                // is the last one added.
                if (mR_susVelRR[i] < -100)
                    counter1++;
                else if (mR_susVelRR[i] < -75)
                    counter2++;
                else if (mR_susVelRR[i] < -50)
                    counter3++;
                else if (mR_susVelRR[i] < -25)
                    counter4++;
                else if (mR_susVelRR[i] < -0)
                    counter5++;
                else if (mR_susVelRR[i] < 25)
                    counter6++;
                else if (mR_susVelRR[i] < 50)
                    counter7++;
                else if (mR_susVelRR[i] < 75)
                    counter8++;
                else if (mR_susVelRR[i] < 100)
                    counter9++;
                else counter10++;
            }

            mitelwert = mitelwert / laengeMessung1;
            rebound = (double)counter5 / laengeMessung1 * 100;
            bump = (double)counter6 / laengeMessung1 * 100;

            lb_hist_lo_Rebound_RR.Content = rebound.ToString("0") + "%";
            lb_hist_lo_Bump_RR.Content = bump.ToString("0") + "%";

            SeriesCollectionHistogramRR.Add(new ColumnSeries
            {
                Title = "Suspension Velocity RR",
                Fill = Brushes.LightGreen,
                Values = new ChartValues<double> { 0, counter1, counter2, counter3, counter4, counter5, counter6, counter7, counter8, counter9, counter10 }
            });
        }
    }
}
