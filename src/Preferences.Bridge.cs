using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MySql.Data.MySqlClient;
using static TeamTelemetry_F1_2021.MainWindow;

namespace TeamTelemetry_F1_2021
{
    public partial class Preferences : Window
    {
        private PrefBridge bridge;
        // The settings object of Preferences.WidgetsAndAccount.cs: its members forward to MainWindow's settings.
        internal PrefBridge im => bridge ?? (bridge = new PrefBridge(this));

        // The size sliders of widgets 1-5: UpdateWidgets scales each widget window by its pWidgetNSize.
        private readonly WidgetSize widget_topPlayer1 = new WidgetSize(v => pWidget1Size = v), widget_topPlayer2 = new WidgetSize(v => pWidget2Size = v),
            widget_topCustom = new WidgetSize(v => pWidget3Size = v), widget_topVis = new WidgetSize(v => pWidget4Size = v),
            widget_tableDelta = new WidgetSize(v => pWidget5Size = v);

        internal class WidgetSize
        {
            private readonly Action<double> store;

            public WidgetSize(Action<double> store)
            {
                this.store = store;
            }

            public void changeOpacity(double size)
            {
                store(size);
                UpdateWidgets();
            }
        }

        internal class PrefBridge
        {
            private readonly Preferences owner;
            public readonly PrefSettings _settings = new PrefSettings();
            public readonly onlineAPIs.AccountData dbInst = new onlineAPIs.AccountData();

            public PrefBridge(Preferences owner)
            {
                this.owner = owner;
            }

            // Widgets on/off and position: pGameInX/Y is widget 1, X0/Y0 widget 0, X1/Y1 widget 2.
            public bool Widget0 { get => pWidget0; set { pWidget0 = value; UpdateWidgets(); } }
            public bool Widget1 { get => pWidget1; set { pWidget1 = value; UpdateWidgets(); } }
            public bool Widget2 { get => pWidget2; set { pWidget2 = value; UpdateWidgets(); } }
            public bool Widget3 { get => pWidget3; set { pWidget3 = value; UpdateWidgets(); } }
            public bool Widget4 { get => pWidget4; set { pWidget4 = value; UpdateWidgets(); } }
            public bool Widget5 { get => pWidget5; set { pWidget5 = value; UpdateWidgets(); } }
            public int pGameInX0 { get => (int)pWidget0X; set { pWidget0X = value; UpdateWidgets(); } }
            public int pGameInY0 { get => (int)pWidget0Y; set { pWidget0Y = value; UpdateWidgets(); } }
            public int pGameInX { get => (int)pWidget1X; set { pWidget1X = value; UpdateWidgets(); } }
            public int pGameInY { get => (int)pWidget1Y; set { pWidget1Y = value; UpdateWidgets(); } }
            public int pGameInX1 { get => (int)pWidget2X; set { pWidget2X = value; UpdateWidgets(); } }
            public int pGameInY1 { get => (int)pWidget2Y; set { pWidget2Y = value; UpdateWidgets(); } }
            public int pGameInX3 { get => (int)pWidget3X; set { pWidget3X = value; UpdateWidgets(); } }
            public int pGameInY3 { get => (int)pWidget3Y; set { pWidget3Y = value; UpdateWidgets(); } }
            public int pGameInX4 { get => (int)pWidget4X; set { pWidget4X = value; UpdateWidgets(); } }
            public int pGameInY4 { get => (int)pWidget4Y; set { pWidget4Y = value; UpdateWidgets(); } }
            public int pGameInX5 { get => (int)pWidget5X; set { pWidget5X = value; UpdateWidgets(); } }
            public int pGameInY5 { get => (int)pWidget5Y; set { pWidget5Y = value; UpdateWidgets(); } }

            // Widget 2 tyre wear: 0 percent, 1 estimated percent, 2 laps; pW2TyreWearSelect codes them 1, 3, 2.
            public int WidgetCarStatusDisplayTyreWear
            {
                get => pW2TyreWearSelect == 1 ? 0 : pW2TyreWearSelect == 3 ? 1 : 2;
                set => pW2TyreWearSelect = value == 0 ? 1 : value == 1 ? 3 : 2;
            }

