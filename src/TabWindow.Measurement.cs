/*
 * Loads a saved lap measurement into the window: it reads a semicolon-separated text file,
 * optionally through a .gz copy, shows the header and car setup in labels, and fills the
 * per-sample channel arrays. The header is positional. After the format check, the second field of
 * each line goes to a fixed label, so the file's line order must match the reads one for one. Data
 * rows are parsed into parallel arrays by sample index. PrepareOptimizer then resamples every
 * channel onto a one-metre grid, using the lap-distance array, which is left unchanged, as the
 * x-axis. Any exception inside the try, including one from resampling, ends the load with a
 * message box.
 */
using System.IO;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using LiveCharts;
using System;
using System.Collections.Generic;
using LiveCharts.Wpf;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = System.Windows.Forms.MessageBox;

namespace TeamTelemetry_F1_2021
{
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Expects the name of a file in MainWindow.pathMeasString, with or without a .gz suffix.
        /// On a format mismatch it returns before any channel array is touched. On success,
        /// laengeMessung1 holds the number of data rows and each channel field is replaced by its
        /// per-metre array.
        /// </summary>
        private void LoadMeasurement(string file)
        {
            bool gzip = false;
            // Contains is used rather than a suffix test, and three characters are cut from the
            // end, so "x.csv.gz" becomes "x.csv". The .gz copy is found later by adding the suffix
            // back to this shortened name.
            if (file.Contains(".gz"))
            {
                file = file.Substring(0,file.Length - 3);
                gzip = true;
            }

            // The label shows the name without the .gz suffix.
            this.lb_selection.Content = file;

            string trackName = "";

            // Each track name in MainWindow.mTrack is searched for in the file name, and when
            // several match, the last one in enumeration order wins. The name taken runs from the
            // match to the last '.'. For "a_T.csv" with value "T", start1 is 2, length1 is 1 and
            // trackName is "T". A match at index 0 is ignored because the test is start1 > 0. If
            // the name has no '.', length1 is negative and Substring throws, which happens outside
            // the try.
            foreach (KeyValuePair<int, string> pairtrack in MainWindow.mTrack)
            {
                int start1 = file.IndexOf(pairtrack.Value);
                int length1 = file.LastIndexOf(".") - start1;
                if (start1 > 0)
                {
                    trackName = file.Substring(start1, length1);
                    tda_tracknumber = pairtrack.Key;
                }
            }
            // This is an exact match on the extracted text. If anything sits between the track
            // name and the extension, no value matches, FirstOrDefault yields a default pair, and
            // trackKey is 0.
            int trackKey = MainWindow.mTrack.FirstOrDefault(x => x.Value == trackName).Key;

            // This label is provisional and is overwritten from the file's own track line once the
            // header is read.
            lb_trackName.Content = "Track: " + trackName + "     " + trackKey;

            string path = Path.Combine(MainWindow.pathMeasString, file);
            // sourceFile points at the compressed copy, while path is the uncompressed name that
            // StreamReader opens. For a gzip load the file at path has to exist once Decompress
            // returns; otherwise the open throws and the catch reports it.
            var sourceFile = new FileInfo(path + ".gz");

            try
            {
                if (gzip == true) { Decompress(sourceFile); }

                Console.WriteLine("Measurement path: {0}", path);
                using (StreamReader sr = new StreamReader(path))
                {
                    string line = sr.ReadLine();
                    string[] items = line.Split(';');
                    // The first line must read "Measurement Format;V2.5". The version is compared
                    // as an exact string, so any other version, even a later one, is rejected
                    // before the data is read.
                    if (items[0] == "Measurement Format")
                    {
                        string expectedVersion = "V2.5";
                        if (items[1] == expectedVersion)
                        {
                            Console.WriteLine("Correct Format. Lets continue.");
                        }
                        else
                        {
                            MessageBox.Show("This measurement file has format " + items[1] + " but " + expectedVersion + " is required.");
                            sr.Close();
                            if (gzip == true) { File.Delete(file); }
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The measurement format is not correct. May be too old.");
                        sr.Close();
                        if (gzip == true) { File.Delete(file); }
                        return;
                    }

                    // From here each header line is read in sequence and only its second field is
                    // used; the label in the first field is not checked. A missing line leaves
                    // line null, so Split throws, and a line without ';' makes items[1] throw.
                    // Both cases end in the catch, and the labels filled so far stay on screen.
                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_trackName.Content = "Track: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_date.Content = "Date: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_weather.Content = "Weather: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_airtemp.Content = "Air Temp: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_tracktemp.Content = "Track Temp: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_car.Content = "Car: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_labNum.Content = "Lap: " + items[1];


                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_lapTime.Content = "Lap Time: " + items[1];

                    // This line holds a second form of the lap time, which is appended in
                    // parentheses to the text just set.
                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_lapTime.Content = this.lb_lapTime.Content?.ToString() + " (" + items[1] + ")";

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_S1.Content = "S1: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_S2.Content = "S2: " + items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_S3.Content = "S3: " + items[1];


                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_tyre.Content = "Tyre: " + items[1];


                    // One line is skipped before the setup block. If the file gains or loses a
                    // line here, every later setup label shifts by one.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontWingAero.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearWingAero.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_DiffOnThrottle.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_DiffOffThrottle.Content = items[1];

                    // Camber and toe are parsed with the invariant culture, so the file must use
                    // '.' as the decimal separator. They are shown with two decimals in the
                    // current culture: "-2.5" becomes "-2.50", or "-2,50" where ',' is the
                    // separator. The other setup values are shown as raw text.
                    line = sr.ReadLine();
                    items = line.Split(';');
                    double temp = double.Parse(items[1], CultureInfo.InvariantCulture);
                    this.lb_setupMeas_FrontCamber.Content = temp.ToString("0.00");

                    line = sr.ReadLine();
                    items = line.Split(';');
                    temp = double.Parse(items[1], CultureInfo.InvariantCulture);
                    this.lb_setupMeas_RearCamber.Content = temp.ToString("0.00");

                    line = sr.ReadLine();
                    items = line.Split(';');
                    temp = double.Parse(items[1], CultureInfo.InvariantCulture);
                    this.lb_setupMeas_FrontToe.Content = temp.ToString("0.00");

                    line = sr.ReadLine();
                    items = line.Split(';');
                    temp = double.Parse(items[1], CultureInfo.InvariantCulture);
                    this.lb_setupMeas_RearToe.Content = temp.ToString("0.00");

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontSusp.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearSusp.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontRollBar.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearRollBar.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontRideHeight.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearRideHeight.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_BrakePressure.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontBrakeBias.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontRightTyrePressure.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FrontLeftTyrePressure.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearRightTyrePressure.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_RearLeftTyrePressure.Content = items[1];

                    // One more line is skipped before the fuel load.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    items = line.Split(';');
                    this.lb_setupMeas_FuelLoad.Content = items[1];

                    line = sr.ReadLine();
                    items = line.Split(';');
                    // The setup comment goes to the tooltip, not to the label's content.
                    this.lb_measSetupComment.ToolTip = items[1];

                    // Two lines are skipped, and the data rows start right after them.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    // count serves both as the row index into every channel array and, after the
                    // loop, as the number of rows read.
                    int count = 0;
                    while (true)
                    {
                        // Only end of file stops the loop. A blank line splits into one empty
                        // field, Double.Parse then throws, and control goes to the catch before
                        // any resampling runs.
                        line = sr.ReadLine();
                        Console.WriteLine(line);
                        if (line == null)
                            break;

                        items = line.Split(';');
                        // Columns are mapped by fixed position: 0–8, 10–39 and 42–45 are read,
                        // while 9, 40 and 41 are not. A row with fewer than 46 fields throws and
                        // ends in the catch. The index write throws the same way when there are
                        // more rows than a channel array holds.
                        mR_lapDistance[count] = Double.Parse(items[0], CultureInfo.InvariantCulture);
                        mR_Lap_t[count] = Double.Parse(items[1], CultureInfo.InvariantCulture);
                        mR_engine[count] = Double.Parse(items[2], CultureInfo.InvariantCulture);
                        mR_gear[count] = Double.Parse(items[3], CultureInfo.InvariantCulture);
                        mR_veh[count] = Double.Parse(items[4], CultureInfo.InvariantCulture);
                        mR_app[count] = Double.Parse(items[5], CultureInfo.InvariantCulture);
                        mR_brk[count] = Double.Parse(items[6], CultureInfo.InvariantCulture);
                        m_world_x[count] = Double.Parse(items[7], CultureInfo.InvariantCulture);
                        m_world_z[count] = Double.Parse(items[8], CultureInfo.InvariantCulture);
                        mR_susRL[count] = Double.Parse(items[10], CultureInfo.InvariantCulture);
                        mR_susRR[count] = Double.Parse(items[11], CultureInfo.InvariantCulture);
                        mR_susFL[count] = Double.Parse(items[12], CultureInfo.InvariantCulture);
                        mR_susFR[count] = Double.Parse(items[13], CultureInfo.InvariantCulture);
                        mR_susVelRL[count] = Double.Parse(items[14], CultureInfo.InvariantCulture);
                        mR_susVelRR[count] = Double.Parse(items[15], CultureInfo.InvariantCulture);
                        mR_susVelFL[count] = Double.Parse(items[16], CultureInfo.InvariantCulture);
                        mR_susVelFR[count] = Double.Parse(items[17], CultureInfo.InvariantCulture);
                        mR_gLat[count] = Double.Parse(items[18], CultureInfo.InvariantCulture);
                        mR_gLon[count] = Double.Parse(items[19], CultureInfo.InvariantCulture);
                        mR_gVer[count] = Double.Parse(items[20], CultureInfo.InvariantCulture);
                        // Combined g from the lateral and longitudinal values; vertical is not
                        // included. For example, lat 3 and lon 4 give 5.
                        mR_gGes[count] = Math.Sqrt(mR_gLat[count] * mR_gLat[count] + mR_gLon[count] * mR_gLon[count]);
                        mR_yaw[count] = Double.Parse(items[21], CultureInfo.InvariantCulture);
                        mR_pitch[count] = Double.Parse(items[22], CultureInfo.InvariantCulture);
                        mR_roll[count] = Double.Parse(items[23], CultureInfo.InvariantCulture);
                        mR_tempSurfaceRL[count] = Double.Parse(items[24], CultureInfo.InvariantCulture);
                        mR_tempSurfaceRR[count] = Double.Parse(items[25], CultureInfo.InvariantCulture);
                        mR_tempSurfaceFL[count] = Double.Parse(items[26], CultureInfo.InvariantCulture);
                        mR_tempSurfaceFR[count] = Double.Parse(items[27], CultureInfo.InvariantCulture);
                        mR_tempInnerRL[count] = Double.Parse(items[28], CultureInfo.InvariantCulture);
                        mR_tempInnerRR[count] = Double.Parse(items[29], CultureInfo.InvariantCulture);
                        mR_tempInnerFL[count] = Double.Parse(items[30], CultureInfo.InvariantCulture);
                        mR_tempInnerFR[count] = Double.Parse(items[31], CultureInfo.InvariantCulture);
                        mR_brakeRL[count] = Double.Parse(items[32], CultureInfo.InvariantCulture);
                        mR_brakeRR[count] = Double.Parse(items[33], CultureInfo.InvariantCulture);
                        mR_brakeFL[count] = Double.Parse(items[34], CultureInfo.InvariantCulture);
                        mR_brakeFR[count] = Double.Parse(items[35], CultureInfo.InvariantCulture);
                        mR_wheelSlipRL[count] = Double.Parse(items[36], CultureInfo.InvariantCulture);
                        mR_wheelSlipRR[count] = Double.Parse(items[37], CultureInfo.InvariantCulture);
                        mR_wheelSlipFL[count] = Double.Parse(items[38], CultureInfo.InvariantCulture);
                        mR_wheelSlipFR[count] = Double.Parse(items[39], CultureInfo.InvariantCulture);
                        mR_wheelSpeedRL[count] = Double.Parse(items[42], CultureInfo.InvariantCulture);
                        mR_wheelSpeedRR[count] = Double.Parse(items[43], CultureInfo.InvariantCulture);
                        mR_wheelSpeedFL[count] = Double.Parse(items[44], CultureInfo.InvariantCulture);
                        mR_wheelSpeedFR[count] = Double.Parse(items[45], CultureInfo.InvariantCulture);
                        count++;
                    }

                    // The row count is stored before resampling because each PrepareOptimizer call
                    // below uses it to know how many sample entries are valid.
                    laengeMessung1 = count;
                    sr.Close();
                    if (gzip == true) { File.Delete(file); }

                    // calculate fehlende Werte
                    mR_Lap_t = PrepareOptimizer(mR_Lap_t, mR_lapDistance, laengeMessung1);
                    // mR_lapDistance is the shared x-axis for every call and is itself not
                    // resampled, so it stays indexed by sample. Each call returns an array one
                    // element longer than its input, so each successful load lengthens these
                    // fields by one.
                    mR_engine = PrepareOptimizer(mR_engine, mR_lapDistance, laengeMessung1);
                    mR_gear = PrepareOptimizer(mR_gear, mR_lapDistance, laengeMessung1);
                    mR_veh = PrepareOptimizer(mR_veh, mR_lapDistance, laengeMessung1);
                    mR_app = PrepareOptimizer(mR_app, mR_lapDistance, laengeMessung1);
                    mR_brk = PrepareOptimizer(mR_brk, mR_lapDistance, laengeMessung1);
                    m_world_x = PrepareOptimizer(m_world_x, mR_lapDistance, laengeMessung1);
                    m_world_z = PrepareOptimizer(m_world_z, mR_lapDistance, laengeMessung1);
                    mR_susRL = PrepareOptimizer(mR_susRL, mR_lapDistance, laengeMessung1);
                    mR_susRR = PrepareOptimizer(mR_susRR, mR_lapDistance, laengeMessung1);
                    mR_susFL = PrepareOptimizer(mR_susFL, mR_lapDistance, laengeMessung1);
                    mR_susFR = PrepareOptimizer(mR_susFR, mR_lapDistance, laengeMessung1);
                    mR_susVelRL = PrepareOptimizer(mR_susVelRL, mR_lapDistance, laengeMessung1);
                    mR_susVelRR = PrepareOptimizer(mR_susVelRR, mR_lapDistance, laengeMessung1);
                    mR_susVelFL = PrepareOptimizer(mR_susVelFL, mR_lapDistance, laengeMessung1);
                    mR_susVelFR = PrepareOptimizer(mR_susVelFR, mR_lapDistance, laengeMessung1);
                    mR_gLat = PrepareOptimizer(mR_gLat, mR_lapDistance, laengeMessung1);
                    mR_gLon = PrepareOptimizer(mR_gLon, mR_lapDistance, laengeMessung1);
                    mR_gVer = PrepareOptimizer(mR_gVer, mR_lapDistance, laengeMessung1);
                    // mR_gGes is resampled from its own per-sample values. Between samples it is
                    // therefore a straight-line interpolation of the combined value, not a
                    // recomputation from the interpolated lateral and longitudinal values.
                    mR_gGes = PrepareOptimizer(mR_gGes, mR_lapDistance, laengeMessung1);
                    mR_yaw = PrepareOptimizer(mR_yaw, mR_lapDistance, laengeMessung1);
                    mR_pitch = PrepareOptimizer(mR_pitch, mR_lapDistance, laengeMessung1);
                    mR_roll = PrepareOptimizer(mR_roll, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRL = PrepareOptimizer(mR_tempSurfaceRL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRR = PrepareOptimizer(mR_tempSurfaceRR, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFL = PrepareOptimizer(mR_tempSurfaceFL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFR = PrepareOptimizer(mR_tempSurfaceFR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRL = PrepareOptimizer(mR_tempInnerRL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRR = PrepareOptimizer(mR_tempInnerRR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFL = PrepareOptimizer(mR_tempInnerFL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFR = PrepareOptimizer(mR_tempInnerFR, mR_lapDistance, laengeMessung1);
                    mR_brakeRL = PrepareOptimizer(mR_brakeRL, mR_lapDistance, laengeMessung1);
                    mR_brakeRR = PrepareOptimizer(mR_brakeRR, mR_lapDistance, laengeMessung1);
                    mR_brakeFL = PrepareOptimizer(mR_brakeFL, mR_lapDistance, laengeMessung1);
                    mR_brakeFR = PrepareOptimizer(mR_brakeFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRL = PrepareOptimizer(mR_wheelSlipRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRR = PrepareOptimizer(mR_wheelSlipRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFL = PrepareOptimizer(mR_wheelSlipFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFR = PrepareOptimizer(mR_wheelSlipFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRL = PrepareOptimizer(mR_wheelSpeedRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRR = PrepareOptimizer(mR_wheelSpeedRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFL = PrepareOptimizer(mR_wheelSpeedFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFR = PrepareOptimizer(mR_wheelSpeedFR, mR_lapDistance, laengeMessung1);

                    Console.WriteLine("Finish reading measurement file (Length: " + laengeMessung1 + ")");
                    // distance is set by each PrepareOptimizer call. All calls use the same
                    // distances and count, so the printed value is the whole metre of the last
                    // sample.
                    Console.WriteLine("Finish reading measurement file (Distance: " + distance + ")");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Can't read measurement file: " + file + " / Reason: " + e.Message);
            }
        }

        /// <summary>
        /// Turns per-sample values into an array indexed by whole metres of lap distance,
        /// interpolating across gaps. Metres no sample reaches stay 0. The result has mR.Length + 1
        /// entries, so an index throws if a whole metre exceeds mR.Length or a distance is -1 or
        /// less. As a side effect it sets the static distance, which is reset to 0 first so that it
        /// stays 0 when there are no samples.
        /// </summary>
        public static double[] PrepareOptimizer(double[] mR, double[] mR_lapDistance, int laengeMessung)
        {
            distance = 0;
            double[] perMetre = new double[mR.Length + 1];

            if (laengeMessung > 0)
            {
                // The loop below writes a sample's metre only when the next one is reached, so the
                // first sample's metre is written here.
                perMetre[(int)mR_lapDistance[0]] = mR[0];
                for (int i = 1; i < laengeMessung; i++) // fehlende Werte einsetzen
                {
                    // The cast truncates toward zero, so 10.1 and 10.9 both fall in metre 10, and
                    // consecutive samples within one metre give a delta of 0.
                    int delta = (int)mR_lapDistance[i] - (int)mR_lapDistance[i - 1];

                    int startMetre = 0;
                    int endMetre = 0;
                    // A gap of two or more metres is filled by linear interpolation. Both ends are
                    // set from the samples, and the slope uses the real, unrounded distances.
                    // Example: distances 10.0 and 13.0 with values 2 and 8 give diff 2, so metres
                    // 11 and 12 get 4 and 6 and metre 13 gets 8. If several samples shared metre
                    // 10, the start is rewritten with the latest of them.
                    if (delta > 1)
                    {
                        startMetre = (int)mR_lapDistance[i - 1];
                        endMetre = (int)mR_lapDistance[i];

                        perMetre[startMetre] = mR[(i - 1)];
                        perMetre[endMetre] = mR[(i)];

                        double diff = (mR[(i)] - mR[(i - 1)]) / (mR_lapDistance[(i)] - mR_lapDistance[(i - 1)]);
                        int counter = 1;
                        for (int j = startMetre + 1; j < endMetre; j++)
                        {
                            perMetre[j] = perMetre[startMetre] + counter * diff;
                            counter++;

                        }
                    }
                    else if (delta != 0)
                    {
                        // This branch handles a step of exactly one metre, and also a backward
                        // step, which overwrites the lower metre. A delta of 0 writes nothing, so
                        // within one metre the first sample to arrive is kept unless a following
                        // gap rewrites it.
                        perMetre[(int)mR_lapDistance[i]] = mR[(i)];
                    }
                }
                // distance is the last sample's whole metre, not the largest metre reached.
                distance = (int)mR_lapDistance[laengeMessung - 1];
                Console.WriteLine("Samples: {0} / Distance: {1} m", laengeMessung, distance);
            }
            return perMetre;
        }


    }
}
