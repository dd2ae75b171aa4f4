// Stand-in for the chart control of System.Windows.Forms.DataVisualization (a renderer, not
// rebuilt): Mono ships that assembly as an empty shell whose ChartAreas.Add and BeginInit throw.
// Only what the simulator uses is here. It keeps the areas, series and points it is given, draws
// each series as a plain line in its area's rectangle, and SaveImage writes that drawing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisEnabled { True, False }
    public enum AxisType { Primary, Secondary }
    public enum ChartDashStyle { Dash, Solid }
    public enum ChartImageFormat { Gif }
    public enum ChartValueType { Double, Int32 }
    public enum DateTimeIntervalType { Auto, Number }
    public enum Docking { Top }
    public enum IntervalAutoMode { VariableCount }
    public enum LegendStyle { Row }
    public enum MarkerStyle { Circle }
    public enum SeriesChartType { FastLine }
    public enum TickMarkStyle { InsideArea }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ChartAreaCollection();
            Legends = new Collection<Legend>();
            Series = new SeriesCollection();
            DoubleBuffered = true;
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public Collection<Legend> Legends { get; private set; }
        public SeriesCollection Series { get; private set; }
        public int BorderlineWidth { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void SaveImage(string fileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g);
                }
                bitmap.Save(fileName, ImageFormat.Gif);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        /// <summary>
        /// The x range runs from the axis minimum to its maximum (or the points' extent), the y
        /// range over the points of the area.
        /// </summary>
        private void Draw(Graphics g)
        {
            g.Clear(Color.White);
            foreach (ChartArea area in ChartAreas)
            {
                RectangleF rect = new RectangleF(area.Position.X * Width / 100f, area.Position.Y * Height / 100f,
                    area.Position.Width * Width / 100f, area.Position.Height * Height / 100f);
                g.DrawRectangle(Pens.Silver, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                List<Series> series = Series.Where(s => s.ChartArea == area.Name && s.Points.Count > 0).ToList();
                if (series.Count == 0)
                {
                    continue;
                }
                List<DataPoint> points = series.SelectMany(s => s.Points).ToList();
                double minX = double.IsNaN(area.AxisX.Minimum) ? points.Min(p => p.XValue) : area.AxisX.Minimum;
                double maxX = double.IsNaN(area.AxisX.Maximum) ? points.Max(p => p.XValue) : area.AxisX.Maximum;
                double minY = points.Min(p => p.YValues[0]);
                double maxY = points.Max(p => p.YValues[0]);
                double spanX = maxX > minX ? maxX - minX : 1;
                double spanY = maxY > minY ? maxY - minY : 1;
                foreach (Series s in series)
                {
                    PointF[] line = s.Points.Select(p => new PointF(
                        (float)(rect.X + (p.XValue - minX) / spanX * rect.Width),
                        (float)(rect.Bottom - 1 - (p.YValues[0] - minY) / spanY * (rect.Height - 1)))).ToArray();
                    using (Pen pen = new Pen(s.Color, Math.Max(1, s.BorderWidth)))
                    {
                        if (line.Length > 1)
                        {
                            g.DrawLines(pen, line);
                        }
                        else
                        {
                            g.DrawEllipse(pen, line[0].X - 1, line[0].Y - 1, 2, 2);
                        }
                    }
                }
            }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea> { }

    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name]
        {
            get { return this.First(s => s.Name == name); }
        }

        public void SuspendUpdates() { }

        public void ResumeUpdates() { }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisX2 = new Axis();
            AxisY = new Axis();
            AxisY2 = new Axis();
            Position = new ElementPosition();
        }

        public string Name { get; set; }
        public string AlignWithChartArea { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public ElementPosition Position { get; private set; }
    }

    /// <summary>
    /// In percent of the chart's size.
    /// </summary>
    public class ElementPosition
    {
        public ElementPosition()
        {
            Auto = true;
            Width = 100;
            Height = 100;
        }

        public bool Auto { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class Axis
    {
        public Axis()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
        }

        public AxisEnabled Enabled { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public bool IsLabelAutoFit { get; set; }
        public bool IsStartedFromZero { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; }
        public Font Font { get; set; }
        public string Format { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class Grid
    {
        public double Interval { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class TickMark
    {
        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public TickMarkStyle TickMarkStyle { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public string DockedToChartArea { get; set; }
        public Docking Docking { get; set; }
        public Font Font { get; set; }
        public bool IsEquallySpacedItems { get; set; }
        public bool IsTextAutoFit { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public float MaximumAutoSize { get; set; }
    }

    public class Series
    {
        public Series()
        {
            Points = new Collection<DataPoint>();
            Color = Color.Black;
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public int BorderWidth { get; set; }
        public Color Color { get; set; }
        public Font Font { get; set; }
        public string Legend { get; set; }
        public string LegendText { get; set; }
        public string LegendToolTip { get; set; }
        public string LabelFormat { get; set; }
        public string LabelToolTip { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public string ToolTip { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public Collection<DataPoint> Points { get; private set; }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; private set; }
        public double[] YValues { get; private set; }
    }
}
