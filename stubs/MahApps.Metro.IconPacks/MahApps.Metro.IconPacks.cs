// Stand-in for the MahApps.Metro.IconPacks library (not served by NuGet here): only the members this program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/iconpacks", "MahApps.Metro.IconPacks")]

namespace MahApps.Metro.IconPacks
{
    public enum PackIconMaterialKind
    {
        Thermometer
    }

    // Draws a simple thermometer: a tube with a bulb at its foot.
    public class PackIconMaterial : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind), typeof(PackIconMaterialKind), typeof(PackIconMaterial),
            new FrameworkPropertyMetadata(default(PackIconMaterialKind), FrameworkPropertyMetadataOptions.AffectsRender));

        static PackIconMaterial()
        {
            WidthProperty.OverrideMetadata(typeof(PackIconMaterial), new FrameworkPropertyMetadata(16.0));
            HeightProperty.OverrideMetadata(typeof(PackIconMaterial), new FrameworkPropertyMetadata(16.0));
        }

        public PackIconMaterialKind Kind { get => (PackIconMaterialKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }

        /// <summary>
        /// Whatever Kind holds, this stub draws the same plain thermometer shape, not the library's
        /// Material Design icon path.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            double s = Math.Min(ActualWidth, ActualHeight), x = ActualWidth / 2, top = (ActualHeight - s) / 2;
            var brush = Foreground ?? Brushes.Black;
            dc.DrawRoundedRectangle(brush, null, new Rect(x - s * 0.1, top + s * 0.05, s * 0.2, s * 0.7), s * 0.1, s * 0.1);
            dc.DrawEllipse(brush, null, new Point(x, top + s * 0.78), s * 0.18, s * 0.18);
        }
    }
}
