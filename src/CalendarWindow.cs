/*
 * Shows the economic calendar events around the current simulation time in a virtual-mode grid and
 * keeps chart overlays in step with it. SetEvents installs the event list and rebuilds the
 * currency filter. UpdateWithNewTick then moves a cursor forward through the events on each tick.
 * UpdateGrid takes a window of past and future events that pass the impact and currency filters
 * and puts them in displayedEvents. The grid's CellValueNeeded reads that list, and it is sent to
 * the MT4 server when chart display is on. SetEvents must run before the first tick, since events
 * is null until then.
 */
using Trading_Simulator.model;
using Trading_Simulator.pipe;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Trading_Simulator
{
    public class CalendarWindow : MyFormBase
    {
        private MainWindow mainWindow;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label timeLbl;
        private Label label1;
        private DataGridView newsGrid;
        private NumericUpDown pastEventsBox;
        private Label pastEventsLbl;
        private GroupBox groupBox1;
        private NumericUpDown futureEventsBox;
        /// <summary>
        /// Unix seconds of the last tick received; zero or below makes the time labels show "-".
        /// </summary>
        private int currentTime;
        private Color dayRowColor1 = Color.White;
        private Color dayRowColor2 = Color.WhiteSmoke;
        private Color pastColor = Color.Gray;
        private Color futureColor = Color.Black;
        private Color nextColor = Color.LightGreen;
        /// <summary>
        /// Index of the first event whose time is after currentTime. -1 means no tick has been seen
        /// since SetEvents, and UpdateGrid then does nothing.
        /// </summary>
        private int currentPosition = -1;
        private Label label2;
        private Label time2Lbl;
        private Label label3;
        private DataGridViewTextBoxColumn date;
        private DataGridViewTextBoxColumn time;
        private DataGridViewTextBoxColumn currency;
        private DataGridViewTextBoxColumn impact;
        private DataGridViewTextBoxColumn _event;
        private DataGridViewTextBoxColumn actual;
        private DataGridViewTextBoxColumn forecast;
        private DataGridViewTextBoxColumn previous;
        private Color highImpactColor = Color.Red;
        private Color medImpactColor = Color.DarkOrange;
        private Color lowImapctColor = Color.DarkGreen;
        private Panel panel2;
        private CheckBox lowImpBox;
        private CheckBox medImpBox;
        private CheckBox highImpBox;
        private Panel panel3;
        /// <summary>
        /// Rows backing the virtual grid, in ascending time: first the pastCount past events, then
        /// the future ones.
        /// </summary>
        private List<EconomicEvent> displayedEvents = new List<EconomicEvent>();
        private Label label4;
        private CheckedComboBox currFilter;
        private CheckBox showBox;

        private Simulation sim;
        private List<EconomicEvent> events;
        /// <summary>
        /// Split point within displayedEvents; rows below pastCount get the past colours.
        /// </summary>
        private int pastCount, futureCount;
        /// <summary>
        /// The two currencies of a forex symbol; left null for other symbols.
        /// </summary>
        private string curr1, curr2;

        public CalendarWindow(MainWindow main)
        {
            InitializeComponent();
            sim = Simulation.Instance;
            Utils.DoubleBuffered(newsGrid, true);

            mainWindow = main;

            medImpBox.ForeColor = medImpactColor;
            highImpBox.ForeColor = highImpactColor;
            lowImpBox.ForeColor = lowImapctColor;

            string symbol = sim.settings.symbol;
            if (sim.settings.isForexSymbol)
            {
                // For a forex symbol such as EURUSD, the first six characters are read as two
                // codes, giving EUR and USD.
                curr1 = symbol.Substring(0, 3);
                curr2 = symbol.Substring(3, 3);
            }
        }

        private void CalendarWindow_Load(object sender, EventArgs e)
        {
            Utils.SetFormAboveMT4Window(this);
        }

        /// <summary>
        /// Each control is changed only if a value was stored, and checkboxes are stored as 1 or 0.
        /// Changing these controls fires their change handlers, which redraw the grid.
        /// </summary>
        public void LoadUserSettings()
        {
            if (sim.settings.AppDecimalSettingExists("pastEventsBox"))
            {
                pastEventsBox.Value = sim.settings.GetAppDecimalSetting("pastEventsBox", pastEventsBox.Minimum, pastEventsBox.Maximum);
            }

            if (sim.settings.AppDecimalSettingExists("futureEventsBox"))
            {
                futureEventsBox.Value = sim.settings.GetAppDecimalSetting("futureEventsBox", futureEventsBox.Minimum, futureEventsBox.Maximum);
            }

            if (sim.settings.AppDecimalSettingExists("highImpBox"))
            {
                highImpBox.Checked = sim.settings.GetAppDecimalSetting("highImpBox", decimal.MinValue, decimal.MaxValue) == 1;
            }

            if (sim.settings.AppDecimalSettingExists("medImpBox"))
            {
                medImpBox.Checked = sim.settings.GetAppDecimalSetting("medImpBox", decimal.MinValue, decimal.MaxValue) == 1;
            }

            if (sim.settings.AppDecimalSettingExists("lowImpBox"))
            {
                lowImpBox.Checked = sim.settings.GetAppDecimalSetting("lowImpBox", decimal.MinValue, decimal.MaxValue) == 1;
            }

            // Runs over the currency items currently present, so SetEvents must have filled them
            // first. An item with no stored key ends unchecked, which also overrides the "All"
            // check that SetEvents made.
            for (int i = 0; i < currFilter.Items.Count; i++)
            {
                string key = "currFilter|" + currFilter.Items[i].ToString();
                if (sim.settings.AppDecimalSettingExists(key))
                {
                    currFilter.SetItemChecked(i, sim.settings.GetAppDecimalSetting(key, decimal.MinValue, decimal.MaxValue) == 1);
                }
                else
                {
                    currFilter.SetItemChecked(i, false);
                }
            }

            if (sim.settings.AppDecimalSettingExists("showBox"))
            {
                showBox.Checked = sim.settings.GetAppDecimalSetting("showBox", decimal.MinValue, decimal.MaxValue) == 1;
            }
        }

        /// <summary>
        /// Uses the same keys that LoadUserSettings reads. Currency keys are built from the item
        /// text, so a saved choice comes back only for a currency that is in the list again when
        /// settings are loaded.
        /// </summary>
        public void SaveUserSettings()
        {
            sim.settings.AddAppDecimalSetting("pastEventsBox", pastEventsBox.Value);
            sim.settings.AddAppDecimalSetting("futureEventsBox", futureEventsBox.Value);

            sim.settings.AddAppDecimalSetting("highImpBox", highImpBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("medImpBox", medImpBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("lowImpBox", lowImpBox.Checked ? 1 : 0);

            for (int i = 0; i < currFilter.Items.Count; i++)
            {
                sim.settings.AddAppDecimalSetting("currFilter|" + currFilter.Items[i].ToString(), currFilter.GetItemChecked(i) ? 1 : 0);
            }

            sim.settings.AddAppDecimalSetting("showBox", showBox.Checked ? 1 : 0);
        }

        private void CalendarWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hiding and cancelling keeps this instance alive for reuse, and the main window's
            // events checkbox is cleared to match.
            Hide();
            e.Cancel = true;
            mainWindow.SetEventsCheckBox(false);
        }

        public void SetEvents(List<EconomicEvent> evList)
        {
            events = evList;
            // Resetting the cursor makes the next tick rescan from the first event.
            currentPosition = -1;

            if (events == null)
            {
                events = new List<EconomicEvent>();
            }

            // Get a list of distinct currencies from the set of events
            HashSet<string> currencySet = new HashSet<string>();
            foreach (EconomicEvent ev in events)
            {
                currencySet.Add(ev.currency);
            }
            List<string> currencies = currencySet.ToList();
            currencies.Sort();

            // AcceptedByFilters relies on this item order: index 0 is "All", index 1 is the
            // symbol's currency pair for forex symbols, and the sorted distinct currencies follow.
            currFilter.Items.Clear();
            string symbol = sim.settings.symbol;
            currFilter.Items.Add("All");
            if (sim.settings.isForexSymbol)
            {
                currFilter.Items.Add(curr1 + " and " + curr2);
            }
            foreach (string curr in currencies)
            {
                // An event currency spelled "all" in any case is skipped so it does not duplicate
                // item 0.
                if (curr.ToUpper() == "ALL")
                {
                    continue;
                }

                currFilter.Items.Add(curr);
            }
            // At first only "All" is checked, so every currency passes.
            currFilter.SetItemChecked(0, true);
        }

        private Color ImpactToColor(IMPACT imp)
        {
            switch (imp)
            {
                case IMPACT.HIGH: return highImpactColor;
                case IMPACT.MEDIUM: return medImpactColor;
                case IMPACT.LOW: return lowImapctColor;
                default: return Color.Black;
            }
        }

        /// <summary>
        /// The cursor moves only forward, so a rewind restarts the scan from 0. Example: with
        /// events at times 100, 200 and 300 and a tick at 200, the cursor stops at 2, so an event
        /// at exactly the tick time counts as past.
        /// </summary>
        public void UpdateWithNewTick(Tick tick, bool rewinding = false)
        {
            currentTime = tick.Time;

            int oldPosition = currentPosition;
            int eventsCount = events.Count;

            if (currentPosition < 0 || rewinding)
            {
                currentPosition = 0;
            }
            while (currentPosition < eventsCount && events[currentPosition].time <= currentTime)
            {
                currentPosition++;
            }

            // The grid is rebuilt only when the cursor moves or on a rewind. The labels update on
            // every tick because the countdown changes each time.
            if (currentPosition != oldPosition || rewinding)
            {
                UpdateGrid();
            }
            UpdateTimeLabels();
        }

        private void UpdateAll()
        {
            UpdateGrid();
            UpdateTimeLabels();
        }

        /// <summary>
        /// Walks backward from the cursor and collects up to pastEventsBox accepted events, then
        /// reverses them into ascending order. It then walks forward for up to futureEventsBox
        /// more. Rejected events are skipped without counting.
        /// </summary>
        private void UpdateGrid()
        {
            if (currentPosition < 0)
            {
                return;
            }

            displayedEvents.Clear();
            int pastIdx = currentPosition - 1;
            int futureIdx = currentPosition;
            pastCount = 0;
            futureCount = 0;
            for (; pastIdx >= 0 && pastCount < pastEventsBox.Value; pastIdx--)
            {
                EconomicEvent ev = events[pastIdx];
                if (!AcceptedByFilters(ev))
                {
                    continue;
                }

                pastCount++;
                displayedEvents.Add(ev);

                if (pastCount >= pastEventsBox.Value)
                {
                    break;
                }
            }
            displayedEvents.Reverse();

            for (; futureIdx < events.Count && futureCount < futureEventsBox.Value; futureIdx++)
            {
                EconomicEvent ev = events[futureIdx];

                if (!AcceptedByFilters(ev))
                {
                    continue;
                }

                futureCount++;
                displayedEvents.Add(ev);

                if (futureCount >= futureEventsBox.Value)
                {
                    break;
                }
            }

            // The row count must be set before styling so that Rows[i] exists for every displayed
            // event.
            newsGrid.RowCount = pastCount + futureCount;

            EconomicEvent nextEvent = null;
            int nextEventTime = -1;
            for (int i = 0; i < displayedEvents.Count; i++)
            {
                EconomicEvent ev = displayedEvents[i];

                // The first displayed event later than currentTime is the next one. Every
                // displayed event at that same time is highlighted, and the nextEventTime > 0
                // check keeps rows unhighlighted when there is none.
                if (nextEvent == null && ev.time > currentTime)
                {
                    nextEvent = ev;
                    nextEventTime = ev.time;
                }

                // Row shading alternates by day number. Example: with 86400-second days, time
                // 90000 is day 1 and gets dayRowColor1, while time 172800 is day 2 and gets
                // dayRowColor2.
                Color dayRowColor = ev.time / Utils.DAY_SECONDS % 2 == 1 ? dayRowColor1 : dayRowColor2;

                newsGrid.Rows[i].DefaultCellStyle.BackColor = nextEventTime > 0 && nextEventTime == ev.time ? nextColor : dayRowColor;
                newsGrid.Rows[i].DefaultCellStyle.ForeColor = i < pastCount ? pastColor : futureColor;
                // Column 3 is the impact column; future rows are tinted by impact and past rows
                // are greyed.
                newsGrid.Rows[i].Cells[3].Style.ForeColor = i < pastCount ? pastColor : ImpactToColor(ev.impact);
            }

            newsGrid.Invalidate();
            UpdateEventsOnCharts();
        }

        private void UpdateEventsOnCharts()
        {
            MT4Server server = StartingWindow.server;
            if (server.IsConnected())
            {
                // When display is off, an empty list is sent so that earlier events are cleared
                // from the charts. Nothing is sent while the server is disconnected.
                List<EconomicEvent> events = showBox.Checked ? displayedEvents : new List<EconomicEvent>();
                server.Send(new EventsMessage(events));
            }
        }

        private void UpdateTimeLabels()
        {
            // Searches only displayedEvents, so events hidden by the filters or beyond the future
            // limit are not counted for the countdown.
            EconomicEvent nextEvent = null;
            foreach (EconomicEvent ev in displayedEvents)
            {
                if (nextEvent == null && ev.time > currentTime)
                {
                    nextEvent = ev;
                    break;
                }
            }

            if (currentTime <= 0)
            {
                timeLbl.Text = "-";
                time2Lbl.Text = "-";
                return;
            }

            if (nextEvent != null)
            {
                time2Lbl.Text = RemainingTimeToStr(nextEvent.time - currentTime);
            }
            else
            {
                time2Lbl.Text = "-";
            }

            timeLbl.Text = Utils.FromUnixTime(currentTime).ToString("ddd, dd/MM/yyyy  HH:mm:ss", Simulation.Instance.globalSettings.cultureInfo);
        }

        /// <summary>
        /// Splits seconds into days, hours, minutes and seconds, leaving out zero parts except
        /// seconds. Examples: 90061 gives "1 days 1 hr 1 min 1 sec", and 3600 gives "1 hr 0 sec".
        /// </summary>
        private String RemainingTimeToStr(int seconds)
        {
            int days = seconds / 86400;
            seconds %= 86400;
            int hours = seconds / 3600;
            seconds %= 3600;
            int minutes = seconds / 60;
            seconds %= 60;

            return (days > 0 ? days.ToString() + " days " : "") + (hours > 0 ? hours.ToString() + " hr " : "") + (minutes > 0 ? minutes.ToString() + " min " : "") + seconds.ToString() + " sec";
        }

        /// <summary>
        /// A currency passes if "All" is checked, or if the pair item is checked and the currency
        /// is one of the pair, or if that currency's own item is checked. The event then has to
        /// pass its impact checkbox. Impact values other than the three listed always pass.
        /// </summary>
        private bool AcceptedByFilters(EconomicEvent ev)
        {
            if (!currFilter.GetItemChecked(0))
            {
                if (!sim.settings.isForexSymbol || !currFilter.GetItemChecked(1) || (ev.currency != curr1 && ev.currency != curr2))
                {
                    if (!currFilter.CheckedItems.Contains(ev.currency))
                    {
                        return false;
                    }
                }
            }

            switch (ev.impact)
            {
                case IMPACT.HIGH: return highImpBox.Checked;
                case IMPACT.MEDIUM: return medImpBox.Checked;
                case IMPACT.LOW: return lowImpBox.Checked;
            }

            return true;
        }

        /// <summary>
        /// In virtual mode the grid pulls each cell from here. The row range check guards against
        /// requests made while RowCount and displayedEvents disagree.
        /// </summary>
        private void newsGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int rowIdx = e.RowIndex;
            if (rowIdx < 0 || rowIdx >= displayedEvents.Count)
            {
                return;
            }

            EconomicEvent ev = displayedEvents[rowIdx];
            switch (e.ColumnIndex)
            {
                case 0: e.Value = Utils.FromUnixTime(ev.time).ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo); break;
                case 1: e.Value = Utils.FromUnixTime(ev.time).ToString("HH:mm", sim.globalSettings.cultureInfo); break;
                case 2: e.Value = ev.currency; break;
                case 3: e.Value = ev.ImpactStr; break;
                case 4: e.Value = ev.name; break;
                // The actual value is shown only once the simulation has reached the event time,
                // so results of future events stay hidden.
                case 5: e.Value = ev.actual != null && ev.time <= currentTime ? ev.actual : ""; break;
                case 6: e.Value = ev.forecast != null ? ev.forecast : ""; break;
                case 7: e.Value = ev.previous != null ? ev.previous : ""; break;
            }
        }

        private void pastEventsBox_ValueChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void futureEventsBox_ValueChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void highImpBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void medImpBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void lowImpBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateAll();
        }

        private void newsGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing every selection stops a selected row from covering the colours set in
            // UpdateGrid.
            newsGrid.ClearSelection();
        }

        private void showBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEventsOnCharts();
        }

        private void CalendarWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so keys pressed here reach the main window's shortcuts.
            if (mainWindow != null)
            {
                mainWindow.HandleKeyDown(e);
            }
        }

        private void currFilter_DropDownClosed(object sender, EventArgs e)
        {
            // Changes to the currency filter take effect only when the drop-down closes.
            currFilter.Select(0,0); // Cancel the selection of the input
            UpdateAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. newsGrid runs in VirtualMode, so cell text comes only from
        /// CellValueNeeded. futureEventsBox has a minimum of 5 and starts at 20. pastEventsBox
        /// starts at 3. The chart and impact checkboxes start checked.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.time2Lbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.showBox = new System.Windows.Forms.CheckBox();
            this.futureEventsBox = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.pastEventsBox = new System.Windows.Forms.NumericUpDown();
            this.pastEventsLbl = new System.Windows.Forms.Label();
            this.timeLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.newsGrid = new System.Windows.Forms.DataGridView();
            this.date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.impact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actual = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.forecast = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.previous = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.currFilter = new Trading_Simulator.CheckedComboBox();
            this.lowImpBox = new System.Windows.Forms.CheckBox();
            this.medImpBox = new System.Windows.Forms.CheckBox();
            this.highImpBox = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.futureEventsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pastEventsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newsGrid)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.time2Lbl);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.timeLbl);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(657, 75);
            this.panel1.TabIndex = 0;
            // 
            // time2Lbl
            // 
            this.time2Lbl.AutoSize = true;
            this.time2Lbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.time2Lbl.Location = new System.Drawing.Point(103, 43);
            this.time2Lbl.Name = "time2Lbl";
            this.time2Lbl.Size = new System.Drawing.Size(10, 13);
            this.time2Lbl.TabIndex = 7;
            this.time2Lbl.Text = "-";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 18);
            this.label3.TabIndex = 6;
            this.label3.Text = "To next event:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.showBox);
            this.groupBox1.Controls.Add(this.futureEventsBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.pastEventsBox);
            this.groupBox1.Controls.Add(this.pastEventsLbl);
            this.groupBox1.Location = new System.Drawing.Point(329, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 66);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Number of displayed events";
            // 
            // showBox
            // 
            this.showBox.AutoSize = true;
            this.showBox.Checked = true;
            this.showBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showBox.Location = new System.Drawing.Point(11, 19);
            this.showBox.Name = "showBox";
            this.showBox.Size = new System.Drawing.Size(100, 17);
            this.showBox.TabIndex = 0;
            this.showBox.Text = "Show on charts";
            this.showBox.UseVisualStyleBackColor = true;
            this.showBox.CheckedChanged += new System.EventHandler(this.showBox_CheckedChanged);
            // 
            // futureEventsBox
            // 
            this.futureEventsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.futureEventsBox.Location = new System.Drawing.Point(262, 42);
            this.futureEventsBox.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.futureEventsBox.Name = "futureEventsBox";
            this.futureEventsBox.Size = new System.Drawing.Size(52, 20);
            this.futureEventsBox.TabIndex = 2;
            this.futureEventsBox.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.futureEventsBox.ValueChanged += new System.EventHandler(this.futureEventsBox_ValueChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(157, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "Future events:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pastEventsBox
            // 
            this.pastEventsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pastEventsBox.Location = new System.Drawing.Point(96, 43);
            this.pastEventsBox.Name = "pastEventsBox";
            this.pastEventsBox.Size = new System.Drawing.Size(55, 20);
            this.pastEventsBox.TabIndex = 1;
            this.pastEventsBox.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.pastEventsBox.ValueChanged += new System.EventHandler(this.pastEventsBox_ValueChanged);
            // 
            // pastEventsLbl
            // 
            this.pastEventsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pastEventsLbl.Location = new System.Drawing.Point(4, 43);
            this.pastEventsLbl.Name = "pastEventsLbl";
            this.pastEventsLbl.Size = new System.Drawing.Size(86, 18);
            this.pastEventsLbl.TabIndex = 3;
            this.pastEventsLbl.Text = "Past events:";
            this.pastEventsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timeLbl
            // 
            this.timeLbl.AutoSize = true;
            this.timeLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.timeLbl.Location = new System.Drawing.Point(104, 16);
            this.timeLbl.Name = "timeLbl";
            this.timeLbl.Size = new System.Drawing.Size(10, 13);
            this.timeLbl.TabIndex = 1;
            this.timeLbl.Text = "-";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current time:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // newsGrid
            // 
            this.newsGrid.AllowUserToAddRows = false;
            this.newsGrid.AllowUserToDeleteRows = false;
            this.newsGrid.AllowUserToResizeColumns = false;
            this.newsGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.newsGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.newsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.newsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.date,
            this.time,
            this.currency,
            this.impact,
            this._event,
            this.actual,
            this.forecast,
            this.previous});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.newsGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.newsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsGrid.GridColor = System.Drawing.Color.Silver;
            this.newsGrid.Location = new System.Drawing.Point(0, 0);
            this.newsGrid.MultiSelect = false;
            this.newsGrid.Name = "newsGrid";
            this.newsGrid.ReadOnly = true;
            this.newsGrid.RowHeadersVisible = false;
            this.newsGrid.Size = new System.Drawing.Size(657, 353);
            this.newsGrid.TabIndex = 1;
            this.newsGrid.TabStop = false;
            this.newsGrid.VirtualMode = true;
            this.newsGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.newsGrid_CellValueNeeded);
            this.newsGrid.SelectionChanged += new System.EventHandler(this.newsGrid_SelectionChanged);
            // 
            // date
            // 
            this.date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.date.HeaderText = "Date";
            this.date.MinimumWidth = 70;
            this.date.Name = "date";
            this.date.ReadOnly = true;
            this.date.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.date.Width = 70;
            // 
            // time
            // 
            this.time.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.time.HeaderText = "Time";
            this.time.MinimumWidth = 45;
            this.time.Name = "time";
            this.time.ReadOnly = true;
            this.time.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.time.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.time.Width = 45;
            // 
            // currency
            // 
            this.currency.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.currency.HeaderText = "Curr.";
            this.currency.MinimumWidth = 40;
            this.currency.Name = "currency";
            this.currency.ReadOnly = true;
            this.currency.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.currency.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.currency.Width = 40;
            // 
            // impact
            // 
            this.impact.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.impact.HeaderText = "Impact";
            this.impact.MinimumWidth = 45;
            this.impact.Name = "impact";
            this.impact.ReadOnly = true;
            this.impact.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.impact.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.impact.Width = 45;
            // 
            // _event
            // 
            this._event.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._event.HeaderText = "Event";
            this._event.Name = "_event";
            this._event.ReadOnly = true;
            this._event.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._event.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // actual
            // 
            this.actual.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.actual.HeaderText = "Actual";
            this.actual.MinimumWidth = 55;
            this.actual.Name = "actual";
            this.actual.ReadOnly = true;
            this.actual.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.actual.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.actual.Width = 55;
            // 
            // forecast
            // 
            this.forecast.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.forecast.HeaderText = "Forecast";
            this.forecast.MinimumWidth = 55;
            this.forecast.Name = "forecast";
            this.forecast.ReadOnly = true;
            this.forecast.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.forecast.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.forecast.Width = 55;
            // 
            // previous
            // 
            this.previous.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.previous.HeaderText = "Previous";
            this.previous.MinimumWidth = 55;
            this.previous.Name = "previous";
            this.previous.ReadOnly = true;
            this.previous.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.previous.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.previous.Width = 55;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.currFilter);
            this.panel2.Controls.Add(this.lowImpBox);
            this.panel2.Controls.Add(this.medImpBox);
            this.panel2.Controls.Add(this.highImpBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 431);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(657, 35);
            this.panel2.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Location = new System.Drawing.Point(395, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 18);
            this.label4.TabIndex = 4;
            this.label4.Text = "Currencies:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // currFilter
            // 
            this.currFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.currFilter.CheckOnClick = true;
            this.currFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.currFilter.DropDownHeight = 1;
            this.currFilter.FormattingEnabled = true;
            this.currFilter.IntegralHeight = false;
            this.currFilter.Location = new System.Drawing.Point(481, 8);
            this.currFilter.Name = "currFilter";
            this.currFilter.Size = new System.Drawing.Size(166, 21);
            this.currFilter.TabIndex = 3;
            this.currFilter.ValueSeparator = ", ";
            this.currFilter.DropDownClosed += new System.EventHandler(this.currFilter_DropDownClosed);
            // 
            // lowImpBox
            // 
            this.lowImpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lowImpBox.AutoSize = true;
            this.lowImpBox.Checked = true;
            this.lowImpBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.lowImpBox.Location = new System.Drawing.Point(241, 10);
            this.lowImpBox.Name = "lowImpBox";
            this.lowImpBox.Size = new System.Drawing.Size(80, 17);
            this.lowImpBox.TabIndex = 2;
            this.lowImpBox.Text = "Low impact";
            this.lowImpBox.UseVisualStyleBackColor = true;
            this.lowImpBox.CheckedChanged += new System.EventHandler(this.lowImpBox_CheckedChanged);
            // 
            // medImpBox
            // 
            this.medImpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.medImpBox.AutoSize = true;
            this.medImpBox.Checked = true;
            this.medImpBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.medImpBox.Location = new System.Drawing.Point(118, 10);
            this.medImpBox.Name = "medImpBox";
            this.medImpBox.Size = new System.Drawing.Size(97, 17);
            this.medImpBox.TabIndex = 1;
            this.medImpBox.Text = "Medium impact";
            this.medImpBox.UseVisualStyleBackColor = true;
            this.medImpBox.CheckedChanged += new System.EventHandler(this.medImpBox_CheckedChanged);
            // 
            // highImpBox
            // 
            this.highImpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.highImpBox.AutoSize = true;
            this.highImpBox.Checked = true;
            this.highImpBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.highImpBox.Location = new System.Drawing.Point(10, 10);
            this.highImpBox.Name = "highImpBox";
            this.highImpBox.Size = new System.Drawing.Size(82, 17);
            this.highImpBox.TabIndex = 0;
            this.highImpBox.Text = "High impact";
            this.highImpBox.UseVisualStyleBackColor = true;
            this.highImpBox.CheckedChanged += new System.EventHandler(this.highImpBox_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.newsGrid);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 78);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(657, 353);
            this.panel3.TabIndex = 3;
            // 
            // CalendarWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 469);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "CalendarWindow";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Economic News";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalendarWindow_FormClosing);
            this.Load += new System.EventHandler(this.CalendarWindow_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalendarWindow_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.futureEventsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pastEventsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newsGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
