/*
 * Sets up the main window: it creates the telemetry folders under Documents, fills the lookup
 * tables, reads the ini values and saved settings, builds the child windows and then starts
 * listening for game UDP packets. Each datagram arrives on the receiver's thread in OnUdpPacket.
 * That method forwards raw copies to up to two targets and hands packets of at least 24 bytes to
 * the UI thread. There HandlePacket decodes the header into the shared m_ fields before Udp2021
 * parses the body. A three-second dispatcher timer compares counterUDP with its value at the
 * previous tick to notice when the data stops.
 */
using System;
using System.Deployment.Application;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using MySql.Data.MySqlClient;
using TeamTelemetry_F1_2021.src.networking;

namespace TeamTelemetry_F1_2021
{
    public partial class MainWindow : Window
    {
        // F1 2020 packet lengths by packet id, for the copy sent on in the 2020 layout.
        private static readonly int[] packetLength2020 = { 1464, 251, 1190, 35, 1213, 1102, 1307, 1344, 839, 1169 };

        private UdpReceiver udpReceiver;
        /// <summary>
        /// One unbound client serves every outgoing copy, the raw forwards and the 2020-layout copy
        /// alike; each Send names its own host and port.
        /// </summary>
        private readonly UdpClient udpSender = new UdpClient();
        private DispatcherTimer dataWatchdog;
        private long counterUDP_watchdog = -1;
        /// <summary>
        /// Any drop counts as an error, such as frame 500 arriving after 501 or a restart from 0.
        /// </summary>
        private static uint m_frameIdentifier_old;

        public MainWindow()
        {
            InitializeComponent();

            telemetryDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TeamTelemetry_F1_2021");
            pathTracks = Path.Combine(telemetryDirectory, "Tracks");
            pathStreamLabs = Path.Combine(telemetryDirectory, "StreamLabs");
            pathSetupString = Path.Combine(telemetryDirectory, "Setups");
            pathDatabaseFile = Path.Combine(telemetryDirectory, "TeamTelemetry_2021.db");
            debugfile = Path.Combine(telemetryDirectory, "debug.txt");
            // InsertTrackDescription reads Tracks\Description relative to the working directory.
            foreach (string dir in new[] { telemetryDirectory, "Tracks\\Description", pathTracks, pathStreamLabs, pathSetupString })
            {
                Directory.CreateDirectory(dir);
            }

            // ApplicationDeployment.CurrentDeployment throws when the program was not installed
            // through ClickOnce, so the assembly version is used in that case.
            teamtelemetry_version = ApplicationDeployment.IsNetworkDeployed
                ? ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
                : Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // FillTables resets all 256 team logos, so it has to run before the player's logo is
            // stored in slot 255 further down.
            FillTables();

            ReadIniFile();
            TT_AppStarted++;
            WriteIniFile();
            if (TT_TrackDescriptionImport < 5) InsertTrackDescription();

            // Before the first Save there is no settings file: the defaults stand, without the error message.
            string settingsFile = Path.Combine(telemetryDirectory, "Default_TT2020.ttSettings");
            LoadSettingsFromFile(settingsFile, !File.Exists(settingsFile));
            pathMeasString = pathDatabaseFile + "_Meas";
            Directory.CreateDirectory(pathMeasString);
            // The career tab reads the season names before the first season is saved.
            string seasonTable = Path.Combine(telemetryDirectory, "CareerSeasonIDTable.csv");
            if (!File.Exists(seasonTable)) File.WriteAllText(seasonTable, "");
            mTeamLogo[255] = pTeamLogoUri;
            // Each shift and byte cast keeps one 8-bit channel and drops any higher bits: 0x1E41FF
            // gives red 0x1E, green 0x41, blue 0xFF.
            myTeamBrush = new SolidColorBrush(Color.FromRgb((byte)(pTeamColorHEX >> 16), (byte)(pTeamColorHEX >> 8), (byte)pTeamColorHEX));
            multiFilter = pMultiFilter.Split(',');
            // The shared connection to the program's online service (friends, hall of fame).
            connection = new MySqlConnection(connString);

            CreateWindows();
            UpdateWidgets();
            UpdateFonts(pSideTableFontSize);
            windowRaceTimingTable.LstNamesTemp.ItemsSource = raceData_temp;
            windowTab.lstNames_temp.ItemsSource = raceData_temp;

            if (pDatabase) Datenbank_Laden();
            Tt_GetVersionNumberFast();

            udpStopWatch.Start();
            udpReceiver = new UdpReceiver(UdpReceiver.DefaultPort, OnUdpPacket);
            udpReceiver.Start();
            Closed += (s, e) => udpReceiver.Dispose();

            // No packet for a few seconds: the game is gone, so the widgets are hidden.
            dataWatchdog = new DispatcherTimer { Interval = TimeSpan.FromSeconds(3) };
            dataWatchdog.Tick += (s, e) =>
            {
                // A stall means no packet was counted between two ticks, as when counterUDP reads
                // 1200 at one tick and still 1200 three seconds later; the statusData test handles
                // a stall only once while the flag stays false.
                if (counterUDP == counterUDP_watchdog && statusData)
                {
                    statusData = false;
                    UpdateText(m_playerCarIndex);
                }
                counterUDP_watchdog = counterUDP;
            };
            dataWatchdog.Start();
        }

