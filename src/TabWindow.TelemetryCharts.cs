/*
 * Fills two LiveCharts charts from per-sample telemetry arrays (mR_...), each read up to
 * `distance` entries. updateDiagram2 chooses a scenario from telemetryScenariosSelection2.
 * Scenario 0 plots engine speed over vehicle speed as scatter points split into eight gear series.
 * Scenarios 1 to 8 pass one tyre temperature array and mR_gGes to drawScatter and show its
 * returned value in lb_tyreTempBest. updateDiagram3 chooses from telemetryScenariosSelection3
 * between throttle with brake on one Y axis and engine speed with gear on two Y axes. Both methods
 * empty their series first, so repeated calls do not stack old points.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SQLite;
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Defaults;
using MathNet.Numerics.Statistics;

namespace TeamTelemetry_F1_2021
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Handles selection values 0 to 8. Any other value only empties the gear series and leaves
        /// the axes, titles and label as they were. Unlike updateDiagram3, this method does not
        /// call the chart's Update itself.
        /// </summary>
        void updateDiagram2()
        {
            // Passed to drawScatter for every tyre scenario; the gear scenario does not use these
            // temperatures, which span 70 to 129 °C.
            int tempStart = 70;
            int tempRange = 60;
            
            // All eight gear series are emptied so that points from an earlier call or scenario do
            // not remain. In the tyre scenarios this method adds nothing to them afterwards.
            if (SeriesCollectionTelemetryEPMGear[0].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[0].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[1].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[1].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[2].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[2].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[3].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[3].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[4].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[4].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[5].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[5].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[6].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[6].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[7].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[7].Values.Clear();
            }
            if (telemetryScenariosSelection2 == 0)
            {
                // The gear scenario has no best-temperature result, so any text left by an earlier
                // tyre scenario is blanked.
                lb_tyreTempBest.Content = "";

                // The ranges are fixed: 450 to 13500 on Y and 0 to 350 on X. Points beyond them
                // fall outside the visible area instead of rescaling the axes.
                myTelemetryEPMGear.AxisY[0].MinValue = 450;
                myTelemetryEPMGear.AxisY[0].MaxValue = 13500;

                myTelemetryEPMGear.AxisX[0].MinValue = 0;
                myTelemetryEPMGear.AxisX[0].MaxValue = 350;

                myTelemetryEPMGear.AxisY[0].Title = "RPM";
                myTelemetryEPMGear.AxisX[0].Title = "Vehicle Speed";

                // Each sample goes to series gear−1 as the point (speed, rpm). For example,
                // mR_gear[i] = 3, mR_veh[i] = 180 and mR_engine[i] = 11000 become point (180,
                // 11000) in series 2. A gear value outside 1 to 8, such as 0 or a negative value,
                // matches no branch and is not plotted.
                for (int i = 0; i < distance; i++)
                {
                    if (mR_gear[i] == 1)
                    {
                        SeriesCollectionTelemetryEPMGear[0].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 2)
                    {
                        SeriesCollectionTelemetryEPMGear[1].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 3)
                    {
                        SeriesCollectionTelemetryEPMGear[2].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 4)
                    {
                        SeriesCollectionTelemetryEPMGear[3].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 5)
                    {
                        SeriesCollectionTelemetryEPMGear[4].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 6)
                    {
                        SeriesCollectionTelemetryEPMGear[5].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 7)
                    {
                        SeriesCollectionTelemetryEPMGear[6].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                    if (mR_gear[i] == 8)
                    {
                        SeriesCollectionTelemetryEPMGear[7].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                    }
                }
            }
            else if (telemetryScenariosSelection2 == 1)
            {
                // Tyre scenarios 1 to 8 share the Y range of −3 to 8 g and differ only in the X
                // title, the temperature array and the wheel index. Surface scenarios 1–4 and
                // inner scenarios 5–8 both pass wheel index 0 to 3 in the order FL, FR, RL, RR. No
                // X range is set in these branches.
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FL";
                // drawScatter receives the temperature array, mR_gGes, the start of 70, the range
                // of 60 and the wheel index. Its return value is converted with ToString and shown
                // with a °C suffix.
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFL, mR_gGes, tempStart, tempRange, 0).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 2)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFR, mR_gGes, tempStart, tempRange, 1).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 3)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRL, mR_gGes, tempStart, tempRange, 2).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 4)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRR, mR_gGes, tempStart, tempRange, 3).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 5)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFL, mR_gGes, tempStart, tempRange, 0).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 6)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFR, mR_gGes, tempStart, tempRange, 1).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 7)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRL, mR_gGes, tempStart, tempRange, 2).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 8)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRR, mR_gGes, tempStart, tempRange, 3).ToString() + " °C";
            }
        }

        /// <summary>
        /// Rebuilds the two-series chart myTelemetry3 for telemetryScenariosSelection3. A value
        /// other than 0 or 1 still empties both series and redraws the chart.
        /// </summary>
        void updateDiagram3()
        {
            if (SeriesCollectionTelemetry3[0].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[0].Values.Clear();
            }
            if (SeriesCollectionTelemetry3[1].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[1].Values.Clear();
            }
            // Writes the current selection to the console on every call.
            Console.WriteLine("Selection: {0}", telemetryScenariosSelection3);
            if (telemetryScenariosSelection3 == 0)
            {
                // Throttle (mR_app) and brake (mR_brk) are plotted against the same axis 0, titled
                // in percent.
                myTelemetry3.AxisY[0].Title = "App Brake in %";
                // With both series on axis 0, the second Y axis is collapsed so an empty axis does
                // not take space. Scenario 1 shows it again.
                myTelemetry3.AxisY[1].Visibility = Visibility.Collapsed;
                myTelemetry3.AxisY[1].Title = "";
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                SeriesCollectionTelemetry3[1].ScalesYAt = 0;

                // A range of −10 to 110 leaves a margin around the 0 to 100 percent span named in
                // the axis title, so values at the limits are not drawn on the chart edge.
                myTelemetry3.AxisY[0].MinValue = -10;
                myTelemetry3.AxisY[0].MaxValue = 110;

                // The loop starts at index 1, so sample 0 is never added. With distance = 500,
                // each series gets 499 values. The values are plain numbers, so the chart uses
                // each value's position as its X coordinate.
                for (int i=1;i<distance;i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_app[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_brk[i]);
                }
            }
            else if (telemetryScenariosSelection3 == 1)
            {
                myTelemetry3.AxisY[0].Title = "Engine Speed";
                myTelemetry3.AxisY[1].Title = "Gear";
                // The second axis is shown again after scenario 0 collapsed it. Gear is plotted
                // against this axis, so small gear numbers are not flattened against the engine
                // speed scale.
                myTelemetry3.AxisY[1].Visibility = Visibility.Visible;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;
                SeriesCollectionTelemetry3[1].ScalesYAt = 1;

                // Removes the separator lines of axis 0. Scenario 0 does not reset this thickness,
                // so the lines stay hidden after switching back.
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 0;

                for (int i = 1; i < distance; i++)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_engine[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_gear[i]);
                }

                // These limits are set after the series are filled. They take effect with the
                // Update call below.
                myTelemetry3.AxisY[0].MinValue = 2000;
                myTelemetry3.AxisY[0].MaxValue = 18000;
            }

            // Redraws the chart after the axis and series changes. This runs for every selection
            // value, including values that match no scenario.
            myTelemetry3.Update();
        }
    }
}
