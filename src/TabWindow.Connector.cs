using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LiveCharts;
using LiveCharts.Wpf;
using MaterialDesignThemes.Wpf;
using MySql.Data.MySqlClient;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window, System.Windows.Markup.IComponentConnector
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((TeamTelemetry_F1_2021.TabWindow)(target)).Closed += new System.EventHandler(this.Window_Closed);
                    ((TeamTelemetry_F1_2021.TabWindow)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                    return;
                case 4:
                    this.tab_info = ((System.Windows.Controls.TabControl)(target));
                    this.tab_info.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tab_info_SelectionChanged);
                    return;
                case 5:
                    this.tab_Statistic = ((System.Windows.Controls.TabItem)(target));
                    this.tab_Statistic.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tab_Statistic_PreviewMouseDown);
                    return;
                case 6:
                    this.lst_raceStatsTab = ((System.Windows.Controls.ListView)(target));
                    return;
                case 7:
                    ((System.Windows.Controls.GridViewColumnHeader)(target)).Click += new System.Windows.RoutedEventHandler(this.TopSpeedColumnHeader_Click);
                    return;
                case 8:
                    this.lb_m_sessionTimeLeft = ((System.Windows.Controls.Label)(target));
                    return;
                case 9:
                    this.lb_bestLapTimeLap = ((System.Windows.Controls.Label)(target));
                    return;
                case 10:
                    this.lb_bestLapTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 11:
                    this.lb_bestLapTimeDriver = ((System.Windows.Controls.Label)(target));
                    return;
                case 12:
                    this.lb_S1_VeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 13:
                    this.lb_S1_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                    return;
                case 14:
                    this.lb_S2_VeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 15:
                    this.lb_S2_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                    return;
                case 16:
                    this.lb_S3_VeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 17:
                    this.lb_S3_VeryBestDriver = ((System.Windows.Controls.Label)(target));
                    return;
                case 18:
                    this.lb_PersonalBestSession = ((System.Windows.Controls.Label)(target));
                    return;
                case 19:
                    this.lb_YourBestLapTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 20:
                    this.lb_PersonalTimeDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 21:
                    this.lb_S1_YourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 22:
                    this.lb_S1_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 23:
                    this.lb_S2_YourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 24:
                    this.lb_S2_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 25:
                    this.lb_S3_YourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 26:
                    this.lb_S3_YourVeryBestDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 27:
                    this.lb_PersonalBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 28:
                    this.lb_HYourBestLapTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 29:
                    this.lb_S1_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 30:
                    this.lb_S2_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 31:
                    this.lb_S3_HYourVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 32:
                    this.lb_FriendBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 33:
                    this.lb_FriendBestLapTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 34:
                    this.lb_S1_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 35:
                    this.lb_S2_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 36:
                    this.lb_S3_FriendVeryBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 37:
                    this.lb_WeatherTime1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 38:
                    this.lb_WeatherTime2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 39:
                    this.lb_WeatherTime3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 40:
                    this.lb_WeatherTime4 = ((System.Windows.Controls.Label)(target));
                    return;
                case 41:
                    this.lb_WeatherTime5 = ((System.Windows.Controls.Label)(target));
                    return;
                case 42:
                    this.lb_WeatherTime6 = ((System.Windows.Controls.Label)(target));
                    return;
                case 43:
                    this.lb_WeatherTime7 = ((System.Windows.Controls.Label)(target));
                    return;
                case 44:
                    this.iconWeather0 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 45:
                    this.iconWeather1 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 46:
                    this.iconWeather2 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 47:
                    this.iconWeather3 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 48:
                    this.iconWeather4 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 49:
                    this.iconWeather5 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 50:
                    this.iconWeather6 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 51:
                    this.iconWeather7 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 52:
                    this.lb_WeatherAcc1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 53:
                    this.lb_WeatherAcc2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 54:
                    this.lb_WeatherAcc3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 55:
                    this.lb_WeatherAcc4 = ((System.Windows.Controls.Label)(target));
                    return;
                case 56:
                    this.lb_WeatherAcc5 = ((System.Windows.Controls.Label)(target));
                    return;
                case 57:
                    this.lb_WeatherAcc6 = ((System.Windows.Controls.Label)(target));
                    return;
                case 58:
                    this.lb_WeatherAcc7 = ((System.Windows.Controls.Label)(target));
                    return;
                case 59:
                    this.lb_temp0 = ((System.Windows.Controls.Label)(target));
                    return;
                case 60:
                    this.lb_temp1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 61:
                    this.lb_temp2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 62:
                    this.lb_temp3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 63:
                    this.lb_temp4 = ((System.Windows.Controls.Label)(target));
                    return;
                case 64:
                    this.lb_temp5 = ((System.Windows.Controls.Label)(target));
                    return;
                case 65:
                    this.lb_temp6 = ((System.Windows.Controls.Label)(target));
                    return;
                case 66:
                    this.lb_temp7 = ((System.Windows.Controls.Label)(target));
                    return;
                case 67:
                    this.lb_WeatherSession = ((System.Windows.Controls.Label)(target));
                    return;
                case 68:
                    this.iconWeather8 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 69:
                    this.iconWeather9 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 70:
                    this.iconWeather10 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 71:
                    this.lb_WeatherSession2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 72:
                    this.iconWeather11 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 73:
                    this.iconWeather12 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 74:
                    this.iconWeather13 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 75:
                    this.lb_WeatherSession3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 76:
                    this.iconWeather14 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 77:
                    this.iconWeather15 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 78:
                    this.iconWeather16 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 79:
                    this.lb_WeatherSession4 = ((System.Windows.Controls.Label)(target));
                    return;
                case 80:
                    this.iconWeather17 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 81:
                    this.iconWeather18 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 82:
                    this.iconWeather19 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 83:
                    this.lb_WeatherSessionRace = ((System.Windows.Controls.Label)(target));
                    return;
                case 84:
                    this.iconWeather20 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 85:
                    this.iconWeather21 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 86:
                    this.iconWeather22 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 87:
                    this.iconWeather23 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 88:
                    this.iconWeather24 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 89:
                    this.iconWeather25 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 90:
                    this.iconWeather26 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 91:
                    this.iconWeather27 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 92:
                    this.iconWeather28 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 93:
                    this.lb_radioMsg = ((System.Windows.Controls.ListBox)(target));
                    return;
                case 94:
                    ((System.Windows.Controls.CheckBox)(target)).Unchecked += new System.Windows.RoutedEventHandler(this.WarningsCheckBox_Unchecked);
                    ((System.Windows.Controls.CheckBox)(target)).Checked += new System.Windows.RoutedEventHandler(this.WarningsCheckBox_Checked);
                    return;
                case 95:
                    this.tb_Track = ((System.Windows.Controls.TabItem)(target));
                    this.tb_Track.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Track_PreviewMouseDown);
                    return;
                case 96:
                    this.myCanvasRaceTrack = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 97:
                    this.myPolyline = ((System.Windows.Shapes.Polyline)(target));
                    return;
                case 98:
                    this.myCanvasRaceTrackPosition = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 99:
                    this.myPolyline2 = ((System.Windows.Shapes.Polyline)(target));
                    return;
                case 100:
                    this.lb_trackLength = ((System.Windows.Controls.Label)(target));
                    return;
                case 101:
                    this.tb_Best = ((System.Windows.Controls.TabItem)(target));
                    this.tb_Best.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Best_PreviewMouseDown);
                    return;
                case 102:
                    this.lst_BestLapTimings = ((System.Windows.Controls.ListView)(target));
                    return;
                case 103:
                    this.lb_m_session_time_left = ((System.Windows.Controls.Label)(target));
                    return;
                case 104:
                    this.lb_theoBestTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 105:
                    this.lb_carsOnTrack = ((System.Windows.Controls.Label)(target));
                    return;
                case 106:
                    this.tb_Timing = ((System.Windows.Controls.TabItem)(target));
                    this.tb_Timing.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Timing_PreviewMouseDown);
                    return;
                case 107:
                    this.lb_m_session_time_left2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 108:
                    this.lb_carsOnTrack2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 109:
                    this.lstNames_temp = ((System.Windows.Controls.ListView)(target));
                    this.lstNames_temp.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler(this.lvGapHeader_Click));
                    return;
                case 110:
                    this.tb_vehicle = ((System.Windows.Controls.TabItem)(target));
                    this.tb_vehicle.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_vehicle_PreviewMouseDown);
                    return;
                case 111:
                    this.rec_ERS = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 112:
                    this.lb_ERS = ((System.Windows.Controls.Label)(target));
                    return;
                case 113:
                    this.rec_FuelMix = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 114:
                    this.lb_FuelMix = ((System.Windows.Controls.Label)(target));
                    return;
                case 115:
                    this.rec_Pit = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 116:
                    this.lb_Pit = ((System.Windows.Controls.Label)(target));
                    return;
                case 117:
                    this.rec_DRS = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 118:
                    this.lb_DRS = ((System.Windows.Controls.Label)(target));
                    return;
                case 119:
                    this.rec_TrackStatus = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 120:
                    this.lb_TrackStatus = ((System.Windows.Controls.Label)(target));
                    return;
                case 121:
                    this.lb_deltaSC = ((System.Windows.Controls.Label)(target));
                    return;
                case 122:
                    this.myChartEnginePower = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 123:
                    this.myChartEngineTemp = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 124:
                    this.rec_FLW_Damage = ((System.Windows.Shapes.Polygon)(target));
                    return;
                case 125:
                    this.lb_FLW_Damage = ((System.Windows.Controls.Label)(target));
                    return;
                case 126:
                    this.rec_FRW_Damage = ((System.Windows.Shapes.Polygon)(target));
                    return;
                case 127:
                    this.lb_FRW_Damage = ((System.Windows.Controls.Label)(target));
                    return;
                case 128:
                    this.rec_FL_Brake = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 129:
                    this.rec_FL_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 130:
                    this.lb_FL_tyreWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 131:
                    this.ic_FL_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 132:
                    this.ic_FL_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 133:
                    this.ic_FL_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 134:
                    this.ic_FL_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                    return;
                case 135:
                    this.lb_FL_tempInner = ((System.Windows.Controls.Label)(target));
                    return;
                case 136:
                    this.lb_FL_tempOuter = ((System.Windows.Controls.Label)(target));
                    return;
                case 137:
                    this.lb_FL_tempBrake = ((System.Windows.Controls.Label)(target));
                    return;
                case 138:
                    this.rec_FR_Brake = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 139:
                    this.rec_FR_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 140:
                    this.ic_FR_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 141:
                    this.lb_FR_tyreWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 142:
                    this.ic_FR_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 143:
                    this.ic_FR_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 144:
                    this.ic_FR_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                    return;
                case 145:
                    this.lb_FR_tempInner = ((System.Windows.Controls.Label)(target));
                    return;
                case 146:
                    this.lb_FR_tempOuter = ((System.Windows.Controls.Label)(target));
                    return;
                case 147:
                    this.lb_FR_tempBrake = ((System.Windows.Controls.Label)(target));
                    return;
                case 148:
                    this.rec_RL_Brake = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 149:
                    this.rec_RL_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 150:
                    this.lb_RL_tyreWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 151:
                    this.ic_RL_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 152:
                    this.ic_RL_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 153:
                    this.ic_RL_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 154:
                    this.ic_RL_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                    return;
                case 155:
                    this.lb_RL_tempInner = ((System.Windows.Controls.Label)(target));
                    return;
                case 156:
                    this.lb_RL_tempOuter = ((System.Windows.Controls.Label)(target));
                    return;
                case 157:
                    this.lb_RL_tempBrake = ((System.Windows.Controls.Label)(target));
                    return;
                case 158:
                    this.rec_RR_Brake = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 159:
                    this.rec_RR_TyreWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 160:
                    this.lb_RR_tyreWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 161:
                    this.ic_RR_tyreDamage = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 162:
                    this.ic_RR_tempInner = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 163:
                    this.ic_RR_tempOuter = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 164:
                    this.ic_RR_tempBrake = ((MahApps.Metro.IconPacks.PackIconMaterial)(target));
                    return;
                case 165:
                    this.lb_RR_tempInner = ((System.Windows.Controls.Label)(target));
                    return;
                case 166:
                    this.lb_RR_tempOuter = ((System.Windows.Controls.Label)(target));
                    return;
                case 167:
                    this.lb_RR_tempBrake = ((System.Windows.Controls.Label)(target));
                    return;
                case 168:
                    this.rec_RW_Damage = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 169:
                    this.lb_RW_Damage = ((System.Windows.Controls.Label)(target));
                    return;
                case 170:
                    this.rec_ICE_Damage = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 171:
                    this.rec_Gearbox_Damage = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 172:
                    this.lb_FloorDamage = ((System.Windows.Controls.Label)(target));
                    return;
                case 173:
                    this.lb_DiffuserDamage = ((System.Windows.Controls.Label)(target));
                    return;
                case 174:
                    this.lb_SidepodDamage = ((System.Windows.Controls.Label)(target));
                    return;
                case 175:
                    this.lb_ICE_Damage = ((System.Windows.Controls.Label)(target));
                    return;
                case 176:
                    this.lb_GB_Damage = ((System.Windows.Controls.Label)(target));
                    return;
                case 177:
                    this.lb_EngineTemp = ((System.Windows.Controls.Label)(target));
                    return;
                case 178:
                    this.lb_Track = ((System.Windows.Controls.Label)(target));
                    return;
                case 179:
                    this.lb_Weather = ((System.Windows.Controls.Label)(target));
                    return;
                case 180:
                    this.lb_AirTemp = ((System.Windows.Controls.Label)(target));
                    return;
                case 181:
                    this.ic_AirDir = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 182:
                    this.lb_TrackTemp = ((System.Windows.Controls.Label)(target));
                    return;
                case 183:
                    this.ic_TrackDir = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 184:
                    this.lb_Fuel = ((System.Windows.Controls.Label)(target));
                    return;
                case 185:
                    this.lb_ExtraFuel = ((System.Windows.Controls.Label)(target));
                    return;
                case 186:
                    this.lb_FuelLastLap = ((System.Windows.Controls.Label)(target));
                    return;
                case 187:
                    this.lb_FuelAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 188:
                    this.lb_AvrgFuelConsTrack = ((System.Windows.Controls.Label)(target));
                    return;
                case 189:
                    this.lb_TyreWearLastLap = ((System.Windows.Controls.Label)(target));
                    return;
                case 190:
                    this.lb_TyreLapsToGo = ((System.Windows.Controls.Label)(target));
                    return;
                case 191:
                    this.tb_TyreWearThresTabWindow = ((System.Windows.Controls.TextBox)(target));
                    this.tb_TyreWearThresTabWindow.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);
                    this.tb_TyreWearThresTabWindow.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_TyreWearThresTabWindow_TextChanged);
                    return;
                case 192:
                    this.lb_PitStopWindow = ((System.Windows.Controls.Label)(target));
                    return;
                case 193:
                    this.lb_ICEWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 194:
                    this.rec_lb_ICEWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 195:
                    this.lb_MGUKWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 196:
                    this.rec_lb_MGUKWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 197:
                    this.lb_MGUHWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 198:
                    this.rec_lb_MGUHWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 199:
                    this.lb_ESWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 200:
                    this.rec_lb_ESWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 201:
                    this.lb_TCWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 202:
                    this.rec_lb_TCWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 203:
                    this.lb_CEWear = ((System.Windows.Controls.Label)(target));
                    return;
                case 204:
                    this.rec_lb_CEWear = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 205:
                    this.lb_PowerOnline = ((System.Windows.Controls.Label)(target));
                    return;
                case 206:
                    this.lb_DistanceDriven = ((System.Windows.Controls.Label)(target));
                    return;
                case 207:
                    this.lb_ERSMGUK = ((System.Windows.Controls.Label)(target));
                    return;
                case 208:
                    this.lb_ERSMGUH = ((System.Windows.Controls.Label)(target));
                    return;
                case 209:
                    this.lb_ERSD = ((System.Windows.Controls.Label)(target));
                    return;
                case 210:
                    this.lb_ERSS = ((System.Windows.Controls.Label)(target));
                    return;
                case 211:
                    this.rec_lb_ERSNotUsed = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 212:
                    this.rec_lb_ERSUse = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 213:
                    this.gr_SessionBest = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 214:
                    this.lb_P1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 215:
                    this.lb_P2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 216:
                    this.lb_P3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 217:
                    this.lb_Q1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 218:
                    this.lb_Q2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 219:
                    this.lb_Q3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 220:
                    this.gr_TyreInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 221:
                    this.rec_lb_TyreTempFL = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 222:
                    this.lb_FLAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 223:
                    this.rec_lb_TyreTempFR = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 224:
                    this.lb_FRAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 225:
                    this.rec_lb_TyreTempRL = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 226:
                    this.lb_RLAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 227:
                    this.rec_lb_TyreTempRR = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 228:
                    this.lb_RRAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 229:
                    this.lb_Avrg_SuperSoft = ((System.Windows.Controls.Label)(target));
                    return;
                case 230:
                    this.lb_Avrg_Soft = ((System.Windows.Controls.Label)(target));
                    return;
                case 231:
                    this.lb_Avrg_Medium = ((System.Windows.Controls.Label)(target));
                    return;
                case 232:
                    this.lb_Avrg_Hard = ((System.Windows.Controls.Label)(target));
                    return;
                case 233:
                    this.lb_FullLoad = ((System.Windows.Controls.Label)(target));
                    return;
                case 234:
                    this.lb_Coasting = ((System.Windows.Controls.Label)(target));
                    return;
                case 235:
                    this.lb_KPE_Steer = ((System.Windows.Controls.Label)(target));
                    return;
                case 236:
                    this.lb_topSpeed = ((System.Windows.Controls.Label)(target));
                    return;
                case 237:
                    this.rec_FullLoadBest = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 238:
                    this.rec_FullLoadAvrg = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 239:
                    this.rec_FullLoadPersonal = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 240:
                    this.lb_FullLoadBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 241:
                    this.lb_FullLoadAvrg = ((System.Windows.Controls.Label)(target));
                    return;
                case 242:
                    this.lb_FullLoadPersonal = ((System.Windows.Controls.Label)(target));
                    return;
                case 243:
                    this.rec_CoastingBest = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 244:
                    this.rec_CoastingAvrg = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 245:
                    this.rec_CoastingPersonal = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 246:
                    this.lb_CoastingBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 247:
                    this.lb_CoastingAvrg = ((System.Windows.Controls.Label)(target));
                    return;
                case 248:
                    this.lb_CoastingPersonal = ((System.Windows.Controls.Label)(target));
                    return;
                case 249:
                    this.rec_KPISteerBest = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 250:
                    this.rec_KPISteerAvrg = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 251:
                    this.rec_KPISteerPersonal = ((System.Windows.Shapes.Rectangle)(target));
                    return;
                case 252:
                    this.lb_KPISteerBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 253:
                    this.lb_KPISteerAvrg = ((System.Windows.Controls.Label)(target));
                    return;
                case 254:
                    this.lb_KPISteerPersonal = ((System.Windows.Controls.Label)(target));
                    return;
                case 255:
                    this.lb_DataCollected = ((System.Windows.Controls.Label)(target));
                    return;
                case 256:
                    this.gr_DriverInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 257:
                    this.lb_DriverTeam = ((System.Windows.Controls.Label)(target));
                    return;
                case 258:
                    this.lb_DriverRaceNumber = ((System.Windows.Controls.Label)(target));
                    return;
                case 259:
                    this.lb_DriverAI = ((System.Windows.Controls.Label)(target));
                    return;
                case 260:
                    this.lb_DriverStatus = ((System.Windows.Controls.Label)(target));
                    return;
                case 261:
                    this.lb_DriverStops = ((System.Windows.Controls.Label)(target));
                    return;
                case 262:
                    this.lb_DriverWarnings = ((System.Windows.Controls.Label)(target));
                    return;
                case 263:
                    this.lb_DriverPenalty = ((System.Windows.Controls.Label)(target));
                    return;
                case 264:
                    this.lb_DriverPublic = ((System.Windows.Controls.Label)(target));
                    return;
                case 265:
                    this.myChartTyreTemp = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 266:
                    this.myChartTyreWear = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 267:
                    this.myChartFuel = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 268:
                    this.tb_Rival = ((System.Windows.Controls.TabItem)(target));
                    this.tb_Rival.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_Rival_PreviewMouseDown);
                    return;
                case 269:
                    this.grRivalInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 270:
                    this.img_RivalNation = ((System.Windows.Controls.Image)(target));
                    return;
                case 271:
                    this.lbRivalName = ((System.Windows.Controls.Label)(target));
                    return;
                case 272:
                    this.lbRivalStatus = ((System.Windows.Controls.Label)(target));
                    return;
                case 273:
                    this.lbRivalPosition = ((System.Windows.Controls.Label)(target));
                    return;
                case 274:
                    this.lbRivalTeam = ((System.Windows.Controls.Label)(target));
                    return;
                case 275:
                    this.lbRivalTelemetry = ((System.Windows.Controls.Label)(target));
                    return;
                case 276:
                    this.lbRivalVehicleSpeed = ((System.Windows.Controls.Label)(target));
                    return;
                case 277:
                    this.lbRivalStops = ((System.Windows.Controls.Label)(target));
                    return;
                case 278:
                    this.lbRivalWarnings = ((System.Windows.Controls.Label)(target));
                    return;
                case 279:
                    this.lbRivalPenalties = ((System.Windows.Controls.Label)(target));
                    return;
                case 280:
                    this.lbRivalPenaltyTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 281:
                    this.lbRivalNumUnservedDriveThroughPens = ((System.Windows.Controls.Label)(target));
                    return;
                case 282:
                    this.lbRivalNumUnservedStopGoPens = ((System.Windows.Controls.Label)(target));
                    return;
                case 283:
                    this.lbRivalWingR = ((System.Windows.Controls.Label)(target));
                    return;
                case 284:
                    this.lbRivalWingL = ((System.Windows.Controls.Label)(target));
                    return;
                case 285:
                    this.lbDriverCurrentLap = ((System.Windows.Controls.Label)(target));
                    return;
                case 286:
                    this.cmd_RivalSelection = ((System.Windows.Controls.ComboBox)(target));
                    this.cmd_RivalSelection.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_Rival_SelectionChanged);
                    this.cmd_RivalSelection.Loaded += new System.Windows.RoutedEventHandler(this.cmd_RivalSelection_Loaded_1);
                    return;
                case 287:
                    this.grLapInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 288:
                    this.lbBestTimeL3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 289:
                    this.lbBestTimeL2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 290:
                    this.lbBestTimeL1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 291:
                    this.lbRivalBestTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 292:
                    this.lbRivalBestTimeS1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 293:
                    this.lbRivalBestTimeS2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 294:
                    this.lbRivalBestTimeS3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 295:
                    this.lbPersonalBestTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 296:
                    this.lbPersonalBestTimeS1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 297:
                    this.lbPersonalBestTimeS2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 298:
                    this.lbPersonalBestTimeS3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 299:
                    this.lb_PersonalBestTimeDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 300:
                    this.lb_PersonalBestS1Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 301:
                    this.lb_PersonalBestS2Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 302:
                    this.lb_PersonalBestS3Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 303:
                    this.lbRivalBestTimeL3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 304:
                    this.lbRivalBestTimeL2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 305:
                    this.lbRivalBestTimeL1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 306:
                    this.lbPersonalBestTimeL3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 307:
                    this.lbPersonalBestTimeL2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 308:
                    this.lbPersonalBestTimeL1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 309:
                    this.lb_PersonalBestL3Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 310:
                    this.lb_PersonalBestL2Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 311:
                    this.lb_PersonalBestL1Diff = ((System.Windows.Controls.Label)(target));
                    return;
                case 312:
                    this.grLapCompare = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 313:
                    this.chart_RivalComparison = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 314:
                    this.cmd_RivalLapSelection = ((System.Windows.Controls.ComboBox)(target));
                    this.cmd_RivalLapSelection.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_RivalLapSelection_Loaded);
                    this.cmd_RivalLapSelection.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmd_RivalLapSelection_SelectionChanged);
                    return;
                case 315:
                    this.btn_RivalLapCompRefresh = ((System.Windows.Controls.Button)(target));
                    this.btn_RivalLapCompRefresh.Click += new System.Windows.RoutedEventHandler(this.btn_RivalLapCompRefresh_Click);
                    return;
                case 316:
                    this.btn_RivalLoadMeasurement = ((System.Windows.Controls.Button)(target));
                    this.btn_RivalLoadMeasurement.Click += new System.Windows.RoutedEventHandler(this.btn_RivalLoadMeasurement_Click);
                    return;
                case 317:
                    this.btn_PersonalLoadMeasurement = ((System.Windows.Controls.Button)(target));
                    this.btn_PersonalLoadMeasurement.Click += new System.Windows.RoutedEventHandler(this.btn_PersonalLoadMeasurement_Click);
                    return;
                case 318:
                    this.lbRivalBestLapAv = ((System.Windows.Controls.Label)(target));
                    return;
                case 319:
                    this.lbPersonalBestLapAv = ((System.Windows.Controls.Label)(target));
                    return;
                case 320:
                    this.tb_setup = ((System.Windows.Controls.TabItem)(target));
                    this.tb_setup.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.tb_vehicle_PreviewMouseDown);
                    return;
                case 321:
                    this.grSetupInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 322:
                    this.lb_measSetupComment = ((System.Windows.Controls.Label)(target));
                    return;
                case 323:
                    this.lb_setupMeas_FrontWingAero = ((System.Windows.Controls.Label)(target));
                    return;
                case 324:
                    this.lb_setup_FrontWingAero = ((System.Windows.Controls.Label)(target));
                    return;
                case 325:
                    this.lb_setupMeas_RearWingAero = ((System.Windows.Controls.Label)(target));
                    return;
                case 326:
                    this.lb_setup_RearWingAero = ((System.Windows.Controls.Label)(target));
                    return;
                case 327:
                    this.lb_setupMeas_BrakePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 328:
                    this.lb_setup_BrakePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 329:
                    this.lb_setupMeas_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                    return;
                case 330:
                    this.lb_setup_FrontBrakeBias = ((System.Windows.Controls.Label)(target));
                    return;
                case 331:
                    this.lb_setupMeas_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                    return;
                case 332:
                    this.lb_setup_DiffOnThrottle = ((System.Windows.Controls.Label)(target));
                    return;
                case 333:
                    this.lb_setupMeas_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                    return;
                case 334:
                    this.lb_setup_DiffOffThrottle = ((System.Windows.Controls.Label)(target));
                    return;
                case 335:
                    this.lb_setupMeas_FrontCamber = ((System.Windows.Controls.Label)(target));
                    return;
                case 336:
                    this.lb_setup_FrontCamber = ((System.Windows.Controls.Label)(target));
                    return;
                case 337:
                    this.lb_setupMeas_RearCamber = ((System.Windows.Controls.Label)(target));
                    return;
                case 338:
                    this.lb_setup_RearCamber = ((System.Windows.Controls.Label)(target));
                    return;
                case 339:
                    this.lb_setupMeas_FrontToe = ((System.Windows.Controls.Label)(target));
                    return;
                case 340:
                    this.lb_setup_FrontToe = ((System.Windows.Controls.Label)(target));
                    return;
                case 341:
                    this.lb_setupMeas_RearToe = ((System.Windows.Controls.Label)(target));
                    return;
                case 342:
                    this.lb_setup_RearToe = ((System.Windows.Controls.Label)(target));
                    return;
                case 343:
                    this.lb_setupMeas_FrontSusp = ((System.Windows.Controls.Label)(target));
                    return;
                case 344:
                    this.lb_setup_FrontSusp = ((System.Windows.Controls.Label)(target));
                    return;
                case 345:
                    this.lb_setupMeas_RearSusp = ((System.Windows.Controls.Label)(target));
                    return;
                case 346:
                    this.lb_setup_RearSusp = ((System.Windows.Controls.Label)(target));
                    return;
                case 347:
                    this.lb_setupMeas_FrontRollBar = ((System.Windows.Controls.Label)(target));
                    return;
                case 348:
                    this.lb_setup_FrontRollBar = ((System.Windows.Controls.Label)(target));
                    return;
                case 349:
                    this.lb_setupMeas_RearRollBar = ((System.Windows.Controls.Label)(target));
                    return;
                case 350:
                    this.lb_setup_RearRollBar = ((System.Windows.Controls.Label)(target));
                    return;
                case 351:
                    this.lb_setupMeas_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                    return;
                case 352:
                    this.lb_setup_FrontRideHeight = ((System.Windows.Controls.Label)(target));
                    return;
                case 353:
                    this.lb_setupMeas_RearRideHeight = ((System.Windows.Controls.Label)(target));
                    return;
                case 354:
                    this.lb_setup_RearRideHeight = ((System.Windows.Controls.Label)(target));
                    return;
                case 355:
                    this.lb_setupMeas_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 356:
                    this.lb_setup_FrontLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 357:
                    this.lb_setupMeas_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 358:
                    this.lb_setup_FrontRightTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 359:
                    this.lb_setupMeas_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 360:
                    this.lb_setup_RearLeftTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 361:
                    this.lb_setupMeas_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 362:
                    this.lb_setup_RearRightTyrePressure = ((System.Windows.Controls.Label)(target));
                    return;
                case 363:
                    this.lb_setupMeas_FuelLoad = ((System.Windows.Controls.Label)(target));
                    return;
                case 364:
                    this.lb_setup_FuelLoad = ((System.Windows.Controls.Label)(target));
                    return;
                case 365:
                    this.lb_SetupNumber = ((System.Windows.Controls.Label)(target));
                    return;
                case 366:
                    this.tb_setupComment = ((System.Windows.Controls.TextBox)(target));
                    this.tb_setupComment.Loaded += new System.Windows.RoutedEventHandler(this.tb_setupComment_Loaded);
                    this.tb_setupComment.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_setupComment_TextChanged);
                    return;
                case 367:
                    this.tb_setupName = ((System.Windows.Controls.TextBox)(target));
                    this.tb_setupName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_setupName_TextChanged);
                    return;
                case 368:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.SetUpExportCSV);
                    return;
                case 369:
                    this.lb_setupPath = ((System.Windows.Controls.Label)(target));
                    this.lb_setupPath.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.lb_SetupPath_MouseLeftButtonUp);
                    return;
                case 370:
                    this.grDetailInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 371:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.UpdateTelemetry);
                    return;
                case 372:
                    this.lb_trackName = ((System.Windows.Controls.Label)(target));
                    return;
                case 373:
                    this.lb_labNum = ((System.Windows.Controls.Label)(target));
                    return;
                case 374:
                    this.lb_selection = ((System.Windows.Controls.Label)(target));
                    return;
                case 375:
                    this.lb_date = ((System.Windows.Controls.Label)(target));
                    return;
                case 376:
                    this.lb_weather = ((System.Windows.Controls.Label)(target));
                    return;
                case 377:
                    this.lb_airtemp = ((System.Windows.Controls.Label)(target));
                    return;
                case 378:
                    this.lb_tracktemp = ((System.Windows.Controls.Label)(target));
                    return;
                case 379:
                    this.lb_car = ((System.Windows.Controls.Label)(target));
                    return;
                case 380:
                    this.lb_lapTime = ((System.Windows.Controls.Label)(target));
                    return;
                case 381:
                    this.lb_S1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 382:
                    this.lb_S2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 383:
                    this.lb_S3 = ((System.Windows.Controls.Label)(target));
                    return;
                case 384:
                    this.lb_tyre = ((System.Windows.Controls.Label)(target));
                    return;
                case 385:
                    this.cmd_TelemetryScenario1 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmd_TelemetryScenario1.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario1_Loaded);
                    this.cmd_TelemetryScenario1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario1_SelectionChanged);
                    return;
                case 386:
                    this.lb_Telemetry1_label1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 387:
                    this.lb_Telemetry1_label2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 388:
                    this.myTelemetry1 = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 389:
                    this.cmd_TelemetryScenario2 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmd_TelemetryScenario2.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario2_Loaded);
                    this.cmd_TelemetryScenario2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario2_SelectionChanged);
                    return;
                case 390:
                    this.lb_tyreTempBest = ((System.Windows.Controls.Label)(target));
                    return;
                case 391:
                    this.myTelemetryEPMGear = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 392:
                    this.lb_hist_lo_Rebound_FL = ((System.Windows.Controls.Label)(target));
                    return;
                case 393:
                    this.lb_hist_lo_Bump_FL = ((System.Windows.Controls.Label)(target));
                    return;
                case 394:
                    this.myHistogrammFL = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 395:
                    this.lb_hist_lo_Rebound_FR = ((System.Windows.Controls.Label)(target));
                    return;
                case 396:
                    this.lb_hist_lo_Bump_FR = ((System.Windows.Controls.Label)(target));
                    return;
                case 397:
                    this.myHistogrammFR = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 398:
                    this.lb_hist_lo_Rebound_RL = ((System.Windows.Controls.Label)(target));
                    return;
                case 399:
                    this.lb_hist_lo_Bump_RL = ((System.Windows.Controls.Label)(target));
                    return;
                case 400:
                    this.myHistogrammRL = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 401:
                    this.lb_hist_lo_Rebound_RR = ((System.Windows.Controls.Label)(target));
                    return;
                case 402:
                    this.lb_hist_lo_Bump_RR = ((System.Windows.Controls.Label)(target));
                    return;
                case 403:
                    this.myHistogrammRR = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 404:
                    this.cmd_TelemetryScenario3 = ((System.Windows.Controls.ComboBox)(target));
                    this.cmd_TelemetryScenario3.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_TelemetryScenario3_Loaded);
                    this.cmd_TelemetryScenario3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_TelemetryScenario3_SelectionChanged);
                    return;
                case 405:
                    this.myTelemetry3 = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 406:
                    this.tb_career = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 407:
                    this.lb_seasonId = ((System.Windows.Controls.Label)(target));
                    return;
                case 408:
                    this.lb_weekendId = ((System.Windows.Controls.Label)(target));
                    return;
                case 409:
                    this.lb_sessionId = ((System.Windows.Controls.Label)(target));
                    return;
                case 410:
                    this.lb_aiDiff = ((System.Windows.Controls.Label)(target));
                    return;
                case 411:
                    this.lb_kmDriven = ((System.Windows.Controls.Label)(target));
                    return;
                case 412:
                    this.lb_Pole = ((System.Windows.Controls.Label)(target));
                    return;
                case 413:
                    this.lb_AvgQualPos = ((System.Windows.Controls.Label)(target));
                    return;
                case 414:
                    this.lb_Q3Achieved = ((System.Windows.Controls.Label)(target));
                    return;
                case 415:
                    this.lb_StartReaction = ((System.Windows.Controls.Label)(target));
                    return;
                case 416:
                    this.lb_Wins = ((System.Windows.Controls.Label)(target));
                    return;
                case 417:
                    this.lb_Podiums = ((System.Windows.Controls.Label)(target));
                    return;
                case 418:
                    this.lb_AvgRacePos = ((System.Windows.Controls.Label)(target));
                    return;
                case 419:
                    this.lb_BestResult = ((System.Windows.Controls.Label)(target));
                    return;
                case 420:
                    this.lb_FastestLaps = ((System.Windows.Controls.Label)(target));
                    return;
                case 421:
                    this.lb_Overtakes = ((System.Windows.Controls.Label)(target));
                    return;
                case 422:
                    this.lb_Starts = ((System.Windows.Controls.Label)(target));
                    return;
                case 423:
                    this.lb_DnF = ((System.Windows.Controls.Label)(target));
                    return;
                case 424:
                    this.lb_Retirements = ((System.Windows.Controls.Label)(target));
                    return;
                case 425:
                    this.lb_Disqualifications = ((System.Windows.Controls.Label)(target));
                    return;
                case 426:
                    this.lb_PenSum = ((System.Windows.Controls.Label)(target));
                    return;
                case 427:
                    this.lb_LeadershipDistance = ((System.Windows.Controls.Label)(target));
                    return;
                case 428:
                    this.lb_LeadershipLaps = ((System.Windows.Controls.Label)(target));
                    return;
                case 429:
                    this.lb_Points = ((System.Windows.Controls.Label)(target));
                    return;
                case 430:
                    this.lb_LapsDriven = ((System.Windows.Controls.Label)(target));
                    return;
                case 431:
                    this.LstCareerHistory = ((System.Windows.Controls.DataGrid)(target));
                    this.LstCareerHistory.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.lst_careerHistory_SelectionChanged);
                    return;
                case 432:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowAll);
                    return;
                case 433:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowWeekend);
                    return;
                case 434:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowSeason);
                    return;
                case 435:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_SaveSeason);
                    return;
                case 436:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_ShowTrack);
                    return;
                case 437:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_DeleteEntry);
                    return;
                case 438:
                    this.chart_CareerHistory = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 439:
                    this.cmb_CareerSessionId = ((System.Windows.Controls.ComboBox)(target));
                    this.cmb_CareerSessionId.Loaded += new System.Windows.RoutedEventHandler(this.cmb_CareerSeasonID_Loaded);
                    this.cmb_CareerSessionId.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_CareerSessionId_SelectionChanged);
                    return;
                case 440:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonRefresh_Click);
                    return;
                case 441:
                    this.tb_racePrep = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 442:
                    this.grWeatherInfo = ((System.Windows.Controls.GroupBox)(target));
                    return;
                case 443:
                    this.myRacePrepWeatherInfo1 = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 444:
                    this.myRacePrepWeatherInfo2 = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 445:
                    this.iconRaceWeather0 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 446:
                    this.iconRaceWeather1 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 447:
                    this.iconRaceWeather2 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 448:
                    this.iconRaceWeather3 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 449:
                    this.iconRaceWeather4 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 450:
                    this.iconRaceWeather5 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 451:
                    this.iconRaceWeather6 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 452:
                    this.iconRaceWeather7 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 453:
                    this.iconRaceWeather8 = ((MaterialDesignThemes.Wpf.PackIcon)(target));
                    return;
                case 454:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.TabRacePrep_RefreshButton_Click);
                    return;
                case 455:
                    this.tb_benchmark = ((System.Windows.Controls.TabItem)(target));
                    return;
                case 456:
                    this.lb_benchmarkFile1 = ((System.Windows.Controls.Label)(target));
                    return;
                case 457:
                    this.lb_benchmarkFile2 = ((System.Windows.Controls.Label)(target));
                    return;
                case 458:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_LoadBench1);
                    return;
                case 459:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_LoadBench2);
                    return;
                case 460:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Click_Clear);
                    return;
                case 461:
                    this.lb_b1GPUmax = ((System.Windows.Controls.Label)(target));
                    return;
                case 462:
                    this.lb_b1GPUavg = ((System.Windows.Controls.Label)(target));
                    return;
                case 463:
                    this.lb_b1GPUmin = ((System.Windows.Controls.Label)(target));
                    return;
                case 464:
                    this.lb_b1GPU95 = ((System.Windows.Controls.Label)(target));
                    return;
                case 465:
                    this.lb_b2GPUmax = ((System.Windows.Controls.Label)(target));
                    return;
                case 466:
                    this.lb_b2GPUavg = ((System.Windows.Controls.Label)(target));
                    return;
                case 467:
                    this.lb_b2GPUmin = ((System.Windows.Controls.Label)(target));
                    return;
                case 468:
                    this.lb_b2GPU95 = ((System.Windows.Controls.Label)(target));
                    return;
                case 469:
                    this.chart_GPUUsage = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 470:
                    this.lb_b1PowerMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 471:
                    this.lb_b1PowerAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 472:
                    this.lb_b1PowerMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 473:
                    this.lb_b2PowerMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 474:
                    this.lb_b2PowerAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 475:
                    this.lb_b2PowerMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 476:
                    this.chart_GPUPower = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 477:
                    this.lb_b1CPUMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 478:
                    this.lb_b1CPUAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 479:
                    this.lb_b1CPUMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 480:
                    this.lb_b2CPUMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 481:
                    this.lb_b2CPUAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 482:
                    this.lb_b2CPUMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 483:
                    this.chart_CPUUsage = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 484:
                    this.lb_b1FPSMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 485:
                    this.lb_b1FPSAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 486:
                    this.lb_b1FPSMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 487:
                    this.lb_b2FPSMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 488:
                    this.lb_b2FPSAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 489:
                    this.lb_b2FPSMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 490:
                    this.chart_FPS = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
                case 491:
                    this.lb_b1TempMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 492:
                    this.lb_b1TempAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 493:
                    this.lb_b1TempMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 494:
                    this.lb_b2TempMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 495:
                    this.lb_b2TempAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 496:
                    this.lb_b2TempMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 497:
                    this.lb_b1TempHMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 498:
                    this.lb_b1TempHAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 499:
                    this.lb_b1TempHMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 500:
                    this.lb_b2TempHMax = ((System.Windows.Controls.Label)(target));
                    return;
                case 501:
                    this.lb_b2TempHAvg = ((System.Windows.Controls.Label)(target));
                    return;
                case 502:
                    this.lb_b2TempHMin = ((System.Windows.Controls.Label)(target));
                    return;
                case 503:
                    this.chart_TempFan = ((LiveCharts.Wpf.CartesianChart)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
