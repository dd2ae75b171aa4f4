using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Trading_Simulator.exception;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Trading_Simulator.pipe;
using Trading_Simulator.userActions;
using Chart = Trading_Simulator.model.Chart;

namespace Trading_Simulator
{
    public partial class MainWindow : MyFormBase
    {
        /// <summary>
        /// File-name prefix for chart template files written next to the executable when a saved
        /// simulation is loaded. DeleteTemplateFiles removes every file matching this prefix plus
        /// "*.tpl" on close, so writing and deleting must keep using the same value.
        /// </summary>
        static string TEMPLATE_PREFIX = "forexsimulator_";

        /// <summary>
        /// Measures wall-clock time between timer ticks for pacing. ResetTimeVariables restarts it
        /// on resume, on a speed-mode switch, after a bar step and after a rewind, so none of that
        /// time is turned into ticks.
        /// </summary>
        Stopwatch watch = new Stopwatch();
        /// <summary>
        /// Throttle for UpdateAll in timer_Tick. It is stopped and checked on each tick, and a
        /// refresh happens only once at least 100 ms have built up, so the MT4 round trip is not
        /// made on every 10 ms timer tick.
        /// </summary>
        Stopwatch pipeWatch = new Stopwatch();

        /// <summary>
        /// Simulated clock in milliseconds for real-time mode. It is seeded from the last tick's
        /// time and advanced by elapsed wall time multiplied by the speed multiplier.
        /// </summary>
        long msRealTime;
        /// <summary>
        /// Last stopwatch reading seen by timer_Tick. It is zero right after ResetTimeVariables, so
        /// the first difference is the time since the restart.
        /// </summary>
        long prevMs;
        /// <summary>
        /// Fractional tick count carried between timer ticks in ticks/sec mode. Only whole ticks
        /// are fed, and the remainder stays here.
        /// </summary>
        double ticksAccumulated;

        string programName;

        /// <summary>
        /// Set through PauseByUser: by the pause button, at start-up, when the reader reports a
        /// break, and before a rewind. Only ResumeByUser clears it.
        /// </summary>
        bool pausedByUser = false;
        /// <summary>
        /// Set while a modal dialog or message runs under PauseBySystem. While set, it keeps the
        /// pause button disabled and blocks bar steps and the bankrupt and demo checks.
        /// </summary>
        bool pausedBySystem = false;
        /// <summary>
        /// True when the window was opened for a saved simulation. The first timer tick then runs
        /// HandleLoading.
        /// </summary>
        bool isSimulationLoaded = false;

        /// <summary>
        /// STARTING until the first timer tick, then RUNNING or ENDED. EndSimulation sets ENDED,
        /// and a successful rewind sets RUNNING again.
        /// </summary>
        SIMULATION_STATE simulationState = SIMULATION_STATE.STARTING;
        /// <summary>
        /// Chart id queued by the local Next Bar button or shortcut; -1 means no request.
        /// timer_Tick clears it once it has handled the request.
        /// </summary>
        int chartIdToSkipForward = -1;
        /// <summary>
        /// Chart id queued by the local Prev Bar button or shortcut; -1 means none. timer_Tick
        /// clears it on every path of the step-back branch.
        /// </summary>
        int chartIdToSkipBack = -1;
        List<EconomicEvent> events = new List<EconomicEvent>();
        /// <summary>
        /// Decided once in MainWindow_Load. eventsBtn uses it to show the calendar or to explain
        /// why the calendar cannot be shown.
        /// </summary>
        NEWS_STATE newsState = NEWS_STATE.NEWS_NOT_AVAILABLE;
        /// <summary>
        /// Single optional listener. Its SL, TP and pending modes and prices go into each
        /// RefreshMessage, and it is told the prices MT4 sends back.
        /// </summary>
        RefreshListener refreshListener = null;
        /// <summary>
        /// Latest answer from MT4, replaced on every RefreshCharts. It is null until the first
        /// refresh, which the skip checks and CheckIfAnyChartOpen test for.
        /// </summary>
        RefreshResponse lastRefreshResponse = null;
        Simulation sim;
        TickFileReader reader;
        StartingWindow startingWindow;
        TradeListWindow tradeListWindow;
        CalendarWindow calendarWindow;
        SessionsWindow sessionsWindow;

        //lots values by trade size mode
        decimal[] lastLotsValues = { 0.01m, 10, 1000 };
        /// <summary>
        /// Remembered SL box values per SL type, indexed by slTypeBox.SelectedIndex (0 pips, 1
        /// price). Switching the type brings back the value last used with that type.
        /// </summary>
        decimal[] lastSlValues = { 0, 0 };
        /// <summary>
        /// Remembered TP box values per TP type, indexed by tpTypeBox.SelectedIndex like the SL
        /// array.
        /// </summary>
        decimal[] lastTpValues = { 0, 0 };
        /// <summary>
        /// Remembered pending values, distance first and price second. The 20 matches the pending
        /// box's designer default.
        /// </summary>
        decimal[] lastPendingVal = { 20, 0 };

        /// <summary>
        /// Keeps the reader and the start window for later. The designer enables the timer, so it
        /// is turned off here, and MainWindow_Load turns it back on only after sim is set and the
        /// MT4 handshake is done.
        /// </summary>
        public MainWindow(StartingWindow win, TickFileReader reader, bool loaded)
        {
            this.reader = reader;
            InitializeComponent();
            // Under a high-contrast theme, both save dialogs stay in the older dialog style
            // because AutoUpgradeEnabled is turned off.
            if (SystemInformation.HighContrast) {
                saveSimDialog.AutoUpgradeEnabled = false;
                saveReportDialog.AutoUpgradeEnabled = false;
            }
            this.isSimulationLoaded = loaded;
            this.startingWindow = win;
            timer.Enabled = false;
        }        

        private void MainWindow_Load(object sender, EventArgs e)
        {
            Utils.SetFormAboveMT4Window(this);
            // From here on, sim is the shared Simulation, and it gets a back-reference to this
            // window.
            sim = Simulation.Instance;
            sim.mainWin = this;
            this.ActiveControl = null;
            programName = this.Text;
            // Each selector assignment fires its SelectedIndexChanged handler. The handler sets
            // the box's range and decimals and restores the value remembered for that mode, so
            // these lines run before any saved values are restored.
            lotsBtn.SelectedIndex = 0; //set trade size by fixed lots
            slTypeBox.SelectedIndex = 0; //set sl by pips
            tpTypeBox.SelectedIndex = 0; //set tp by pips
            pendingTypeBox.SelectedIndex = 0; //set pending distance by pips
            accountGroupBox.Text = "Profit/Loss  [ " + sim.settings.accountCurrency + " ]";

            if (!sim.globalSettings.buyButtonFirst)
            {
                //swap positions of Buy and Sell buttons
                Point tmp = this.buyBtn.Location;
                this.buyBtn.Location = this.sellBtn.Location;
                this.sellBtn.Location = tmp;
                // Besides Buy and Sell, the pending buttons are swapped crosswise: Buy Limit
                // trades places with Sell Stop, and Buy Stop with Sell Limit. Each row keeps its
                // pair, and the buys move to the right-hand column.
                tmp = this.buyLmtBtn.Location;
                this.buyLmtBtn.Location = this.sellStopBtn.Location;
                this.sellStopBtn.Location = tmp;
                tmp = this.buyStopBtn.Location;
                this.buyStopBtn.Location = this.sellLmtBtn.Location;
                this.sellLmtBtn.Location = tmp;
            }

            // The three side windows are created up front and kept hidden. Their check boxes only
            // show and hide them.
            tradeListWindow = new TradeListWindow(this);
            tradeListWindow.Hide();

            calendarWindow = new CalendarWindow(this);
            calendarWindow.Hide();

            sessionsWindow = new SessionsWindow(this);
            sessionsWindow.Hide();

            // Calendar events are read from the local file only when ticks were not imported from
            // MT4. A failed read leaves an empty calendar and NEWS_NOT_DOWNLOADED, and
            // MT4-imported data gets an empty calendar with USING_MT4_DATA.
            if (!sim.settings.isImportedFromMT4)
            {
                try
                {
                    events = CloudDownloader.LoadEventsFromFile(true);
                    calendarWindow.SetEvents(events);
                    newsState = NEWS_STATE.NEWS_AVAILABLE;                    
                }
                catch
                {
                    calendarWindow.SetEvents(new List<EconomicEvent>());
                    newsState = NEWS_STATE.NEWS_NOT_DOWNLOADED;
                }
            }
            else
            {
                calendarWindow.SetEvents(new List<EconomicEvent>());
                newsState = NEWS_STATE.USING_MT4_DATA;
            }
            
            //synchronize with c++ indicators
            StartingWindow.server.Send(new SettingsMessage(newsState == NEWS_STATE.NEWS_AVAILABLE));
            // The settings message is answered by a blocking receive. The answer supplies the MT4
            // root window handle and the history and templates folders, which later code reads
            // from globalSettings.
            SettingsResponse response = new SettingsResponse(StartingWindow.server);
            response.Receive();
            sim.globalSettings.rootMt4Hwnd = response.rootHwnd;            
            sim.globalSettings.historyPath = response.historyPath;
            sim.globalSettings.templatesPath = response.templatesPath;

            // The simulation starts paused by the user. The first timer tick moves the state out
            // of STARTING.
            simulationState = SIMULATION_STATE.STARTING;
            PauseByUser();
            ShowCurrentState();
            UpdateSpeedLabel();
            UpdateChartsList();
            UpdateAll(false);            
            timer.Enabled = true;
        }
        