            // Widget 2 columns and the tabs of the controller tab cycle, 1 = on.
            public int AirRace_IPC_W4_ShowTyreWear { get => pW2TyreWear ? 1 : 0; set => pW2TyreWear = value == 1; }
            public int AirRace_IPC_W4_Show_Stops { get => pW2Stops ? 1 : 0; set => pW2Stops = value == 1; }
            public int AirRace_IPC_W4_Show_LastTimes { get => pW2LastLapTimes ? 1 : 0; set => pW2LastLapTimes = value == 1; }
            public int AirRace_IPC_W4_PositionOnly { get => pW2PositionOnly ? 1 : 0; set => pW2PositionOnly = value == 1; }
            public int TabWStatistics { get => pTabStatistics ? 1 : 0; set => pTabStatistics = value == 1; }
            public int TabWTrack { get => pTabRaceTrack ? 1 : 0; set => pTabRaceTrack = value == 1; }
            public int TabWQualification { get => pTabQBest ? 1 : 0; set => pTabQBest = value == 1; }
            public int TabWRace { get => pTabRaceLive ? 1 : 0; set => pTabRaceLive = value == 1; }
            public int TabWVehicle { get => pTabVehicleStatus ? 1 : 0; set => pTabVehicleStatus = value == 1; }
            // Widget 4 option "tacho as flag" (1 = yes); no widget reads it.
            public int ShowRpmTachoAsFlag;

            public bool pTakeOver { get => MainWindow.pTakeOver; set => MainWindow.pTakeOver = value; }
            public string pLanguage => CultureInfo.CurrentUICulture.Name;
            public string pAbbreviations => pDriversAbrName ?? "";

            // The team-logo chooser: the folder of the program's media, and the chosen logo from its "logos" folder on.
            public string MediaPath => Directory.GetParent(Directory.GetCurrentDirectory()) + @"\Data\Media";
            public string teamLogo { get; set; }
            // The picture of the team-logo help popup: the bundled team logo.
            public ImageBrush logoDictionary => new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/Logos/Logo_Team33.png"))) { Stretch = Stretch.Uniform };

            public readonly string MsgBoxStr_ErrLoadDatabase = "The database could not be loaded.",
                MsgBoxStr_ErrLoadLayout = "The window layout could not be loaded.",
                MsgBoxStr_ErrSaveLayout = "The window layout could not be saved.",
                MsgBoxStr_ErrResetLayout = "The window layout could not be reset.";

            public void ErrorMsg(string title, string text, string detail)
            {
                DebugText(title + ": " + text + " " + detail);
                MessageBox.Show(detail.Length > 0 ? text + "\n" + detail : text, title);
            }

            public void logOutput(string a, string b, string c, string d) => DebugText(a + b + c + d);

            // The local database file becomes the program's database and is opened and checked.
            public void loadDatabase(string path)
            {
                pathDatabaseFile = path;
                Datenbank_Laden();
                Datenbank_Test();
            }

            // The local web widget: answers every request with the JSON the JSON export last wrote.
            public HttpListener WebWidget = new HttpListener();

            public void WebWidgetData()
            {
                while (WebWidget.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = WebWidget.GetContext();
                    }
                    catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                    {
                        return;     // unchecking aborts the listener
                    }
                    byte[] json = null;
                    try
                    {
                        // Read on the main window's thread, the one the JSON export rewrites the file on, so the two never collide.
                        json = Application.Current.Dispatcher.Invoke(() => File.ReadAllBytes(Path.Combine(telemetryDirectory, "JsonExport.json")));
                    }
                    catch (IOException) { }     // no export yet
                    try
                    {
                        if (json == null) context.Response.StatusCode = 503;
                        else
                        {
                            context.Response.ContentType = "application/json";
                            context.Response.AddHeader("Access-Control-Allow-Origin", "*");
                            context.Response.OutputStream.Write(json, 0, json.Length);
                        }
                        context.Response.Close();
                    }
                    catch (HttpListenerException) { }      // the client has gone
                }
            }

            // Saves the settings and puts a copy of the settings file at path.
            public Task saveToFile(string path)
            {
                owner.Button_SaveSettings(owner, null);
                return Task.Run(() => File.Copy(Path.Combine(telemetryDirectory, "Default_TT2020.ttSettings"), path, true));
            }

