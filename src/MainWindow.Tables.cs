/*
 * Builds static lookup tables that turn ids from the game's UDP packets into names, abbreviations,
 * colours and image paths, and also creates fixed brushes and colour sets for the UI. FillTables
 * first gives every slot of the 256-entry arrays a fallback value. It then writes the known ids,
 * parsed from colon-separated strings, so any byte-sized team, tyre or nationality id indexes a
 * filled entry. All fields are static and shared by every window. The window constructor calls
 * FillTables before the settings load and then writes the player's team logo into slot 255.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1_2021
{
    // Lookup tables of the F1 2021 UDP format (driver, team, track, nationality, compound, session ... ids).
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Indexed directly by driver id, so DRIVERS must be greater than the largest id in the
        /// drivers list (126), or the fill loop throws IndexOutOfRangeException.
        /// </summary>
        public static string[] driverName = new string[DRIVERS], driverAbr = new string[DRIVERS], mDriversNameModernLong = new string[DRIVERS];
        /// <summary>
        /// The dictionaries hold only listed ids; an unlisted id is absent, and reading it with the
        /// indexer throws KeyNotFoundException. FillTables assigns by key, so running it again
        /// replaces entries instead of failing on duplicates.
        /// </summary>
        public static Dictionary<int, string> mDriversNameModern = new Dictionary<int, string>(), driverAbrModern = new Dictionary<int, string>(),
            mDriversNameModernMulti = new Dictionary<int, string>(), mDriversNameModernLongMulti = new Dictionary<int, string>(),
            mTrack = new Dictionary<int, string>();
        /// <summary>
        /// Sized 256 so that any id read from a single packet byte is a valid index.
        /// </summary>
        public static string[] mTeam = new string[256], mF1Car = new string[256], mTyre = new string[256], mTyreLong = new string[256];
        public static Uri[] mTeamLogo = new Uri[256], mFlag = new Uri[256], mTyreImg = new Uri[256];
        public static SolidColorBrush[] teamColorsArray = new SolidColorBrush[256], colorTyreBrushes = new SolidColorBrush[256];
        public static SolidColorBrush[] weatherColorsArray, posColorsArray;
        public static SolidColorBrush background_Color;
        /// <summary>
        /// Each array is indexed by the raw value from the packet, so its position is the id:
        /// mResultStatus[3] is "Finished", mPitStatus[1] is "Pitting". A value past the end of an
        /// array throws.
        /// </summary>
        public static string[] mWeather, mSession, mSession2, mResultStatus, mDriverStatus, mPitStatus, mSurfaceType, mPenaltyType, mInfringementType;
        public static Color[] colorFiaFlags, colorFuelMix, colorERS;
        public static LinearGradientBrush myVerticalGradientGreen, myVerticalGradientPurple, myVerticalGradientYellow, myVerticalGradientTransparent;
        // Track map defaults by track id: origin on the canvas (px), scale in percent (px per 100 m), raster (m).
        public static double[] track_x, track_y, track_scale, track_raster;
        /// <summary>
        /// Multiplying km/h by this factor gives mph: 300 km/h times 0.621371 is about 186.4 mph.
        /// </summary>
        public static double mph_factor = 0.621371;

        public static void FillTables()
        {
            // C takes one 0xRRGGBB integer apart with shifts and byte casts: 0xFF8700 gives red
            // 255, green 135, blue 0.
            Color C(int rgb) => Color.FromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb);
            // B returns a frozen brush. A frozen WPF brush is read-only and can be used from any
            // thread, and all ids that share a value can share one instance.
            SolidColorBrush B(int rgb) { SolidColorBrush b = new SolidColorBrush(C(rgb)); b.Freeze(); return b; }
            // LinearGradientBrush with an angle of 90 degrees runs from the first colour at the
            // top to the second at the bottom.
            LinearGradientBrush G(Color top, Color bottom) { LinearGradientBrush g = new LinearGradientBrush(top, bottom, 90.0); g.Freeze(); return g; }
            // U builds relative URIs, which are resolved against the application's base location
            // when an image loads them.
            Uri U(string path) => new Uri(path, UriKind.Relative);

            // Driver id : first name : surname : abbreviation
            string[] drivers = {
                "0:Carlos:Sainz:SAI", "1:Daniil:Kvyat:KVY", "2:Daniel:Ricciardo:RIC", "3:Fernando:Alonso:ALO", "4:Felipe:Massa:MAS",
                "6:Kimi:Raikkonen:RAI", "7:Lewis:Hamilton:HAM", "9:Max:Verstappen:VER", "10:Nico:Hulkenberg:HUL", "11:Kevin:Magnussen:MAG",
                "12:Romain:Grosjean:GRO", "13:Sebastian:Vettel:VET", "14:Sergio:Perez:PER", "15:Valtteri:Bottas:BOT", "17:Esteban:Ocon:OCO",
                "19:Lance:Stroll:STR", "20:Arron:Barnes:BAR", "21:Martin:Giles:GIL", "22:Alex:Murray:MUR", "23:Lucas:Roth:ROT",
                "24:Igor:Correia:COR", "25:Sophie:Levasseur:LEV", "26:Jonas:Schiffer:SCF", "27:Alain:Forest:FOR", "28:Jay:Letourneau:LET",
                "29:Esto:Saari:SAA", "30:Yasar:Atiyeh:ATI", "31:Callisto:Calabresi:CAL", "32:Naota:Izum:IZU", "33:Howard:Clarke:CLA",
                "34:Wilheim:Kaufmann:KAU", "35:Marie:Laursen:LAU", "36:Flavio:Nieves:NIE", "37:Peter:Belousov:BEL", "38:Klimek:Michalski:MIC",
                "39:Santiago:Moreno:MOR", "40:Benjamin:Coppens:COP", "41:Noah:Visser:VIS", "42:Gert:Waldmuller:WAL", "43:Julian:Quesada:QUE",
                "44:Daniel:Jones:JON", "45:Artem:Markelov:MAR", "46:Tadasuke:Makino:MAK", "47:Sean:Gelael:GEL", "48:Nyck:de Vries:DEV",
                "49:Jack:Aitken:AIT", "50:George:Russell:RUS", "51:Maximilian:Gunther:GUN", "52:Nirei:Fukuzumi:FUK", "53:Luca:Ghiotto:GHI",
                "54:Lando:Norris:NOR", "55:Sergio:Sette Camara:SET", "56:Louis:Deletraz:DEL", "57:Antonio:Fuoco:FUO", "58:Charles:Leclerc:LEC",
                "59:Pierre:Gasly:GAS", "62:Alexander:Albon:ALB", "63:Nicholas:Latifi:LAT", "64:Dorian:Boccolacci:BOC", "65:Niko:Kari:KAR",
                "66:Roberto:Merhi:MER", "67:Arjun:Maini:MAI", "68:Alessio:Lorandi:LOR", "69:Ruben:Meijer:MEI", "70:Rashid:Nair:NAI",
                "71:Jack:Tremblay:TRE", "72:Devon:Butler:BTL", "73:Lukas:Weber:WEB", "74:Antonio:Giovinazzi:GIO", "75:Robert:Kubica:KUB",
                "76:Alain:Prost:PRO", "77:Ayrton:Senna:SEN", "78:Nobuharu:Matsushita:MAT", "79:Nikita:Mazepin:MAZ", "80:Guanyu:Zhou:ZHO",
                "81:Mick:Schumacher:MSC", "82:Callum:Ilott:ILO", "83:Juan Manuel:Correa:CRE", "84:Jordan:King:KIN", "85:Mahaveer:Raghunathan:RAG",
                "86:Tatiana:Calderon:CLD", "87:Anthoine:Hubert:HUB", "88:Guiliano:Alesi:ALE", "89:Ralph:Boschung:BOS", "90:Michael:Schumacher:SCH",
                "91:Dan:Ticktum:TIC", "92:Marcus:Armstrong:ARM", "93:Christian:Lundgaard:LUN", "94:Yuki:Tsunoda:TSU", "95:Jehan:Daruvala:DAR",
                "96:Gulherme:Samaia:SAM", "97:Pedro:Piquet:PIQ", "98:Felipe:Drugovich:DRU", "99:Robert:Schwartzman:SHW", "100:Roy:Nissany:NIS",
                "101:Marino:Sato:SAT", "102:Aidan:Jackson:JAC", "103:Casper:Akkerman:AKK", "109:Jenson:Button:BUT", "110:David:Coulthard:COU",
                "111:Nico:Rosberg:ROS", "112:Oscar:Piastri:PIA", "113:Liam:Lawson:LAW", "114:Juri:Vips:VIP", "115:Theo:Pourchaire:POU",
                "116:Richard:Verschoor:VES", "117:Lirim:Zendeli:ZEN", "118:David:Beckmann:BEC", "121:Alessio:Deledda:DLD", "122:Bent:Viscaal:VSC",
                "123:Enzo:Fittipaldi:FIT", "125:Mark:Webber:WBR", "126:Jacques:Villeneuve:VIL" };
            // Every slot is reset to "" first, so ids missing from the list, such as 5, 8 or 16,
            // read as an empty string rather than null.
            for (int i = 0; i < DRIVERS; i++)
            {
                driverName[i] = "";
                driverAbr[i] = "";
                mDriversNameModernLong[i] = "";
            }
            foreach (string d in drivers)
            {
                // Names with spaces, such as "de Vries" or "Juan Manuel", contain no colon and
                // stay one field; the full name joins field 1 and field 2 with a space.
                string[] f = d.Split(':');
                int id = int.Parse(f[0]);
                string full = f[1] + " " + f[2];
                mDriversNameModern[id] = full;
                driverAbrModern[id] = f[3];
                // Online the game names AI cars by surname in capitals or by the full name.
                mDriversNameModernMulti[id] = f[2].ToUpper();
                mDriversNameModernLongMulti[id] = full;
                driverName[id] = full;
                driverAbr[id] = f[3];
                mDriversNameModernLong[id] = full;
            }

            // Track names are used in the database Track column and in file names.
            string[] tracks = { "Melbourne", "Paul Ricard", "Shanghai", "Sakhir", "Catalunya", "Monaco", "Montreal", "Silverstone", "Hockenheim",
                "Hungaroring", "Spa", "Monza", "Singapore", "Suzuka", "Abu Dhabi", "Texas", "Brazil", "Austria", "Sochi", "Mexico", "Baku",
                "Sakhir Short", "Silverstone Short", "Texas Short", "Suzuka Short", "Hanoi", "Zandvoort", "Imola", "Portimao", "Jeddah" };
            // The track id is the position in the tracks array: 0 is Melbourne, 27 is Imola, 29 is
            // Jeddah.
            for (int i = 0; i < tracks.Length; i++) mTrack[i] = tracks[i];
            // The values handed to Filled are the map defaults: origin 375 by 300 px, scale 30 (30
            // px per 100 m by the unit given at track_scale) and a 10 m raster.
            track_x = Filled(tracks.Length, 375.0);
            track_y = Filled(tracks.Length, 300.0);
            track_scale = Filled(tracks.Length, 30.0);
            track_raster = Filled(tracks.Length, 10.0);

            // Team id : team : car : colour (RRGGBB); 255 is the player's own team (pTeamName / pTeamCarName).
            string[] teams = {
                "0:Mercedes:Mercedes W12:00D2BE", "1:Ferrari:Ferrari SF21:DC0000", "2:Red Bull Racing:Red Bull RB16B:0600EF", "3:Williams:Williams FW43B:005AFF",
                "4:Aston Martin:Aston Martin AMR21:006F62", "5:Alpine:Alpine A521:0090FF", "6:Alpha Tauri:AlphaTauri AT02:2B4562", "7:Haas:Haas VF-21:FFFFFF",
                "8:McLaren:McLaren MCL35M:FF8700", "9:Alfa Romeo:Alfa Romeo C41:900000",
                "42:Art GP '19:F2 2019:B4B4B4", "43:Campos '19:F2 2019:E8E8E8", "44:Carlin '19:F2 2019:1E3C78", "45:Sauber Junior Charouz '19:F2 2019:C80000",
                "46:Dams '19:F2 2019:00A0DE", "47:Uni-Virtuosi '19:F2 2019:FFD700", "48:MP Motorsport '19:F2 2019:FF6A00", "49:Prema '19:F2 2019:E00000",
                "50:Trident '19:F2 2019:1E64C8", "51:Arden '19:F2 2019:F0C800",
                "70:Art GP '20:F2 2020:B4B4B4", "71:Campos '20:F2 2020:E8E8E8", "72:Carlin '20:F2 2020:1E3C78", "73:Charouz '20:F2 2020:C80000",
                "74:Dams '20:F2 2020:00A0DE", "75:Uni-Virtuosi '20:F2 2020:FFD700", "76:MP Motorsport '20:F2 2020:FF6A00", "77:Prema '20:F2 2020:E00000",
                "78:Trident '20:F2 2020:1E64C8", "79:BWT '20:F2 2020:F596C8", "80:Hitech '20:F2 2020:A0A0A0",
                "85:Mercedes 2020:Mercedes W11:00D2BE", "86:Ferrari 2020:Ferrari SF1000:DC0000", "87:Red Bull 2020:Red Bull RB16:1E41FF",
                "88:Williams 2020:Williams FW43:0082FA", "89:Racing Point 2020:Racing Point RP20:F596C8", "90:Renault 2020:Renault RS20:FFF500",
                "91:Alpha Tauri 2020:AlphaTauri AT01:C8C8C8", "92:Haas 2020:Haas VF-20:787878", "93:McLaren 2020:McLaren MCL35:FF8700",
                "94:Alfa Romeo 2020:Alfa Romeo C39:960000",
                "95:Aston Martin DB11 V12:Aston Martin DB11 V12:006F62", "96:Aston Martin Vantage F1 Edition:Aston Martin Vantage F1 Edition:006F62",
                "97:Aston Martin Vantage Safety Car:Aston Martin Vantage Safety Car:006F62", "98:Ferrari F8 Tributo:Ferrari F8 Tributo:DC0000",
                "99:Ferrari Roma:Ferrari Roma:DC0000", "100:McLaren 720S:McLaren 720S:FF8700", "101:McLaren Artura:McLaren Artura:FF8700",
                "102:Mercedes AMG GT Black Series Safety Car:Mercedes AMG GT Black Series Safety Car:00D2BE",
                "103:Mercedes AMG GTR Pro:Mercedes AMG GTR Pro:00D2BE", "104:F1 Custom Team:F1 Custom Car:808080",
                "106:Prema '21:F2 2021:E00000", "107:Uni-Virtuosi '21:F2 2021:FFD700", "108:Carlin '21:F2 2021:1E3C78", "109:Hitech '21:F2 2021:A0A0A0",
                "110:Art GP '21:F2 2021:B4B4B4", "111:MP Motorsport '21:F2 2021:FF6A00", "112:Charouz '21:F2 2021:C80000", "113:Dams '21:F2 2021:00A0DE",
                "114:Campos '21:F2 2021:E8E8E8", "115:BWT '21:F2 2021:F596C8", "116:Trident '21:F2 2021:1E64C8",
                "117:Mercedes AMG GT Black Series:Mercedes AMG GT Black Series:00D2BE", "255:My Team:My Team Car:808080" };
            // All unknown teams share this one frozen brush; ids missing from the teams list, such
            // as 10 to 41, keep it together with the name "Unknown".
            SolidColorBrush unknownTeam = B(0x808080);
            // The one bundled logo stands for every team until team logos exist.
            Uri teamLogo = U("Images/Logos/Logo_Team33.png");
            // The defaults cover all 256 ids before the list is applied, so listed ids overwrite
            // them and the rest stay on the fallback.
            for (int i = 0; i < 256; i++)
            {
                mTeam[i] = "Unknown";
                mF1Car[i] = "Unknown";
                teamColorsArray[i] = unknownTeam;
                mTeamLogo[i] = teamLogo;
            }
            foreach (string t in teams)
            {
                string[] f = t.Split(':');
                int id = int.Parse(f[0]);
                mTeam[id] = f[1];
                mF1Car[id] = f[2];
                // Convert.ToInt32 with base 16 turns the colour field into an integer: "FF8700"
                // becomes 0xFF8700, which B and C turn into a brush of 255, 135, 0. Entry 255 only
                // holds placeholder name and car values.
                teamColorsArray[id] = B(Convert.ToInt32(f[3], 16));
            }

            // Nationality ids 1..88 all show the flag placeholder until flag images exist.
            Uri flag = U("Images/Flags/Flag.png");
            // A single Uri instance fills every slot.
            for (int i = 0; i < 256; i++) mFlag[i] = flag;

            // Visual compound : short : long : image : colour (F1 16-18/7/8, F2 15/19-22).
            string[] compounds = {
                "16:S:Soft:Soft:E10600", "17:M:Medium:Medium:FFD700", "18:H:Hard:Hard:F0F0F0", "7:I:Intermediate:Inter:32CD32", "8:W:Wet:Wet:1E90FF",
                "15:W:Wet:Wet:1E90FF", "19:SS:Super Soft:SuperSoft:A000C8", "20:S:Soft:Soft:E10600", "21:M:Medium:Medium:FFD700", "22:H:Hard:Hard:F0F0F0" };
            // Compounds not in the list show "-" as short name, "Unknown" as long name, the
            // Unknown.png image and a grey brush.
            Uri unknownTyre = U("Images/Tyres/Unknown.png");
            SolidColorBrush unknownTyreBrush = B(0x808080);
            for (int i = 0; i < 256; i++)
            {
                mTyre[i] = "-";
                mTyreLong[i] = "Unknown";
                mTyreImg[i] = unknownTyre;
                colorTyreBrushes[i] = unknownTyreBrush;
            }
            foreach (string c in compounds)
            {
                string[] f = c.Split(':');
                // The image path comes from the fourth field, so "Inter" gives
                // Images/Tyres/Inter.png. Ids that share a compound, such as 16 and 20 for Soft,
                // get equal values but separate brush objects.
                int id = int.Parse(f[0]);
                mTyre[id] = f[1];
                mTyreLong[id] = f[2];
                mTyreImg[id] = U("Images/Tyres/" + f[3] + ".png");
                colorTyreBrushes[id] = B(Convert.ToInt32(f[4], 16));
            }

            // mWeather and weatherColorsArray run in parallel: weather id 4 gives "Heavy Rain" and
            // its colour. Both hold six entries, ids 0 to 5.
            mWeather = new[] { "Clear", "Light Cloud", "Overcast", "Light Rain", "Heavy Rain", "Storm" };
            weatherColorsArray = new[] { B(0xFFD700), B(0xD3D3D3), B(0xA0A0A0), B(0x87CEFA), B(0x1E90FF), B(0x9370DB) };
            // mSession and mSession2 run in parallel by session type id: id 5 gives "Qualifying 1"
            // for display and "Q1" for the database column.
            mSession = new[] { "Unknown", "Practice 1", "Practice 2", "Practice 3", "Short Practice", "Qualifying 1", "Qualifying 2", "Qualifying 3",
                "Short Qualifying", "One-Shot Qualifying", "Race", "Race 2", "Race 3", "Time Trial" };
            // The database Session column holds these names ('Short Q', 'Q1'..'Q3', 'Race', 'Time Trial' are queried).
            mSession2 = new[] { "Unknown", "P1", "P2", "P3", "Short P", "Q1", "Q2", "Q3", "Short Q", "OSQ", "Race", "Race 2", "Race 3", "Time Trial" };
            mResultStatus = new[] { "Invalid", "Inactive", "Active", "Finished", "DNF", "DSQ", "Not Classified", "Retired" };
            mDriverStatus = new[] { "In Garage", "Flying Lap", "In Lap", "Out Lap", "On Track" };
            mPitStatus = new[] { "None", "Pitting", "In Pit Area" };
            mSurfaceType = new[] { "Tarmac", "Rumble Strip", "Concrete", "Rock", "Gravel", "Mud", "Sand", "Grass", "Water", "Cobblestone", "Metal", "Ridged" };
            // The penalty id is the array position: id 4 is "Time Penalty" and id 17 is "Black
            // Flag Timer".
            mPenaltyType = new[] { "Drive Through", "Stop Go", "Grid Penalty", "Penalty Reminder", "Time Penalty", "Warning", "Disqualified",
                "Removed From Formation Lap", "Parked Too Long Timer", "Tyre Regulations", "This Lap Invalidated", "This And Next Lap Invalidated",
                "This Lap Invalidated Without Reason", "This And Next Lap Invalidated Without Reason", "This And Previous Lap Invalidated",
                "This And Previous Lap Invalidated Without Reason", "Retired", "Black Flag Timer" };
            // The infringement id is the array position, from "Blocking By Slow Driving" at 0 to
            // "Attribute Assigned" at 52.
            mInfringementType = new[] { "Blocking By Slow Driving", "Blocking By Wrong Way Driving", "Reversing Off The Start Line", "Big Collision",
                "Small Collision", "Collision Failed To Hand Back Position Single", "Collision Failed To Hand Back Position Multiple",
                "Corner Cutting Gained Time", "Corner Cutting Overtake Single", "Corner Cutting Overtake Multiple", "Crossed Pit Exit Lane",
                "Ignoring Blue Flags", "Ignoring Yellow Flags", "Ignoring Drive Through", "Too Many Drive Throughs",
                "Drive Through Reminder Serve Within N Laps", "Drive Through Reminder Serve This Lap", "Pit Lane Speeding", "Parked For Too Long",
                "Ignoring Tyre Regulations", "Too Many Penalties", "Multiple Warnings", "Approaching Disqualification", "Tyre Regulations Select Single",
                "Tyre Regulations Select Multiple", "Lap Invalidated Corner Cutting", "Lap Invalidated Running Wide",
                "Corner Cutting Ran Wide Gained Time Minor", "Corner Cutting Ran Wide Gained Time Significant",
                "Corner Cutting Ran Wide Gained Time Extreme", "Lap Invalidated Wall Riding", "Lap Invalidated Flashback Used",
                "Lap Invalidated Reset To Track", "Blocking The Pitlane", "Jump Start", "Safety Car To Car Collision", "Safety Car Illegal Overtake",
                "Safety Car Exceeding Allowed Pace", "Virtual Safety Car Exceeding Allowed Pace", "Formation Lap Below Allowed Speed",
                "Retired Mechanical Failure", "Retired Terminally Damaged", "Safety Car Falling Too Far Back", "Black Flag Timer",
                "Unserved Stop Go Penalty", "Unserved Drive Through Penalty", "Engine Component Change", "Gearbox Change", "League Grid Penalty",
                "Retry Penalty", "Illegal Time Gain", "Mandatory Pitstop", "Attribute Assigned" };

            // FIA flag 0 none, 1 green, 2 blue, 3 yellow, 4 red; fuel mix lean/standard/rich/max; ERS none/medium/hotlap/overtake.
            colorFiaFlags = new[] { Colors.DimGray, Colors.LimeGreen, Colors.DodgerBlue, Colors.Yellow, Colors.Red };
            // Indexed by fuel mix mode 0 to 3, in the order given in the comment above
            // colorFiaFlags.
            colorFuelMix = new[] { Colors.LimeGreen, Colors.DimGray, Colors.Orange, Colors.Red };
            // Indexed by ERS deploy mode 0 to 3: none, medium, hotlap, overtake.
            colorERS = new[] { Colors.DimGray, Colors.Gold, Colors.Orange, Colors.Red };
            // Position box: unchanged / gained / lost.
            posColorsArray = new[] { B(0x3C3C3C), B(0x00A000), B(0xC80000) };
            // One frozen brush shared by every user of the background colour.
            background_Color = B(0x282828);
            // Each gradient goes from the lighter colour at the top to the darker one at the
            // bottom.
            myVerticalGradientGreen = G(C(0x00C800), C(0x006400));
            myVerticalGradientPurple = G(C(0xB400FF), C(0x5A0082));
            myVerticalGradientYellow = G(C(0xFFD700), C(0xB48C00));
            // Both stops are transparent, so this is a gradient brush that draws nothing.
            myVerticalGradientTransparent = G(Colors.Transparent, Colors.Transparent);
        }
    }
}