        /// <summary>
        /// Restores a saved session. It is called once from the first timer tick with the timer
        /// stopped, because it shows modal windows.
        /// </summary>
        void HandleLoading()
        {
            LoadUserSettings();
            calendarWindow.LoadUserSettings();
            tradeListWindow.LoadUserSettings();
            
            // Template files, chart preparation and chart windows are handled only when the saved
            // session has charts. Order marking and settings cleanup below run either way.
            if (sim.charts.Count > 0)
            {
                string dir = Utils.GetExecutableDirectory();
                List<int> loadedChartIds = new List<int>();
                //make template files from blobs                
                if (sim.settings.savedChartTemplates != null && sim.settings.savedChartIds != null)
                {
                    // Each saved template blob is gzip-decompressed to TEMPLATE_PREFIX + i +
                    // ".tpl", where i is the position in the saved lists, so savedChartTemplates
                    // is read in step with savedChartIds. Only ids whose file was written go into
                    // loadedChartIds; a failure is logged and that chart is left out of the list.
                    for (int i = 0; i < sim.settings.savedChartIds.Count; i++) {
                        string tplFile = TEMPLATE_PREFIX + i.ToString() + ".tpl";
                        string templatePath = Path.Combine(dir, tplFile);
                        try
                        {
                            using (var ms = new MemoryStream(sim.settings.savedChartTemplates[i], false))
                            {
                                using (var gzip = new GZipStream(ms, CompressionMode.Decompress))
                                {
                                    using (MemoryStream output = new MemoryStream()) {
                                        gzip.CopyTo(output);
                                        File.WriteAllBytes(templatePath, output.ToArray());
                                        loadedChartIds.Add(sim.settings.savedChartIds[i]);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Utils.AddLog("Error creating template file " + templatePath + " \n" + ex.ToString());
                        }
                    }
                }

                // The loading dialog brings sim.charts up to the saved point. If it does not
                // succeed, all charts are dropped and no chart windows are opened.
                LoadingWindow win = new LoadingWindow("Loading... ", sim.charts);
                win.ShowDialog(this);//preparation is performed here, so simulation resumes from where it was saved
                if (win.Success)
                {
                    //open charts
                    if (sim.settings.savedChartTemplates != null && sim.settings.savedChartIds != null)
                    {
                        // Each saved chart gets up to three tries at opening a window. The third
                        // try is created with isLastAttempt true, and the loop stops at the first
                        // success.
                        for (int i = 0; i < sim.settings.savedChartIds.Count; i++)
                        {
                            //3 attempts
                            for (int attempts = 0; attempts < 3; attempts++) {
                                bool isLastAttempt = attempts == 2;
                                OpenChartWindow openChartWin = new OpenChartWindow(sim.FindChart(sim.settings.savedChartIds[i]), sim.globalSettings.rootMt4Hwnd, isLastAttempt);
                                openChartWin.ShowDialog(this);
                                if (openChartWin.Success) break;
                            }     
                        }
                    }
                    // MT4 is told which chart ids have template files, then asked to redraw.
                    StartingWindow.server.Send(new LoadMessage(loadedChartIds));
                    StartingWindow.server.Send(new RedrawMessage());
                }
                else
                {
                    sim.charts.Clear();
                }
            }
            // Marking every order makes the next UpdateAll send all open and pending orders to MT4
            // and fully rebuild the trade list.
            sim.MarkAllOrdersForUpdate();//mark open orders and placed ones to update
            // Settings used only for save and load are dropped once loading is done.
            sim.settings.ClearSaveLoadOnlySettings();
        }

        /// <summary>
        /// Restores panel state saved by SaveUserSettings under the same keys, and a missing key
        /// leaves the current value. For lots, SL, TP and pending, the selector is set first
        /// because its handler picks the range and the remembered value. The per-mode memories come
        /// next, and the box value is set last so the box shows exactly what was saved.
        /// </summary>
        void LoadUserSettings()
        {
            if (sim.settings.AppDecimalSettingExists("lotsBtn"))
            {
                lotsBtn.SelectedIndex = (int)sim.settings.GetAppDecimalSetting("lotsBtn");
            }
            if (sim.settings.AppDecimalSettingExists("lastLotsVal0"))
            {
                lastLotsValues[0] = sim.settings.GetAppDecimalSetting("lastLotsVal0");
            }
            if (sim.settings.AppDecimalSettingExists("lastLotsVal1"))
            {
                lastLotsValues[1] = sim.settings.GetAppDecimalSetting("lastLotsVal1");
            }
            if (sim.settings.AppDecimalSettingExists("lastLotsVal2"))
            {
                lastLotsValues[2] = sim.settings.GetAppDecimalSetting("lastLotsVal2");
            }
            if (sim.settings.AppDecimalSettingExists("lotsBox"))
            {
                // Values written into a NumericUpDown go through the overload that also receives
                // the control's Minimum and Maximum.
                lotsBox.Value = sim.settings.GetAppDecimalSetting("lotsBox", lotsBox.Minimum, lotsBox.Maximum);
            }

            //sl
            if (sim.settings.AppDecimalSettingExists("slTypeBox"))
            {
                slTypeBox.SelectedIndex = (int)sim.settings.GetAppDecimalSetting("slTypeBox");
            }
            if (sim.settings.AppDecimalSettingExists("lastSlVal0"))
            {
                lastSlValues[0] = sim.settings.GetAppDecimalSetting("lastSlVal0");
            }
            if (sim.settings.AppDecimalSettingExists("lastSlVal1"))
            {
                lastSlValues[1] = sim.settings.GetAppDecimalSetting("lastSlVal1");
            }
            if (sim.settings.AppDecimalSettingExists("slBox"))
            {
                slBox.Value = sim.settings.GetAppDecimalSetting("slBox", slBox.Minimum, slBox.Maximum);
            }

            //tp
            if (sim.settings.AppDecimalSettingExists("tpTypeBox"))
            {
                tpTypeBox.SelectedIndex = (int)sim.settings.GetAppDecimalSetting("tpTypeBox");
            }
            if (sim.settings.AppDecimalSettingExists("lastTpVal0"))
            {
                lastTpValues[0] = sim.settings.GetAppDecimalSetting("lastTpVal0");
            }
            if (sim.settings.AppDecimalSettingExists("lastTpVal1"))
            {
                lastTpValues[1] = sim.settings.GetAppDecimalSetting("lastTpVal1");
            }
            if (sim.settings.AppDecimalSettingExists("tpBox"))
            {
                tpBox.Value = sim.settings.GetAppDecimalSetting("tpBox", tpBox.Minimum, tpBox.Maximum);
            }

            //pending orders distance
            if (sim.settings.AppDecimalSettingExists("pendingTypeBox"))
            {
                pendingTypeBox.SelectedIndex = (int)sim.settings.GetAppDecimalSetting("pendingTypeBox");
            }
            if (sim.settings.AppDecimalSettingExists("lastPendingVal0"))
            {
                lastPendingVal[0] = sim.settings.GetAppDecimalSetting("lastPendingVal0");
            }
            if (sim.settings.AppDecimalSettingExists("lastPendingVal1"))
            {
                lastPendingVal[1] = sim.settings.GetAppDecimalSetting("lastPendingVal1");
            }
            if (sim.settings.AppDecimalSettingExists("distanceBox"))
            {
                pendingBox.Value = sim.settings.GetAppDecimalSetting("distanceBox", pendingBox.Minimum, pendingBox.Maximum);
            }

            if (sim.settings.AppDecimalSettingExists("visualModeBtn"))
            {
                visualModeBtn.Checked = sim.settings.GetAppDecimalSetting("visualModeBtn") == 1;
            }            
            // Called directly because visualModeBtn_CheckedChanged does nothing while the state is
            // still STARTING, which it is during loading. Without this call, the SL, TP and
            // pending controls would not match the restored check box.
            VisualModeChanged();//apply change to gui elements            
            if (sim.settings.AppDecimalSettingExists("speedMode"))
            {
                int speedValue = (int)sim.settings.GetAppDecimalSetting("speedMode");
                // A stored 0 selects ticks/sec and a 1 selects real-time, matching what
                // SaveUserSettings writes.
                ticksPerSecRadio.Checked = speedValue == 0;
                realTimeRadio.Checked = speedValue == 1;
            }            
            if (sim.settings.AppDecimalSettingExists("nextBarMode"))
            {
                int speedValue = (int)sim.settings.GetAppDecimalSetting("nextBarMode");
                barStartRadio.Checked = speedValue == 0;
                barEndRadio.Checked = speedValue == 1;
            }            
            if (sim.settings.AppDecimalSettingExists("speedSlider"))
            {
                speedSlider.Value = (int)sim.settings.GetAppDecimalSetting("speedSlider", speedSlider.Minimum, speedSlider.Maximum);
                UpdateSpeedLabel();
            }
            // The saved chart index is used only if the current chart list has enough entries.
            if (sim.settings.AppDecimalSettingExists("chartBox") && chartBox.Items.Count > (int)sim.settings.GetAppDecimalSetting("chartBox"))
            {
                chartBox.SelectedIndex = (int)sim.settings.GetAppDecimalSetting("chartBox");
            }
            if (sim.settings.AppDecimalSettingExists("showHistory"))
            {
                showHistoryBox.Checked = sim.settings.GetAppDecimalSetting("showHistory") == 1;
            }
            if (sim.settings.AppStringSettingExists("comment"))
            {
                commentLink.Text = sim.settings.GetAppStringSetting("comment");
            }
            if (sim.settings.AppStringSettingExists("be"))
            {
                beLink.Text = sim.settings.GetAppStringSetting("be");
            }
            if (sim.settings.AppStringSettingExists("ts"))
            {
                tsLink.Text = sim.settings.GetAppStringSetting("ts");
            }
            // These four values are static defaults of the visual order windows, so every window
            // of those types shares them.
            if (sim.settings.AppDecimalSettingExists("defVisualSlTpDist"))
            {
                DefaultSlTpWindow.DEFAULT_SL_TP_DIST_PIPS = (int)sim.settings.GetAppDecimalSetting("defVisualSlTpDist");
            }
            if (sim.settings.AppDecimalSettingExists("defVisualApDist"))
            {
                DefaultSlTpWindow.DEFAULT_PENDING_DIST_PIPS = (int)sim.settings.GetAppDecimalSetting("defVisualApDist");
            }
            if (sim.settings.AppDecimalSettingExists("defVisualSlChecked"))
            {
                VisualOrderWindow.DEFAULT_SL_CHECKED = sim.settings.GetAppDecimalSetting("defVisualSlChecked") == 1;
            }
            if (sim.settings.AppDecimalSettingExists("defVisualTpChecked"))
            {
                VisualOrderWindow.DEFAULT_TP_CHECKED = sim.settings.GetAppDecimalSetting("defVisualTpChecked") == 1;
            }
        }

        /// <summary>
        /// Gathers this window's settings and those of the calendar and trade list windows into
        /// sim.settings.
        /// </summary>
        public void SaveAllUserSettings()
        {
            SaveUserSettings();
            calendarWindow.SaveUserSettings();
            tradeListWindow.SaveUserSettings();
        }

        /// <summary>
        /// Writes every panel value under the keys LoadUserSettings reads. Booleans and radio
        /// choices are stored as 0/1 decimals, and the link texts as strings, including the
        /// placeholder "Set".
        /// </summary>
        void SaveUserSettings()
        {
            sim.settings.AddAppDecimalSetting("lotsBtn", lotsBtn.SelectedIndex);
            sim.settings.AddAppDecimalSetting("lastLotsVal0", lastLotsValues[0]);
            sim.settings.AddAppDecimalSetting("lastLotsVal1", lastLotsValues[1]);
            sim.settings.AddAppDecimalSetting("lastLotsVal2", lastLotsValues[2]);
            sim.settings.AddAppDecimalSetting("lotsBox", lotsBox.Value);
            sim.settings.AddAppDecimalSetting("slTypeBox", slTypeBox.SelectedIndex);
            sim.settings.AddAppDecimalSetting("lastSlVal0", lastSlValues[0]);
            sim.settings.AddAppDecimalSetting("lastSlVal1", lastSlValues[1]);
            sim.settings.AddAppDecimalSetting("slBox", slBox.Value);
            sim.settings.AddAppDecimalSetting("tpTypeBox", tpTypeBox.SelectedIndex);
            sim.settings.AddAppDecimalSetting("lastTpVal0", lastTpValues[0]);
            sim.settings.AddAppDecimalSetting("lastTpVal1", lastTpValues[1]);
            sim.settings.AddAppDecimalSetting("tpBox", tpBox.Value);
            sim.settings.AddAppDecimalSetting("pendingTypeBox", pendingTypeBox.SelectedIndex);
            sim.settings.AddAppDecimalSetting("lastPendingVal0", lastPendingVal[0]);
            sim.settings.AddAppDecimalSetting("lastPendingVal1", lastPendingVal[1]);
            sim.settings.AddAppDecimalSetting("distanceBox", pendingBox.Value);
            sim.settings.AddAppDecimalSetting("visualModeBtn", visualModeBtn.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("speedMode", ticksPerSecRadio.Checked ? 0 : 1);
            sim.settings.AddAppDecimalSetting("nextBarMode", barStartRadio.Checked ? 0 : 1);
            sim.settings.AddAppDecimalSetting("speedSlider", speedSlider.Value);
            sim.settings.AddAppDecimalSetting("chartBox", chartBox.SelectedIndex);
            sim.settings.AddAppDecimalSetting("showHistory", showHistoryBox.Checked ? 1 : 0);
            sim.settings.AddAppStringSetting("comment", commentLink.Text);
            sim.settings.AddAppStringSetting("be", beLink.Text);
            sim.settings.AddAppStringSetting("ts", tsLink.Text);
            sim.settings.AddAppDecimalSetting("defVisualSlTpDist", DefaultSlTpWindow.DEFAULT_SL_TP_DIST_PIPS);
            sim.settings.AddAppDecimalSetting("defVisualApDist", DefaultSlTpWindow.DEFAULT_PENDING_DIST_PIPS);
            sim.settings.AddAppDecimalSetting("defVisualSlChecked", VisualOrderWindow.DEFAULT_SL_CHECKED ? 1 : 0);
            sim.settings.AddAppDecimalSetting("defVisualTpChecked", VisualOrderWindow.DEFAULT_TP_CHECKED ? 1 : 0);
        }

        /// <summary>
        /// Builds the window title from the state. Either pause flag shows Paused, and demo builds
        /// get an extra suffix.
        /// </summary>
        void ShowCurrentState()
        {
            string text = "";
            string demo = sim.globalSettings.isDemo ? " / [DEMO]" : "";
            switch (this.simulationState)
            {
                case SIMULATION_STATE.STARTING:
                    text = "Starting...";
                    break;
                case SIMULATION_STATE.RUNNING:
                    if (pausedBySystem || pausedByUser)
                    {
                        text = "Paused / " + sim.settings.symbol + " / Account: " + sim.settings.accountCurrency;
                    }
                    else
                    {
                        text = "Running / " + sim.settings.symbol + " / Account: " + sim.settings.accountCurrency;
                    }
                    break;
                case SIMULATION_STATE.ENDED:
                    text = "End of simulation";
                    break;                                        
            }
            this.Text = text + demo;
        }
                
        /// <summary>
        /// Maps the slider position to a speed multiplier as 1.4 to the power of the position,
        /// rounded. Position 1 gives 1, position 10 gives 29 (1.4^10 ≈ 28.9), and the top position
        /// 44 gives about 2.7 million.
        /// </summary>
        int CurrentSpeedSliderPowValue()
        {            
            return (int)Math.Round(Math.Pow(1.4, speedSlider.Value));            
        }

        /// <summary>
        /// Runs on every timer tick. It settles the start-up state, feeds ticks when not paused and
        /// no bar step is pending, performs one bar step forward or back, throttles refreshes, and
        /// checks for bankruptcy or demo expiry. Nothing happens without sim or while the MT4 pipe
        /// is disconnected.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (sim == null || !StartingWindow.server.IsConnected()) return;

            if (simulationState == SIMULATION_STATE.STARTING)
            {
                // The timer is stopped around HandleLoading because its modal dialogs keep pumping
                // messages. Otherwise further ticks would run this handler again in the middle of
                // loading.
                if (isSimulationLoaded)
                {
                    StopTimer();
                    HandleLoading();//loads preferences for all windows, charts are also prepared here                    
                    StartTimer();
                }

                if (sim.settings.isSimulationEnded)
                {
                    simulationState = SIMULATION_STATE.ENDED;
                }
                else
                {
                    simulationState = SIMULATION_STATE.RUNNING;
                }
                ShowCurrentState();
                // A fresh simulation opens the chart selection dialog once. A loaded one reopens
                // its saved charts in HandleLoading instead.
                if (!isSimulationLoaded && simulationState == SIMULATION_STATE.RUNNING)
                {
                    OpenChartsSelectionWindow();
                }
            }

            // Bar-step requests are read before feeding, so a pending step replaces normal feeding
            // on this tick.
            bool skipForward = ShouldSkipToNextBar();
            bool skipBack = ShouldSkipToPrevBar();

            if (!IsPaused() && !skipForward && !skipBack && simulationState == SIMULATION_STATE.RUNNING)
            {
                int ticksPerIteration = this.CurrentSpeedSliderPowValue();
                long ms = watch.ElapsedMilliseconds;
                long dif = ms - prevMs;
                prevMs = ms;

                if (ticksPerSecRadio.Checked)
                {
                    // The multiplier is the target number of ticks per second. With 29 and 10 ms
                    // since the last tick, 0.29 is added; after four such ticks the total is 1.16,
                    // one tick is fed, and 0.16 is carried over.
                    ticksAccumulated += 0.001 * dif * ticksPerIteration;

                    if (ticksAccumulated >= 1)
                    {
                        double ticksRequested = Math.Floor(ticksAccumulated);
                        bool willBreak = false;
                        int willBreakAtTime = 0;
                        // FeedNTicks returns false at the end of the data. It reports through
                        // willBreak and willBreakAtTime when it hit a break while feeding.
                        bool isNotEof = reader.FeedNTicks((int)ticksRequested, ref willBreak, ref willBreakAtTime);
                        if (!isNotEof)
                        {
                            EndSimulation(sim.account.IsBankrupt() ? END_SIM_REASON.BANKRUPT : END_SIM_REASON.NO_MORE_TICKS);
                        }
                        else if (willBreak)
                        {
                            // On a break, the reported value is taken off the accumulator and the
                            // simulation is left paused by the user.
                            ticksAccumulated -= willBreakAtTime;
                            PauseByUser();
                        }
                        else
                        {
                            ticksAccumulated -= ticksRequested;
                        }
                    }
                }
                else
                {
                    // Wall milliseconds are scaled by the multiplier, so x29 with 10 ms elapsed
                    // advances the simulated clock by 290 ms. Ticks are then fed up to the whole
                    // second msRealTime / 1000.
                    msRealTime += ticksPerIteration * dif;
                    bool willBreak = false;
                    int willBreakAtTime = 0;
                    bool isNotEof = reader.FeedInRealTime((int)(msRealTime / 1000), ref willBreak, ref willBreakAtTime);
                    if (!isNotEof)
                    {
                        EndSimulation(sim.account.IsBankrupt() ? END_SIM_REASON.BANKRUPT : END_SIM_REASON.NO_MORE_TICKS);
                    }
                    else if (willBreak)
                    {
                        // After a break, the simulated clock is set to the reported second in
                        // milliseconds, so resuming continues from there.
                        msRealTime = willBreakAtTime * 1000L;
                        PauseByUser();
                    }
                }
                
            }

            // A step forward runs even while the user has paused, but not while a dialog holds a
            // system pause. The chart id comes from the local button if one is queued, otherwise
            // from MT4's last response.
            if (skipForward && !pausedBySystem && simulationState == SIMULATION_STATE.RUNNING)
            {                
                int chartId = chartIdToSkipForward >= 0 ? chartIdToSkipForward : lastRefreshResponse.skipBarForwardOnThisChartId;//an action can be triggered from MT4, or local gui
                Chart skipChart = sim.FindChart(chartId);
                bool isNotEof;
                // Bar End mode uses the close-price feed for one candle of that chart, and Bar
                // Start mode the open-price feed.
                if (sim.globalSettings.nextBarMovesToClosePrice)
                {
                    isNotEof = reader.FeedOneCandleInClosePriceMode(skipChart);
                }
                else
                {
                    isNotEof = reader.FeedOneCandleInOpenPriceMode(skipChart);
                }
                if (!isNotEof)
                {
                    EndSimulation(sim.account.IsBankrupt() ? END_SIM_REASON.BANKRUPT : END_SIM_REASON.NO_MORE_TICKS);
                }
                // Both request sources are cleared so the step happens only once. The time
                // variables are reset so the step is not followed by a burst of ticks for the time
                // it took.
                lastRefreshResponse.skipBarForwardOnThisChartId = -1;
                chartIdToSkipForward = -1;
                ResetTimeVariables();
                UpdateAll(false);                    
            }
            else if (skipBack && !pausedBySystem && (simulationState == SIMULATION_STATE.RUNNING || 
                simulationState == SIMULATION_STATE.ENDED && !sim.globalSettings.isDemo))
            {
                // Stepping back is also allowed after the end in non-demo builds, and a successful
                // rewind reopens the simulation.
                if (sim.settings.CapableOfRewinding)
                {
                    PauseByUser();
                    int chartId = chartIdToSkipBack >= 0 ? chartIdToSkipBack : lastRefreshResponse.skipBarBackOnThisChartId;//an action can be triggered from MT4, or local gui
                    Candle candle = sim.FindChart(chartId).GetCandleToStepBack();
                    if (candle != null)
                    {
                        // The target is the candle's last tick in Bar End mode or its first tick
                        // in Bar Start mode. Each is a time in seconds plus the tick's index
                        // within that second, and the day index is the time divided by
                        // DAY_SECONDS.
                        int targetTime = sim.globalSettings.nextBarMovesToClosePrice ? candle.lastTickTime : candle.firstTickTime;
                        int targetTickInSecond = sim.globalSettings.nextBarMovesToClosePrice ? candle.lastTickInSecond : candle.firstTickInSecond;
                        int targetDay = targetTime / Utils.DAY_SECONDS;

                        // The rewind goes back to the start of the target day and replays. The
                        // simulation returns to before the target time and hands back the user
                        // actions to redo, every chart goes back to that day, the reader seeks to
                        // the day start, and ticks are fed up to the exact target tick together
                        // with those actions.
                        var userActionsToRedo = sim.RewindToDayBeforeTargetTime(targetTime);
                        foreach (Chart chart in sim.charts)
                        {
                            chart.RewindToDay(targetDay);
                        }
                        reader.MoveToDayStart(targetDay);
                        reader.FeedAfterRewinding(targetTime, targetTickInSecond, userActionsToRedo);

                        simulationState = SIMULATION_STATE.RUNNING;
                        sim.settings.isSimulationEnded = false;
                        ResetTimeVariables();
                        sim.MarkAllOrdersForUpdate();
                        // Every order is marked and UpdateAll is told it is rewinding, so MT4 gets
                        // a redraw and the full order list.
                        UpdateAll(true);
                    }
                }
                else
                {
                    // Without rewinding support the request is dropped. The user is told whether
                    // rewinding was turned off for this simulation or is not supported by it.
                    lastRefreshResponse.skipBarBackOnThisChartId = -1;
                    chartIdToSkipBack = -1;
                    if (!sim.settings.rewindingEnabled)
                    {
                        ShowPausedMessage("Rewinding is disabled for this simulation.");
                    }
                    else
                    {
                        ShowPausedMessage("Rewinding is not supported for this simulation. \nIt is only available for simulations which were started on Forex Simulator v.1.6 or later.");
                    }                        
                }                    
                // The requests are cleared on every path, including when GetCandleToStepBack finds
                // no earlier candle.
                lastRefreshResponse.skipBarBackOnThisChartId = -1;
                chartIdToSkipBack = -1;
            }
            else if (simulationState == SIMULATION_STATE.RUNNING)
            {
                // Throttled refresh while running, paused or not. A paused simulation keeps
                // receiving MT4 requests, such as bar steps, only through this refresh.
                pipeWatch.Stop();
                if (pipeWatch.ElapsedMilliseconds >= 100)
                {
                    UpdateAll(false);  
                    pipeWatch.Restart();
                }
                else
                {
                    pipeWatch.Start();
                }
            }

            // Checked on every tick outside ENDED and outside a system pause. EndSimulation
            // switches the state to ENDED.
            if (simulationState != SIMULATION_STATE.ENDED && !pausedBySystem)
            {
                //check if bankrupt
                if (sim.account.IsBankrupt())
                {
                    EndSimulation(END_SIM_REASON.BANKRUPT);
                }
                //check if demo has expired
                if (sim.HasDemoExpired())
                {
                    EndSimulation(END_SIM_REASON.DEMO_EXPIRED);
                }
            }

            // After the end, refreshes continue at the same rate, so MT4 requests such as stepping
            // back a bar still arrive.
            if (simulationState == SIMULATION_STATE.ENDED)
            {
                pipeWatch.Stop();
                if (pipeWatch.ElapsedMilliseconds >= 100)
                {
                    UpdateAll(false);
                    pipeWatch.Restart();
                }
                else
                {
                    pipeWatch.Start();
                }
            }            
        }
        
        /// <summary>
        /// Ends the run. It sets ENDED both here and in the saved settings, closes every market
        /// order and deletes every pending order with end-of-simulation operation types, refreshes,
        /// and then shows the reason in a blocking message box.
        /// </summary>
        void EndSimulation(END_SIM_REASON reason)
        {
            string endingReasonMessage = "";
            switch (reason)
            {
                case END_SIM_REASON.BANKRUPT:
                    endingReasonMessage = "You are bankrupt! \nSimulation will end now.";
                    break;
                case END_SIM_REASON.DEMO_EXPIRED:
                    endingReasonMessage = "You have reached the limit of trades for demo version! \nPlease buy full version.";
                    break;
                case END_SIM_REASON.NO_MORE_TICKS:
                    endingReasonMessage = "End of simulation.";
                    break;
                default:
                    endingReasonMessage = "End of simulation.";
                    break;
            }
            this.simulationState = SIMULATION_STATE.ENDED;
            sim.settings.isSimulationEnded = true;
            sim.CloseAllMarketOrders(OperationType.CLOSE_AT_END);
            sim.DeleteAllPendingOrders(OperationType.DEL_AT_END);
            ShowCurrentState();
            UpdateAll(false);
            MessageBox.Show(endingReasonMessage);
        }

        bool IsPaused()
        {
            return this.pausedBySystem || this.pausedByUser;
        }

        /// <summary>
        /// True when MT4's last response names a chart to step forward, or the local button queued
        /// one. By operator precedence the test reads as (response present and its id ≥ 0) or local
        /// id ≥ 0.
        /// </summary>
        bool ShouldSkipToNextBar()
        {
            return lastRefreshResponse != null && lastRefreshResponse.skipBarForwardOnThisChartId >= 0 || chartIdToSkipForward >= 0;
        }

        /// <summary>
        /// Same test as ShouldSkipToNextBar, for stepping back.
        /// </summary>
        bool ShouldSkipToPrevBar()
        {
            return lastRefreshResponse != null && lastRefreshResponse.skipBarBackOnThisChartId >= 0 || chartIdToSkipBack >= 0;
        }

        /// <summary>
        /// Does nothing until the first tick exists. ordersAffected is taken before anything runs,
        /// and ordersToUpdate is cleared only at the end, after RefreshCharts has sent the orders
        /// to MT4 and the trade list has been told whether to rebuild.
        /// </summary>
        public void UpdateAll(bool rewinding = false)
        {
            if (sim.LastTick.IsNull()) return;
            bool ordersAffected = rewinding || sim.ordersToUpdate.Count > 0;
            this.RefreshCharts(rewinding);
            UpdateMainWindow();            
            UpdateTradeListWindow(ordersAffected);
            UpdateCalendarWindow(rewinding);
            UpdateSessionsWindow();
            sim.ordersToUpdate.Clear();
        }

        /// <summary>
        /// Setting Checked fires showTradesListBtn_CheckedChanged, which shows or hides the trade
        /// list.
        /// </summary>
        public void SetTradeListCheckBox(bool state)
        {
            showTradesListBtn.Checked = state;
        }

        /// <summary>
        /// Setting Checked fires eventsBtn_CheckedChanged, including its availability checks.
        /// </summary>
        public void SetEventsCheckBox(bool state)
        {
            eventsBtn.Checked = state;
        }

        /// <summary>
        /// Setting Checked fires sessionsBtn_CheckedChanged, which refuses the view for
        /// MT4-imported data.
        /// </summary>
        public void SetSessionsCheckBox(bool state)
        {
            sessionsBtn.Checked = state;
        }

        /// <summary>
        /// Writes chart data through sim.WriteChartsToHst, then talks to MT4 in a fixed order: an
        /// optional redraw, the changed orders as a copied list, and the refresh message. A
        /// blocking receive of the response follows, and that response replaces
        /// lastRefreshResponse.
        /// </summary>
        void RefreshCharts(bool rewinding = false)
        {
            if (sim == null || !StartingWindow.server.IsConnected()) return;
            sim.WriteChartsToHst();
            if (rewinding) {
                StartingWindow.server.Send(new RedrawMessage());
            }
            if (sim.ordersToUpdate.Count > 0)
            {
                StartingWindow.server.Send(new UpdateOrdersMessage(sim.ordersToUpdate.ToList(), rewinding));                
            }
            StartingWindow.server.Send(BuildRefreshMessage());
            lastRefreshResponse = new RefreshResponse(StartingWindow.server);
            lastRefreshResponse.Receive();
            //notify
            if (refreshListener != null)
            {
                // The listener gets the apPrice, slPrice and tpPrice MT4 returned in this
                // response.
                refreshListener.NotifyUpdate(lastRefreshResponse.apPrice, lastRefreshResponse.slPrice, lastRefreshResponse.tpPrice);
            }
        }
        
        /// <summary>
        /// Without a listener, all three visual modes are NONE and the prices are 0. With one, its
        /// modes and prices are sent along with the history flag.
        /// </summary>
        RefreshMessage BuildRefreshMessage()
        {
            bool showHistory = showHistoryBox.Checked;
            if (refreshListener == null)
            {
                return new RefreshMessage(showHistory, VISUAL_MODE.NONE, VISUAL_MODE.NONE, VISUAL_MODE.NONE, 0, 0, 0);
            }
            return new RefreshMessage(showHistory, refreshListener.slMode, refreshListener.tpMode, refreshListener.apMode, refreshListener.slPrice, refreshListener.tpPrice, refreshListener.apPrice);
        }
        
        /// <summary>
        /// Fills the prices, spread, time and account figures from the last tick. The title is
        /// refreshed even when there is no tick.
        /// </summary>
        void UpdateMainWindow()
        {
            if (sim == null) return;
            Tick tick = sim.LastTick;
            if (!tick.IsNull())
            {
                this.buyBtn.Text = "Buy @ " + Utils.PriceAsString(tick.Ask);
                this.sellBtn.Text = "Sell @ " + Utils.PriceAsString(tick.Bid);
                this.spreadLbl.Text = "Spread: " + sim.SpreadStr + " pips";
                this.timeLbl.Text = Utils.FromUnixTime(tick.Time).ToString("ddd, dd/MM/yyyy  HH:mm:ss", sim.globalSettings.cultureInfo);
                //account
                this.balanceLbl.Text = Utils.MoneyToStr(sim.account.balance);
                this.equityLbl.Text = Utils.MoneyToStr(sim.account.equity);
                // The margin ratio is appended only when used margin is at least 0.001. Free
                // margin turns red on a margin warning.
                this.freeMarginLbl.Text = Utils.MoneyToStr(sim.account.freeMargin) + (sim.account.usedMargin < 0.001 ? "" : "  (" + sim.account.MarginRatioStr + ")");
                this.freeMarginLbl.ForeColor = sim.account.IsMarginWarning() ? Color.Red : Color.Black;                
                this.floatingPlLbl.Text = Utils.MoneyToStr(sim.account.profit);
                this.floatingPlLbl.ForeColor = sim.account.profit >= 0 ? Color.Green : Color.Red;
                // Realized P/L is balance minus starting balance, and total P/L is equity minus
                // starting balance, both rounded to two decimals. With a 10,000 start, a 10,120
                // balance and 10,250 equity, realized is 120.00 and total is 250.00.
                double realized = Math.Round(sim.account.balance - sim.settings.startingBalance, 2);
                this.realizedPlLbl.Text = Utils.MoneyToStr(realized);
                this.realizedPlLbl.ForeColor = realized >= 0 ? Color.Green : Color.Red;
                double total = Math.Round(sim.account.equity - sim.settings.startingBalance, 2);
                this.totalPlLbl.Text = Utils.MoneyToStr(total);
                this.totalPlLbl.ForeColor = total >= 0 ? Color.Green : Color.Red;
                // Percent change of equity over the starting balance: the example above gives
                // 2.50, shown with a plus sign because a sign is added only above zero.
                double totalPercents = Math.Round((sim.account.equity - sim.settings.startingBalance) / sim.settings.startingBalance * 100, 2);
                this.bottomEquityLbl.Text = Utils.MoneyToStr(sim.account.equity) + "   (" + (totalPercents > 0 ? "+" : "") + Utils.MoneyToStr(totalPercents) + "%)";
                this.bottomEquityLbl.ForeColor = Math.Round(sim.account.equity - sim.settings.startingBalance, 2) >= 0 ? Color.Green : Color.Red;
                this.bottomPlLbl.Text = Utils.MoneyToStr(sim.account.profit);
                this.bottomPlLbl.ForeColor = sim.account.profit >= 0 ? Color.Green : Color.Red;
            
            }
            ShowCurrentState();
        }

        /// <summary>
        /// Skipped while the trade list is hidden. needUpdateAll asks for a full rebuild when
        /// orders changed or after a rewind.
        /// </summary>
        void UpdateTradeListWindow(bool needUpdateAll)
        {
            if (tradeListWindow != null && tradeListWindow.Visible)
            {                
                tradeListWindow.UpdateAll(needUpdateAll, false);                
            }
        }
        
        /// <summary>
        /// The calendar receives every new tick even while hidden, together with the rewind flag.
        /// </summary>
        void UpdateCalendarWindow(bool rewinding = false)
        {
            if (calendarWindow != null)
            {
                if (!sim.LastTick.IsNull())
                {
                    calendarWindow.UpdateWithNewTick(sim.LastTick, rewinding);
                }
            }
        }

        void UpdateSessionsWindow()
        {
            if (sessionsWindow != null)
            {
                if (!sim.LastTick.IsNull())
                {
                    sessionsWindow.UpdateWithNewTick(sim.LastTick);
                }
            }
        }

        /// <summary>
        /// Orders and forward bar steps need a RUNNING simulation with a tick. Pausing does not
        /// block them.
        /// </summary>
        public bool UserActionsAllowed()
        {
            if (simulationState == SIMULATION_STATE.RUNNING)
            {
                return !sim.LastTick.IsNull();
            }
            return false;
        }

        /// <summary>
        /// Turns the SL box into an integer price in points, and 0 in the box means no SL and
        /// returns 0. In pips mode the distance goes against the trade: base 110000, 20 pips and
        /// pipSizePts 10 give 109800 for a long and 110200 for a short. In price mode the box holds
        /// the absolute price, converted by Utils.PriceToInt regardless of direction.
        /// </summary>
        int GetSL(int basePrice, bool isLong)
        {
            if (slBox.Value == 0) return 0;//none
            if (slTypeBox.SelectedIndex == 0)//as pips
            {
                return basePrice + (isLong ? -1 : 1) * (int)slBox.Value * sim.settings.pipSizePts;
            }
            else//as price
            {                
                return Utils.PriceToInt(slBox.Value);
            }
        }

        /// <summary>
        /// Same as GetSL with the sign flipped, because the TP lies in the trade's favour: the long
        /// example gives 110200.
        /// </summary>
        int GetTP(int basePrice, bool isLong)
        {
            if (tpBox.Value == 0) return 0;//none
            if (tpTypeBox.SelectedIndex == 0)//as pips
            {
                return basePrice + (isLong ? 1 : -1) * (int)tpBox.Value * sim.settings.pipSizePts;
            }
            else//as price
            {
                return Utils.PriceToInt(tpBox.Value);
            }
        }

        /// <summary>
        /// Pending price from the box; 0 returns 0. Distance mode puts the price below the base
        /// when isBelow and above it otherwise (base 110000, 20 pips, pipSizePts 10 give 109800 or
        /// 110200), and price mode uses the typed price.
        /// </summary>
        int GetAP(int basePrice, bool isBelow)
        {
            if (pendingBox.Value == 0) return 0;//none
            if (pendingTypeBox.SelectedIndex == 0)//as distance
            {
                return basePrice + (isBelow ? -1 : 1) * (int)pendingBox.Value * sim.settings.pipSizePts;
            }
            else//as price
            {
                return Utils.PriceToInt(pendingBox.Value);
            }
        }
        
        /// <summary>
        /// Maps lotsBtn's index to a size mode. Any index outside 0–2, including -1 for no
        /// selection, falls back to fixed lots.
        /// </summary>
        TRADE_SIZE_MODE SelectedTradeSizeMode()
        {
            switch (lotsBtn.SelectedIndex)
            {
                case 0:
                    return TRADE_SIZE_MODE.FIXED_LOTS;
                case 1:
                    return TRADE_SIZE_MODE.PERCENT_RISK;
                case 2:
                    return TRADE_SIZE_MODE.MONEY_RISK;
                default:
                    return TRADE_SIZE_MODE.FIXED_LOTS;
            }
        }

        /// <summary>
        /// Returns lots in hundredths, the value handed to OpenMarketOrder and PlacePendingOrder,
        /// so a fixed 0.05 gives 5. In the risk modes, sim.account.CalcLotsForRiskedMoney sizes the
        /// trade from the money at risk and the SL distance to the base price. An SL is therefore
        /// required, and a missing one throws NoSlException, which the order buttons show as a
        /// message.
        /// </summary>
        int GetLots(int basePrice, bool isLong)
        {
            switch (SelectedTradeSizeMode())
            {
                case TRADE_SIZE_MODE.FIXED_LOTS:
                    return (int)(lotsBox.Value * 100);
                case TRADE_SIZE_MODE.PERCENT_RISK:
                    {
                        // Percent risk: a balance of 10,000 with 2 in the box puts 200.00 at risk.
                        double moneyAtRisk = Math.Round(sim.account.balance * (double)lotsBox.Value * 0.01, 2);                        
                        int sl = GetSL(basePrice, isLong);
                        if (sl <= 0) throw new NoSlException();
                        int slDist = Math.Abs(sl - basePrice);
                        return sim.account.CalcLotsForRiskedMoney(slDist, moneyAtRisk);
                    }
                case TRADE_SIZE_MODE.MONEY_RISK:
                    {
                        // Money risk: the box holds the amount directly.
                        double moneyAtRisk = (double)lotsBox.Value;
                        int sl = GetSL(basePrice, isLong);
                        if (sl <= 0) throw new NoSlException();
                        int slDist = Math.Abs(sl - basePrice);
                        return sim.account.CalcLotsForRiskedMoney(slDist, moneyAtRisk);
                    }
                default:
                    return 0;
            }                       
        }

        void buyBtn_Click(object sender, EventArgs e)
        {
            BuyBtnAction();            
        }

        /// <summary>
        /// Shared by the Buy button and Ctrl+B. Direct mode prices lots, SL and TP off the Ask and
        /// opens at market; any exception is shown and no order is made. Visual mode needs an open
        /// chart, holds a system pause and minimises the windows while the visual order dialog
        /// runs, and takes whatever order the dialog returns, which may be none.
        /// </summary>
        void BuyBtnAction()
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked)
                {
                    try
                    {
                        int mid = sim.LastTick.Ask;
                        int lots = GetLots(mid, true);
                        int sl = GetSL(mid, true);
                        int tp = GetTP(mid, true);
                        newOrder = sim.OpenMarketOrder(OrderType.BUY, lots, sl, tp);
                    }
                    catch (Exception ex)
                    {
                        ShowPausedMessage(ex.Message);
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.BUY, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }                    
                }
                // Presets are attached only to an order that was actually created, and everything
                // is refreshed in either case.
                if (newOrder != null) {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }        

        void sellBtn_Click(object sender, EventArgs e)
        {
            SellBtnAction();
        }

        /// <summary>
        /// Mirror of BuyBtnAction for Ctrl+S and the Sell button: prices come off the Bid and the
        /// SL and TP directions flip.
        /// </summary>
        void SellBtnAction()
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked) {
                    try
                    {
                        int mid = sim.LastTick.Bid;
                        int sl = GetSL(mid, false);
                        int tp = GetTP(mid, false);
                        int lots = GetLots(mid, false);
                        newOrder = sim.OpenMarketOrder(OrderType.SELL, lots, sl, tp);
                    }
                    catch (Exception ex) {
                        ShowPausedMessage(ex.Message);                  
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.SELL, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }
                }
                if (newOrder != null)
                {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }
        
        /// <summary>
        /// Buy Stop is placed above the Ask (isBelow false). SL, TP and lots are measured from that
        /// pending price, not from the current market.
        /// </summary>
        void buyStopBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked)
                {
                    try
                    {
                        int mid = sim.LastTick.Ask;
                        int pp = GetAP(mid, false);
                        int sl = GetSL(pp, true);
                        int tp = GetTP(pp, true);
                        int lots = GetLots(pp, true);
                        newOrder = sim.PlacePendingOrder(OrderType.BUYSTOP, pp, lots, sl, tp);
                    }
                    catch (Exception ex) {
                        ShowPausedMessage(ex.Message);
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.BUYSTOP, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }
                }
                if (newOrder != null)
                {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Buy Limit goes below the Ask; the rest follows buyStopBtn_Click.
        /// </summary>
        void buyLmtBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked)
                {
                    try
                    {
                        int mid = sim.LastTick.Ask;
                        int pp = GetAP(mid, true);
                        int sl = GetSL(pp, true);
                        int tp = GetTP(pp, true);
                        int lots = GetLots(pp, true);
                        newOrder = sim.PlacePendingOrder(OrderType.BUYLIMIT, pp, lots, sl, tp);
                    }
                    catch (Exception ex) {
                        ShowPausedMessage(ex.Message);
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.BUYLIMIT, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }
                }
                if (newOrder != null)
                {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Sell Stop goes below the Bid, with short-side SL and TP around the pending price.
        /// </summary>
        void sellStopBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked)
                {
                    try
                    {
                        int mid = sim.LastTick.Bid;
                        int pp = GetAP(mid, true);
                        int sl = GetSL(pp, false);
                        int tp = GetTP(pp, false);
                        int lots = GetLots(pp, false);
                        newOrder = sim.PlacePendingOrder(OrderType.SELLSTOP, pp, lots, sl, tp);
                    }
                    catch (Exception ex) {
                        ShowPausedMessage(ex.Message);
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.SELLSTOP, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }
                }
                if (newOrder != null)
                {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Sell Limit goes above the Bid, with short-side SL and TP around the pending price.
        /// </summary>
        void sellLmtBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                Order newOrder = null;
                if (!visualModeBtn.Checked)
                {
                    try
                    {
                        int mid = sim.LastTick.Bid;
                        int pp = GetAP(mid, false);
                        int sl = GetSL(pp, false);
                        int tp = GetTP(pp, false);
                        int lots = GetLots(pp, false);
                        newOrder = sim.PlacePendingOrder(OrderType.SELLLIMIT, pp, lots, sl, tp);
                    }
                    catch (Exception ex) {
                        ShowPausedMessage(ex.Message);
                    }
                }
                else//visualMode
                {
                    if (CheckIfAnyChartOpen())
                    {
                        PauseBySystem();
                        HideAll();
                        VisualOrderWindow win = new VisualOrderWindow(this, OrderType.SELLLIMIT, SelectedTradeSizeMode(), lotsBox.Value);
                        win.ShowDialog(this);
                        newOrder = win.NewOrder;
                        win.Dispose();
                        ShowAll();
                        ResumeBySystem();
                    }
                }
                if (newOrder != null)
                {
                    AddBEandTSandCommentToNewOrder(newOrder);
                }
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Relies on the chart count in the last MT4 response, so it reflects the state at the last
        /// refresh. With no response yet, it reports no chart and tells the user.
        /// </summary>
        public bool CheckIfAnyChartOpen()
        {
            if (lastRefreshResponse != null && lastRefreshResponse.numOfCharts > 0)
            {
                return true;
            }
            ShowPausedMessage("Please open at least one chart. \nIt is required to work in Visual Mode.");
            return false;
        }

        /// <summary>
        /// Copies the trailing-stop, break-even and comment presets from the link labels onto a new
        /// order. Each is also recorded as a user action stamped with the current tick and the
        /// order's ticket, and all three are recorded even when their values are 0 or the comment
        /// is empty.
        /// </summary>
        void AddBEandTSandCommentToNewOrder(Order order)
        {            
            int tsStart = ParseTsStart();
            int tsStop = ParseTsStop();
            order.trailingStart = tsStart;
            order.trailingStop = tsStop;
            UserAction action = new ModTrailingStopAction(sim.LastTick, order.ticket, tsStop, tsStart);
            sim.AddUserAction(action);

            int at = ParseBeAt();
            int to = ParseBeTo();
            order.breakEvenAt = at;
            order.breakEvenMoveTo = to;
            UserAction beAction = new ModAutoBEAction(sim.LastTick, order.ticket, at, to);
            sim.AddUserAction(beAction);

            order.comment = ParseComment();
            UserAction commentAction = new ChangeCommentAction(sim.LastTick, order.ticket, order.comment);
            sim.AddUserAction(commentAction);
        }

        /// <summary>
        /// "Set" is the placeholder the link shows when empty, so it reads as no comment; a comment
        /// typed as exactly "Set" therefore also becomes empty.
        /// </summary>
        string ParseComment()
        {
            string comment = commentLink.Text.Trim();
            return comment == "Set" ? "" : comment;
        }

        /// <summary>
        /// Only sets the flag and the button text; callers refresh when they need to.
        /// </summary>
        public void PauseByUser()
        {
            pausedByUser = true;
            pauseBtn.Text = ">";            
        }

        /// <summary>
        /// Resets pacing so the time spent paused is not turned into ticks, and restarts the
        /// refresh throttle.
        /// </summary>
        public void ResumeByUser()
        {
            pausedByUser = false;
            pauseBtn.Text = "||";
            ResetTimeVariables();
            pipeWatch.Restart();
        }

        void pauseBtn_Click(object sender, EventArgs e)
        {
            PauseBtnAction();
        }

        /// <summary>
        /// Shared by the pause button and Ctrl+Space. It toggles the user pause only while RUNNING,
        /// so it does nothing before the start or after the end.
        /// </summary>
        void PauseBtnAction()
        {
            if (simulationState == SIMULATION_STATE.RUNNING)
            {
                if (!pausedByUser) PauseByUser();
                else ResumeByUser();
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Ignored unless RUNNING and not already system-paused, so a second call in a row changes
        /// nothing. The pause button stays disabled while the system pause holds.
        /// </summary>
        public void PauseBySystem()
        {
            if (simulationState == SIMULATION_STATE.RUNNING && !pausedBySystem)
            {
                pausedBySystem = true;
                pauseBtn.Enabled = false;
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Undoes only a system pause that is in place. Like ResumeByUser, it resets pacing so
        /// dialog time is not fed as ticks, and a user pause stays in force.
        /// </summary>
        public void ResumeBySystem()
        {
            if (simulationState == SIMULATION_STATE.RUNNING && pausedBySystem)
            {
                pausedBySystem = false;
                pauseBtn.Enabled = true;
                ResetTimeVariables();
                pipeWatch.Restart();
                UpdateAll(false);
            }
        }

        /// <summary>
        /// Wraps a blocking message box in a system pause.
        /// </summary>
        public void ShowPausedMessage(string msg, string title = "")
        {
            PauseBySystem();
            MessageBox.Show(msg, title);
            ResumeBySystem();
        }

        /// <summary>
        /// Shows or hides the trade list; the window is never recreated here.
        /// </summary>
        void showTradesListBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (showTradesListBtn.Checked)
            {
                tradeListWindow.Show();
            }
            else
            {
                tradeListWindow.Hide();
            }
        }

        /// <summary>
        /// The sessions view is refused for MT4-imported data. Unchecking the box again fires this
        /// handler once more, which hides the window.
        /// </summary>
        void sessionsBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (sessionsBtn.Checked)
            {
                if (!sim.settings.isImportedFromMT4)
                {
                    sessionsWindow.Show();
                }
                else
                {
                    ShowPausedMessage("Sessions view is not available when using Metatrader (broker) as provider of historical data.");
                    sessionsBtn.Checked = false;
                }
            }
            else
            {
                sessionsWindow.Hide();
            }
        }

        /// <summary>
        /// Asks for confirmation only while the MT4 pipe is connected; otherwise the window closes
        /// at once. On Yes, the timer stops first so no tick runs during teardown, then the side
        /// windows close, MT4 gets a quit message, the reader closes, and the temporary chart,
        /// template and (for MT4 imports) tick files are removed. On No, the close is cancelled and
        /// the system pause is lifted.
        /// </summary>
        void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            PauseBySystem();
            var connected = StartingWindow.server.IsConnected();
            var shouldClose = DialogResult.Yes;
            if (connected) { 
                shouldClose = MessageBox.Show("Are you sure to quit the simulation?\n\nAll unsaved changes will be lost.", "Quit simulation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }            
            if (shouldClose == DialogResult.Yes)
            {
                timer.Stop();                
                if (calendarWindow != null) { 
                    calendarWindow.Close();
                }
                if (tradeListWindow != null) { 
                    tradeListWindow.Close();
                }
                if (sessionsWindow != null) {
                    sessionsWindow.Close();
                }
                if (connected) {
                    StartingWindow.server.Send(new QuitMessage(false));
                }
                if (reader != null) reader.Close();
                Simulation.Instance.DeleteHstAndChtFiles();
                DeleteTemplateFiles();
                if (sim.settings.isImportedFromMT4)
                {
                    DeleteTickDataFile();
                }                                
            }
            else
            {
                e.Cancel = true;
                ResumeBySystem();
            }
        }

        /// <summary>
        /// Any error from the delete is ignored.
        /// </summary>
        void DeleteTickDataFile()
        {
            try
            {
                File.Delete(sim.settings.tickDataFile);
            }
            catch { }
        }

        /// <summary>
        /// Deletes only files matching TEMPLATE_PREFIX in the executable's folder. A file that
        /// cannot be deleted is skipped, and a failure to list the folder is ignored.
        /// </summary>
        void DeleteTemplateFiles()
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(Utils.GetExecutableDirectory());
                foreach (FileInfo fi in d.EnumerateFiles(TEMPLATE_PREFIX + "*.tpl")) {
                    try
                    {
                        fi.Delete();
                    }
                    catch { }
                }                
            }
            catch { }
        }

        /// <summary>
        /// Shows the calendar only when events were loaded. Otherwise it explains why and unchecks
        /// the box, which fires this handler again and takes the hide branch.
        /// </summary>
        void eventsBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsBtn.Checked)
            {
                if (newsState == NEWS_STATE.NEWS_AVAILABLE)
                {
                    calendarWindow.Show();
                }
                else
                {
                    if (newsState == NEWS_STATE.NEWS_NOT_DOWNLOADED)
                    {
                        ShowPausedMessage("Economic calendar is not available. Please download it in Data Center before starting the simulation.");
                    }
                    if (newsState == NEWS_STATE.USING_MT4_DATA)
                    {
                        ShowPausedMessage("Economic calendar is not available when using Metatrader (broker) as provider of historical data.");
                    }
                    eventsBtn.Checked = false;
                }
            }
            else
            {
                calendarWindow.Hide();
            }
        }

