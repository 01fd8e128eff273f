/*
 * Turns per-car telemetry held in shared arrays (m_car_data2, m_car_data4, m_car_data7) into
 * display state for several WPF windows. RaceTableTiming walks the cars in running order and
 * builds one RaceData row per car into raceData_temp, picking texts and colour brushes from
 * sector, lap, pit and tyre-history values. UpdateWindowTabSetup copies one car's setup values
 * into the labels of windowTab. Update_W1 first lets Update_W1_Sektor colour the three sector bars
 * of windowRace1, then blanks the later bars and sets nextTime for the current sector. HideWidgets
 * and ShowWidgets animate the race windows out and back in, sharing widthOld as the title grid's
 * full width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using static TeamTelemetry_F1_2021.MainWindow;

namespace TeamTelemetry_F1_2021
{
    public partial class MainWindow : Window
    {
        //#################################################################################################################################################################

        private void RaceTableTiming(int tempPlayerIndex)
        {
            // Declared outside the loop because every branch below reassigns them, so each row
            // gets fresh text and nothing carries over from the previous car.
            string tempDiffS = "";
            string tempLastLap = "";

            // counterTrigger counts how many times triggerRaceTable was set between calls; the
            // flag is reset right after, so one raised flag adds exactly one.
            if (triggerRaceTable)
            {
                counterTrigger++;
            }

            triggerRaceTable = false;

            // raceData_temp is emptied only when LstNamesTemp already holds items; while that list
            // box is empty, the new rows are appended to whatever raceData_temp still contains.
            if (windowRaceTimingTable.LstNamesTemp.Items.Count > 0)
            {
                raceData_temp.Clear();
            }

            //All drivers

            //Table
            for (int i = 1; i <= m_num_cars_calc; i++)
            {
                // m_Platz maps a 1-based position to a car index, so i = 1 is the car in first
                // place and rows come out in running order.
                int driverIndexer = m_Platz[i];
                // Blank strings leave a history slot empty in the table; a slot gets text only
                // when its stint count is above zero.
                string tyreHist2 = "";
                string tyreHist3 = "";
                string tyreHist4 = "";
                string tyreHist5 = "";
                string tyreHist6 = "";
                string tyreHist7 = "";
                string tyreHist8 = "";
                // While a car has made no pit stop, its first tyre slot follows the compound it is
                // currently on, so a change made before the first stop still shows.
                if (m_car_data2[driverIndexer].m_AnzahlPit == 0)
                {
                    m_car_data7[driverIndexer].m_TypTyreHist1 = m_car_data7[driverIndexer].m_tyreVisualCompound;
                }
                if (m_car_data7[driverIndexer].m_TyreHist2 > 0)
                {
                    // "{0:00}" pads to two digits, e.g. a value of 7 becomes "07" and 14 stays
                    // "14".
                    tyreHist2 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist2);
                }
                if (m_car_data7[driverIndexer].m_TyreHist3 > 0)
                {
                    tyreHist3 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist3);
                }
                if (m_car_data7[driverIndexer].m_TyreHist4 > 0)
                {
                    tyreHist4 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist4);
                }
                if (m_car_data7[driverIndexer].m_TyreHist5 > 0)
                {
                    tyreHist5 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist5);
                }
                if (m_car_data7[driverIndexer].m_TyreHist6 > 0)
                {
                    tyreHist6 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist6);
                }
                if (m_car_data7[driverIndexer].m_TyreHist7 > 0)
                {
                    tyreHist7 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist7);
                }
                if (m_car_data7[driverIndexer].m_TyreHist8 > 0)
                {
                    tyreHist8 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist8);
                }

                // Even positions get background_Color and odd positions get black, so rows
                // alternate; the checks below can replace this with dark green.
                if (m_car_data2[driverIndexer].m_carPosition % 2 == 0)
                {
                    colorDriver = background_Color;
                }
                else
                {
                    colorDriver = Brushes.Black;
                }

                // Teammates are found by comparing team ids with the car at tempPlayerIndex; the
                // player's own row is excluded here and handled by the next check under
                // pTakeColor.
                if (m_car_data4[tempPlayerIndex].m_teamId == m_car_data4[driverIndexer].m_teamId && tempPlayerIndex != driverIndexer && pTakeColorTeammate)
                {
                    colorDriver = Brushes.DarkGreen;
                }
                if (driverIndexer == tempPlayerIndex && pTakeColor)
                {
                    colorDriver = Brushes.DarkGreen;
                }

                //Sectors
                if (temp_verybestS1R == m_car_data2[driverIndexer].m_sector1TimeShow)
                {
                    // Magenta when the driver's shown S1 equals temp_verybestS1R, green when it
                    // equals the driver's own temp_bestS1R entry, white otherwise. These are exact
                    // equality tests, not less-than tests.
                    temp_bestS1Color = Brushes.Magenta;
                }
                else if (temp_bestS1R[driverIndexer] == m_car_data2[driverIndexer].m_sector1TimeShow)
                {
                    temp_bestS1Color = Brushes.Green;
                }
                else
                {
                    temp_bestS1Color = Brushes.White;
                }
                //Last Lap invalid -> red color
                if (m_car_data2[driverIndexer].m_currentLapNum >= 1)
                {
                    // Red replaces the S1 colour when the current lap is flagged invalid, or when
                    // data_invalid is set at column m_currentLapNum - 1 while m_sector is below 1.
                    // The enclosing check on m_currentLapNum keeps that column index from going
                    // negative.
                    if (m_car_data2[driverIndexer].m_currentLapInvalid == 1 || (data_invalid[driverIndexer, m_car_data2[driverIndexer].m_currentLapNum - 1] == 1 && m_car_data2[driverIndexer].m_sector < 1))
                    {
                        temp_bestS1Color = Brushes.Red;
                    }
                }
                if (temp_verybestS2R == m_car_data2[driverIndexer].m_sector2TimeShow)
                {
                    temp_bestS2Color = Brushes.Magenta;
                }
                else if (temp_bestS2R[driverIndexer] == m_car_data2[driverIndexer].m_sector2TimeShow)
                {
                    temp_bestS2Color = Brushes.Green;
                }
                else
                {
                    temp_bestS2Color = Brushes.White;
                }

                //Last Lap invalid -> red color
                if (m_car_data2[driverIndexer].m_currentLapInvalid == 1 || (m_car_data2[driverIndexer].m_currentLapNum >= 1 && data_invalid[driverIndexer, m_car_data2[driverIndexer].m_currentLapNum - 1] == 1 && m_car_data2[driverIndexer].m_sector < 1))
                {
                    // Same red rule as S1, written as a single condition; the m_currentLapNum >= 1
                    // test sits before the array access, so short-circuit evaluation keeps the
                    // index non-negative.
                    temp_bestS2Color = Brushes.Red;
                }

                // S3 is compared using m_sector3Time, whereas S1 and S2 use their ...TimeShow
                // fields.
                if (temp_verybestS3R == m_car_data2[driverIndexer].m_sector3Time)
                {
                    temp_bestS3Color = Brushes.Magenta;
                }
                else if (temp_bestS3R[driverIndexer] == m_car_data2[driverIndexer].m_sector3Time)
                {
                    temp_bestS3Color = Brushes.Green;
                }
                else
                {
                    temp_bestS3Color = Brushes.White;
                }

                //Last Lap invalid -> red color
                if (m_car_data2[driverIndexer].m_currentLapNum >= 1 && data_invalid[driverIndexer, m_car_data2[driverIndexer].m_currentLapNum - 1] == 1)
                {
                    // For S3 only the data_invalid entry decides red; neither m_currentLapInvalid
                    // nor m_sector is consulted.
                    temp_bestS3Color = Brushes.Red;
                }

                //Driver out of race!
                if (m_car_data2[driverIndexer].m_resultStatus > 3)
                {
                    // Any m_resultStatus above 3 shows "OUT" in red, whatever the pit or driver
                    // status is.
                    tempLastLap = "OUT";
                    m_LastLapColor = Brushes.Red;
                    if ((m_car_data2[m_leader_DriverID].m_currentLapNum - m_car_data2[driverIndexer].m_currentLapNum) >= 1)
                    {
                        // A car that is at least one lap behind the leader gets its m_timer set to
                        // 1000 per lap of deficit, e.g. leader on lap 30 and car on lap 28 gives
                        // 2000. That is above 800, so the gap column below is left blank unless
                        // the lapped-car text applies.
                        m_car_data2[driverIndexer].m_timer = (m_car_data2[m_leader_DriverID].m_currentLapNum - m_car_data2[driverIndexer].m_currentLapNum) * 1000;
                    }
                }
                else
                {
                    // Either a non-zero pit status or a driver status of 0 shows "IN PIT" in
                    // yellow instead of a lap time.
                    if (m_car_data2[driverIndexer].m_pitStatus > 0 || (m_car_data2[driverIndexer].m_driverStatus == 0))
                    {
                        tempLastLap = "IN PIT";
                        m_LastLapColor = Brushes.Yellow;
                    }
                    else
                    {
                        // Default text is the formatted last lap time; the checks below can change
                        // its colour or replace it with "OUT LAP".
                        tempLastLap = timeFormat(m_car_data2[driverIndexer].m_lastLapTime);

                        //Color change 
                        if ((m_car_data2[driverIndexer].m_bestLapTime == m_car_data2[driverIndexer].m_lastLapTime) && (m_car_data2[driverIndexer].m_lastLapTime != 999.9000244140625))
                        {
                            m_LastLapColor = Brushes.Green;
                        }
                        else
                        {
                            m_LastLapColor = Brushes.White;
                        }

                        //Last Lap invalid -> red color
                        if (m_car_data2[driverIndexer].m_currentLapNum >= 1 && data_invalid[driverIndexer, m_car_data2[driverIndexer].m_currentLapNum - 1] == 1)
                        {
                            // The data_invalid check comes after the green check, so an invalid
                            // lap shows red even if it matches the best lap.
                            m_LastLapColor = Brushes.Red;
                        }

                        if (m_car_data2[driverIndexer].m_driverStatus == 3)
                        {
                            // Driver status 3 has the last word: "OUT LAP" in yellow overrides
                            // both the time and any red or green colour.
                            tempLastLap = "OUT LAP";
                            m_LastLapColor = Brushes.Yellow;
                        }
                    }
                }

                // Only when m_sessionType is 10. The car counts as lapped when it is at least one
                // lap behind and the leader is further into its own lap, or when it is more than
                // one lap behind. Example: leader on lap 12 at 500 m and car on lap 11 at 300 m
                // shows "+ 1 LAP"; the same car at 700 m falls through to the timer branches.
                if (m_sessionType == 10 && (m_car_data2[m_leader_DriverID].m_currentLapNum - m_car_data2[driverIndexer].m_currentLapNum >= 1 && (m_car_data2[m_leader_DriverID].m_lapDistance > m_car_data2[driverIndexer].m_lapDistance) || ((m_car_data2[m_leader_DriverID].m_currentLapNum - m_car_data2[driverIndexer].m_currentLapNum > 1) && m_sessionType == 10)))
                {
                    tempDiffS = "+ " + (m_car_data2[m_leader_DriverID].m_currentLapNum - m_car_data2[driverIndexer].m_currentLapNum).ToString() + " LAP";
                }
                else if (m_car_data2[driverIndexer].m_timer > 800)
                {
                    // A timer above 800, such as the per-lap value set above for retired cars,
                    // leaves the gap column empty.
                    tempDiffS = "";
                }
                else
                {
                    //1..n, Test next driver shown in leaderboard 
                    if (i > 1 && pLiveTimingDelta)
                    {
                        // With pLiveTimingDelta set, each car below first shows its timer minus
                        // the timer of the car one place ahead, e.g. 12.4 - 10.1 gives 2.3.
                        // Otherwise the car's own m_timer is shown.
                        tempDiffS = timeFormatDelta(m_car_data2[driverIndexer].m_timer - m_car_data2[m_Platz[i - 1]].m_timer);
                    }
                    else
                    {
                        tempDiffS = timeFormatDelta(m_car_data2[driverIndexer].m_timer);
                    }
                }
                //Driver Best Lap
                if ((temp_FastestLapTime == m_car_data2[driverIndexer].m_bestLapTime) && (m_car_data2[driverIndexer].m_bestLapTime != 999.9000244140625) && (m_car_data2[driverIndexer].m_bestLapTime > 0))
                {
                    // Magenta marks the car whose best lap equals temp_FastestLapTime.
                    // Non-positive times and 999.9000244140625 are excluded, so an unset best lap
                    // cannot match.
                    m_bestLapColor = Brushes.Magenta;
                }
                else
                {
                    m_bestLapColor = Brushes.White;
                }

                //Add Driver
                //                                                                                                                    | DriverTyres1                         | TyreHist1                                | TyreHist2                               | TyreHist3                               | TyreHist4                               | TyreHist5                               | TyreHist6                               | TyreHist7                              | TyreHist8
                RaceData raceDataRow = new RaceData() { DriverPos = m_car_data2[driverIndexer].m_carPosition, DriverName = driverName[m_car_data4[driverIndexer].m_driverId], ColorDriverName = colorDriver, DriverS1 = timeFormatS(m_car_data2[driverIndexer].m_sector1TimeShow), ColorS1 = temp_bestS1Color, DriverS2 = timeFormatS(m_car_data2[driverIndexer].m_sector2TimeShow), ColorS2 = temp_bestS2Color, DriverS3 = timeFormatS(m_car_data2[driverIndexer].m_sector3Time), ColorS3 = temp_bestS3Color, DriverLastLap = tempLastLap, ColorLastLap = m_LastLapColor, DriverDiff = tempDiffS, DriverWarnings = m_car_data2[driverIndexer].m_driverWarnings.ToString(), DriverPenalty = m_car_data2[driverIndexer].m_penalties.ToString(), DriverBestLap = timeFormat(m_car_data2[driverIndexer].m_bestLapTime), ColorBestLap = m_bestLapColor, DriverTyres1 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist1], DriverTyresHist1 = String.Format("{0:00}", m_car_data7[driverIndexer].m_TyreHist1), DriverTyres2 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist2], DriverTyresHist2 = tyreHist2, DriverTyres3 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist3], DriverTyresHist3 = tyreHist3, DriverTyres4 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist4], DriverTyresHist4 = tyreHist4, DriverTyres5 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist5], DriverTyresHist5 = tyreHist5, DriverTyres6 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist6], DriverTyresHist6 = tyreHist6, DriverTyres7 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist7], DriverTyresHist7 = tyreHist7, DriverTyres8 = mTyreImg[m_car_data7[driverIndexer].m_TypTyreHist8], DriverTyresHist8 = tyreHist8, DriverGridPos = m_car_data2[driverIndexer].m_gridPosition };
                // Team and current lap of the race timing table.
                raceDataRow.DriverTeam = mTeam[m_car_data4[driverIndexer].m_teamId];
                // Every tyre slot indexes mTyreImg by its compound value even when the matching
                // count text is blank, so each m_TypTyreHist value must be a valid index into
                // mTyreImg.
                raceDataRow.DriverLap = m_car_data2[driverIndexer].m_currentLapNum;
                // The row is appended to raceData_temp; this method fills the collection but does
                // not bind it to any control.
                raceData_temp.Add(raceDataRow);
            }
        }

        //##################################################################################################
        public static void UpdateWindowTabSetup(int tempPlayerIndex)
        {
            // Every value is read from static arrays at tempPlayerIndex, so that index must be in
            // range for all of them. Like any WPF control, windowTab's labels must be set on the
            // thread that owns the window.
            windowTab.lb_setup_FrontWingAero.Content = frontWing[tempPlayerIndex].ToString();
            windowTab.lb_setup_RearWingAero.Content = rearWing[tempPlayerIndex].ToString();
            windowTab.lb_setup_DiffOnThrottle.Content = onThrottle[tempPlayerIndex].ToString() + "%";
            windowTab.lb_setup_DiffOffThrottle.Content = offThrottle[tempPlayerIndex].ToString() + "%";
            // "#0.00" always shows two decimals and at least one integer digit, e.g. -2.5 becomes
            // "-2.50°".
            windowTab.lb_setup_FrontCamber.Content = frontCamber[tempPlayerIndex].ToString("#0.00") + "°";
            windowTab.lb_setup_RearCamber.Content = rearCamber[tempPlayerIndex].ToString("#0.00") + "°";
            windowTab.lb_setup_FrontToe.Content = frontToe[tempPlayerIndex].ToString("#0.00") + "°";
            windowTab.lb_setup_RearToe.Content = rearToe[tempPlayerIndex].ToString("#0.00") + "°";
            windowTab.lb_setup_FrontSusp.Content = frontSuspension[tempPlayerIndex].ToString();
            windowTab.lb_setup_RearSusp.Content = rearSuspension[tempPlayerIndex].ToString();
            windowTab.lb_setup_FrontRollBar.Content = frontAntiRollBar[tempPlayerIndex].ToString();
            windowTab.lb_setup_RearRollBar.Content = rearAntiRollBar[tempPlayerIndex].ToString();
            windowTab.lb_setup_FrontRideHeight.Content = frontSuspensionHeight[tempPlayerIndex].ToString();
            windowTab.lb_setup_RearRideHeight.Content = rearSuspensionHeight[tempPlayerIndex].ToString();
            windowTab.lb_setup_BrakePressure.Content = brakePressure[tempPlayerIndex].ToString() + "%";
            windowTab.lb_setup_FrontBrakeBias.Content = brakeBias[tempPlayerIndex].ToString() + "%";
            // Tyre pressures keep one decimal, e.g. 23 becomes "23.0psi".
            windowTab.lb_setup_FrontRightTyrePressure.Content = frontRightTyrePressure[tempPlayerIndex].ToString("#0.0") + "psi";
            windowTab.lb_setup_FrontLeftTyrePressure.Content = frontLeftTyrePressure[tempPlayerIndex].ToString("#0.0") + "psi";
            windowTab.lb_setup_RearRightTyrePressure.Content = rearRightTyrePressure[tempPlayerIndex].ToString("#0.0") + "psi";
            windowTab.lb_setup_RearLeftTyrePressure.Content = rearLeftTyrePressure[tempPlayerIndex].ToString("#0.0") + "psi";
            windowTab.lb_setup_FuelLoad.Content = fuelLoad[tempPlayerIndex].ToString();
        }
        //##################################################################################################
        private static void RaceNews_Animation()
        {
            // The console line only records when this ran; the visible effect is the font-size
            // animation below.
            Console.WriteLine(DateTime.Now.ToString() + ":Race News triggered.");

            // Animates the news label's font size from 32 to _cntRaceDriverSession over five
            // seconds. The first and last third of that time are spent accelerating and
            // decelerating.
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = 32;
            myDoubleAnimation.To = _cntRaceDriverSession;
            myDoubleAnimation.SpeedRatio = 1.0;
            myDoubleAnimation.BeginTime = TimeSpan.Parse("0:0:0");
            myDoubleAnimation.Duration = new Duration(TimeSpan.Parse("0:0:5"));
            myDoubleAnimation.DecelerationRatio = 0.33;
            myDoubleAnimation.AccelerationRatio = 0.33;
            // BeginAnimation on the same property replaces any news animation still running, so a
            // retrigger restarts from 32.
            windowRace0.lb_RaceNews.BeginAnimation(TextBlock.FontSizeProperty, myDoubleAnimation);
        }
        //##################################################################################################
        //##################################################################################################
        private void Update_W1_Sektor(int tempSector, int tempPlayerIndex)
        {
            // An index of 99 skips all sector colouring and logging here.
            if (tempPlayerIndex != 99)
            {
                Console.WriteLine("sector1TimeShow: {0}   PersonalBestS1: {1}   OverallBestS1: {2}", m_car_data2[tempPlayerIndex].m_sector1TimeShow, m_car_data2[tempPlayerIndex].m_bestLapS1Q, temp_verybestS1Q);
                Console.WriteLine("sector2TimeShow: {0}   PersonalBestS2: {1}   OverallBestS2: {2}", m_car_data2[tempPlayerIndex].m_sector2TimeShow, m_car_data2[tempPlayerIndex].m_bestLapS2Q, temp_verybestS2Q);
                Console.WriteLine("sector3TimeShow: {0}   PersonalBestS3: {1}   OverallBestS3: {2}", m_car_data2[tempPlayerIndex].m_sector3Time, m_car_data2[tempPlayerIndex].m_bestLapS3Q, temp_verybestS3Q);

                // Colours are chosen by rank: no time (zero or below) gives transparent, at or
                // under the overall best gives purple, at or under the personal best gives green,
                // anything slower gives yellow. Example: S1 30.1 with overall best 29.8 and
                // personal best 30.5 gives green.
                if (m_car_data2[tempPlayerIndex].m_sector1TimeShow <= 0) windowRace1.Rec_S1.Fill = myVerticalGradientTransparent;
                else if (m_car_data2[tempPlayerIndex].m_sector1TimeShow <= temp_verybestS1Q) windowRace1.Rec_S1.Fill = myVerticalGradientPurple;
                else if (m_car_data2[tempPlayerIndex].m_sector1TimeShow <= m_car_data2[tempPlayerIndex].m_bestLapS1Q) windowRace1.Rec_S1.Fill = myVerticalGradientGreen;
                else windowRace1.Rec_S1.Fill = myVerticalGradientYellow;

                if (m_car_data2[tempPlayerIndex].m_sector2TimeShow <= 0) windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                else if (m_car_data2[tempPlayerIndex].m_sector2TimeShow <= temp_verybestS2Q) windowRace1.Rec_S2.Fill = myVerticalGradientPurple;
                else if (m_car_data2[tempPlayerIndex].m_sector2TimeShow <= m_car_data2[tempPlayerIndex].m_bestLapS2Q) windowRace1.Rec_S2.Fill = myVerticalGradientGreen;
                else windowRace1.Rec_S2.Fill = myVerticalGradientYellow;

                // As with the race table, sector 3 uses m_sector3Time rather than a ...TimeShow
                // field.
                if (m_car_data2[tempPlayerIndex].m_sector3Time <= 0) windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
                else if (m_car_data2[tempPlayerIndex].m_sector3Time <= temp_verybestS3Q) windowRace1.Rec_S3.Fill = myVerticalGradientPurple;
                else if (m_car_data2[tempPlayerIndex].m_sector3Time <= m_car_data2[tempPlayerIndex].m_bestLapS3Q) windowRace1.Rec_S3.Fill = myVerticalGradientGreen;
                else windowRace1.Rec_S3.Fill = myVerticalGradientYellow;

                // Driver status 3 clears all three bars after they were coloured, so none of the
                // colours above survive.
                if (m_car_data2[tempPlayerIndex].m_driverStatus == 3)
                {
                    windowRace1.Rec_S1.Fill = myVerticalGradientTransparent;
                    windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                    windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
                }
            }
        }
        //##################################################################################################
        private void Update_W1(int loc_sector, int tempPlayerIndex)
        {
            // Sector colours are set first so the clears below can override them for sectors not
            // yet driven on the current lap.
            Update_W1_Sektor(loc_sector, tempPlayerIndex);

            if (loc_sector == 0)
            {
                Console.WriteLine("Update_W1 / loc_sector == 0");
                // nextTime is always built from the car at m_bestLap_DriverIndex, not from the
                // player.
                nextTime = timeFormatS2(m_car_data2[m_bestLap_DriverIndex].m_bestLapS1Q);
            }
            else if (loc_sector == 1)
            {
                // For sector 1 the target is the cumulative split of that car, e.g. S1 28.4 plus
                // S2 33.1 gives 61.5, formatted by timeFormatS2. Bars 2 and 3 are then cleared.
                nextTime = timeFormatS2(m_car_data2[m_bestLap_DriverIndex].m_bestLapS2Q + m_car_data2[m_bestLap_DriverIndex].m_bestLapS1Q);
                windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
            }
            else if (loc_sector == 2)
            {
                // In sector 2 the target becomes the full fastest lap, and only bar 3 is cleared.
                nextTime = timeFormat(temp_FastestLapTime);
                windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
            }
            // Driver status 3 overrides whichever sector branch ran: the target becomes the
            // fastest lap and all three bars are cleared.
            if (m_car_data2[tempPlayerIndex].m_driverStatus == 3)
            {
                nextTime = timeFormat(temp_FastestLapTime);
                windowRace1.Rec_S1.Fill = myVerticalGradientTransparent;
                windowRace1.Rec_S2.Fill = myVerticalGradientTransparent;
                windowRace1.Rec_S3.Fill = myVerticalGradientTransparent;
            }
        }
        //##################################################################################################
        public static void HideWidgets(int reason)
        {
            // widthOld is fixed to 750 here, and ShowWidgets animates the title grid back to this
            // value, so the two calls stay symmetric.
            widthOld = 750;
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            DoubleAnimation myTitleDoubleAnimation2 = new DoubleAnimation();
            DoubleAnimation myDoubleAnimationBorder = new DoubleAnimation();
            myTitleDoubleAnimation2.From = widthOld;
            myTitleDoubleAnimation2.To = 0;
            myTitleDoubleAnimation2.SpeedRatio = 1.0;
            myTitleDoubleAnimation2.BeginTime = TimeSpan.Parse("0:0:0");
            myTitleDoubleAnimation2.Duration = new Duration(TimeSpan.Parse("0:0:1"));
            myTitleDoubleAnimation2.DecelerationRatio = 0.33;
            myTitleDoubleAnimation2.AccelerationRatio = 0.33;
            // The title grid's width shrinks from 750 to 0 over one second.
            windowRace2.MyGrid1.BeginAnimation(FrameworkElement.WidthProperty, myTitleDoubleAnimation2);
            windowRace2.RecBack.Fill = Brushes.Transparent;
            windowRace2.RecBack2.Fill = Brushes.Transparent;
            windowRace2.RecSession.Fill = Brushes.Transparent;
            // The best-time label stays visible only when pTimeRemain is set and m_sessionType is
            // below 10; every other text and fill of windowRace2 is always hidden.
            if (!pTimeRemain || m_sessionType >= 10)
            {
                windowRace2.LbWindowRace2Best.Foreground = Brushes.Transparent;
            }
            windowRace2.LbWindowRace2Session.Foreground = Brushes.Transparent;
            windowRace2.LbWindowRace2Info.Foreground = Brushes.Transparent;
            windowRace2.ElWindowRace2Info.Visibility = System.Windows.Visibility.Hidden;

            myDoubleAnimation1.From = 1;
            myDoubleAnimation1.To = 0;
            myDoubleAnimation1.SpeedRatio = 1.0;
            myDoubleAnimation1.BeginTime = TimeSpan.Parse("0:0:0");
            myDoubleAnimation1.Duration = new Duration(TimeSpan.Parse("0:0:1"));
            myDoubleAnimation1.DecelerationRatio = 0.33;
            myDoubleAnimation1.AccelerationRatio = 0.33;
            // A single 1-to-0 opacity animation is shared by each faded window, so they all fade
            // over the same second.
            windowRace1.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation1);
            windowRace3.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation1);
            windowRace5.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation1);
            // Of the two fourth-widget windows, only the one named by pW4Selection is faded; any
            // other selection value fades neither.
            if (pW4Selection == "Legacy")
            {
                windowRace4.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation1);
            }
            else if (pW4Selection == "Speedo_V1")
            {
                windowRaceSpeedo_V1.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation1);
            }

            myDoubleAnimationBorder.From = 1;
            myDoubleAnimationBorder.To = 0;
            myDoubleAnimationBorder.SpeedRatio = 1.0;
            myDoubleAnimationBorder.BeginTime = TimeSpan.Parse("0:0:0");
            // The border window fades over ten seconds, ten times as long as the other widgets.
            myDoubleAnimationBorder.Duration = new Duration(TimeSpan.Parse("0:0:10"));
            myDoubleAnimationBorder.DecelerationRatio = 0.33;
            myDoubleAnimationBorder.AccelerationRatio = 0.33;
            windowRace0.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimationBorder);

            // The reason argument is only written to the console and does not change what is
            // hidden.
            Console.WriteLine("Hide" + reason);
        }
        //##################################################################################################
        public static void ShowWidgets(int type)
        {
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            DoubleAnimation myTitleDoubleAnimation = new DoubleAnimation();
            DoubleAnimation myDoubleAnimationBorder = new DoubleAnimation();
            myTitleDoubleAnimation.From = 0;
            // The title grid grows from 0 back to widthOld, which HideWidgets sets to 750.
            myTitleDoubleAnimation.To = widthOld;
            myTitleDoubleAnimation.SpeedRatio = 1.0;
            myTitleDoubleAnimation.BeginTime = TimeSpan.Parse("0:0:0");
            myTitleDoubleAnimation.Duration = new Duration(TimeSpan.Parse("0:0:1"));
            myTitleDoubleAnimation.DecelerationRatio = 0.33;
            myTitleDoubleAnimation.AccelerationRatio = 0.33;
            windowRace2.MyGrid1.BeginAnimation(FrameworkElement.WidthProperty, myTitleDoubleAnimation);

            // Fills and label colours are set back directly rather than animated, so they reappear
            // at once while the width and opacity fade in.
            windowRace2.RecBack.Fill = Brushes.Black;
            windowRace2.RecBack2.Fill = Brushes.Black;
            windowRace2.RecSession.Fill = Brushes.Black;
            windowRace2.LbWindowRace2Best.Foreground = Brushes.White;
            windowRace2.LbWindowRace2Session.Foreground = Brushes.White;
            windowRace2.LbWindowRace2Info.Foreground = Brushes.White;
            windowRace2.ElWindowRace2Info.Visibility = System.Windows.Visibility.Visible;

            myDoubleAnimation.From = 0;
            myDoubleAnimation.To = 1;
            myDoubleAnimation.SpeedRatio = 1.0;
            myDoubleAnimation.BeginTime = TimeSpan.Parse("0:0:0");
            myDoubleAnimation.Duration = new Duration(TimeSpan.Parse("0:0:1"));
            myDoubleAnimation.DecelerationRatio = 0.33;
            myDoubleAnimation.AccelerationRatio = 0.33;
            // The fade-in runs on windowRace1 even when the visibility check at the end hides it
            // again.
            windowRace1.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
            windowRace3.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
            windowRace5.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
            if (pW4Selection == "Legacy")
            {
                windowRace4.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
            }
            else if (pW4Selection == "Speedo_V1")
            {
                windowRaceSpeedo_V1.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimation);
            }

            myDoubleAnimationBorder.From = 0;
            myDoubleAnimationBorder.To = 1;
            myDoubleAnimationBorder.SpeedRatio = 1.0;
            myDoubleAnimationBorder.BeginTime = TimeSpan.Parse("0:0:0");
            // The border window fades in over four seconds, shorter than its ten-second fade-out.
            myDoubleAnimationBorder.Duration = new Duration(TimeSpan.Parse("0:0:4"));
            myDoubleAnimationBorder.DecelerationRatio = 0.33;
            myDoubleAnimationBorder.AccelerationRatio = 0.33;
            windowRace0.BeginAnimation(UIElement.OpacityProperty, myDoubleAnimationBorder);

            // Widget 1 is shown and kept on top when type is 1 and pWidget1 is set. It is also
            // shown when in-game display and pWidget1 are both set and race display is not
            // disabled, or the session type is below 10 or equals 13. Example: pW1RaceDisabled set
            // and session type 10 hides it, while session type 13 shows it.
            if ((type == 1 && pWidget1) || (pDisplayInGameWindow && pWidget1 && (!pW1RaceDisabled || m_sessionType < 10 || m_sessionType == 13)))
            {
                windowRace1.Show();
                windowRace1.Topmost = true;
            }
            else
            {
                windowRace1.Hide();
            }
            Console.WriteLine("Show!");
        }
    }
}
