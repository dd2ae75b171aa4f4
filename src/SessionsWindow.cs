/*
 * Draws a 24-hour chart of the Sydney, Tokyo, London and New York trading sessions, with a marker
 * at the simulated time. UpdateWithNewTick stores the tick's time and invalidates the panel. The
 * Paint handler then picks standard or DST hours for each session, shifts them by
 * Utils.TimeShiftInHours, and draws the bars, grid, hour labels and marker. All of it is scaled to
 * the display DPI. Closing only hides the window and unchecks the main window's box, so the same
 * instance is shown again later.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.model;

namespace Trading_Simulator
{
    public class SessionsWindow : MyFormBase
    {
        private MainWindow mainWindow;
        /// <summary>
        /// Index n must match the same row in sessionColors, sessionNames and both hour tables.
        /// Where the Windows id is missing (Mono on Linux) the IANA id is used.
        /// </summary>
        private TimeZoneInfo[] timeZoneInfos = new TimeZoneInfo[]{
            Utils.FindTimeZone("AUS Eastern Standard Time", "Australia/Sydney"),
            Utils.FindTimeZone("Tokyo Standard Time", "Asia/Tokyo"),
            Utils.FindTimeZone("GMT Standard Time", "Europe/London"),
            Utils.FindTimeZone("Eastern Standard Time", "America/New_York")
        };
        private Color[] sessionColors = new Color[] { Color.Aqua, Color.BurlyWood, Color.PaleGreen, Color.OrangeRed };
        private string[] sessionNames = new string[] { "Sydney", "Tokyo", "London", "New York" };
        /// <summary>
        /// Unix seconds of the last tick; while it is 0 the marker and time text are not drawn.
        /// </summary>
        private int currentTime;
        private int[,] sessionHoursGmt = { { 22, 7 }, { 23, 8 }, { 8, 17 }, { 13, 22 } }; // hours of sessions in GMT when date is standard [number of session, from/to]
        private int[,] sessionHoursDstGmt = { { 21, 6 }, { 23, 8 }, { 7, 16 }, { 12, 21 } }; // hours of sessions in GMT when date is in DST
        /// <summary>
        /// Must equal the row count of every per-session array above, since Paint indexes them all
        /// by the same n.
        /// </summary>
        private const int nSessions = 4;

        /// <summary>
        /// Pixels per hour column and per session row at design DPI; the literal 24 used for row
        /// height in DrawSession and the marker equals dy.
        /// </summary>
        private const int dx = 16;
        private const int dy = 24;
        private const int nHours = 24;
        private const int boxX = 75; // position of top left corner of drawing area
        private const int boxY = 35;

        private Pen boldBlackPen = new Pen(Color.Black, 2.0f);
        private Pen thinBlackPen = new Pen(Color.Black, 1.0f);
        private Font font = new Font(FontFamily.GenericSansSerif, 8.5f, FontStyle.Regular);
        private Font boldUnderlineFont = new Font(FontFamily.GenericSansSerif, 8.5f, FontStyle.Bold | FontStyle.Underline);
        private Brush solidBlackBrush = new SolidBrush(Color.Black);
        private Brush solidGreenBrush = new SolidBrush(Color.Green);
        private StringFormat nameFormat = new StringFormat();
        private StringFormat labelFormat = new StringFormat();
        /// <summary>
        /// Recomputed on every paint, because the Graphics DPI is only known there.
        /// </summary>
        private float scaleFactorX = 1;
        private float scaleFactorY = 1;
        private Color markerColor = Color.DarkRed;
        private const int textX = 5;
        private const int textBoxWidth = 65;
        private const float fontSize = 8.5f;
        /// <summary>
        /// Scale factor is DPI / 96; for example at 144 DPI the factor is 1.5, so boxX 75 becomes
        /// 112.
        /// </summary>
        private const float designTimeDpi = 96f;

        private IContainer components;
        private Panel drawingPanel;


        public SessionsWindow(MainWindow main)
        {
            InitializeComponent();
            mainWindow = main;
            // Double buffering makes the full repaint after every tick draw offscreen before it is
            // shown.
            Utils.DoubleBuffered(drawingPanel, true);
            // Session names are right-aligned and vertically centred in their box; hour labels are
            // centred on their x and hang below their y.
            nameFormat.Alignment = StringAlignment.Far; nameFormat.LineAlignment = StringAlignment.Center;
            labelFormat.Alignment = StringAlignment.Center; labelFormat.LineAlignment = StringAlignment.Near;
        }

        private void SessionsWindow_Load(object sender, EventArgs e)
        {
            Utils.SetFormAboveMT4Window(this);
        }

        private void SessionsWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            // Cancelling the close keeps the form and its resources alive for reuse; the main
            // window's checkbox is cleared to match the hidden state.
            e.Cancel = true;
            mainWindow.SetSessionsCheckBox(false);
        }
        public void UpdateWithNewTick(Tick tick)
        {
            currentTime = tick.Time;
            drawingPanel.Invalidate();
        }
        private void drawingPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // A debug scaling factor above 1 overrides the real DPI, to preview high-DPI layout.
            if (MyFormBase.DEBUG_DISPLAY_SCALING_FACTOR > 1)
            {
                scaleFactorX = MyFormBase.DEBUG_DISPLAY_SCALING_FACTOR;
                scaleFactorY = MyFormBase.DEBUG_DISPLAY_SCALING_FACTOR;
            } else
            {
                scaleFactorX = g.DpiX / designTimeDpi;
                scaleFactorY = g.DpiY / designTimeDpi;
            }
            g.Clear(drawingPanel.BackColor);

            // Each session's DST state is taken from its own time zone at the tick's instant, and
            // the table hours in GMT are shifted into the chart's time; a result of 24 or more is
            // wrapped once in DrawSession.
            float zoneShiftHours = Utils.TimeShiftInHours(currentTime);
            for (int n = 0; n < nSessions; n++)
                if (timeZoneInfos[n].IsDaylightSavingTime(Utils.FromUnixTime(currentTime)))
                    DrawSession(g, n, sessionColors[n], sessionHoursDstGmt[n, 0] + zoneShiftHours, sessionHoursDstGmt[n, 1] + zoneShiftHours, sessionNames[n]);
                else
                    DrawSession(g, n, sessionColors[n], sessionHoursGmt[n, 0] + zoneShiftHours, sessionHoursGmt[n, 1] + zoneShiftHours, sessionNames[n]);

            // Outer frame: 24 × 16 = 384 wide and 4 × 24 = 96 high, before scaling.
            g.DrawRectangle(boldBlackPen, ScaleX(boxX), ScaleY(boxY), ScaleX(nHours * dx), ScaleY(nSessions * dy));
            // vertical lines
            for (int i = 1; i < nHours; i++)
                g.DrawLine(thinBlackPen, ScaleX(boxX + i * dx), ScaleY(boxY), ScaleX(boxX + i * dx), ScaleY(boxY + nSessions * dy));
            // horizontal lines
            for (int n = 1; n < nSessions; n++)
                g.DrawLine(thinBlackPen, ScaleX(boxX), ScaleY(boxY + n * dy), ScaleX(boxX + nHours * dx), ScaleY(boxY + n * dy));
            // hours
            for (int i = 0; i <= nHours; i++)
            {
                // 25 labels, 0 through 24, one under each grid line, 2 units below the frame.
                g.DrawString(i.ToString(), font, solidBlackBrush, ScaleX(boxX + i * dx), ScaleY(boxY + nSessions * dy + 2), labelFormat);
            }
            if (currentTime > 0)
            {
                // Hour of day as a float from the seconds past midnight; halfway through the day
                // gives 12.0, so the marker sits at x = 75 + 16 × 12 = 267.
                float currentTimeF = (currentTime % Utils.DAY_SECONDS) / (float)Utils.DAY_SECONDS * 24.0f;
                string textTime = Utils.FromUnixTime(currentTime).ToString("ddd, HH:mm:ss", Simulation.Instance.globalSettings.cultureInfo);
                // The marker runs from y 25 to 25 + 96 + 30 = 151, reaching above and below the
                // frame; the pen and brush are made per paint and disposed at once.
                using (Pen markerPen = new Pen(markerColor, 2.0f))
                    g.DrawLine(markerPen, ScaleX(boxX + dx * currentTimeF), ScaleY(25), ScaleX(boxX + dx * currentTimeF), ScaleY(25 + nSessions * 24 + 30));
                using (Brush markerBrush = new SolidBrush(markerColor))
                    g.DrawString(textTime, font, markerBrush, ScaleX(boxX + dx * currentTimeF), ScaleY(10), labelFormat);
            }
        }
        /// <summary>
        /// Fills row yPos with the session bar and bolds the name in green while the current time
        /// lies inside the session. If fromHour is greater than toHour, the session spans midnight
        /// and is drawn in two parts. For example, Sydney at 22–7 fills 0–7 and 22–24.
        /// </summary>
        private void DrawSession(Graphics g, int yPos, Color col, float fromHour, float toHour, string name)
        {
            if (fromHour >= 24) fromHour -= 24;
            if (toHour >= 24) toHour -= 24;
            Brush brush = new SolidBrush(col);
            // Seconds past midnight, on the same clock as the marker, compared below against the
            // hours × 3600.
            int mod = currentTime % Utils.DAY_SECONDS;
            bool isInProgress = false;
            if (fromHour <= toHour)
            {
                g.FillRectangle(brush, ScaleX(boxX + dx * fromHour), ScaleY(boxY + yPos * 24), ScaleX(dx * (toHour - fromHour)), ScaleY(24));
                // The start is inclusive and the end exclusive, so at exactly toHour the session
                // already counts as closed.
                if (mod >= fromHour * 3600 && mod < toHour * 3600) isInProgress = true;
            }
            else
            {
                g.FillRectangle(brush, ScaleX(boxX), ScaleY(boxY + yPos * 24), ScaleX(dx * toHour), ScaleY(24));
                g.FillRectangle(brush, ScaleX(boxX + dx * fromHour), ScaleY(boxY + yPos * 24), ScaleX(dx * (24 - fromHour)), ScaleY(24));
                // For a wrapped session, it is in progress either before toHour or from fromHour
                // on.
                if (mod < toHour * 3600 || mod >= fromHour * 3600) isInProgress = true;
            }
            g.DrawString(name, isInProgress ? boldUnderlineFont : font, isInProgress ? solidGreenBrush : solidBlackBrush, new Rectangle(ScaleX(textX), ScaleY(boxY + yPos * 24), ScaleX(textBoxWidth), ScaleY(24)), nameFormat);
            brush.Dispose();
        }

        // ---------- functions to scale drawings to current display dpi ----------
        private int ScaleX(int x) { return (int)(x * scaleFactorX); }
        /// <summary>
        /// The int overloads truncate the scaled value; the float overloads keep fractions, so bars
        /// that start at fractional hours land precisely.
        /// </summary>
        private int ScaleY(int y) { return (int)(y * scaleFactorY); }
        private float ScaleX(float x) { return (float)(x * scaleFactorX); }
        private float ScaleY(float y) { return (float)(y * scaleFactorY); }
        // ---------- // ---------- // ---------- // ---------- // ---------- // ----------

        private void SessionsWindow_KeyDown(object sender, KeyEventArgs e) { if (mainWindow != null) mainWindow.HandleKeyDown(e); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// KeyPreview lets the form's KeyDown see keystrokes before the panel, and the handler
        /// forwards them to the main window.
        /// </summary>
        private void InitializeComponent()
        {
            this.drawingPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // drawingPanel
            // 
            this.drawingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawingPanel.Location = new System.Drawing.Point(0, 0);
            this.drawingPanel.Name = "drawingPanel";
            this.drawingPanel.Size = new System.Drawing.Size(494, 168);
            this.drawingPanel.TabIndex = 1;
            this.drawingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.drawingPanel_Paint);
            // 
            // SessionsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 168);
            this.Controls.Add(this.drawingPanel);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "SessionsWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sessions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SessionsWindow_FormClosing);
            this.Load += new System.EventHandler(this.SessionsWindow_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SessionsWindow_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
