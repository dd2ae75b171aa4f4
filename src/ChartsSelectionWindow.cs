/*
 * Lists the simulation's charts in a virtual-mode grid and lets the user add or delete charts. The
 * grid holds no data of its own: CellValueNeeded reads sim.charts on demand, so every change to
 * that list must be followed by setting RowCount and invalidating the grid. Adding builds a Chart
 * from the type and period controls and rejects it if the chart limit is reached, the chart is a
 * duplicate, or its period doesn't fit the MT4 import timeframe. Only then is it appended to
 * sim.charts, with the main window's timer stopped, and a LoadingWindow is shown for it. The
 * static AddCharts replays tick data into a list of charts, writes their hst files and registers
 * them with the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Trading_Simulator.model;
using Trading_Simulator.pipe;
using Trading_Simulator.io;


namespace Trading_Simulator {
    /// <summary>
    /// Displays all chart windows that have been loaded.
    /// Allows the creation of new chart windows.
    /// </summary>
    public partial class ChartsSelectionWindow : MyFormBase {
        /// <summary>
        /// Checked against sim.charts.Count before any new chart is built.
        /// </summary>
        public const int MAX_NUMBER_OF_CHARTS = 30;
        /// <summary>
        /// The two defaults are written into maxBarsBox when the type changes. The box is disabled
        /// for every type except Standard, so the other chart types get 5000 bars.
        /// </summary>
        public const int DEFAULT_MAX_BARS_STANDARD_CHARTS = 10000;
        public const int DEFAULT_MAX_BARS_OTHER_CHARTS = 5000;

        /// <summary>
        /// Shared simulation state; its charts list is the row source for the grid and the list
        /// this window edits.
        /// </summary>
        private Simulation sim = Simulation.Instance;

        /// <summary>
        /// Kept so the main window's timer can be stopped while a chart is added and started again
        /// afterwards.
        /// </summary>
        private MainWindow mainWin;

        private const string STANDARD = "Standard chart";
        private const string RANGE    = "Range chart";
        private const string RENKO    = "Renko chart";
        private const string SECONDS  = "Seconds chart";
        private const string TICK     = "Tick chart";


        public ChartsSelectionWindow(MainWindow main) {
            mainWin = main;
            InitializeComponent();
            Utils.DoubleBuffered(dataGridView, true); // when creating a new chart the new row is not rendered until the mouse is moved
        }


        /// <summary>
        /// Sets which inputs apply to the selected chart type. Standard charts use the timeframe
        /// combo and an editable bar count. The other types use period2Box as their single numeric
        /// parameter, with a per-type label and maximum, a value reset to 10, and the fixed default
        /// bar count.
        /// </summary>
        private void typeBox_SelectedIndexChanged(object sender, EventArgs e) {
            string type = typeBox.SelectedItem.ToString();

            switch (type) {
                case STANDARD:
                    period1Box.Enabled         = true;
                    period1Lbl.Enabled         = true;
                    period2Box.Enabled         = false;
                    period2Lbl.Enabled         = false;
                    wicksBox.Visible           = false;
                    // Resetting to the first timeframe lets period1Box_SelectedIndexChanged
                    // re-decide whether the period2 controls apply.
                    period1Box.SelectedIndex   = 0;
                    maxBarsLbl.Enabled         = true;
                    maxBarsBox.Enabled         = true;
                    maxBarsBox.Value           = DEFAULT_MAX_BARS_STANDARD_CHARTS;
                    break;
                
                case RANGE:
                    period1Box.Enabled       = false;
                    period1Lbl.Enabled       = false;
                    period2Box.Enabled       = true;
                    period2Lbl.Enabled       = true;
                    wicksBox.Visible         = false;
                    period2Box.Maximum       = 100000;
                    period2Box.Value         = 10;
                    period2Lbl.Text          = "Pips:";
                    maxBarsLbl.Enabled       = false;
                    maxBarsBox.Enabled       = false;
                    maxBarsBox.Value         = DEFAULT_MAX_BARS_OTHER_CHARTS;
                    break;

                case RENKO:
                    period1Box.Enabled       = false;
                    period1Lbl.Enabled       = false;
                    period2Box.Enabled       = true;
                    period2Lbl.Enabled       = true;
                    // Renko is the only type that shows the wicks option; addBtn_Click reads it
                    // only in the Renko case.
                    wicksBox.Visible         = true;
                    period2Box.Maximum       = 100000;
                    period2Box.Value         = 10;
                    period2Lbl.Text          = "Pips:";
                    maxBarsLbl.Enabled       = false;
                    maxBarsBox.Enabled       = false;
                    maxBarsBox.Value         = DEFAULT_MAX_BARS_OTHER_CHARTS;
                    break;

                case SECONDS:
                    period1Box.Enabled       = false;
                    period1Lbl.Enabled       = false;
                    period2Box.Enabled       = true;
                    period2Lbl.Enabled       = true;
                    wicksBox.Visible         = false;
                    // 3600 seconds caps a seconds chart at one hour per bar.
                    period2Box.Maximum       = 3600;
                    period2Box.Value         = 10;
                    period2Lbl.Text          = "Seconds:";
                    maxBarsLbl.Enabled       = false;
                    maxBarsBox.Enabled       = false;
                    maxBarsBox.Value         = DEFAULT_MAX_BARS_OTHER_CHARTS;
                    break;

                case TICK:
                    period1Box.Enabled       = false;
                    period1Lbl.Enabled       = false;
                    period2Box.Enabled       = true;
                    period2Lbl.Enabled       = true;
                    wicksBox.Visible         = false;
                    period2Box.Maximum       = 10000;
                    period2Box.Value         = 10;
                    period2Lbl.Text          = "Ticks:";
                    maxBarsLbl.Enabled       = false;
                    maxBarsBox.Enabled       = false;
                    maxBarsBox.Value         = DEFAULT_MAX_BARS_OTHER_CHARTS;
                    break;
            }
        }


        private void addBtn_Click(object sender, EventArgs e) {
            if (sim.charts.Count >= MAX_NUMBER_OF_CHARTS) {
                MessageBox.Show("You can not add more charts. Maximum number of charts is " + MAX_NUMBER_OF_CHARTS + ".");
                return;
            }

            string type = typeBox.SelectedItem.ToString();
            Chart chart = null;

            switch (type) {
                case STANDARD:
                    string timeframe = period1Box.SelectedItem.ToString();
                    
                    // These strings must match the items added to period1Box in
                    // ChartsSelectionWindow_Load.
                    if (timeframe == "Weekly") {
						chart = new WeeklyChart ();
					} else if (timeframe == "Monthly") {
                        chart = new MonthlyChart();
                    } else if (timeframe.StartsWith("Custom") && timeframe.EndsWith("minutes")) {
						// StandardChart takes its period in seconds (the Seconds case passes the
						// raw value). For example, 15 custom minutes gives 15*60 = 900, and 4
						// custom hours gives 4*3600 = 14400.
						chart = new StandardChart((int)period2Box.Value*60);
                    } else if (timeframe.StartsWith("Custom") && timeframe.EndsWith("hours")) {
						chart = new StandardChart((int)period2Box.Value*3600);
                    } else if (timeframe.StartsWith("Custom") && timeframe.EndsWith("days")) {
						chart = new StandardChart((int)period2Box.Value*Utils.DAY_SECONDS);
                    } else {
						// The enum values are minutes (Load checks them with CanChartBeAdded
						// against a timeframe in minutes), so a value of 60 becomes 3600 seconds.
						chart = new StandardChart(StringToStandardTimeframe(timeframe)*60);
                    }   

                    break;

                case RANGE:
                    chart = new RangeChart((int)period2Box.Value);
                    break;

                case RENKO:
                    chart = new RenkoChart((int) period2Box.Value, wicksBox.Checked);
                    break;

                case SECONDS:
                    chart = new StandardChart((int) period2Box.Value);
                    break;

                case TICK:
                    chart = new TickChart((int) period2Box.Value);
                    break;          
            }

            // For non-Standard types the box is disabled and holds DEFAULT_MAX_BARS_OTHER_CHARTS.
            chart.MaxChartLength = (int) maxBarsBox.Value;
            
            if (chart != null) {
                // Duplicates are found by comparing ToString(), the same text shown in the grid's
                // type column.
                if (IsChartAlreadyAdded(chart)) {
                    MessageBox.Show("This chart is already added. You can not add it again. \nHowever, you can open it many times if you like.");
                    return;
                }

                if (!CanChartBeAdded(chart.GetChartPeriod())) {
                    MessageBox.Show("This chart can not be added. \nYou can add only timeframes which are multiples of the timeframe imported from Metatrader.");
                    return;
                }

                // The timer stays stopped while the list grows and the loading dialog runs. It is
                // restarted whether loading succeeded or not.
                mainWin.StopTimer();
				sim.charts.Add (chart);

				LoadingWindow loadWin = new LoadingWindow("Adding chart... ", chart);
				loadWin.ShowDialog(this);

                if (!loadWin.Success) {
                    // Removes the last entry, which is the chart appended just above, as long as
                    // nothing else changed the list during the dialog.
                    sim.charts.RemoveAt(sim.charts.Count-1);
                }

                // In virtual mode RowCount decides how many rows request values, so it must follow
                // the list's size.
                dataGridView.RowCount = sim.charts.Count;
                dataGridView.Invalidate();

                mainWin.StartTimer();
            }
        }


        /// <summary>
        /// Works in two phases. First every chart gets its hst path and enters its preparation
        /// phase, and a single reader pass from the settings' starting day feeds them all. Then
        /// each chart is cleared, rewound to the day of the simulation's last tick, and fed from
        /// that day's start up to the exact last tick. That leaves the chart at the simulation's
        /// current position before it is written to hst and, if connected, registered. The reader
        /// is closed in finally even when a step throws.
        /// </summary>
        public static void AddCharts(List<Chart> charts, BackgroundWorker worker) {
            Simulation sim = Simulation.Instance;
            TickFileReader reader = null;

            int startingDay = sim.settings.ChartsStartingDay;

            try {
                foreach (Chart chart in charts) {
                    chart.SetHstPath(sim.globalSettings.historyPath);
                    chart.StartFirstPreparationPhase();
                }

                reader = new TickFileReader(sim.settings.tickDataFile);
                reader.Open();

                reader.PreparationFeed(charts, startingDay, true, worker);

                foreach (Chart chart in charts) {
					// Integer division drops the time within the day, so any tick time in the same
					// day gives the same day index.
					int todayDay = sim.LastTick.Time / Utils.DAY_SECONDS;

                    chart.StopPreparationPhase();
                    chart.Clear();
                    chart.RewindToDay(todayDay);

                    reader.MoveToDayStart(todayDay);
                    reader.FeedChartUntil(chart, sim.LastTick.Time, sim.LastTick.TickInSecond);
                    chart.WriteToHst();

                    if (StartingWindow.server.IsConnected()) {
                        StartingWindow.server.Send(new RegChartsMessage(chart, REGISTRATION_MODE.REGISTER));
                    }
                }
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }
        }


        /// <summary>
        /// With data not imported from MT4, any period is allowed. Otherwise the period must be a
        /// multiple of the imported timeframe: with a 5-minute import, 15 gives 15 % 5 = 0 and is
        /// accepted, while 7 is rejected.
        /// </summary>
        private bool CanChartBeAdded(int period) {
            return !sim.settings.isImportedFromMT4 || period % sim.settings.hstDataTimeframeInMinutes == 0;
        }


        /// <summary>
        /// Linear scan over at most MAX_NUMBER_OF_CHARTS charts.
        /// </summary>
        private bool IsChartAlreadyAdded(Chart newChart) {
            foreach (Chart chart in sim.charts) {
                if (chart.ToString() == newChart.ToString()) {
                    return true;
                }
            }
            
            return false;
        }
        

        /// <summary>
        /// Enum.Parse throws ArgumentException for a name not in the enum. Only period1Box items
        /// other than Weekly, Monthly and the Custom entries reach here, and those were taken from
        /// Enum.GetNames.
        /// </summary>
        private int StringToStandardTimeframe(string s) {
            return (int) Enum.Parse(typeof(STANDARD_TIMEFRAMES), s);
        }


        /// <summary>
        /// Fills the combos, then selects items. With MT4-imported data only Standard charts are
        /// offered.
        /// </summary>
        private void ChartsSelectionWindow_Load(object sender, EventArgs e) {
            this.ActiveControl = closeBtn;

            typeBox.Items.Add(STANDARD);

            if (!sim.settings.isImportedFromMT4) {
                typeBox.Items.Add(SECONDS);        
                typeBox.Items.Add(RANGE);
                typeBox.Items.Add(RENKO);
                typeBox.Items.Add(TICK);
            }

            foreach (string name in Enum.GetNames(typeof (STANDARD_TIMEFRAMES))) {
                var val = (int)Enum.Parse(typeof(STANDARD_TIMEFRAMES), name);

                // Only enum timeframes that pass the divisibility rule are listed. Weekly, Monthly
                // and the Custom entries below are appended without that check.
                if (CanChartBeAdded(val)) {
                    period1Box.Items.Add(name);
                }
            }

            period1Box.Items.Add("Weekly");
            period1Box.Items.Add("Monthly");
            period1Box.Items.Add("Custom timeframe in minutes");
            period1Box.Items.Add("Custom timeframe in hours");
            period1Box.Items.Add("Custom timeframe in days");
			// period1Box must already hold items here, because setting typeBox's index runs
			// typeBox_SelectedIndexChanged, which sets period1Box.SelectedIndex to 0 and would
			// throw on an empty list.
			period1Box.SelectedIndex = 0;
            
			typeBox.SelectedIndex = 0;

            UpdateGrid();
        }


        /// <summary>
        /// The single refresh used after the list changes outside addBtn_Click.
        /// </summary>
        private void UpdateGrid() {
            dataGridView.RowCount = sim.charts.Count;
            dataGridView.Invalidate();
        }


        /// <summary>
        /// For the Custom timeframes, period2Box becomes the multiplier used by addBtn_Click,
        /// capped at 6 days, 24 hours or 1440 minutes (one day). For every other timeframe it is
        /// disabled. Lowering Maximum below the current value clamps that value.
        /// </summary>
        private void period1Box_SelectedIndexChanged(object sender, EventArgs e) {
            var tf = period1Box.SelectedItem.ToString();

            if (tf.StartsWith("Custom") && tf.EndsWith("days")) {
                period2Lbl.Enabled         = true;
                period2Box.Enabled         = true;
                period2Lbl.Text            = "Days:";
                period2Box.Maximum         = 6;
            } else if (tf.StartsWith("Custom") && tf.EndsWith("hours")) {
                period2Lbl.Enabled         = true;
                period2Box.Enabled         = true;
                period2Lbl.Text            = "Hours:";
                period2Box.Maximum         = 24;      
            } else if (tf.StartsWith("Custom") && tf.EndsWith("minutes")) {
                period2Lbl.Enabled         = true;
                period2Box.Enabled         = true;
                period2Lbl.Text            = "Minutes:";
                period2Box.Maximum         = 1440;            
            } else {
                period2Lbl.Enabled         = false;
                period2Box.Enabled         = false;
            }
        }


        /// <summary>
        /// Columns are matched by position from the end, matching the designer order: type, name,
        /// bars, open, delete. Header clicks arrive with row -1 and are ignored by the bounds
        /// check.
        /// </summary>
        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            if (row < 0 || row >= sim.charts.Count) {
                return;
            }

            if (col == dataGridView.ColumnCount-1) { // clicked on the 'x' which means delete
                Chart chart = sim.charts[row];

                // Deleting removes the chart's files, unregisters it if the server is connected,
                // and then drops it from the list, so the grid is refreshed last.
                chart.DeleteFiles();
                
                if (StartingWindow.server.IsConnected()) {
                    StartingWindow.server.Send(new RegChartsMessage(chart, REGISTRATION_MODE.UNREGISTER));
                }
                
                sim.charts.RemoveAt(row);
                
                UpdateGrid();
            } 
            else if (col == dataGridView.ColumnCount-2) { // clicked on the 'open' link
                // Opened modally with the MT4 root window handle from the global settings.
                new OpenChartWindow(sim.charts[row], sim.globalSettings.rootMt4Hwnd, true).ShowDialog(this);
            }     
        }
        

        /// <summary>
        /// Supplies each cell's text from sim.charts by column index. For example, the name column
        /// joins the symbol, a comma and the timeframe text. Every column past index 3 gets the
        /// delete mark "X".
        /// </summary>
        private void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            if (row < 0 || row >= sim.charts.Count) {
                return; 
            }

            Chart chart = sim.charts[row];

            if (col == 0) { // chart type
                e.Value = chart.ToString();
            } 
            else if (col == 1) { // chart name
                e.Value = chart.GetChartSymbol() + "," + chart.TimeframeToString(chart.GetChartPeriod());
            } 
            else if (col == 2) { // number of bars
                e.Value = chart.MaxChartLength.ToString();
            } 
            else if (col == 3) { // 'open' link
                e.Value = "Open";
            } 
            else { // 'x' link
                e.Value = "X";
            }
        }


        private void closeBtn_Click(object sender, EventArgs e) {
            Close();
        }


        /// <summary>
        /// Selection is cleared on every change so no row ever stays highlighted; the grid acts
        /// only as a list with links.
        /// </summary>
        private void dataGridView_SelectionChanged(object sender, EventArgs e) {
            dataGridView.ClearSelection();
        }
    }
}