            // Publishes the names of the drivers by position to Multiplayer_V2 under each session id, entered on date (today if none).
            public void uploadJSONToDB(string[] sessionIds, string date)
            {
                DateTime entered = DateTime.TryParse(date, out DateTime d) ? d : DateTime.Now;
                try
                {
                    using (MySqlConnection connection = new MySqlConnection(connString))
                    {
                        connection.Open();
                        foreach (string session in sessionIds)
                        {
                            for (int k = 1; k <= 22; k++)
                            {
                                int id = m_Platz_ID[k];
                                if (string.IsNullOrEmpty(driverName[id])) continue;
                                MySqlCommand cmd = new MySqlCommand("INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, @dateEntered, @racenumber, @nation, @driverID, @driverAbrv, @driverName);", connection);
                                cmd.Parameters.AddWithValue("@session", session);
                                cmd.Parameters.AddWithValue("@dateEntered", entered);
                                cmd.Parameters.AddWithValue("@racenumber", m_racenumber[id].ToString());
                                cmd.Parameters.AddWithValue("@nation", m_driverNation[id].ToString());
                                cmd.Parameters.AddWithValue("@driverID", id.ToString());
                                cmd.Parameters.AddWithValue("@driverAbrv", driverAbr[id]);
                                cmd.Parameters.AddWithValue("@driverName", driverName[id]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    DebugText("Multiplayer names uploaded for session " + string.Join(", ", sessionIds));
                }
                catch (Exception ex)
                {
                    ErrorMsg("Upload", "Can't upload the multiplayer names.", ex.Message);
                }
            }

            // Account state; the server capabilities fill the rest.
            public bool isAuthorized, isDatabaseAvailable, isVMenu;
            public int melbourneDelay, chinaDelay, altRHSPeriod;

            public onlineAPIs.RacingHubUser requestMemberInformation() => dbInst.RHUser;

            // The key under which the account data keeps a user: the name, in any letter case.
            public string getRHSIndexOfUser(string firstName, string lastName) => (firstName.Trim() + " " + lastName.Trim()).ToLowerInvariant();

            // Lists in the combo's tooltip the members that another sync instance (its index) has picked up already.
            public void markRHSUserName(ComboBox combo, int rhsIndex, string inGameName, string otherName)
            {
                string line = inGameName + " (" + otherName + ") is picked up by sync " + rhsIndex + "\n";
                string tip = combo.ToolTip as string ?? "";
                if (!tip.Contains(line)) combo.ToolTip = tip + line;
            }

            // A driver row whose combo names a member gets that member's id as its venue.
            public void syncVIPAndUserMember()
            {
                for (int row = 0; row < 22; row++)
                {
                    string chosen = ((ComboBox)owner.FindName("cmb_Drv" + (row + 1))).SelectedItem as string;
                    onlineAPIs.RacingHubUserMembers member = dbInst.RHUser.userMembers.Find(m => m.inGameName == chosen);
                    if (member != null) dbInst.venues[row] = member.id;
                }
            }
        }

        internal class PrefSettings
        {
            // The folder of the local database; setting a file path makes that file the database.
            public string DatabaseLocation { get => Path.GetDirectoryName(Path.GetFullPath(pathDatabaseFile)); set => pathDatabaseFile = value; }
            public bool pRename { get => pMultiSQL; set => pMultiSQL = value; }
            public bool pFetchAutomatic { get => multiplayerRenamingAllowance; set => multiplayerRenamingAllowance = value; }
            public string pTeamColorSelection => "#FF" + pTeamColorHEX.ToString("X6");
            public int pDatabaseInterval => pOnlineFreq;
            public int pDatabaseRetrieveInterval = 1;
            public int pLogVerbose => pDebugInfo ? 5 : 0;
            public string pLanguage => CultureInfo.CurrentUICulture.Name;
            public string GameVersion => "Version " + string.Join(".", (teamtelemetry_version ?? "").Split('.').Take(2));
            // Look: theme, its colours and the checkered colours (App.xaml starts dark).
            public string pApplicationTheme = "Dark", pThemeColor = "", pAccentColor = "",
                pCheckeredColorBackground = "#FF252525", pCheckeredColorText = "#FFFFFFFF";
        }
    }
}