        /// <summary>
        /// Stores the new value as the memory for the current size mode.
        /// </summary>
        void lotsBox_ValueChanged(object sender, EventArgs e)
        {
            lastLotsValues[lotsBtn.SelectedIndex] = lotsBox.Value;
        }

        /// <summary>
        /// The remembered value is read before Maximum changes, because lowering Maximum from
        /// decimal.MaxValue to 100 can clamp the box and fire lotsBox_ValueChanged, which writes
        /// into the newly selected mode's memory. Example: switching from Risk $ at 1000 to Lots
        /// reads the stored 0.01 first, the clamp writes 100, and the box is then set back to 0.01.
        /// Fixed lots and risk % are capped at 100, while money risk has no cap.
        /// </summary>
        void lotsBtn_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal oldValue = lastLotsValues[lotsBtn.SelectedIndex];            
            switch (lotsBtn.SelectedIndex)
            {
                case 0:
                    lotsBox.Maximum = 100;                    
                    break;
                case 1:
                    lotsBox.Maximum = 100;
                    break;
                case 2:
                    lotsBox.Maximum = decimal.MaxValue;
                    break;
            }        
            lotsBox.Value = oldValue;
        }

        /// <summary>
        /// Minimises this window and hides the side windows whose boxes are checked. ShowAll
        /// decides what to show from the boxes as they are at that time.
        /// </summary>
        public void HideAll()
        {
            this.WindowState = FormWindowState.Minimized;
            if (eventsBtn.Checked)
            {
                calendarWindow.Hide();
            }
            if (showTradesListBtn.Checked)
            {
                tradeListWindow.Hide();
            }
            if (sessionsBtn.Checked)
            {
                sessionsWindow.Hide();
            }
        }