        // Runs on the receiver's thread for every datagram.
        private void OnUdpPacket(byte[] bytes)
        {
            // Copies go out before the length check, so the copy targets get every datagram
            // unchanged, short ones included.
            if (udp_copy_active1) SendCopy(bytes, bytes.Length, udp_copy_address1, udp_copy_port1);
            if (udp_copy_active2) SendCopy(bytes, bytes.Length, udp_copy_address2, udp_copy_port2);
            // HandlePacket reads header fields up to offset 22 and copies 24 bytes, so shorter
            // datagrams are dropped here.
            if (bytes.Length < 24) return;
            // Udp2021 writes to controls and chart collections, so it runs on the UI thread.
            Dispatcher.Invoke(new Action(() => HandlePacket(bytes)));
        }

        private void HandlePacket(byte[] bytes)
        {
            // BitConverter reads in the machine's byte order from fixed offsets: format at 0,
            // versions and packet id at 2 to 5, session UID at 6, session time at 14, frame at 18,
            // player car at 22.
            lengthPackage = bytes.Length;
            m_packetFormat = BitConverter.ToUInt16(bytes, 0);
            m_gameMajorVersion = bytes[2];
            m_gameMinorVersion = bytes[3];
            m_packetVersion = bytes[4];
            m_packetId = bytes[5];
            m_sessionUID = BitConverter.ToUInt64(bytes, 6);
            m_sessionTime = BitConverter.ToSingle(bytes, 14);
            m_frameIdentifier = BitConverter.ToUInt32(bytes, 18);
            m_playerCarIndex = bytes[22];

            if (m_playerCarIndex != m_playerCarIndex_old)
            {
                triggerPlayerChange = true;
                m_playerCarIndex_old = m_playerCarIndex;
            }
            if (m_frameIdentifier < m_frameIdentifier_old) counterFrameIdError++;
            m_frameIdentifier_old = m_frameIdentifier;

            // The 2020-layout copy covers only packet ids that have an entry in packetLength2020,
            // that is ids 0 to 9.
            bool fanalab = udp_copy_active2Fanalab && m_packetId < packetLength2020.Length;
            if (fanalab)
            {
                // Clearing first keeps bytes of a longer earlier packet out of this copy; then the
                // header is copied and its format field overwritten with 2020.
                Array.Clear(sendBytes, 0, sendBytes.Length);
                Buffer.BlockCopy(bytes, 0, sendBytes, 0, 24);
                Buffer.BlockCopy(BitConverter.GetBytes((ushort)2020), 0, sendBytes, 0, 2);
            }

            Udp2021(bytes);
            // UpdateText's body runs after Udp2021 on this thread: it sees this packet as the new one.
            counterUDP_old = counterUDP - 1;

            // The send length comes from packetLength2020 by packet id, not from the received
            // length, and the copy leaves only after Udp2021 has handled the packet.
            if (fanalab) SendCopy(sendBytes, packetLength2020[m_packetId], udp_copy_address2Fanalab, udp_copy_port2Fanalab);
        }

        private void SendCopy(byte[] bytes, int length, string address, int port)
        {
            try
            {
                // A failed copy is logged and swallowed, so an unreachable copy target does not
                // keep the packet from being handled.
                udpSender.Send(bytes, length, address, port);
            }
            catch (Exception ex)
            {
                DebugText("UDP copy to " + address + ":" + port + " failed: " + ex.Message);
            }
        }
    }
}
