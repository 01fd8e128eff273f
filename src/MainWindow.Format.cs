using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    // Time formatting, colour scales, logging, ini counters and the key helpers of UserEncrypt/UserDecrypt.
    public partial class MainWindow : Window
    {
        // 999.9 (stored as float) and 0 mean "no time yet".
        private static bool NoTime(double s)
        {
            return s <= 0 || double.IsNaN(s) || Math.Abs(s - 999.9) < 0.01;
        }

        // "m:ss.fff" in total minutes, also from one hour on ("81:03.456" fits the VARCHAR(10) race-time column); the decimal separator follows the current culture.
        private static string MinSec(double s)
        {
            long ms = (long)Math.Round(s * 1000);
            string sec = (ms % 60000 / 1000.0).ToString("00.000");
            return ms / 60000 + ":" + sec;
        }

        // "ss.fff" below a minute, else "m:ss.fff"; callers read the short form back with Convert.ToDouble.
        private static string SecOrMinSec(double s)
        {
            return Math.Round(s, 3) < 60 ? s.ToString("0.000") : MinSec(s);
        }

        private static string Sign(double d)
        {
            return d < 0 ? "-" : "+";
        }

        // Lap time, e.g. "1:23.456"; empty when there is no time.
        public static string timeFormat(double s)
        {
            return NoTime(s) ? "" : MinSec(s);
        }

        // Sector time, e.g. "28.123"; empty when there is no time.
        public static string timeFormatS(double s)
        {
            return NoTime(s) ? "" : SecOrMinSec(s);
        }

        // Split time (sector or sum of sectors); "00:00.000" when there is none (nextTime tests for it).
        public static string timeFormatS2(double s)
        {
            return NoTime(s) ? "00:00.000" : SecOrMinSec(s);
        }

        // Running lap time in W1, tenths only, e.g. "1:23.4".
        public static string timeFormatW1(double s)
        {
            if (s < 0) s = 0;
            long tenths = (long)(s * 10);
            return (tenths / 600) + ":" + (tenths % 600 / 10.0).ToString("00.0");
        }

        // Signed gap, e.g. "+1.234" or "+1:02.345"; empty beyond 800 s (arithmetic with the 999.9 placeholder).
        public static string timeFormatDelta(double d)
        {
            if (Math.Abs(d) > 800 || double.IsNaN(d)) return "";
            return Sign(d) + SecOrMinSec(Math.Abs(d));
        }

        // Signed delta in seconds for W1 and the statistics window, e.g. "-0.456".
        public static string timeFormatDeltaW1(double d)
        {
            if (Math.Abs(d) > 800 || double.IsNaN(d)) return "";
            return Sign(d) + Math.Abs(d).ToString("0.000");
        }

        // Gap to the car behind, shown as a negative value with tenths like the "0,0" placeholder of W3.
        public static string timeFormatDeltaMinus(double d)
        {
            if (Math.Abs(d) > 800 || double.IsNaN(d)) return "";
            return "-" + Math.Abs(d).ToString("0.0");
        }

        // Interval to the car in front for the stream window, hundredths.
        public static string timeFormatTimeDiff2(double d)
        {
            if (Math.Abs(d) > 800 || double.IsNaN(d)) return "";
            return Sign(d) + Math.Abs(d).ToString("0.00");
        }

        // Own time minus the other's time into the label: green when faster, red when slower.
        public static void timeFormatDeltaComplex2(Label label, double mine, double other)
        {
            if (NoTime(mine) || NoTime(other))
            {
                label.Content = "";
                return;
            }
            double d = mine - other;
            label.Content = timeFormatDelta(d);
            label.Foreground = d <= 0 ? Brushes.LightGreen : Brushes.Red;
        }

        // Session time left or race time, "h:mm:ss" or "mm:ss".
        public static string timeRemaining(double s)
        {
            long t = Math.Max(0, (long)s);
            return t >= 3600 ? (t / 3600) + ":" + (t / 60 % 60).ToString("00") + ":" + (t % 60).ToString("00") : (t / 60).ToString("00") + ":" + (t % 60).ToString("00");
        }

        // "yyyyMMdd" or "yyyyMMddHHmm" to "dd.MM.yyyy" (the code LookupFastLap has inline).
        public static string convertDatum(string datum)
        {
            if (datum == null || datum.Length < 8) return datum;
            return datum.Substring(6, 2) + "." + datum.Substring(4, 2) + "." + datum.Substring(0, 4);
        }

        private static Color Mix(Color a, Color b, double f)
        {
            f = Math.Max(0, Math.Min(1, f));
            return Color.FromRgb((byte)(a.R + (b.R - a.R) * f), (byte)(a.G + (b.G - a.G) * f), (byte)(a.B + (b.B - a.B) * f));
        }

        // Wear or damage 0..max: green, yellow at half, red at max.
        public static Color GetColorForValue(double value, double max)
        {
            double f = max > 0 ? value / max : 0;
            return f < 0.5 ? Mix(Colors.LimeGreen, Colors.Yellow, f * 2) : Mix(Colors.Yellow, Colors.Red, (f - 0.5) * 2);
        }

        // Temperature: blue when cold, green between cold and hot, then yellow to red up to max.
        private static Color TemperatureColor(double value, double cold, double hot, double max)
        {
            if (value < cold) return Mix(Colors.DodgerBlue, Colors.LimeGreen, value / cold);
            if (value <= hot) return Colors.LimeGreen;
            double f = (value - hot) / Math.Max(1, max - hot);
            return f < 0.5 ? Mix(Colors.LimeGreen, Colors.Yellow, f * 2) : Mix(Colors.Yellow, Colors.Red, (f - 0.5) * 2);
        }

        // Brakes (max 1100) and tyre surface (max 120): working range 50..80 % of max.
        public static Color GetColorForTValue(double value, double max)
        {
            return TemperatureColor(value, max * 0.5, max * 0.8, max);
        }

        // Inner tyre temperature, dry compounds (max 150): about 90..110 °C.
        public static Color GetColorForTInnerValue(double value, double max)
        {
            return TemperatureColor(value, max * 0.6, max * 0.73, max);
        }

        // Inner tyre temperature, intermediates (max 140): about 77..98 °C.
        public static Color GetColorForTInnerInterValue(double value, double max)
        {
            return TemperatureColor(value, max * 0.55, max * 0.7, max);
        }

        // Inner tyre temperature, wets (max 130): about 65..88 °C.
        public static Color GetColorForTInnerWetValue(double value, double max)
        {
            return TemperatureColor(value, max * 0.5, max * 0.68, max);
        }

        // W1 position box: green for a while after a gain, red after a loss (timers from SetTimerGreen/SetTimerRed).
        public static SolidColorBrush CheckColorPosChange(int car, SolidColorBrush current)
        {
            var lap = m_car_data2[car];
            if (lap.m_triggerOvertake)
            {
                if (!lap.m_OvertakeTimerRunning)
                {
                    lap.m_OvertakeTimerRunning = true;
                    SetTimerGreen();
                }
                else if (!aTimerGreen.Enabled)
                {
                    lap.m_triggerOvertake = false;
                    lap.m_OvertakeTimerRunning = false;
                    return current;
                }
                return posColorsArray[1];
            }
            if (lap.m_triggerOvertaken)
            {
                if (!lap.m_OvertakenTimerRunning)
                {
                    lap.m_OvertakenTimerRunning = true;
                    SetTimerRed();
                }
                else if (!aTimerRed.Enabled)
                {
                    lap.m_triggerOvertaken = false;
                    lap.m_OvertakenTimerRunning = false;
                    return current;
                }
                return posColorsArray[2];
            }
            return current;
        }

        // Size of a text in the given font (W2 name column width).
        public static Size PrintedSize(string text, FontFamily fontFamily, double size)
        {
            FormattedText formatted = new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), size, Brushes.White, 1.0);
            return new Size(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
        }

        private static readonly object debugLock = new object();
        private static readonly string debugLogFile = Path.Combine("debug", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".log");

        private static void AppendLine(string file, string text)
        {
            lock (debugLock)
            {
                try
                {
                    File.AppendAllText(file, text + Environment.NewLine, Encoding.Default);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Can't write " + file + ": " + e.Message);
                }
            }
        }

        // Always logged: console and debugfile.
        public static void SimpleDebugText(string text)
        {
            Console.WriteLine(text);
            if (!string.IsNullOrEmpty(debugfile)) AppendLine(debugfile, text);
        }

        // Logged only with the debug option.
        public static void DebugText(string text)
        {
            if (pDebugInfo) SimpleDebugText(text);
        }

        // The per-start log debug/<start time>.log.
        public static void debugLog(string text)
        {
            Directory.CreateDirectory("debug");
            AppendLine(debugLogFile, text);
        }

        private static string IniFile()
        {
            return telemetryDirectory + "\\TeamTelemetry.ini";
        }

        public static void ReadIniFile()
        {
            if (!File.Exists(IniFile())) return;
            foreach (string line in File.ReadAllLines(IniFile()))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                if (key == "TT_AppStarted") int.TryParse(value, out TT_AppStarted);
                else if (key == "TT_SurveyDone") int.TryParse(value, out TT_SurveyDone);
                else if (key == "TT_Understood") int.TryParse(value, out TT_Understood);
                else if (key == "TT_TrackDescriptionImport") int.TryParse(value, out TT_TrackDescriptionImport);
                else if (key == "TT_DistanceDriven") double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out TT_DistanceDriven);
            }
        }

        public static void WriteIniFile()
        {
            try
            {
                File.WriteAllLines(IniFile(), new[]
                {
                    "TT_AppStarted=" + TT_AppStarted,
                    "TT_SurveyDone=" + TT_SurveyDone,
                    "TT_Understood=" + TT_Understood,
                    "TT_TrackDescriptionImport=" + TT_TrackDescriptionImport,
                    "TT_DistanceDriven=" + TT_DistanceDriven.ToString(CultureInfo.InvariantCulture)
                });
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't write " + IniFile() + ": " + e.Message);
            }
        }

        // TripleDES key for UserEncrypt/UserDecrypt: the 16-byte MD5 hash of the given text.
        public static byte[] GetKey(string userKey)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(userKey ?? ""));
            }
        }

        // Only the program's own hidden service password is passed here; it is not decoded.
        public static string NDecrypt(string cipherText)
        {
            throw new NotSupportedException("The built-in service password is not available; use the own online database settings.");
        }
    }
}