        /// <summary>
        /// Restores this window and shows each side window whose box is checked.
        /// </summary>
        public void ShowAll()
        {
            this.WindowState = FormWindowState.Normal;
            if (eventsBtn.Checked)
            {
                calendarWindow.Show();
            }
            if (showTradesListBtn.Checked)
            {
                tradeListWindow.Show();
            }
            if (sessionsBtn.Checked)
            {
                sessionsWindow.Show();
            }
        }

        /// <summary>
        /// Acts only while user actions are allowed. Otherwise the box changes but the SL, TP and
        /// pending controls keep their state until VisualModeChanged runs.
        /// </summary>
        void visualModeBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                VisualModeChanged();
            }
        }

        /// <summary>
        /// The visual order dialog receives only the size mode and the lots value, so the lots
        /// controls stay enabled while the SL, TP and pending boxes and their type selectors are
        /// disabled.
        /// </summary>
        void VisualModeChanged()
        {            
            bool isVisualMode = visualModeBtn.Checked;
            //enable or disable the labels+boxes
            slBox.Enabled = !isVisualMode;
            tpBox.Enabled = !isVisualMode;
            slTypeBox.Enabled = !isVisualMode;
            tpTypeBox.Enabled = !isVisualMode;
            pendingBox.Enabled = !isVisualMode;
            pendingTypeBox.Enabled = !isVisualMode;
        }

        /// <summary>
        /// Only one listener is held, and registering replaces the previous one.
        /// </summary>
        public void RegisterRefreshListener(RefreshListener listener)
        {
            this.refreshListener = listener;
        }

        public void UnregisterRefreshListener()
        {
            this.refreshListener = null;
        }

        void closeLastBtn_Click(object sender, EventArgs e)
        {
            CloseLastBtnAction();
        }

        /// <summary>
        /// Shared by the Close Last button and Ctrl+C. There is no refresh here; the change shows
        /// at the next throttled refresh in timer_Tick, which runs while RUNNING even when paused.
        /// </summary>
        void CloseLastBtnAction()
        {
            if (this.UserActionsAllowed())
            {
                sim.CloseLastMarketOrder();
            }
        }

        void closeAllBtn_Click(object sender, EventArgs e)
        {
            CloseAllBtnAction();
        }

        /// <summary>
        /// Shared by the Close All button and Ctrl+A, and it refreshes the same way as
        /// CloseLastBtnAction.
        /// </summary>
        void CloseAllBtnAction()
        {
            if (this.UserActionsAllowed())
            {
                sim.CloseAllMarketOrders(OperationType.CLOSE_MARKET);
            }
        }

        void delLastBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                sim.DeleteLastPendingOrder();
            }
        }

        void delAllBtn_Click(object sender, EventArgs e)
        {
            if (this.UserActionsAllowed())
            {
                sim.DeleteAllPendingOrders(OperationType.DEL_PENDING);
            }
        }

        /// <summary>
        /// Saving is allowed once started and a tick exists, including after the end. MT4 is asked
        /// for its part with a SaveMessage, and the blocking SaveResponse is passed to sim.Save.
        /// Only the file name, without its folder, is kept for the next save dialog. Errors are
        /// logged and shown, and the system pause is lifted on every path.
        /// </summary>
        void saveBtn_Click(object sender, EventArgs e)
        {
            if (simulationState != SIMULATION_STATE.STARTING && !sim.LastTick.IsNull())
            {
                this.PauseBySystem();
                saveSimDialog.InitialDirectory = sim.globalSettings.dataFolder;
                if (sim.settings.saveLoadFileName != null)
                {
                    saveSimDialog.FileName = sim.settings.saveLoadFileName;
                }
                DialogResult result = saveSimDialog.ShowDialog(this);
                try
                {
                    if (result == DialogResult.OK)
                    {
                        StartingWindow.server.Send(new SaveMessage());
                        SaveResponse response = new SaveResponse(StartingWindow.server);
                        response.Receive();

                        sim.Save(saveSimDialog.FileName, response);
                        sim.settings.saveLoadFileName = Path.GetFileName(saveSimDialog.FileName);
                        MessageBox.Show("Simulation saved.");
                    }
                }
                catch (Exception ex)
                {
                    Utils.AddLog(ex.ToString());
                    MessageBox.Show("Could not save the simulation! \n\n" + ex.Message);
                }
                this.ResumeBySystem();
            }
        }

        /// <summary>
        /// The report goes where the user picks, starting on the desktop. When statistics are
        /// included, the graph is saved as a GIF with the same base name beside it. Width and
        /// height start at 1000×500 and are passed by reference, so whatever SaveGraphToFile leaves
        /// in them is what the report generator gets.
        /// </summary>
        void saveReportBtn_Click(object sender, EventArgs e)
        {
            this.PauseBySystem();
            saveReportDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            DialogResult result = saveReportDialog.ShowDialog(this);
            try
            {
                if (result == DialogResult.OK)
                {
                    bool includeStats = MessageBox.Show("Would you like to include statistics and graph in the report?", "Save as Report", MessageBoxButtons.YesNo) == DialogResult.Yes;
                    string report = saveReportDialog.FileName;
                    string picture = Path.ChangeExtension(saveReportDialog.FileName, "gif");
                    int pictureWidth = 1000;
                    int pictureHeight = 500;
                    
                    if (includeStats)
                    {
                        tradeListWindow.SaveGraphToFile(picture, ChartImageFormat.Gif, ref pictureWidth, ref pictureHeight);
                    }
                    HtmlReportGenerator gen = new HtmlReportGenerator();
                    gen.Save(report, picture, includeStats, pictureWidth, pictureHeight);
                    MessageBox.Show("Report saved.");
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog(ex.ToString());
                MessageBox.Show("Could not save the report! \n\n" + ex.Message);
            }
            this.ResumeBySystem();
        }

        /// <summary>
        /// Chart selection is allowed while running with a tick, or after the end.
        /// </summary>
        void chartsBtn_Click(object sender, EventArgs e)
        {
            if (UserActionsAllowed() || simulationState == SIMULATION_STATE.ENDED)
            {
                OpenChartsSelectionWindow();
            }
        }

        /// <summary>
        /// The chart list is rebuilt after the dialog so that it matches sim.charts.
        /// </summary>
        void OpenChartsSelectionWindow()
        {
            this.PauseBySystem();
            ChartsSelectionWindow win = new ChartsSelectionWindow(this);
            win.ShowDialog(this);
            UpdateChartsList();
            this.ResumeBySystem();
        }

        /// <summary>
        /// Rebuilding always selects the first chart when there is one, so the previous selection
        /// is lost.
        /// </summary>
        void UpdateChartsList()
        {
            chartBox.Items.Clear();
            foreach (Chart chart in sim.charts)
            {
                chartBox.Items.Add(chart);
            }
            if (chartBox.Items.Count > 0)
            {
                chartBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selects the entry whose Id matches. With no match, the selection stays as it was.
        /// </summary>
        void SelectChartFromList(int id)
        {
            int i = 0;
            foreach (Chart elem in chartBox.Items)
            {
                if (elem.Id == id)
                {
                    chartBox.SelectedIndex = i;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Brings the start window back once this one has closed.
        /// </summary>
        void MainWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            startingWindow.Show();
        }

        void speedSlider_Scroll(object sender, EventArgs e)
        {
            UpdateSpeedLabel();
        }

        /// <summary>
        /// "N0" with the invariant culture adds comma thousands separators. A multiplier of 1 uses
        /// the singular "tick/sec", and real-time mode shows the factor, e.g. "x 29".
        /// </summary>
        void UpdateSpeedLabel()
        {
            int speedMultiplier = this.CurrentSpeedSliderPowValue();
            string speedNumber = speedMultiplier.ToString("N0", CultureInfo.InvariantCulture);
            if (ticksPerSecRadio.Checked)
            {
                speedLbl.Text = speedNumber + (speedMultiplier > 1 ? " ticks/sec" : " tick/sec");
            }
            else
            {
                speedLbl.Text = "x " + speedNumber;
            }
        }

        /// <summary>
        /// Both speed radios share one group, so checking Real-time unchecks this one and this
        /// handler runs for either change. The pacing state is reset so that one mode's accumulator
        /// is not used by the other.
        /// </summary>
        void ticksPerSecRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSpeedLabel();
            ResetTimeVariables();
        }

        /// <summary>
        /// Zeroes the tick accumulator, aligns the real-time clock with the last tick, and restarts
        /// the stopwatch to match prevMs = 0. The multiplication uses 1000L because any time above
        /// about 2,147,483 seconds would overflow int when multiplied by 1000.
        /// </summary>
        void ResetTimeVariables()
        {
            ticksAccumulated = 0;
            prevMs = 0;
            if (!sim.LastTick.IsNull())
            {
                msRealTime = sim.LastTick.Time * 1000L;
            }
            watch.Restart();            
        }

        void chartNextBarBtn_Click(object sender, EventArgs e)
        {
            NextBarBtnAction();
        }

        /// <summary>
        /// Only records the chart id; timer_Tick performs the step on its next tick.
        /// </summary>
        void NextBarBtnAction()
        {
            if (this.UserActionsAllowed() && sim.charts.Count > 0 && chartBox.SelectedIndex >= 0)
            {
                chartIdToSkipForward = ((Chart)chartBox.SelectedItem).Id;
            }
        }

        void prevBarBtn_Click(object sender, EventArgs e)
        {
            PrevBarBtnAction();
        }

        /// <summary>
        /// Uses RewindingActionAllowed instead of UserActionsAllowed, so stepping back also works
        /// after the end in non-demo builds.
        /// </summary>
        void PrevBarBtnAction()
        {
            if (RewindingActionAllowed() && sim.charts.Count > 0 && chartBox.SelectedIndex >= 0)
            {
                chartIdToSkipBack = ((Chart)chartBox.SelectedItem).Id;
            }
        }

        bool RewindingActionAllowed()
        {
            if (simulationState == SIMULATION_STATE.RUNNING || 
                simulationState == SIMULATION_STATE.ENDED && !sim.globalSettings.isDemo)
            {
                return !sim.LastTick.IsNull();
            }
            return false;
        }

        public void StopTimer()
        {
            this.timer.Stop();
        }

        public void StartTimer()
        {
            this.timer.Start();
        }
        
        /// <summary>
        /// Rebuilds chart history from the tick file with its own TickFileReader, so the main
        /// reader's position is untouched. Phase one passes all charts, the day already prepared
        /// and worker to PreparationFeed. Phase two clears each chart, rewinds it to the day of the
        /// last tick and replays that day up to the exact last tick before writing the chart out.
        /// The reader is closed in finally, and exceptions still reach the caller.
        /// </summary>
        public void PrepareCharts(BackgroundWorker worker)
        {
            // Accessing Simulation.Instance inside thread outside the constructor results in the same Simulation.Instance in both threads!
            sim = Simulation.Instance;
            if (sim.charts.Count == 0) {
                return;
            }

            TickFileReader reader = null;            
            // Day index, by integer division, of the time the charts were already prepared to.
            int previouslyPreparedDay = sim.chartsPreparedToTime / Utils.DAY_SECONDS;
            
            try {
                foreach (Chart chart in sim.charts)
                {
                    chart.StartNextPreparationPhase();
                }

                reader = new TickFileReader(sim.settings.tickDataFile);
                reader.Open();

                //1st phase: prepare candles on multiple timeframes at once (excluding existing history)                
                reader.PreparationFeed(sim.charts, previouslyPreparedDay, false, worker);

                //2nd phase: rewind charts back to last tick day, update their states and write them to file
                foreach (Chart chart in sim.charts)
                {
                    // The same day is computed for every chart. Feeding stops at the last tick's
                    // time and its index within that second, so each chart ends exactly where the
                    // simulation is.
                    int lastTickDay = sim.LastTick.Time / Utils.DAY_SECONDS;
                    chart.StopPreparationPhase();
                    chart.Clear();
                    chart.RewindToDay(lastTickDay);
                    reader.MoveToDayStart(lastTickDay);
                    reader.FeedChartUntil(chart, sim.LastTick.Time, sim.LastTick.TickInSecond);
                    chart.WriteToHst();
                }                
            }
            finally {
                if (reader != null) reader.Close();
            }            
        }

        /// <summary>
        /// Ctrl shortcuts: Space pauses, B buys, S sells, C closes the last order, A closes all,
        /// Left and Right step a bar, and Up and Down change the speed. Handled keys are suppressed
        /// so the focused control does not also react. Setting the slider's Value in code raises no
        /// Scroll event, so the label is updated here.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Space)
                {
                    this.PauseBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.B)
                {
                    this.BuyBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.S)
                {
                    this.SellBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.C)
                {
                    this.CloseLastBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.A)
                {
                    this.CloseAllBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Left)
                {
                    this.PrevBarBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Right)
                {
                    this.NextBarBtnAction();
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (speedSlider.Value < speedSlider.Maximum)
                    {
                        speedSlider.Value++;
                        UpdateSpeedLabel();
                    }
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    if (speedSlider.Value > speedSlider.Minimum)
                    {
                        speedSlider.Value--;
                        UpdateSpeedLabel();
                    }
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void showSettingsBtn_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }

        /// <summary>
        /// Builds a read-only summary of sim.settings. The MT4 base timeframe and generation method
        /// appear only for imported data, and an endingDay of 0 means the last day comes from the
        /// tick file header.
        /// </summary>
        void ShowSettings()
        {
            StringBuilder sb = new StringBuilder();
            SimulationSettings settings = sim.settings;
            TICK_PROVIDER prov = TickFileUtils.GetProviderFromFileName(settings.tickDataFile);

            if (settings.saveLoadFileName != null) {
                sb.AppendLine("File name: " + settings.saveLoadFileName);
                sb.AppendLine();
            }
            sb.AppendLine("Data provider: " + prov.ToString());
            if (settings.isImportedFromMT4) {
                sb.AppendLine("Base timeframe: " + Utils.ToStandardMt4TimeframeString(settings.hstDataTimeframeInMinutes));
                sb.AppendLine("Generation method: " + (settings.tickGenerationMode == TICK_GENERATION_MODE.ALL_TICKS ? "All ticks (preserve volume)" : "Only OHLC (max. 4 ticks per bar)"));
            }            
            sb.AppendLine();
            sb.AppendLine("Symbol: " + settings.symbol);
            sb.AppendLine("Digits: " + settings.digits.ToString() + "  (1 point = " + Utils.PriceAsString(1, settings.digits) + ")");
            sb.AppendLine();
            sb.AppendLine("Account currency: " + settings.accountCurrency);
            sb.AppendLine("Pip size: " + settings.pipSizePts.ToString() + " point(s)");
            sb.AppendLine("Leverage: 1:" + settings.leverage.ToString());
            sb.AppendLine("Lot size: " + settings.lotSize.ToString());
            sb.AppendLine("Starting balance: " + settings.startingBalance.ToString() + " " + settings.accountCurrency);
            sb.AppendLine("Spread: " + (settings.spreadType == SPREAD_TYPE.REAL ? "Real (variable)" : "Fixed: " + settings.fixedSpreadPoints.ToString() + " point(s)"));
            sb.AppendLine("Commission per lot: " + Utils.MoneyToStr(settings.commissionPerLot) + " " + settings.accountCurrency);
            sb.AppendLine();
            sb.AppendLine("First day: " + Utils.FromUnixTime(settings.startingDay * Utils.DAY_SECONDS).ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo));            
            sb.AppendLine("Last day: " + Utils.FromUnixTime((settings.endingDay == 0 ? reader.Header.lastDay : settings.endingDay) * Utils.DAY_SECONDS).ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo));
            sb.AppendLine("Initial history on charts: " + settings.precedingDays.ToString() + " days back");
            sb.AppendLine("Time zone: " + settings.TimeZoneStr());
            sb.AppendLine("Rewinding: " + (settings.CapableOfRewinding ? "On" : "Off"));
            ShowPausedMessage(sb.ToString(), "Simulation Settings");
        }

        /// <summary>
        /// Snapshots the panel into an OrderTemplate for the templates dialog and applies the
        /// chosen template, if any. Selectors are set before values because their handlers reset
        /// range, decimals and value; the values then go through SetBoxValueSafely. The cast into
        /// lotsBtn's index assumes TRADE_SIZE_MODE's numbers follow the order SelectedTradeSizeMode
        /// maps from.
        /// </summary>
        private void templateBtn_Click(object sender, EventArgs e)
        {
            PauseBySystem();
            OrderTemplate fromPanel = new OrderTemplate();
            fromPanel.tradeSizeMode = SelectedTradeSizeMode();
            fromPanel.lots = lotsBox.Value;
            fromPanel.sl = slBox.Value;
            fromPanel.tp = tpBox.Value;
            fromPanel.pending = pendingBox.Value;
            fromPanel.beAt = this.ParseBeAt();
            fromPanel.beTo = this.ParseBeTo();
            fromPanel.tsStart = this.ParseTsStart();
            fromPanel.tsStop = this.ParseTsStop();
            fromPanel.comment = this.ParseComment();
            fromPanel.slAsPrice = slTypeBox.SelectedIndex == 1;
            fromPanel.tpAsPrice = tpTypeBox.SelectedIndex == 1;
            fromPanel.pendingAsPrice = pendingTypeBox.SelectedIndex == 1;
            TemplatesWindow win = new TemplatesWindow(fromPanel);
            win.ShowDialog(this);
            OrderTemplate chosen = win.TemplateToApply;
            if (chosen != null)
            {
                lotsBtn.SelectedIndex = (int) chosen.tradeSizeMode;
                slTypeBox.SelectedIndex = chosen.slAsPrice ? 1 : 0;
                tpTypeBox.SelectedIndex = chosen.tpAsPrice ? 1 : 0;
                pendingTypeBox.SelectedIndex = chosen.pendingAsPrice ? 1 : 0;
                SetBoxValueSafely(lotsBox, chosen.lots);
                SetBoxValueSafely(slBox, chosen.sl);
                SetBoxValueSafely(tpBox, chosen.tp);
                SetBoxValueSafely(pendingBox, chosen.pending);
                beLink.Text = MakeBeText(chosen.beAt, chosen.beTo);                
                tsLink.Text = MakeTsText(chosen.tsStop, chosen.tsStart);
                commentLink.Text = chosen.comment == "" ? "Set" : chosen.comment;
            }
            ResumeBySystem();
        }

        /// <summary>
        /// Reads field pos of an "a / b" preset: "20 / 10" gives 20 for pos 0 and 10 for pos 1.
        /// Text without a slash, such as the placeholder "Set", gives 0, and a part that is not a
        /// number makes int.Parse throw.
        /// </summary>
        private int ParsePreset(string s, int pos)
        {
            if (s.Contains("/"))
            {
                return int.Parse(s.Split('/')[pos].Trim());
            }
            return 0;
        }

        /// <summary>
        /// The trailing-stop link text is "stop / start", so the stop is field 0 and the start is
        /// field 1.
        /// </summary>
        private int ParseTsStop()
        {
            return ParsePreset(tsLink.Text, 0);
        }

        private int ParseTsStart()
        {
            return ParsePreset(tsLink.Text, 1);
        }

        /// <summary>
        /// The break-even link text is "at / to", so the trigger is field 0 and the target is field
        /// 1.
        /// </summary>
        private int ParseBeAt()
        {
            return ParsePreset(beLink.Text, 0);
        }

        private int ParseBeTo()
        {
            return ParsePreset(beLink.Text, 1);
        }

        /// <summary>
        /// Inverse of the parsers. Both values zero give "Set"; otherwise 30 and 10 give "30 / 10",
        /// which ParseTsStop and ParseTsStart read back as 30 and 10.
        /// </summary>
        private string MakeTsText(int stop, int start)
        {
            if (stop == 0 && start == 0) return "Set";
            return stop.ToString() + " / " + start.ToString();
        }

        private string MakeBeText(int at, int to)
        {
            if (at == 0 && to == 0) return "Set";
            return at.ToString() + " / " + to.ToString();
        }

        /// <summary>
        /// Clamps to the box's range before assigning, because NumericUpDown throws on an
        /// out-of-range Value: 150 lots against a maximum of 100 becomes 100.
        /// </summary>
        private void SetBoxValueSafely(NumericUpDown box, decimal newValue)
        {
            if (newValue > box.Maximum)
            {
                box.Value = box.Maximum;
            }
            else if (newValue < box.Minimum)
            {
                box.Value = box.Minimum;
            }
            else
            {
                box.Value = newValue;
            }
        }

        private void autoPauseBtn_Click(object sender, EventArgs e)
        {            
            PauseBySystem();
            AutoPauseDialog dialog = new AutoPauseDialog();
            dialog.ShowDialog(this);
            ResumeBySystem();
        }

        private void showHistoryBox_CheckedChanged(object sender, EventArgs e)
        {
            SetHistoricalTradesVisibility(showHistoryBox.Checked);            
        }

        /// <summary>
        /// Checked is changed only when it differs. That change re-enters through
        /// showHistoryBox_CheckedChanged with the same value and stops there. The flag reaches MT4
        /// in the next RefreshMessage that UpdateAll sends.
        /// </summary>
        public void SetHistoricalTradesVisibility(bool visible)
        {
            if (showHistoryBox.Checked != visible)
            {
                showHistoryBox.Checked = visible;
            }
            if (tradeListWindow != null)
            {
                tradeListWindow.SetShowHistoricalTradesBoxes(visible);
            }
            UpdateAll();
        }

        private void commentLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            PauseBySystem();
            CommentWindow commentWindow = new CommentWindow(this.ParseComment());                                    
            commentWindow.ShowDialog(this);
            // An empty comment from the dialog turns the link back into the placeholder "Set".
            commentLink.Text = commentWindow.Comment == "" ? "Set" : commentWindow.Comment;
            ResumeBySystem();
        }

        private void tsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PauseBySystem();
            // The dialog opens on the current stop and start, and its result is written back
            // through MakeTsText.
            TSWindow tsWin = new TSWindow(this.ParseTsStop(), this.ParseTsStart());
            tsWin.ShowDialog(this);
            tsLink.Text = MakeTsText(tsWin.Stop, tsWin.Start);
            ResumeBySystem();
        }

        private void beLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PauseBySystem();
            // The dialog opens on the current at and to values, and its result is written back
            // through MakeBeText.
            BEWindow beWin = new BEWindow(this.ParseBeAt(), this.ParseBeTo());
            beWin.ShowDialog(this);
            beLink.Text = MakeBeText(beWin.At, beWin.To);
            ResumeBySystem();
        }        

        private void slBox_ValueChanged(object sender, EventArgs e)
        {            
            // Stores the value for the current SL type, so switching types and back restores it.
            lastSlValues[slTypeBox.SelectedIndex] = slBox.Value;
        }

        private void tpBox_ValueChanged(object sender, EventArgs e)
        {
            lastTpValues[tpTypeBox.SelectedIndex] = tpBox.Value;
        }

        private void pendingBox_ValueChanged(object sender, EventArgs e)
        {
            lastPendingVal[pendingTypeBox.SelectedIndex] = pendingBox.Value;
        }

        private void slTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the remembered value for the new type before changing the range or decimals.
            // Pips mode takes whole numbers; price mode uses sim.settings.digits decimal places
            // and steps by the pip size passed through Utils.ToDecimal. Both modes range from 0 to
            // 1,000,000.
            decimal oldValue = lastSlValues[slTypeBox.SelectedIndex];
            switch (slTypeBox.SelectedIndex)
            {
                case 0://points
                    slBox.Maximum = 1000000;
                    slBox.Minimum = 0;
                    slBox.DecimalPlaces = 0;
                    slBox.Increment = 1;
                    break;
                case 1://prices
                    slBox.Maximum = 1000000;
                    slBox.Minimum = 0;
                    slBox.DecimalPlaces = sim.settings.digits;
                    slBox.Increment = Utils.ToDecimal(sim.settings.pipSizePts);
                    break;            
            }
            slBox.Value = oldValue; 
        }

        private void tpTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same pattern as slTypeBox_SelectedIndexChanged, applied to the TP box and its
            // memory.
            decimal oldValue = lastTpValues[tpTypeBox.SelectedIndex];
            switch (tpTypeBox.SelectedIndex)
            {
                case 0://points
                    tpBox.Maximum = 1000000;
                    tpBox.Minimum = 0;
                    tpBox.DecimalPlaces = 0;
                    tpBox.Increment = 1;
                    break;
                case 1://prices
                    tpBox.Maximum = 1000000;
                    tpBox.Minimum = 0;
                    tpBox.DecimalPlaces = sim.settings.digits;
                    tpBox.Increment = Utils.ToDecimal(sim.settings.pipSizePts);
                    break;
            }
            tpBox.Value = oldValue;
        }

        private void pendingTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same pattern as slTypeBox_SelectedIndexChanged, applied to the pending box, with
            // distance as index 0.
            decimal oldValue = lastPendingVal[pendingTypeBox.SelectedIndex];
            switch (pendingTypeBox.SelectedIndex)
            {
                case 0://points
                    pendingBox.Maximum = 1000000;
                    pendingBox.Minimum = 0;
                    pendingBox.DecimalPlaces = 0;
                    pendingBox.Increment = 1;                    
                    break;
                case 1://prices
                    pendingBox.Maximum = 1000000;
                    pendingBox.Minimum = 0;
                    pendingBox.DecimalPlaces = sim.settings.digits;
                    pendingBox.Increment = Utils.ToDecimal(sim.settings.pipSizePts);
                    break;
            }
            pendingBox.Value = oldValue;
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees key presses before the focused control does.
            this.HandleKeyDown(e);            
        }

        private void barStartRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Fires when either navigation radio changes because they share a group. Bar End sets
            // next-bar moves to the close price, which both the forward step and the rewind target
            // in timer_Tick use.
            sim.globalSettings.nextBarMovesToClosePrice = !barStartRadio.Checked;
        }

        public bool IsVisualMode()
        {
            return visualModeBtn.Checked;
        }
    }
}
