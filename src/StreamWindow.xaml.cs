/*
 * Runs an overlay window that shows a battle gap indicator and two DRS indicators by animating the
 * margins of MaterialDesign icons. BattleAnimNegative and BattleAnimPositive switch between two
 * sets of arrows: the red "n" icons and the green plain icons. They record which set is showing in
 * gapGrowing. The BehindDRS and FrontDRS On/Off pairs show or hide yellow arrows, a fill and a
 * "DRS" label, and record the state in DRSBehindOn and DRSFrontOn. Every animation starts from one
 * of the static orig* margins at the end of the class, moves only the Left edge and loops forever.
 * Closing only hides the window, so one instance and its fields persist.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using static System.Windows.Forms.LinkLabel;
using static TeamTelemetry_F1_2021.MainWindow;

namespace TeamTelemetry_F1_2021
{
    /// <summary>
    /// Interakční logika pro StreamWindow.xaml
    /// </summary>
    public partial class StreamWindow : Window
    {
        /// <summary>
        /// True after BattleAnimNegative and false after BattleAnimPositive. It starts false.
        /// Button_Click also inverts it without changing which arrows are visible.
        /// </summary>
        public bool gapGrowing;
        /// <summary>
        /// DRSBehindOn and DRSFrontOn are written only by the matching On/Off methods below, so
        /// they read true until the first Off call runs.
        /// </summary>
        public bool DRSBehindOn = true;
        public bool DRSFrontOn = true;

        public StreamWindow()
        {
            // InitializeComponent assigns the named icon, rectangle and label fields from the
            // XAML, so none of the animation methods may run before it returns.
            InitializeComponent();
        }


        /// <summary>
        /// Cancelling the close keeps this instance alive and only hides it. The window can then be
        /// shown again with its running animations, DRS flags and gapGrowing unchanged.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            //Nastaveni informace pro otevirani okna a skryti okna
            MainWindow.pStreamWindow = false;
            // Collapsed differs from the Hidden used in the other handlers in that it also gives
            // up layout space.
            this.Visibility = Visibility.Collapsed;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Hiding on load means the window does not appear on its own after being shown; it
            // becomes visible only when its Visibility is set again.
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hidden test button (opacity 0). Each click restarts the behind-DRS animation and flips
        /// gapGrowing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Animation started.");
            // Both branches call the same method, which neither reads nor writes gapGrowing, so
            // the value written back is the only difference between them.
            if (gapGrowing == true)
            {
                BattleAnimBehindDRS_On();
                gapGrowing = false;
            }
            else
            {
                BattleAnimBehindDRS_On();
                gapGrowing = true;
            }
        }
        //////////// Battle ANIMACE /////////////

        //Spusteni animace pro pribyvajici delta
        public void BattleAnimNegative()
        {
            // A SpeedRatio of 2.0 / 2.5 = 0.8 stretches the one-second Duration to 1.25 s per
            // sweep. The growing-gap arrows therefore move more slowly than the closing-gap ones
            // (1.2) and the DRS arrows (3.2).
            double speed = 2.0 / 2.5;

            //Zmena barev sipek pro minus.
            iconArrowL1.Kind = PackIconKind.ChevronLeft;
            iconArrowL2.Kind = PackIconKind.ChevronLeft;
            iconArrowL3.Kind = PackIconKind.ChevronLeft;

            iconArrowR1.Kind = PackIconKind.ChevronRight;
            iconArrowR2.Kind = PackIconKind.ChevronRight;
            iconArrowR3.Kind = PackIconKind.ChevronRight;

            // The plain L and R icons get new chevron kinds above but are then made transparent,
            // so in this state only the red n icons can be seen. Any margin loop the plain icons
            // were running keeps going unseen.
            iconArrowL1.Foreground = Brushes.Transparent;
            iconArrowL2.Foreground = Brushes.Transparent;
            iconArrowL3.Foreground = Brushes.Transparent;

            iconArrowR1.Foreground = Brushes.Transparent;
            iconArrowR2.Foreground = Brushes.Transparent;
            iconArrowR3.Foreground = Brushes.Transparent;

            iconArrowL1n.Foreground = Brushes.Red;
            iconArrowL2n.Foreground = Brushes.Red;
            iconArrowL3n.Foreground = Brushes.Red;

            iconArrowR1n.Foreground = Brushes.Red;
            iconArrowR2n.Foreground = Brushes.Red;
            iconArrowR3n.Foreground = Brushes.Red;


            // Each call builds fresh animation objects. BeginAnimation with the default handoff
            // replaces whatever animation the icon's Margin already had, so repeated calls restart
            // the loops rather than stacking them.
            ThicknessAnimation thicknessAnimationR1n = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR2n = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR3n = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL1n = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL2n = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL3n = new ThicknessAnimation();

            // Each To keeps Top from the origin but sets Right and Bottom to 0, so with these
            // origins only the Left edge moves. R1n runs from -10 to 0, R2n from 30 to 60 and R3n
            // from 70 to 120. The outer arrows therefore travel 10, 30 and 50 px in the same time
            // and spread apart as they go.
            thicknessAnimationR1n.From = origR1n;
            thicknessAnimationR1n.To = new Thickness(origR1n.Left + 10, origR1n.Top, 0, 0);
            thicknessAnimationR1n.SpeedRatio = speed;
            thicknessAnimationR1n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR1n.Duration = TimeSpan.Parse("0:0:1");
            // An acceleration and deceleration of 0.33 each mean the first third of every sweep
            // speeds up, the middle third runs at constant speed and the last third slows down.
            // WPF rejects a sum above 1.
            thicknessAnimationR1n.DecelerationRatio = 0.33;
            thicknessAnimationR1n.AccelerationRatio = 0.33;
            // Without AutoReverse, each repeat starts again at From. The arrow snaps back to its
            // origin and sweeps out again every 1.25 s.
            thicknessAnimationR1n.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR2n.From = origR2n;
            thicknessAnimationR2n.To = new Thickness(origR2n.Left + 30, origR2n.Top, 0, 0);
            thicknessAnimationR2n.SpeedRatio = speed;
            thicknessAnimationR2n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR2n.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR2n.DecelerationRatio = 0.33;
            thicknessAnimationR2n.AccelerationRatio = 0.33;
            thicknessAnimationR2n.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR3n.From = origR3n;
            thicknessAnimationR3n.To = new Thickness(origR3n.Left + 50, origR3n.Top, 0, 0);
            thicknessAnimationR3n.SpeedRatio = speed;
            thicknessAnimationR3n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR3n.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR3n.DecelerationRatio = 0.33;
            thicknessAnimationR3n.AccelerationRatio = 0.33;
            thicknessAnimationR3n.RepeatBehavior = RepeatBehavior.Forever;

            // The left arrows mirror the right ones: L1n goes from 60 to 50, L2n from 20 to -10
            // and L3n from -20 to -70. All of them move leftward, so the two red groups move away
            // from each other.
            thicknessAnimationL1n.From = origL1n;
            thicknessAnimationL1n.To = new Thickness(origL1n.Left - 10, origL1n.Top, 0, 0);
            thicknessAnimationL1n.SpeedRatio = speed;
            thicknessAnimationL1n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL1n.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL1n.DecelerationRatio = 0.33;
            thicknessAnimationL1n.AccelerationRatio = 0.33;
            thicknessAnimationL1n.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL2n.From = origL2n;
            thicknessAnimationL2n.To = new Thickness(origL2n.Left - 30, origL2n.Top, 0, 0);
            thicknessAnimationL2n.SpeedRatio = speed;
            thicknessAnimationL2n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL2n.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL2n.DecelerationRatio = 0.33;
            thicknessAnimationL2n.AccelerationRatio = 0.33;
            thicknessAnimationL2n.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL3n.From = origL3n;
            thicknessAnimationL3n.To = new Thickness(origL3n.Left - 50, origL3n.Top, 0, 0);
            thicknessAnimationL3n.SpeedRatio = speed;
            thicknessAnimationL3n.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL3n.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL3n.DecelerationRatio = 0.33;
            thicknessAnimationL3n.AccelerationRatio = 0.33;
            thicknessAnimationL3n.RepeatBehavior = RepeatBehavior.Forever;

            // Only the n icons are animated here; the plain icons hidden above are left alone.
            iconArrowR1n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR1n);
            iconArrowR2n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR2n);
            iconArrowR3n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR3n);

            iconArrowL1n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL1n);
            iconArrowL2n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL2n);
            iconArrowL3n.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL3n);
            // gapGrowing is true after a growing-gap animation and false after a closing-gap one.
            // Button_Click reads it.
            gapGrowing = true;

        }


        //Spusteni animace pro ubyvajici delta
        public void BattleAnimPositive()
        {
            // 2.0 * 0.6 = 1.2 gives about 0.83 s per sweep, faster than the 1.25 s of
            // BattleAnimNegative.
            double speed = 2.0 * 0.6;

            //Zmena barev sipek pro plus.
            iconArrowL1.Kind = PackIconKind.ChevronRight;
            iconArrowL2.Kind = PackIconKind.ChevronRight;
            iconArrowL3.Kind = PackIconKind.ChevronRight;

            iconArrowR1.Kind = PackIconKind.ChevronLeft;
            iconArrowR2.Kind = PackIconKind.ChevronLeft;
            iconArrowR3.Kind = PackIconKind.ChevronLeft;

            // This mirrors BattleAnimNegative: the red n set turns transparent and the plain set
            // turns light green. After either method runs, only the set it colours is visible.
            iconArrowL1n.Foreground = Brushes.Transparent;
            iconArrowL2n.Foreground = Brushes.Transparent;
            iconArrowL3n.Foreground = Brushes.Transparent;

            iconArrowR1n.Foreground = Brushes.Transparent;
            iconArrowR2n.Foreground = Brushes.Transparent;
            iconArrowR3n.Foreground = Brushes.Transparent;

            iconArrowL1.Foreground = Brushes.LightGreen;
            iconArrowL2.Foreground = Brushes.LightGreen;
            iconArrowL3.Foreground = Brushes.LightGreen;

            iconArrowR1.Foreground = Brushes.LightGreen;
            iconArrowR2.Foreground = Brushes.LightGreen;
            iconArrowR3.Foreground = Brushes.LightGreen;

            ThicknessAnimation thicknessAnimationR1p = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR2p = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR3p = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL1p = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL2p = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL3p = new ThicknessAnimation();

            // The right arrows move left: R1p from 10 to -20, R2p from 50 to 0 and R3p from 90 to
            // 20, which is 30, 50 and 70 px per sweep. The left arrows below move right by the
            // same amounts, so the green groups move toward each other. This matches the chevron
            // kinds set above: ChevronRight on the left icons, ChevronLeft on the right.
            thicknessAnimationR1p.From = origR1p;
            thicknessAnimationR1p.To = new Thickness(origR1p.Left - 30, origR1p.Top, 0, 0);
            thicknessAnimationR1p.SpeedRatio = speed;
            thicknessAnimationR1p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR1p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR1p.DecelerationRatio = 0.33;
            thicknessAnimationR1p.AccelerationRatio = 0.33;
            thicknessAnimationR1p.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR2p.From = origR2p;
            thicknessAnimationR2p.To = new Thickness(origR2p.Left - 50, origR2p.Top, 0, 0);
            thicknessAnimationR2p.SpeedRatio = speed;
            thicknessAnimationR2p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR2p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR2p.DecelerationRatio = 0.33;
            thicknessAnimationR2p.AccelerationRatio = 0.33;
            thicknessAnimationR2p.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR3p.From = origR3p;
            thicknessAnimationR3p.To = new Thickness(origR3p.Left - 70, origR3p.Top, 0, 0);
            thicknessAnimationR3p.SpeedRatio = speed;
            thicknessAnimationR3p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR3p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR3p.DecelerationRatio = 0.33;
            thicknessAnimationR3p.AccelerationRatio = 0.33;
            thicknessAnimationR3p.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL1p.From = origL1p;
            // L1p goes from 60 to 90, L2p from 20 to 70 and L3p from -20 to 50.
            thicknessAnimationL1p.To = new Thickness(origL1p.Left + 30, origL1p.Top, 0, 0);
            thicknessAnimationL1p.SpeedRatio = speed;
            thicknessAnimationL1p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL1p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL1p.DecelerationRatio = 0.33;
            thicknessAnimationL1p.AccelerationRatio = 0.33;
            thicknessAnimationL1p.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL2p.From = origL2p;
            thicknessAnimationL2p.To = new Thickness(origL2p.Left + 50, origL2p.Top, 0, 0);
            thicknessAnimationL2p.SpeedRatio = speed;
            thicknessAnimationL2p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL2p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL2p.DecelerationRatio = 0.33;
            thicknessAnimationL2p.AccelerationRatio = 0.33;
            thicknessAnimationL2p.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL3p.From = origL3p;
            thicknessAnimationL3p.To = new Thickness(origL3p.Left + 70, origL3p.Top, 0, 0);
            thicknessAnimationL3p.SpeedRatio = speed;
            thicknessAnimationL3p.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL3p.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL3p.DecelerationRatio = 0.33;
            thicknessAnimationL3p.AccelerationRatio = 0.33;
            thicknessAnimationL3p.RepeatBehavior = RepeatBehavior.Forever;

            // These replace any loop running on the plain icons. Any loop BattleAnimNegative
            // started on the n icons keeps running under their transparent brush.
            iconArrowR1.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR1p);
            iconArrowR2.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR2p);
            iconArrowR3.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR3p);

            iconArrowL1.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL1p);
            iconArrowL2.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL2p);
            iconArrowL3.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL3p);

            // Keep in sync with BattleAnimNegative: the two set opposite values of gapGrowing.
            gapGrowing = false;

        }

        ////Battle Animace Behind DRS On
        public void BattleAnimBehindDRS_On()
        {
            // 2.0 * 1.6 = 3.2 shortens each one-second sweep to about 0.31 s, the fastest loop in
            // this window.
            double speed = 2.0 * 1.6;

            iconArrowBehindDRS1.Foreground = Brushes.Yellow;
            iconArrowBehindDRS2.Foreground = Brushes.Yellow;
            iconArrowBehindDRS3.Foreground = Brushes.Yellow;


            ThicknessAnimation thicknessAnimationL1 = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL2 = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationL3 = new ThicknessAnimation();


            // All three arrows shift by the same 15 px (20 to 5, 0 to -15, -20 to -35). Unlike the
            // gap arrows, they move as a fixed group instead of spreading out.
            thicknessAnimationL1.From = origL1DRS;
            thicknessAnimationL1.To = new Thickness(origL1DRS.Left - 15, origL1DRS.Top, 0, 0);
            thicknessAnimationL1.SpeedRatio = speed;
            thicknessAnimationL1.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL1.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL1.DecelerationRatio = 0.33;
            thicknessAnimationL1.AccelerationRatio = 0.33;
            thicknessAnimationL1.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL2.From = origL2DRS;
            thicknessAnimationL2.To = new Thickness(origL2DRS.Left - 15, origL2DRS.Top, 0, 0);
            thicknessAnimationL2.SpeedRatio = speed;
            thicknessAnimationL2.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL2.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL2.DecelerationRatio = 0.33;
            thicknessAnimationL2.AccelerationRatio = 0.33;
            thicknessAnimationL2.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationL3.From = origL3DRS;
            thicknessAnimationL3.To = new Thickness(origL3DRS.Left - 15, origL3DRS.Top, 0, 0);
            thicknessAnimationL3.SpeedRatio = speed;
            thicknessAnimationL3.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationL3.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationL3.DecelerationRatio = 0.33;
            thicknessAnimationL3.AccelerationRatio = 0.33;
            thicknessAnimationL3.RepeatBehavior = RepeatBehavior.Forever;



            // Calling this method again restarts all three loops from their origins, because the
            // new animations replace the running ones.
            iconArrowBehindDRS1.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL1);
            iconArrowBehindDRS2.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL2);
            iconArrowBehindDRS3.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationL3);


            //Zmena barev DRS pro 3+- isec.
            rec_wStream_BehindDRS.Fill = Brushes.Yellow;
            lb_wStream_BehindDRS.Content = "DRS";
            // Nothing here checks the previous value, so calling On while already on just restarts
            // the animations and sets the same visuals again.
            DRSBehindOn = true;

        }

        /// <summary>
        /// This only hides the behind-DRS visuals with transparent brushes. The margin loops
        /// started by BattleAnimBehindDRS_On keep running unseen until the next On call replaces
        /// them.
        /// </summary>
        public void BattleAnimBehindDRS_Off()
        {

            iconArrowBehindDRS1.Foreground = Brushes.Transparent;
            iconArrowBehindDRS2.Foreground = Brushes.Transparent;
            iconArrowBehindDRS3.Foreground = Brushes.Transparent;

            //Zmena barev DRS pro 3+- isec.
            rec_wStream_BehindDRS.Fill = Brushes.Transparent;
            lb_wStream_BehindDRS.Content = "";
            DRSBehindOn = false;

        }


        ////Battle Animace Front DRS On
        public void BattleAnimFrontDRS_On()
        {
            // The speed matches the behind-DRS arrows, so both indicators pulse at the same rate
            // when both are on.
            double speed = 2.0 * 1.6;

            iconArrowFrontDRS1.Foreground = Brushes.Yellow;
            iconArrowFrontDRS2.Foreground = Brushes.Yellow;
            iconArrowFrontDRS3.Foreground = Brushes.Yellow;


            ThicknessAnimation thicknessAnimationR1 = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR2 = new ThicknessAnimation();
            ThicknessAnimation thicknessAnimationR3 = new ThicknessAnimation();


            // The front arrows use the same -15 px shift as the behind arrows (R1 20 to 5, R2 0 to
            // -15, R3 -20 to -35), so they also move leftward.
            thicknessAnimationR1.From = origR1DRS;
            thicknessAnimationR1.To = new Thickness(origR1DRS.Left - 15, origR1DRS.Top, 0, 0);
            thicknessAnimationR1.SpeedRatio = speed;
            thicknessAnimationR1.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR1.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR1.DecelerationRatio = 0.33;
            thicknessAnimationR1.AccelerationRatio = 0.33;
            thicknessAnimationR1.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR2.From = origR2DRS;
            thicknessAnimationR2.To = new Thickness(origR2DRS.Left - 15, origR2DRS.Top, 0, 0);
            thicknessAnimationR2.SpeedRatio = speed;
            thicknessAnimationR2.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR2.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR2.DecelerationRatio = 0.33;
            thicknessAnimationR2.AccelerationRatio = 0.33;
            thicknessAnimationR2.RepeatBehavior = RepeatBehavior.Forever;

            thicknessAnimationR3.From = origR3DRS;
            thicknessAnimationR3.To = new Thickness(origR3DRS.Left - 15, origR3DRS.Top, 0, 0);
            thicknessAnimationR3.SpeedRatio = speed;
            thicknessAnimationR3.BeginTime = TimeSpan.Parse("0:0:0");
            thicknessAnimationR3.Duration = TimeSpan.Parse("0:0:1");
            thicknessAnimationR3.DecelerationRatio = 0.33;
            thicknessAnimationR3.AccelerationRatio = 0.33;
            thicknessAnimationR3.RepeatBehavior = RepeatBehavior.Forever;



            iconArrowFrontDRS1.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR1);
            iconArrowFrontDRS2.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR2);
            iconArrowFrontDRS3.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimationR3);


            //Zmena barev DRS pro 3+- isec.
            rec_wStream_FrontDRS.Fill = Brushes.Yellow;
            lb_wStream_FrontDRS.Content = "DRS";
            DRSFrontOn = true;

        }

        /// <summary>
        /// Mirrors BattleAnimBehindDRS_Off for the front indicator. Here too the margin loops keep
        /// running while invisible.
        /// </summary>
        public void BattleAnimFrontDRS_Off()
        {


            iconArrowFrontDRS1.Foreground = Brushes.Transparent;
            iconArrowFrontDRS2.Foreground = Brushes.Transparent;
            iconArrowFrontDRS3.Foreground = Brushes.Transparent;


            //Zmena barev DRS pro 3+- isec.
            rec_wStream_FrontDRS.Fill = Brushes.Transparent;
            lb_wStream_FrontDRS.Content = "";
            DRSFrontOn = false;

        }

        //Vychozi pozice sipek pro animace
        public static Thickness origR1p = new Thickness(10, 0, 0, 0);
        /// <summary>
        /// These origins are static and public, so every instance shares them. A change takes
        /// effect at the next animation start, not on a loop already running. Static initialisation
        /// completes before any instance exists, so declaring them after the methods does not
        /// matter.
        /// </summary>
        public static Thickness origR2p = new Thickness(50, 0, 0, 0);
        public static Thickness origR3p = new Thickness(90, 0, 0, 0);
        /// <summary>
        /// The left origins are the same in the p and n sets (L1 60, L2 20, L3 -20), while the
        /// right origins differ by 20 px between the sets (10/50/90 against -10/30/70).
        /// </summary>
        public static Thickness origL3p = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2p = new Thickness(20, 0, 0, 0);
        public static Thickness origL1p = new Thickness(60, 0, 0, 0);
        public static Thickness origR1n = new Thickness(-10, 0, 0, 0);
        public static Thickness origR2n = new Thickness(30, 0, 0, 0);
        public static Thickness origR3n = new Thickness(70, 0, 0, 0);
        public static Thickness origL3n = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2n = new Thickness(20, 0, 0, 0);
        public static Thickness origL1n = new Thickness(60, 0, 0, 0);
        /// <summary>
        /// The DRS origins are 20 px apart on both sides (20, 0, -20), and index 1 has the largest
        /// Left margin in each group.
        /// </summary>
        public static Thickness origL3DRS = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2DRS = new Thickness(0, 0, 0, 0);
        public static Thickness origL1DRS = new Thickness(20, 0, 0, 0);
        public static Thickness origR3DRS = new Thickness(-20, 0, 0, 0);
        public static Thickness origR2DRS = new Thickness(0, 0, 0, 0);
        public static Thickness origR1DRS = new Thickness(20, 0, 0, 0);

    }



}
