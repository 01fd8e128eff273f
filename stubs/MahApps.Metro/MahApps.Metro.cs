// Stand-in for the MahApps.Metro library (not served by NuGet here): only the ColorPicker this program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    // A hue strip, lighter towards the top and darker towards the bottom: clicking or dragging with the
    // left button picks the colour under the mouse. SelectedColor is null until a colour is picked or set.
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender));

        public Color? SelectedColor { get => (Color?)GetValue(SelectedColorProperty); set => SetValue(SelectedColorProperty, value); }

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

        // v from 0 (top, white) over 0.5 (the pure hue) to 1 (bottom, black).
        private static Color Shade(Color c, double v)
        {
            Func<byte, byte> f = b => (byte)(v < 0.5 ? 255 - (255 - b) * v * 2 : b * (1 - v) * 2);
            return Color.FromRgb(f(c.R), f(c.G), f(c.B));
        }

        protected override void OnRender(DrawingContext dc)
        {
            var strip = new LinearGradientBrush();
            for (int i = 0; i <= 6; i++) strip.GradientStops.Add(new GradientStop(Hue(i), i / 6.0));
            var rect = new Rect(RenderSize);
            dc.DrawRectangle(strip, null, rect);
            var shade = new LinearGradientBrush(new GradientStopCollection { new GradientStop(Colors.White, 0),
                new GradientStop(Color.FromArgb(0, 128, 128, 128), 0.5), new GradientStop(Colors.Black, 1) }, 90);
            dc.DrawRectangle(shade, new Pen(new SolidColorBrush(SelectedColor ?? Colors.Gray), 2), rect);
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
            if (ActualWidth <= 0 || ActualHeight <= 0) return;
            Point p = e.GetPosition(this);
            Color hue = Hue(6 * Math.Max(0, Math.Min(0.9999, p.X / ActualWidth)));
            SelectedColor = Shade(hue, Math.Max(0, Math.Min(1, p.Y / ActualHeight)));
        }
    }
}
