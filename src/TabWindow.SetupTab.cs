/*
 * Appends the player car's current setup as a new column to one semicolon-separated file per
 * track, opens the setup folder in Explorer, loads a measurement file and redraws the telemetry
 * charts. Setup values come from static per-car arrays on MainWindow, read at the player's car
 * index. The charts read the measurement arrays and the sample count distance that LoadMeasurement
 * fills. updateDiagram1 fills the four series of the first chart with the wheel-by-wheel values of
 * the scenario stored in telemetryScenariosSelection1. drawScatter plots samples and their
 * per-value maxima on the EPM/gear chart, fits a fifth-degree polynomial through the maxima and
 * returns the x value where the fit peaks.
 */
using System;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Forms; // Folder dialog
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;

namespace TeamTelemetry_F1_2021
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Creates a .csv for every track, with every Setup
        /// Comparing is easier this way
        /// </summary>
        private void SetUpExportCSV(object sender, RoutedEventArgs e)
        {
            // Filename
            string sFileNameOhneEnd = MainWindow.mTrack[(int)MainWindow.m_trackId] + ".csv";
            // The file is named after the track found in MainWindow.mTrack at the current track
            // id, so each track has one file whose columns are the setups saved for it. Each
            // export reads the existing file, if there is one, into one array per row. It then
            // rewrites the whole file with those columns followed by one new column of current
            // values.
            string sFileName = Path.Combine(MainWindow.pathSetupString, sFileNameOhneEnd);

            // Wrtie Setup-CSV to Setup folder
            if (Directory.Exists(MainWindow.pathSetupString))
            {
                // Either way the folder exists after this block, which the File.Exists check and
                // the writer below rely on.
                Console.WriteLine("That path exists already.");
            }
            else
            {
                // Create setup Folder if it does not exist
                System.IO.Directory.CreateDirectory(MainWindow.pathSetupString);
            }
            // The outer try covers both reading and writing. The inner try around the read shows
            // its own message and returns before anything is written.
            try
            {
                // Stays 0 when no file exists yet. The column loop below then writes nothing, the
                // new setup becomes column 1, and the 500-element arrays are never read.
                Int32 numberOfSetups = 0;
                // Read file content
                string[] sSetupName = new string[500];
                string[] sSetupDate = new string[500];
                string[] sFrontWingAero = new string[500];
                string[] sRearWingAero = new string[500];
                string[] sDifferentialOnThrottle = new string[500];
                string[] sDifferentialOffThrottle = new string[500];
                string[] sFrontCamber = new string[500];
                string[] sRearCamber = new string[500];
                string[] sFrontToe = new string[500];
                string[] sRearToe = new string[500];
                string[] sFrontSuspension = new string[500];
                string[] sRearSuspension = new string[500];
                string[] sFrontAntiRollBar = new string[500];
                string[] sRearAntiRollBar = new string[500];
                string[] sFrontRideHeight = new string[500];
                string[] sRearRideHeight = new string[500];
                string[] sBrakePressure = new string[500];
                string[] sFrontBrakeBias = new string[500];
                string[] sFrontLeftTyrePressure = new string[500];
                string[] sFrontRightTyrePressure = new string[500];
                string[] sRearLeftTyrePressure = new string[500];
                string[] sRearRightTyrePressure = new string[500];
                string[] sBallast = new string[500];
                string[] sFuelLoad = new string[500];
                string[] sSetupComment = new string[500];
                Console.WriteLine("Everything is prepared to write file:");
                if (File.Exists(sFileName))
                {
                    System.Windows.Forms.MessageBox.Show("Setup already exists. Data will be added.");
                    // Open Measurement and read all arrays
                    try
                    {
                        // FileShare.ReadWrite lets this open succeed while another process has the
                        // file open for reading or writing.
                        FileStream fsSource = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        using (StreamReader sr = new StreamReader(fsSource, Encoding.Default))
                        {
                            // The track-name line is only echoed to the console and skipped.
                            Console.WriteLine(sr.ReadLine());
                            // The header "Setup No;1;2;3" splits into four parts, so three setups
                            // already exist and the new one will be number 4.
                            numberOfSetups = sr.ReadLine().Split(';').Count() - 1;
                            Console.WriteLine("Number of Setups: " + numberOfSetups.ToString());
                            // Each split row keeps its label at index 0, which is why the write
                            // loop reads index i + 1. If the file has fewer lines than expected,
                            // ReadLine returns null, Split throws, and the inner catch reports the
                            // file as unreadable.
                            sSetupName = sr.ReadLine().Split(';');
                            sSetupDate = sr.ReadLine().Split(';');
                            // Skips the ";" spacer row that is written after the date.
                            sr.ReadLine(); // ;
                            sFrontWingAero = sr.ReadLine().Split(';');
                            sRearWingAero = sr.ReadLine().Split(';');
                            sDifferentialOnThrottle = sr.ReadLine().Split(';');
                            sDifferentialOffThrottle = sr.ReadLine().Split(';');
                            sFrontCamber = sr.ReadLine().Split(';');
                            sRearCamber = sr.ReadLine().Split(';');
                            sFrontToe = sr.ReadLine().Split(';');
                            sRearToe = sr.ReadLine().Split(';');
                            sFrontSuspension = sr.ReadLine().Split(';');
                            sRearSuspension = sr.ReadLine().Split(';');
                            sFrontAntiRollBar = sr.ReadLine().Split(';');
                            sRearAntiRollBar = sr.ReadLine().Split(';');
                            sFrontRideHeight = sr.ReadLine().Split(';');
                            sRearRideHeight = sr.ReadLine().Split(';');
                            sBrakePressure = sr.ReadLine().Split(';');
                            sFrontBrakeBias = sr.ReadLine().Split(';');
                            sFrontLeftTyrePressure = sr.ReadLine().Split(';');
                            sFrontRightTyrePressure = sr.ReadLine().Split(';');
                            sRearLeftTyrePressure = sr.ReadLine().Split(';');
                            sRearRightTyrePressure = sr.ReadLine().Split(';');
                            sBallast = sr.ReadLine().Split(';');
                            sFuelLoad = sr.ReadLine().Split(';');
                            // Only a number (the fuel load is written as a float, e.g. "34.7") in the
                            // first value column marks this row as the fuel load, with the comment row following it. Otherwise the row just
                            // read is taken as the comment row: a copy of it becomes sSetupComment and
                            // every fuel field is set to "0", sized by the ballast row's column count.
                            if (float.TryParse(sFuelLoad[1], out float result))
                            {
                                sSetupComment = sr.ReadLine().Split(';');
                            }
                            else
                            {
                                sSetupComment = (string[])sFuelLoad.Clone();
                                for (int ii = 0; ii < sBallast.Count(); ii++)
                                {
                                    sFuelLoad[ii] = "0";
                                }
                            }
                        }
                        // The stream must be released before the writer below reopens the same
                        // file. Closing it again after the using block has disposed the reader
                        // does nothing further.
                        fsSource.Close();
                        Console.WriteLine("File closed");
                    }
                    catch
                    {
                        // The file is left as it is: rewriting it from what was read would lose the
                        // earlier setups.
                        System.Windows.Forms.MessageBox.Show("Can't read file. " + sFileName + " Is it corrupt? Please delete it and try again");
                        // Returning here leaves the file unchanged and skips the success message.
                        return;
                    }
                }
                // This creates or overwrites the whole file. Every earlier setup must already be
                // held in the arrays at this point, and the reader above must be closed before the
                // file can be reopened for writing. The writer is also disposed when a row throws.
                using StreamWriter sWriter = new StreamWriter(sFileName);
                // Write headline
                string sLineNumbers = ""; string sLineSetupName = ""; string sLineSetupDate = ""; string sLineFrontWingAero = "";
                // Each sLine string collects the earlier setups of one row, with every value
                // followed by ";". The new value can then simply be appended as the last column.
                string sLineRearWingAero = ""; string sLineDifferentialOnThrottle = ""; string sLineDifferentialOffThrottle = ""; string sLineFrontCamber = ""; string sLineRearCamber = ""; string sLineFrontToe = "";
                string sLineRearToe = ""; string sLineFrontSuspension = ""; string sLineRearSuspension = ""; string sLineFrontAntiRollBar = ""; string sLineRearAntiRollBar = ""; string sLineFrontRideHeight = "";
                string sLineRearRideHeight = ""; string sLineBrakePressure = ""; string sLineFrontBrakeBias = ""; string sLineFrontLeftTyrePressure = ""; string sLineFrontRightTyrePressure = "";
                string sLineRearLeftTyrePressure = ""; string sLineRearRightTyrePressure = ""; string sLineBallast = ""; string sLineFuelLoad = ""; string sLineSetupComment = "";


                string sTotalLine;
                // Day.month.year, then the hour formatted with " 00:" (a literal space, two
                // digits, a literal colon) and the two-digit minute. Hour 9 and minute 5 give "
                // 09:05" after the date.
                string setupDate = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");
                sTotalLine = MainWindow.mTrack[(int)MainWindow.m_trackId];
                sWriter.WriteLine(sTotalLine);
                // Copies columns 1..N of every row in order. A row with fewer columns than the
                // header throws IndexOutOfRangeException, which the outer catch reports with its
                // write message.
                for (int i = 0; i < numberOfSetups; i++)
                {
                    // Existing setups are renumbered 1..N rather than keeping the numbers from the
                    // file.
                    sLineNumbers = sLineNumbers + (i + 1).ToString() + ";";
                    sLineSetupName = sLineSetupName + sSetupName[i + 1] + ";";
                    sLineSetupDate = sLineSetupDate + sSetupDate[i + 1] + ";";
                    sLineFrontWingAero = sLineFrontWingAero + sFrontWingAero[i + 1] + ";";
                    sLineRearWingAero = sLineRearWingAero + sRearWingAero[i + 1] + ";";
                    sLineDifferentialOnThrottle = sLineDifferentialOnThrottle + sDifferentialOnThrottle[i + 1] + ";";
                    sLineDifferentialOffThrottle = sLineDifferentialOffThrottle + sDifferentialOffThrottle[i + 1] + ";";
                    sLineFrontCamber = sLineFrontCamber + sFrontCamber[i + 1] + ";";
                    sLineRearCamber = sLineRearCamber + sRearCamber[i + 1] + ";";
                    sLineFrontToe = sLineFrontToe + sFrontToe[i + 1] + ";";
                    sLineRearToe = sLineRearToe + sRearToe[i + 1] + ";";
                    sLineFrontSuspension = sLineFrontSuspension + sFrontSuspension[i + 1] + ";";
                    sLineRearSuspension = sLineRearSuspension + sRearSuspension[i + 1] + ";";
                    sLineFrontAntiRollBar = sLineFrontAntiRollBar + sFrontAntiRollBar[i + 1] + ";";
                    sLineRearAntiRollBar = sLineRearAntiRollBar + sRearAntiRollBar[i + 1] + ";";
                    sLineFrontRideHeight = sLineFrontRideHeight + sFrontRideHeight[i + 1] + ";";
                    sLineRearRideHeight = sLineRearRideHeight + sRearRideHeight[i + 1] + ";";
                    sLineBrakePressure = sLineBrakePressure + sBrakePressure[i + 1] + ";";
                    sLineFrontBrakeBias = sLineFrontBrakeBias + sFrontBrakeBias[i + 1] + ";";
                    sLineFrontRightTyrePressure = sLineFrontRightTyrePressure + sFrontLeftTyrePressure[i + 1] + ";"; // Thats Wrong but magical
                    sLineFrontLeftTyrePressure = sLineFrontLeftTyrePressure + sFrontRightTyrePressure[i + 1] + ";";
                    sLineRearRightTyrePressure = sLineRearRightTyrePressure + sRearLeftTyrePressure[i + 1] + ";";  // Thats Wrong but magical
                    sLineRearLeftTyrePressure = sLineRearLeftTyrePressure + sRearRightTyrePressure[i + 1] + ";";
                    sLineBallast = sLineBallast + sBallast[i + 1] + ";";
                    sLineFuelLoad = sLineFuelLoad + sFuelLoad[i + 1] + ";";
                    sLineSetupComment = sLineSetupComment + sSetupComment[i + 1] + ";";
                }
                // The header ends with N + 1, the number of the setup appended by this export. For
                // example, two earlier setups give "Setup No;1;2;3".
                sTotalLine = "Setup No;" + sLineNumbers + (numberOfSetups + 1).ToString();
                sWriter.WriteLine(sTotalLine);
                // The new column's name comes from MainWindow.setupName, and each car value below
                // is taken at index m_playerCarIndex.
                sTotalLine = "Setup Name;" + sLineSetupName + MainWindow.setupName;
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Date;" + sLineSetupDate + setupDate;
                sWriter.WriteLine(sTotalLine);
                // The spacer row keeps the line count the reader expects. Without it, every later
                // row would be read one row off on the next export.
                sTotalLine = ";";
                sWriter.WriteLine(sTotalLine);
                // Values without a format string are written with their default ToString,
                // unchanged.
                sTotalLine = "Front Wing Aero;" + sLineFrontWingAero + MainWindow.frontWing[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Wing Aero;" + sLineRearWingAero + MainWindow.rearWing[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Differential Adjustment On Throttle;" + sLineDifferentialOnThrottle + MainWindow.onThrottle[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Differential Adjustment Off Throttle;" + sLineDifferentialOffThrottle + MainWindow.offThrottle[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                // Camber and toe use "##.00", which always gives two decimals while the integer
                // digits are optional. For example, -3.5 gives "-3.50" and 0.25 gives ".25".
                sTotalLine = "Front Camber;" + sLineFrontCamber + MainWindow.frontCamber[(int)MainWindow.m_playerCarIndex].ToString("##.00");
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Camber;" + sLineRearCamber + MainWindow.rearCamber[(int)MainWindow.m_playerCarIndex].ToString("##.00");
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Toe;" + sLineFrontToe + MainWindow.frontToe[(int)MainWindow.m_playerCarIndex].ToString("##.00");
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Toe;" + sLineRearToe + MainWindow.rearToe[(int)MainWindow.m_playerCarIndex].ToString("##.00");
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Suspension;" + sLineFrontSuspension + MainWindow.frontSuspension[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Suspension;" + sLineRearSuspension + MainWindow.rearSuspension[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Anti-Roll Bar;" + sLineFrontAntiRollBar + MainWindow.frontAntiRollBar[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Anti-Roll Bar;" + sLineRearAntiRollBar + MainWindow.rearAntiRollBar[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Ride Height;" + sLineFrontRideHeight + MainWindow.frontSuspensionHeight[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Ride Height;" + sLineRearRideHeight + MainWindow.rearSuspensionHeight[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Brake Pressure;" + sLineBrakePressure + MainWindow.brakePressure[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Brake Bias;" + sLineFrontBrakeBias + MainWindow.brakeBias[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Right Tyre Pressure;" + sLineFrontRightTyrePressure + MainWindow.frontRightTyrePressure[(int)MainWindow.m_playerCarIndex].ToString(V);
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Front Left Tyre Pressure;" + sLineFrontLeftTyrePressure + MainWindow.frontLeftTyrePressure[(int)MainWindow.m_playerCarIndex].ToString(V);
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Right Tyre Pressure;" + sLineRearRightTyrePressure + MainWindow.rearRightTyrePressure[(int)MainWindow.m_playerCarIndex].ToString(V);
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Rear Left Tyre Pressure;" + sLineRearLeftTyrePressure + MainWindow.rearLeftTyrePressure[(int)MainWindow.m_playerCarIndex].ToString(V);
                sWriter.WriteLine(sTotalLine);
                sTotalLine = "Ballast;" + sLineBallast + MainWindow.ballast[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                // Fuel load is the last value row, so the next read finds it directly before the
                // comment row, where the float.TryParse check looks for it.
                sTotalLine = "Fuel Load;" + sLineFuelLoad + MainWindow.fuelLoad[(int)MainWindow.m_playerCarIndex];
                sWriter.WriteLine(sTotalLine);
                // Tabs and line breaks are removed so the comment stays in one CSV row. Otherwise
                // the row count on the next read would be off; semicolons are removed so it stays in
                // one column. The comment row has an empty label.
                sTotalLine = ";" + sLineSetupComment + Regex.Replace(tb_setupComment.Text, @"\t|\n|\r|;", "");
                sWriter.WriteLine(sTotalLine);
                // Closing flushes the rows to disk before the success message is shown. The using
                // declaration later disposes the already closed writer.
                sWriter.Close();
                System.Windows.Forms.MessageBox.Show("Export to " + sFileName + ".");
            }
            catch
            {
                // Any exception after the folder check lands here, including a failure to open the
                // file for writing and index errors while copying columns.
                System.Windows.Forms.MessageBox.Show("Can't write file. " + sFileName + " Is it open somewhere?");
            }
        }

        private void lb_SetupPath_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the setup folder in Windows Explorer when the path label is clicked, and shows
            // a message if the folder is missing.
            if (Directory.Exists(MainWindow.pathSetupString))
            {
                // Quotes around the path make Explorer receive it as one argument even when it
                // contains spaces.
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    Arguments = "\"" + MainWindow.pathSetupString + "\"",
                    FileName = "explorer.exe"
                };
                Process.Start(startInfo);
            }
            else
            {
                System.Windows.MessageBox.Show($"{MainWindow.pathSetupString} Directory does not exist!");
            }
        }

        /// <summary>
        /// First Scenario loaded at program start
        /// </summary>
        private void UpdateTelemetry(object sender, RoutedEventArgs e)
        {
            // Get path string to setup folder
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog()
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };
            // Process open file dialog box results 
            if (dlg.ShowDialog() == true)
            {
                // Path to measurement CSV file
                // Path.Combine returns its second argument unchanged when that argument is already
                // rooted, as the dialog's full file name is.
                string sFileName = Path.Combine(MainWindow.pathMeasString, dlg.FileName);
                // Open Measurement and read all arrays
                LoadMeasurement(sFileName); // Read all values to arrays
            }
            // The diagrams are redrawn even when the dialog was cancelled, in which case they show
            // whatever measurement was already loaded.
            updateDiagram(); // Plot distance to Diagram

            updateDiagram1(); // Diagram 1
            updateDiagram2(); // Diagram 2
            updateDiagram3(); // Diagram EPM Gear
            // Sets the first chart's scenario combobox to the stored selection index.
            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
        }

        /// <summary>
        /// Updates the criterias which are selected in the comboboxes
        /// </summary>
        private void updateDiagram1()
        {
            // Both info labels are blanked first. Only the wheel-slip and lap-time scenarios fill
            // them again.
            lb_Telemetry1_label1.Content = ""; lb_Telemetry1_label2.Content = "";
            // Löschen vorher
            if (SeriesCollectionTelemetry1[0].Values.Count > 0)
            {
                // The four series are emptied before refilling, so each call shows only the chosen
                // scenario instead of adding to the previous one.
                SeriesCollectionTelemetry1[0].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[1].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[1].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[2].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[2].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[3].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[3].Values.Clear();
            }

            // telemetryScenariosSelection1 picks scenario 0 to 6. Any other value leaves all four
            // series empty and only redraws the chart with the previous axis title.
            if (telemetryScenariosSelection1 == 0) // Suspension
            {
                myTelemetry1.AxisY[0].Title = "Suspension in mm";

                // Samples run from index 1 to distance - 1, so sample 0 is never plotted. Here
                // distance is the number of samples loaded.
                for (int i = 1; i < distance; i++)
                {
                    // The series order is rear-left, rear-right, front-left, front-right, the same
                    // in every four-wheel scenario below.
                    SeriesCollectionTelemetry1[0].Values.Add(mR_susRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_susRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_susFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_susFR[i]);

                }
            }
            else if (telemetryScenariosSelection1 == 1) // Surface Tyre Temp
            {
                myTelemetry1.AxisY[0].Title = "Surface Tyre Temp in °C";
                for (int i = 1; i < distance; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempSurfaceRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempSurfaceRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempSurfaceFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempSurfaceFR[i]);

                }
            }
            else if (telemetryScenariosSelection1 == 2) // Inner Tyre Temp
            {
                myTelemetry1.AxisY[0].Title = "Inner Tyre Temp in °C";
                for (int i = 1; i < distance; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempInnerRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempInnerRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempInnerFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempInnerFR[i]);

                }
            }
            else if (telemetryScenariosSelection1 == 3) // Brake temp
            {
                myTelemetry1.AxisY[0].Title = "Brake Temp in °C";
                for (int i = 1; i < distance; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_brakeRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_brakeRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_brakeFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_brakeFR[i]);
                }
            }
            else if (telemetryScenariosSelection1 == 4) // Wheel slip
            {
                // The counters below hold the number of samples with slip under heavy braking, one
                // per axle. They are then turned into each axle's share.
                double percentageBrakeREAR = 0.0;
                double percentageBrakeFRONT = 0.0;
                int numberBrakingSlipREAR = 0;
                int numberBrakingSlipFRONT = 0;
                myTelemetry1.AxisY[0].Title = "Wheel Slip";
                for (int i = 1; i < distance; i++)
                {
                    // A sample counts for an axle when mR_brk exceeds 90 and either wheel of that
                    // axle has slip below -0.1. One sample can count for both axles.
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipRL[i] < -0.1 || mR_wheelSlipRR[i] < -0.1)
                        {
                            numberBrakingSlipREAR++;
                        }
                    }
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipFL[i] < -0.1 || mR_wheelSlipFR[i] < -0.1)
                        {
                            numberBrakingSlipFRONT++;
                        }
                    }
                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSlipRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSlipRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSlipFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSlipFR[i]);
                }
                // Each axle's share of all counted samples. For example, 30 front and 10 rear give
                // 75.0 % and 25.0 %. With no counted sample the double division is 0/0, so both
                // labels show NaN.
                percentageBrakeFRONT = ((double)numberBrakingSlipFRONT / (numberBrakingSlipFRONT + numberBrakingSlipREAR)) * 100;
                percentageBrakeREAR = ((double)numberBrakingSlipREAR / (numberBrakingSlipFRONT + numberBrakingSlipREAR)) * 100;
                lb_Telemetry1_label1.Content = "Wheel Slip Brake Front: " + percentageBrakeFRONT.ToString("0.0") + " %";
                lb_Telemetry1_label2.Content = "Wheel Slip Brake Rear: " + percentageBrakeREAR.ToString("0.0") + " %";
            }
            else if (telemetryScenariosSelection1 == 5) // Wheel speed
            {
                myTelemetry1.AxisY[0].Title = "Wheel Speed";
                for (int i = 1; i < distance; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSpeedRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSpeedRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSpeedFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSpeedFR[i]);
                }
            }
            else if (telemetryScenariosSelection1 == 6) // Lap Time
            {
                myTelemetry1.AxisY[0].Title = "Lap Time";
                for (int i = 1; i < distance; i++)
                {
                    // Only series 0 is filled here, and the other three stay empty from the
                    // clearing above.
                    SeriesCollectionTelemetry1[0].Values.Add(mR_Lap_t[i]);
                }
                // Infos im LBL
                lb_Telemetry1_label1.Content = "Distance: " + distance.ToString("0.0") + " m";
            }
            // Redraws the chart after its series and axis title have changed.
            myTelemetry1.Update();
        }

        /// <summary>
        /// Creates a Scatter Diagram with Polynom-Fit
        /// </summary>
        /// <returns> sugested Gear </returns>
        private int drawScatter(double[] xDataValues, double[] yDataValues, int tempStart, int tempRange, int posGraph)
        {
            // Initialize
            double[] YYmaxValues = new double[tempStart + tempRange];
            // Works on integer bins from tempStart to tempStart + tempRange - 1. Each sample whose
            // x equals a bin is plotted in series posGraph, and the largest positive y of each bin
            // feeds the polynomial fit.
            int max = 0;
            int min1 = 0;
            int start = 0;
            int ende = 0;
            int imax = 0;
            double ymax, yy;
            double x0, x1, x2, x3, x4, x5;
            for (int i1 = 0; i1 < tempRange; i1++)
            {
                YYmaxValues[i1] = 0;
            }

            // first step: Store YY max values for every temp

            for (int sample = 0; sample < distance; sample++)
            {
                // Only x values exactly equal to an integer inside the range match. Fractional
                // values and values outside the range are neither plotted nor used for the maxima.
                for (int i1 = tempStart; i1 < (tempStart + tempRange); i1++)
                {
                    // YYmaxValues is indexed by the absolute x value, which is why it has
                    // tempStart + tempRange entries. Because it starts at 0, a bin whose y values
                    // are all zero or negative keeps 0.
                    if (xDataValues[sample] == i1)
                    {
                        // store max YY values - is added later
                        if (yDataValues[sample] > YYmaxValues[i1])
                        {
                            YYmaxValues[i1] = yDataValues[sample];
                        }
                        // Points are only ever added here. This method clears none of series
                        // posGraph, 5 or 6.
                        SeriesCollectionTelemetryEPMGear[posGraph].Values.Add(new ScatterPoint(xDataValues[sample], yDataValues[sample]));
                    }
                }
            }

            // Second use Max values for Polynom

            List<double> tempData2 = new List<double>();
            List<double> YYData2 = new List<double>();
            bool first = false;

            // Collects every bin with a positive maximum. min1 and max record the first and last
            // such bin as offsets from tempStart.
            for (int i1 = 0; i1 < tempRange; i1++)
            {
                if (YYmaxValues[tempStart + i1] > 0)
                {
                    if (first == false)
                    {
                        min1 = i1;
                        first = true;
                    }
                    max = i1;
                    // Series 5 shows each maximum at its absolute x, while the fit below uses the
                    // offsets from tempStart as x.
                    SeriesCollectionTelemetryEPMGear[5].Values.Add(new ScatterPoint(tempStart + i1, YYmaxValues[tempStart + i1]));

                    tempData2.Add(i1);
                    YYData2.Add(YYmaxValues[tempStart + i1]);
                }
            }

            double[] tempData = tempData2.ToArray(); // convert to array
            double[] YYData = YYData2.ToArray(); // convert to array

            // use first step results - fit polynom with YYmax-values
            if (tempData.Length > 5)
            {
                // A degree-5 polynomial has six coefficients, so at least six populated bins are
                // needed. coeff2[k] is the factor of x to the power k, where x is the offset from
                // tempStart.
                double[] coeff2 = MathNet.Numerics.Fit.Polynomial(tempData, YYData, 5, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);

                ymax = 0;
                start = min1;
                ende = max;

                // Samples the fit every 0.2 from the first populated offset up to, but not
                // including, the last one. The highest value above 0 is kept as the peak.
                for (yy = start; yy < ende; yy = yy + 0.2)
                {
                    x0 = coeff2[0];
                    x1 = coeff2[1] * (yy);
                    x2 = coeff2[2] * (yy) * (yy);
                    x3 = coeff2[3] * (yy) * (yy) * (yy);
                    x4 = coeff2[4] * (yy) * (yy) * (yy) * (yy);
                    x5 = coeff2[5] * (yy) * (yy) * (yy) * (yy) * (yy);
                    if (x0 + x1 + x2 + x3 + x4 + x5 > ymax)
                    {
                        // imax keeps the integer part of the offset at the peak. For example, a
                        // peak at 3.6 gives 3, so with tempStart 10 the method returns 13.
                        imax = (int)yy;
                        ymax = x0 + x1 + x2 + x3 + x4 + x5;
                    }
                    // Series 6 draws the fitted curve at absolute x positions, so it lines up with
                    // the scatter points.
                    SeriesCollectionTelemetryEPMGear[6].Values.Add(new ScatterPoint(tempStart + yy, x0 + x1 + x2 + x3 + x4 + x5));
                }
            }

            // The x axis spans the populated bins with a margin of 5 on each side. When no bin is
            // populated, the axis spans tempStart - 5 to tempStart + 5.
            myTelemetryEPMGear.AxisX[0].MinValue = (tempStart + min1 - 5);
            myTelemetryEPMGear.AxisX[0].MaxValue = (tempStart + max + 5);

            // With fewer than six populated bins, or a fit that never rises above 0, imax is still
            // 0 and tempStart itself is returned.
            return (tempStart + imax);
        }
    }
}
