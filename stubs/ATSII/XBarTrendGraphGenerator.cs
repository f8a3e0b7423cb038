// Stand-in for the ATS II host's x-bar trend graph (Report.XBarTrendGraphGenerator), which is not here:
// a small line chart drawn with System.Drawing from the graph's data.
namespace Report
{
    using System;
    using System.Drawing;
    using System.Linq;

    public interface IXBarTrendGraphGenerator
    {
        Bitmap GenerateXBarImage(XBarTrendGraphData data);
    }

    /// <summary>
    /// Draws per sheet the x-bar (blue line) with its high and low (grey bar), the target (green),
    /// the action (orange) and the control tolerance (red), under the graph's title.
    /// </summary>
    public class XBarTrendGraphGenerator : IXBarTrendGraphGenerator
    {
        private const int Width = 640;
        private const int Height = 320;
        private const int Margin = 40;

        public Bitmap GenerateXBarImage(XBarTrendGraphData data)
        {
            var image = new Bitmap(Width, Height);
            double[] levels = { data.Target - data.ControlTol, data.Target + data.ControlTol };
            double[] all = data.HighValues.Concat(data.LowValues).Concat(data.XBarValues).Concat(levels).ToArray();
            double min = all.Min();
            double range = Math.Max(all.Max() - min, 1e-9);
            int count = data.XBarValues.Count;
            Func<double, float> y = value => (float)(Height - Margin - (value - min) / range * (Height - 2 * Margin));
            Func<int, float> x = index => Margin + (count < 2 ? 0.5f : index / (count - 1f)) * (Width - 2 * Margin);

            using (Graphics graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
            {
                graphics.Clear(Color.White);
                Action<Color, double> level = (color, value) =>
                {
                    using (var pen = new Pen(color))
                    {
                        graphics.DrawLine(pen, Margin, y(value), Width - Margin, y(value));
                    }
                };
                level(Color.Green, data.Target);
                level(Color.Orange, data.Target - data.ActionTol);
                level(Color.Orange, data.Target + data.ActionTol);
                level(Color.Red, data.Target - data.ControlTol);
                level(Color.Red, data.Target + data.ControlTol);

                for (int i = 0; i < count; i++)
                {
                    graphics.DrawLine(Pens.Gray, x(i), y(data.HighValues[i]), x(i), y(data.LowValues[i]));
                }
                PointF[] xbar = data.XBarValues.Select((value, i) => new PointF(x(i), y(value))).ToArray();
                if (count > 1)
                {
                    graphics.DrawLines(Pens.Blue, xbar);
                }
                foreach (PointF point in xbar)
                {
                    graphics.FillEllipse(Brushes.Blue, point.X - 2, point.Y - 2, 4, 4);
                }

                graphics.DrawString(data.Title, font, Brushes.Black, Margin, 4);
                string sheets = data.SheetIds.Count > 0 ? string.Format("{0} {1} - {2}", data.XAxisTitle, data.SheetIds.First(), data.SheetIds.Last()) : data.XAxisTitle;
                graphics.DrawString(sheets, font, Brushes.Black, Margin, Height - Margin + 8);
            }
            return image;
        }
    }
}
