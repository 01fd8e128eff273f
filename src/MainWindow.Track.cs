/*
 * Reads per-track display settings, builds a lap outline in world coordinates and draws that
 * outline, description labels, marshal flags and car dots onto WPF canvases. LoadTrack resets the
 * settings state and reads the settings file. It then sets provisional sector ends and tries the
 * newest measurement file first and the player's last session lap second. SetOutline is where the
 * shared static outline lists are filled, and trackOutlineId is set there only when a build
 * succeeds. The drawing methods use the outline only when trackOutlineId equals the requested
 * track. The outline and position layers can share a canvas because each redraw removes only
 * elements carrying its own tag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1_2021
{
    // Track map: track settings file, outline and car positions (race track window, tab, W5 widget).
    public partial class MainWindow : Window
    {
        // Outline of one lap in world coordinates (x, z), points at least f_raster metres apart, with the distance along it.
        private static readonly List<Point> trackOutline = new List<Point>();
        /// <summary>
        /// Cumulative distance in metres for each entry of trackOutline, kept the same length as
        /// it; after closing, the last entry is the full loop length.
        /// </summary>
        private static readonly List<double> trackOutlineDist = new List<double>();
        /// <summary>
        /// Holds -1 while no usable outline exists; only a successful SetOutline sets it to a track
        /// id.
        /// </summary>
        private static int trackOutlineId = -1;
        /// <summary>
        /// The centre comes from SetOutline; rotation starts as identity (sin 0, cos 1) until a
        /// settings file gives an angle.
        /// </summary>
        private static double trackCenterX, trackCenterZ, trackRotSin, trackRotCos = 1;
        private static bool trackShowDescription;
        /// <summary>
        /// Tags that mark canvas children: DrawRaceTrackOn removes only DescTag labels and
        /// DrawRaceTrackPositionOn only PosTag elements, so one layer can be redrawn without the
        /// other.
        /// </summary>
        private const string PosTag = "pos", DescTag = "desc";
        // Lines before the samples in a measurement file (see messungStoppen).
        private const int MeasHeaderLines = 40;

        // Reads pathTracks\Track_Settings_<id>_<name>.csv, the file InsertTrackDescription writes.
        public void LoadTrack(int trackId)
        {
            trackLoadedId = trackId;
            // Rotation, labels and pit time are reset so values from the previously loaded track
            // don't carry over; f_scale, zx_start and zy_start are not reset here.
            trackRotSin = 0;
            trackRotCos = 1;
            trackShowDescription = false;
            myTrackDesc.Clear();
            // Typical pit lane loss while the track file has no value.
            pitStopDur = 20;
            double fileLength = 0;
            // For trackId 3 this is Track_Settings_3_ followed by mTrack[3] and .csv inside
            // pathTracks.
            string file = System.IO.Path.Combine(pathTracks, "Track_Settings_" + trackId + "_" + mTrack[trackId] + ".csv");
            if (File.Exists(file))
            {
                try
                {
                    // FileShare.ReadWrite allows the file to be read while another writer still
                    // has it open.
                    using (StreamReader sr = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                    {
                        sr.ReadLine(); //header
                        bool readTrackDesc = false;
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] values = line.Split(';');
                            // After the TrackDescription key line, every remaining line is parsed
                            // as a label: position, text, alignment, x offset, y offset, with
                            // current-culture number parsing.
                            if (readTrackDesc)
                            {
                                myTrackDesc.Add(new RaceTrackDescription
                                {
                                    descPos = Convert.ToInt32(values[0]),
                                    descText = values[1],
                                    descAllignment = Convert.ToString(values[2]),
                                    descOffsetX = Convert.ToDouble(values[3]),
                                    descOffsetY = Convert.ToDouble(values[4])
                                });
                                continue;
                            }
                            if (values[0] == "Rotate")
                            {
                                // The angle is given in whole degrees; for example 90 gives sin 1
                                // and cos about 0.
                                double angle = Convert.ToInt16(values[1]) * Math.PI / 180.0;
                                trackRotSin = Math.Sin(angle);
                                trackRotCos = Math.Cos(angle);
                            }
                            // Scale is a percentage, so 150 gives f_scale 1.5; zero or negative
                            // values keep the previous f_scale.
                            if (values[0] == "Scale" && Convert.ToInt16(values[1]) > 0) f_scale = Convert.ToInt16(values[1]) / 100.0;
                            // X_delta and Y_delta are added to the current zx_start/zy_start
                            // rather than assigned.
                            if (values[0] == "X_delta") zx_start += Convert.ToInt16(values[1]);
                            if (values[0] == "Y_delta") zy_start += Convert.ToInt16(values[1]);
                            // Only a positive PitDuration replaces the default of 20.
                            if (values[0] == "PitDuration" && Convert.ToInt16(values[1]) > 0) pitStopDur = Convert.ToInt16(values[1]);
                            if (values[0] == "TrackLength") fileLength = Convert.ToInt16(values[1]);
                            if (values[0] == "ShowTrackDescription") trackShowDescription = Convert.ToBoolean(values[1]);
                            if (values[0] == "TrackDescription") readTrackDesc = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A bad line aborts the rest of the file, but keys and labels read before it
                    // stay applied.
                    SimpleDebugText(DateTime.Now.ToString() + ": Can't read track settings " + file + ": " + e.Message);
                }
            }
            // Sector ends until a recorded lap gives them (thirds of the track).
            double length = m_trackLength > 0 ? m_trackLength : fileLength;
            // A 5400 m track gives sector ends at 1800 and 3600; with neither length known both
            // are 0.
            m1_s1 = length / 3.0;
            m1_s2 = length * 2.0 / 3.0;
            // The session fallback is tried only for the track currently being driven (m_trackId);
            // if both sources fail, the outline lists are emptied and marked invalid.
            if (!LoadOutlineFromMeasurement(trackId) && !(trackId == m_trackId && BuildOutlineFromSession(trackId)))
            {
                trackOutline.Clear();
                trackOutlineDist.Clear();
                trackOutlineId = -1;
            }
        }

        /// <summary>
        /// Parses with the invariant culture, so a dot is the decimal separator whatever the system
        /// locale; bad text throws and is caught by the caller.
        /// </summary>
        private static double Inv(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        // Outline and sector ends from the newest measurement file of the track (columns 0 distance, 7 x, 8 z, 9 sector).
        private static bool LoadOutlineFromMeasurement(int trackId)
        {
            if (string.IsNullOrEmpty(pathMeasString) || !Directory.Exists(pathMeasString)) return false;
            // The pattern matches both plain .csv files and .csv.gz files of this track name; the
            // newest by last write time wins.
            FileInfo newest = new DirectoryInfo(pathMeasString).GetFiles("*_" + mTrack[trackId] + ".csv*").OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            if (newest == null) return false;
            List<Point> points = new List<Point>();
            double s1 = 0, s2 = 0;
            try
            {
                // Files ending in .gz are decompressed on the fly; any other file is read as is.
                using (Stream fs = newest.OpenRead())
                using (Stream stream = newest.Extension == ".gz" ? new GZipStream(fs, CompressionMode.Decompress) : fs)
                using (StreamReader sr = new StreamReader(stream))
                {
                    // A different format line rejects the file before the outline is touched.
                    if (sr.ReadLine() != "Measurement Format;V2.5") return false;
                    // Together with the format line this skips MeasHeaderLines lines in total.
                    for (int i = 1; i < MeasHeaderLines; i++) sr.ReadLine();
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] v = line.Split(';');
                        // Rows with fewer than 46 fields are skipped.
                        if (v.Length < 46) continue;
                        points.Add(new Point(Inv(v[7]), Inv(v[8])));
                        // The s1 == 0 and s2 == 0 checks keep the distance of the first sample
                        // seen in sectors 1 and 2.
                        if (Inv(v[9]) == 1 && s1 == 0) s1 = Inv(v[0]);
                        if (Inv(v[9]) == 2 && s2 == 0) s2 = Inv(v[0]);
                    }
                }
            }
            catch (Exception e)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't read track outline from " + newest.FullName + ": " + e.Message);
                return false;
            }
            // Sector ends are taken only if both were found and are in order; otherwise the thirds
            // from LoadTrack stay.
            if (s1 > 0 && s2 > s1)
            {
                m1_s1 = s1;
                m1_s2 = s2;
            }
            return SetOutline(points, trackId);
        }

        // Outline from the player's last completed lap in the session recording m_s_xP/m_s_zP (index = session time * 10).
        private static bool BuildOutlineFromSession(int trackId)
        {
            var lap = m_car_data2[m_playerCarIndex];
            if (NoTime(lap.m_lastLapTime) || lap.m_lastLapTime > 600) return false;
            // Example: session time 500.0 s, current lap 12.0 s and last lap 90.0 s give end 4880
            // and start 3980, that is 901 samples.
            int end = (int)((m_sessionTime - lap.m_currentLapTime) * 10), start = end - (int)(lap.m_lastLapTime * 10);
            // The lap must lie fully inside the recorded arrays.
            if (start < 0 || end >= m_s_xP.Length) return false;
            List<Point> points = new List<Point>();
            for (int i = start; i <= end; i++) points.Add(new Point(m_s_xP[i], m_s_zP[i]));
            return SetOutline(points, trackId);
        }

        /// <summary>
        /// Clears first, so a failed build leaves both lists empty with trackOutlineId -1.
        /// </summary>
        private static bool SetOutline(List<Point> points, int trackId)
        {
            trackOutline.Clear();
            trackOutlineDist.Clear();
            trackOutlineId = -1;
            double length = 0;
            // Samples at exactly (0, 0) are dropped.
            foreach (Point p in points.Where(p => p.X != 0 || p.Y != 0))
            {
                if (trackOutline.Count > 0)
                {
                    double step = (p - trackOutline[trackOutline.Count - 1]).Length;
                    // A point is kept only once it is at least max(1, f_raster) metres from the
                    // last kept point; with f_raster 5, samples 3 m apart keep about every second
                    // one.
                    if (step < Math.Max(1, f_raster)) continue;
                    length += step;
                }
                trackOutline.Add(p);
                trackOutlineDist.Add(length);
            }
            // Fewer than 10 kept points count as no outline.
            if (trackOutline.Count < 10)
            {
                trackOutline.Clear();
                trackOutlineDist.Clear();
                return false;
            }
            // Close the loop and centre the map on the outline.
            trackOutlineDist.Add(length + (trackOutline[0] - trackOutline[trackOutline.Count - 1]).Length);
            trackOutline.Add(trackOutline[0]);
            // The centre is the midpoint of the bounding box, not the mean of the points.
            trackCenterX = (trackOutline.Min(p => p.X) + trackOutline.Max(p => p.X)) / 2;
            trackCenterZ = (trackOutline.Min(p => p.Y) + trackOutline.Max(p => p.Y)) / 2;
            trackOutlineId = trackId;
            return true;
        }

        // World (x, z) to canvas: rotated about the outline centre, scaled by f_scale, moved to zx_start/zy_start.
        private static Point ToCanvas(double x, double z)
        {
            // Rotates about the outline centre; with 90 degrees a point 10 m from the centre along
            // x lands at zx_start and zy_start + 10 * f_scale.
            double dx = x - trackCenterX, dz = z - trackCenterZ;
            return new Point(zx_start + f_scale * (dx * trackRotCos - dz * trackRotSin), zy_start + f_scale * (dx * trackRotSin + dz * trackRotCos));
        }

        // Canvas point of the outline at the given fraction of the lap.
        private static Point OutlineAt(double fraction)
        {
            // The caller must have a valid outline, as empty lists throw here; no interpolation is
            // done, the first point at or beyond the target is used, and a fraction above 1 falls
            // back to the closing point.
            double target = fraction * trackOutlineDist[trackOutlineDist.Count - 1];
            int i = trackOutlineDist.FindIndex(d => d >= target);
            Point w = trackOutline[i < 0 ? trackOutline.Count - 1 : i];
            return ToCanvas(w.X, w.Y);
        }

        private static void RemoveTagged(Canvas canvas, string tag)
        {
            // Iterating backwards keeps RemoveAt from shifting children not yet visited.
            for (int i = canvas.Children.Count - 1; i >= 0; i--)
            {
                if ((canvas.Children[i] as FrameworkElement)?.Tag as string == tag) canvas.Children.RemoveAt(i);
            }
        }

        private static void AddAt(Canvas canvas, FrameworkElement element, double left, double top, string tag)
        {
            element.Tag = tag;
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
            canvas.Children.Add(element);
        }

        // Outline and description labels of the track (shared with the W5 widget).
        public static void DrawRaceTrackOn(Canvas canvas, Polyline outline, int trackId)
        {
            RemoveTagged(canvas, DescTag);
            PointCollection points = new PointCollection();
            // With no outline for this track, the empty collection clears the polyline.
            if (trackOutlineId == trackId || (trackId == m_trackId && BuildOutlineFromSession(trackId)))
            {
                foreach (Point w in trackOutline) points.Add(ToCanvas(w.X, w.Y));
                if (trackShowDescription)
                {
                    double length = trackOutlineDist[trackOutlineDist.Count - 1];
                    foreach (RaceTrackDescription desc in myTrackDesc)
                    {
                        // The label position in metres is turned into a lap fraction; 1200 m on a
                        // 4800 m outline gives 0.25.
                        Point p = OutlineAt(desc.descPos / length);
                        // An L label is right-aligned and moved 150 px left, so its text ends at
                        // the anchor point.
                        bool left = desc.descAllignment.Trim().ToUpper() == "L";
                        TextBlock label = new TextBlock { Text = desc.descText, Foreground = Brushes.White, FontSize = 12, Width = 150, TextAlignment = left ? TextAlignment.Right : TextAlignment.Left };
                        AddAt(canvas, label, p.X + desc.descOffsetX - (left ? 150 : 0), p.Y + desc.descOffsetY, DescTag);
                    }
                }
            }
            // Freezing makes the collection read-only, which lets DrawTabOutline hand the same
            // instance to a second polyline.
            points.Freeze();
            outline.Points = points;
        }

        // Cars as dots in team colours, the pit-stop ghost (car 23) and the marshal-zone flags (shared with the W5 widget).
        public static void DrawRaceTrackPositionOn(Canvas canvas, int trackId)
        {
            RemoveTagged(canvas, PosTag);
            // The first completed lap of a track without a recorded outline provides one.
            if (trackOutlineId != trackId && trackId == m_trackId && BuildOutlineFromSession(trackId)) RedrawOutlines(trackId);
            if (trackOutlineId == trackId)
            {
                // The loop is bounded by both the reported zone count and the array length.
                for (int zone = 0; zone < Math.Min((int)m_numMarshalZones, m_marshalZone.Length); zone++)
                {
                    byte flag = m_marshalZone[zone].m_zoneFlag;
                    // Only flag values 1 to 4 are drawn, each in colorFiaFlags[flag] at the zone
                    // start taken as a lap fraction.
                    if (flag < 1 || flag > 4) continue;
                    Point p = OutlineAt(m_marshalZone[zone].m_zoneStart);
                    AddAt(canvas, new Rectangle { Width = 10, Height = 14, Fill = new SolidColorBrush(colorFiaFlags[flag]), Stroke = Brushes.Black }, p.X - 5, p.Y - 7, PosTag);
                }
            }
            // The ghost needs no outline; it is shown only while pPitStopSim is set and car 23 has
            // a non-zero position.
            if (pPitStopSim && (m_car_x[23] != 0 || m_car_z[23] != 0))
            {
                Point g = ToCanvas(m_car_x[23], m_car_z[23]);
                AddAt(canvas, new Ellipse { Width = 18, Height = 18, Fill = Brushes.Gray, Opacity = 0.6, Stroke = Brushes.White, StrokeDashArray = new DoubleCollection { 2, 2 } }, g.X - 9, g.Y - 9, PosTag);
                AddAt(canvas, new TextBlock { Text = "PIT", Foreground = Brushes.White, FontSize = 9 }, g.X + 10, g.Y - 6, PosTag);
            }
            for (int car = 0; car < 22; car++)
            {
                // Cars with position 0, result status above 3 or no coordinates are skipped.
                if (m_car_data2[car].m_carPosition == 0 || m_car_data2[car].m_resultStatus > 3 || (m_car_x[car] == 0 && m_car_z[car] == 0)) continue;
                bool player = car == m_playerCarIndex;
                double size = player ? 18 : 14;
                // The own team brush replaces the team colour only for the player and only when
                // m_networkGame is 0.
                Brush fill = pTeamColorOverwrite && player && m_networkGame == 0 ? myTeamBrush : teamColorsArray[m_car_data4[car].m_teamId];
                Point p = ToCanvas(m_car_x[car], m_car_z[car]);
                AddAt(canvas, new Ellipse { Width = size, Height = size, Fill = fill, Stroke = player ? Brushes.White : Brushes.Black, StrokeThickness = player ? 2 : 1 }, p.X - size / 2, p.Y - size / 2, PosTag);
                AddAt(canvas, new TextBlock { Text = m_car_data2[car].m_carPosition.ToString(), Foreground = Brushes.Black, FontSize = 9, FontWeight = FontWeights.Bold, Width = size, TextAlignment = TextAlignment.Center }, p.X - size / 2, p.Y - 6, PosTag);
            }
        }

        /// <summary>
        /// Redraws the outline in the race-track window, the tab and the W5 widget after the
        /// session fallback builds one.
        /// </summary>
        private static void RedrawOutlines(int trackId)
        {
            DrawRaceTrackOn(windowRaceTrack.myCanvasRaceTrack, windowRaceTrack.myPolyline, trackId);
            DrawTabOutline(trackId);
            windowRace5.DrawRaceTrack(trackId);
        }

        // The tab draws the outline twice: myPolyline (wide) and, over it in the position canvas, myPolyline2 (thin).
        private static void DrawTabOutline(int trackId)
        {
            DrawRaceTrackOn(windowTab.myCanvasRaceTrack, windowTab.myPolyline, trackId);
            windowTab.myPolyline2.Points = windowTab.myPolyline.Points;
        }

        public void DrawRaceTrackWindow(int trackId)
        {
            DrawRaceTrackOn(windowRaceTrack.myCanvasRaceTrack, windowRaceTrack.myPolyline, trackId);
        }

        public void DrawRaceTrackTab(int trackId)
        {
            DrawTabOutline(trackId);
        }

        public void DrawRaceTrackWindowPosition(int trackId)
        {
            DrawRaceTrackPositionOn(windowRaceTrack.myCanvasRaceTrack, trackId);
        }

        public void DrawRaceTrackTabPosition(int trackId)
        {
            // Positions on the tab go to myCanvasRaceTrackPosition, a canvas separate from the tab
            // outline canvas.
            DrawRaceTrackPositionOn(windowTab.myCanvasRaceTrackPosition, trackId);
        }
    }
}
