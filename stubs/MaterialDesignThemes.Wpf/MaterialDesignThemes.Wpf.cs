// Stand-in for the MaterialDesignThemes.Wpf library (not served by NuGet here): only the members this program uses.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        AlertCircle, ChevronLeft, ChevronRight, MinusBold, Thermometer, ThermometerTrack, TriangleSmallDown, TriangleSmallUp,
        WeatherCloudy, WeatherFog, WeatherLightning, WeatherPartlyCloudy, WeatherPouring, WeatherSnowyRainy, WeatherSunny, WindowsSignalMobile
    }

    // Draws a font glyph that resembles the icon.
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

        static PackIcon()
        {
            WidthProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(16.0));
            HeightProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(16.0));
        }

        public PackIconKind Kind { get => (PackIconKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }

        protected override void OnRender(DrawingContext dc)
        {
            string glyph;
            // Icons are approximated with Segoe UI Symbol text glyphs instead of the library's
            // vector paths, so how they look depends on that font.
            switch (Kind)
            {
                case PackIconKind.AlertCircle: glyph = "!"; break;
                case PackIconKind.ChevronLeft: glyph = "\u276E"; break;
                case PackIconKind.ChevronRight: glyph = "\u276F"; break;
                case PackIconKind.MinusBold: glyph = "\u2501"; break;
                case PackIconKind.TriangleSmallDown: glyph = "\u25BC"; break;
                case PackIconKind.TriangleSmallUp: glyph = "\u25B2"; break;
                case PackIconKind.WeatherCloudy: glyph = "\u2601"; break;
                case PackIconKind.WeatherFog: glyph = "\u2261"; break;
                case PackIconKind.WeatherLightning: glyph = "\u26A1"; break;
                case PackIconKind.WeatherPartlyCloudy: glyph = "\u26C5"; break;
                case PackIconKind.WeatherPouring: glyph = "\u2614"; break;
                case PackIconKind.WeatherSnowyRainy: glyph = "\u2744"; break;
                case PackIconKind.WeatherSunny: glyph = "\u2600"; break;
                case PackIconKind.WindowsSignalMobile: glyph = "\u2582\u2584\u2586"; break;
                default: glyph = "\U0001F321"; break;   // Thermometer, ThermometerTrack
            }
            double size = Math.Max(1, Math.Min(ActualWidth, ActualHeight) * 0.9);
            var text = new FormattedText(glyph, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI Symbol"),
                size, Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(text, new Point((ActualWidth - text.Width) / 2, (ActualHeight - text.Height) / 2));
        }
    }

    public static class HintAssist
    {
        /// <summary>
        /// The hint is only stored here. Unlike MaterialDesign's styled controls, nothing shows it
        /// as hint text.
        /// </summary>
        public static readonly DependencyProperty HintProperty = DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist));

        public static void SetHint(DependencyObject element, object value) => element.SetValue(HintProperty, value);
        public static object GetHint(DependencyObject element) => element.GetValue(HintProperty);
    }

    // A hue strip: clicking or dragging with the left button picks the fully saturated colour under the mouse.
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(nameof(Color), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender));

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

        // h from 0 to 6 walks red, yellow, green, cyan, blue, magenta and back to red.
        private static Color Hue(double h)
        {
            byte x = (byte)(255 * (1 - Math.Abs(h % 2 - 1)));
            switch ((int)h)
            {
                case 0: return Color.FromRgb(255, x, 0);
                case 1: return Color.FromRgb(x, 255, 0);
                case 2: return Color.FromRgb(0, 255, x);
                case 3: return Color.FromRgb(0, x, 255);
                case 4: return Color.FromRgb(x, 0, 255);
                default: return Color.FromRgb(255, 0, x);
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            var strip = new LinearGradientBrush();
            for (int i = 0; i <= 6; i++) strip.GradientStops.Add(new GradientStop(Hue(i), i / 6.0));
            dc.DrawRectangle(strip, new Pen(new SolidColorBrush(Color), 2), new Rect(RenderSize));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            PickAt(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.LeftButton == MouseButtonState.Pressed) PickAt(e);
        }

        private void PickAt(MouseEventArgs e)
        {
            if (ActualWidth <= 0) return;
            // Only the hue follows the mouse x position, so pale or dark colours cannot be picked.
            // The library's picker also has a saturation and brightness area.
            Color = Hue(6 * Math.Max(0, Math.Min(1, e.GetPosition(this).X / ActualWidth)));
        }
    }
}
