// Stand-in for the Blend SDK assembly Microsoft.Expression.Drawing (not served by NuGet here): only the members this program uses.
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]

namespace Microsoft.Expression.Shapes
{
    // An arc band from StartAngle to EndAngle (degrees, 0 = top, clockwise), ArcThickness pixels wide,
    // inside the element bounds. ArcThickness 0 gives only the arc line.
    public class Arc : Shape
    {
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(nameof(StartAngle), typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty EndAngleProperty = DependencyProperty.Register(nameof(EndAngle), typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(90.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ArcThicknessProperty = DependencyProperty.Register(nameof(ArcThickness), typeof(double), typeof(Arc),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double StartAngle { get => (double)GetValue(StartAngleProperty); set => SetValue(StartAngleProperty, value); }
        public double EndAngle { get => (double)GetValue(EndAngleProperty); set => SetValue(EndAngleProperty, value); }
        public double ArcThickness { get => (double)GetValue(ArcThicknessProperty); set => SetValue(ArcThicknessProperty, value); }

        protected override Geometry DefiningGeometry
        {
            get
            {
                // Inset by half the stroke so the outline stays inside the bounds.
                double inset = Stroke == null ? 0 : StrokeThickness / 2;
                double rx = Math.Max(0, RenderSize.Width / 2 - inset), ry = Math.Max(0, RenderSize.Height / 2 - inset);
                // ArcThickness is always read as pixels and clipped to the smaller radius in this
                // stub; the Blend Arc also has an ArcThicknessUnit property that can make the
                // thickness a percentage, which this stub does not have.
                double t = Math.Min(Math.Max(0, ArcThickness), Math.Min(rx, ry));
                double start = StartAngle, sweep = Math.Max(-359.99, Math.Min(359.99, EndAngle - StartAngle));
                bool large = Math.Abs(sweep) > 180;
                var dir = sweep >= 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
                Point At(double angle, double radiusX, double radiusY)
                {
                    double a = angle * Math.PI / 180;
                    return new Point(RenderSize.Width / 2 + radiusX * Math.Sin(a), RenderSize.Height / 2 - radiusY * Math.Cos(a));
                }
                var geometry = new StreamGeometry();
                using (var ctx = geometry.Open())
                {
                    ctx.BeginFigure(At(start, rx, ry), t > 0, t > 0);
                    ctx.ArcTo(At(start + sweep, rx, ry), new Size(rx, ry), 0, large, dir, true, false);
                    if (t > 0)
                    {
                        ctx.LineTo(At(start + sweep, rx - t, ry - t), true, false);
                        ctx.ArcTo(At(start, rx - t, ry - t), new Size(rx - t, ry - t), 0, large,
                            dir == SweepDirection.Clockwise ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true, false);
                    }
                }
                geometry.Freeze();
                return geometry;
            }
        }

        // Draws the geometry for the current size directly (Shape would otherwise cache it from measure time).
        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawGeometry(Fill, Stroke == null ? null : new Pen(Stroke, StrokeThickness), DefiningGeometry);
        }
    }
}
