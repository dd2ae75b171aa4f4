/*
 * Runs whole simulations end to end through the windows. Each test writes tick or history data
 * with the Mt4 helper and starts a simulation from the start window. It then drives MainWindow
 * through clicks, Ctrl key presses and the speed slider, and checks the model, the labels and the
 * lines the MT4 side receives. Dialog answers are queued with UI.Expect, ExpectMessage and
 * ExpectFile before the action that opens them. UI.Pump keeps the message loop running until a
 * condition holds. A new Mt4 helper is made for each test and disposed after it, while the
 * Simulation singleton is shared.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs C8-C10 and D12-D17: simulations from the start window and their playback.
    /// </summary>
    public class SimulationJobs : IDisposable
    {
        /// <summary>
        /// Day number for all data; DAY * Utils.DAY_SECONDS is the time of its first tick.
        /// </summary>
        const int DAY = 19000;
        readonly Mt4 mt4 = new Mt4();
        readonly Simulation sim = Simulation.Instance;

        public void Dispose()
        {
            mt4.Dispose();
        }

        static void Key(MainWindow main, Keys keys)
        {
            // Every shortcut is sent with Control held, straight to the window's key handler.
            main.HandleKeyDown(new KeyEventArgs(Keys.Control | keys));
        }

        [Fact]
        public void Job08_NewSimulationFromDownloadedTicks()
        {
            mt4.WriteTicks("EURUSD", DAY, 5);
            // The callback edits the new simulation window before the start; the balance set there
            // becomes the account balance.
            MainWindow main = mt4.StartSimulation(w => UI.Get<NumericUpDown>(w, "balanceBox").Value = 5000);
            Assert.True(main.Visible);
            Assert.False(mt4.Window.Visible);
            Assert.Equal("EURUSD", sim.settings.symbol);
            Assert.Equal(5000, sim.account.balance);
            Assert.Equal(DAY * Utils.DAY_SECONDS, sim.LastTick.Time);
            // The MT4 side is told the symbol, 5 digits and a pip of 10 points.
            mt4.WaitFor("SETTINGS digits=5 symbol=EURUSD pipSize=10 news=0");
        }

        [Fact]
        public void Job09_NewSimulationFromMt4History()
        {
            sim.settings.digits = 5;
            using (HstWriter hst = new HstWriter(Path.Combine(mt4.HistoryFolder, "EURUSD60.hst"), "EURUSD", 60))
            {
                hst.WriteHeader();
                // 48 hourly candles cover DAY and DAY+1, which becomes the generated file's last
                // day.
                for (int h = 0; h < 48; h++)
                {
                    hst.WriteCandle(new Candle { time = DAY * Utils.DAY_SECONDS + h * 3600, open = 110000, high = 110040, low = 109980, close = 110020, volume = 6 });
                }
            }
            MainWindow main = mt4.StartSimulation(w =>
            {
                // Index 3 builds ticks from MT4 history, as isImportedFromMT4 confirms below.
                UI.Get<ComboBox>(w, "providerBox").SelectedIndex = 3;
                UI.Expect<TickGenerationWindow>(t =>
                {
                    // The same handler is clicked once to start generation and again after
                    // workCompleted is set.
                    UI.Click(t, "startStopBtn_Click");
                    UI.Pump(() => UI.Get<bool>(t, "workCompleted"));
                    UI.Click(t, "startStopBtn_Click");
                });
            });
            mt4.WaitFor("GET_SYMBOLS EURUSD");
            Assert.True(sim.settings.isImportedFromMT4);
            // The first generated tick is the first candle's open at the start of DAY, with a
            // 10-point spread.
            Assert.Equal(new Tick(110000, 110010, DAY * Utils.DAY_SECONDS, 1), sim.LastTick);
            string generated = sim.settings.tickDataFile;
            Assert.Equal(DAY + 1, new TickFileReader(generated).ReadOnlyHeader().lastDay);

            // After the close is answered with Yes, the generated tick file no longer exists.
            UI.ExpectMessage(DialogResult.Yes);
            main.Close();
            Assert.False(File.Exists(generated));
        }

        [Fact]
        public void Job10_SaveSimulationWithItsChartTemplates()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            string file = Path.Combine(mt4.DataFolder, "mine.sim");
            // The save dialog is answered with mine.sim, and the confirmation text is collected in
            // saved.
            UI.ExpectFile(file);
            var saved = UI.ExpectMessage();
            UI.Click(main, "saveBtn_Click");
            Assert.Equal("Simulation saved.", saved.Single());
            mt4.WaitFor("SAVE charts=1");
            Assert.True(new FileInfo(file).Length > 0);
            // After a save that reported one chart, the templates folder is left empty and the
            // settings keep only the file name.
            Assert.Empty(Directory.GetFiles(mt4.TemplatesFolder));
            Assert.Equal("mine.sim", sim.settings.saveLoadFileName);
        }

        [Fact]
        public void Job12_PauseResumeAndSpeed()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation();
            // A new simulation starts paused, shown as ">"; Ctrl+Up raises the slider by one step.
            Assert.Equal(">", UI.Get<Button>(main, "pauseBtn").Text);
            TrackBar slider = UI.Get<TrackBar>(main, "speedSlider");
            int speed = slider.Value;
            Key(main, Keys.Up);
            Assert.Equal(speed + 1, slider.Value);
            // High speed, so ticks pass quickly while pumping.
            slider.Value = 20;

            UI.Click(main, "pauseBtn_Click");
            Assert.Equal("||", UI.Get<Button>(main, "pauseBtn").Text);
            // Runs until more than 600 seconds of data have been fed, then Ctrl+Space pauses.
            UI.Pump(() => sim.LastTick.Time > DAY * Utils.DAY_SECONDS + 600);
            Key(main, Keys.Space);
            int paused = sim.LastTick.Time;
            // Pumps messages for a while with a condition that never holds. The last tick time
            // must not move.
            UI.Pump(() => false, 300, false);
            Assert.Equal(paused, sim.LastTick.Time);
        }

        [Fact]
        public void Job13_NextBarOnAChartFromTheButtonAndFromMt4()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            // Next bar on the M1 chart feeds up to the start of the next minute, +60. The MT4
            // "next" command with the chart id does the same, reaching +120.
            UI.Click(main, "chartNextBarBtn_Click");
            UI.Pump(() => sim.LastTick.Time == DAY * Utils.DAY_SECONDS + 60);
            mt4.Terminal.Command("next " + sim.charts[0].Id);
            UI.Pump(() => sim.LastTick.Time == DAY * Utils.DAY_SECONDS + 120);
        }

        [Fact]
        public void Job14_PreviousBarRewinds()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            Key(main, Keys.Right);
            UI.Pump(() => sim.LastTick.Time == DAY * Utils.DAY_SECONDS + 60);
            Key(main, Keys.Right);
            UI.Pump(() => sim.LastTick.Time == DAY * Utils.DAY_SECONDS + 120);
            // Two Ctrl+Right steps reached +120. Previous bar rewinds to +60, and MT4 is then told
            // to redraw.
            UI.Click(main, "prevBarBtn_Click");
            UI.Pump(() => sim.LastTick.Time == DAY * Utils.DAY_SECONDS + 60);
            mt4.WaitFor("REDRAW");
        }

        [Fact]
        public void Job15_AutoPauseOnStopLoss()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation();
            // The answer ticks the SL/TP box, queued before the button opens the dialog.
            UI.Expect<AutoPauseDialog>(d =>
            {
                UI.Get<CheckBox>(d, "slTpCheckBox").Checked = true;
                UI.Click(d, "okBtn_Click");
            });
            UI.Click(main, "autoPauseBtn_Click");
            Assert.True(sim.settings.autoPause.onSlTp);
            // Sell at bid 110000 with SL 110030. Once the SL closes it, the run stops itself and
            // the button returns to ">".
            sim.OpenMarketOrder(OrderType.SELL, 10, 110030, 0);
            UI.Get<TrackBar>(main, "speedSlider").Value = 20;
            UI.Click(main, "pauseBtn_Click");
            UI.Pump(() => sim.closedMarketOrders.Count == 1);
            UI.Pump(() => UI.Get<Button>(main, "pauseBtn").Text == ">");
            Assert.Equal(OperationType.SL, sim.closedMarketOrders[0].closeOperationType);
        }

        [Fact]
        public void Job16_EndOfSimulationWhenTheDataEnds()
        {
            mt4.WriteTicks("EURUSD", DAY, 1);
            MainWindow main = mt4.StartSimulation();
            sim.OpenMarketOrder(OrderType.SELL, 10, 0, 0);
            UI.Get<TrackBar>(main, "speedSlider").Value = 30;
            var end = UI.ExpectMessage();
            UI.Click(main, "pauseBtn_Click");
            UI.Pump(() => end.Count == 1);
            Assert.Equal("End of simulation.", end[0]);
            // One day of data: at its end the open sell closes as CLOSE_AT_END and the title
            // reports the end.
            Assert.Equal(OperationType.CLOSE_AT_END, sim.closedMarketOrders.Single().closeOperationType);
            Assert.True(sim.settings.isSimulationEnded);
            Assert.Equal("End of simulation / [DEMO]", main.Text);
        }

        [Fact]
        public void Job17_MarketAndAccountPanels()
        {
            mt4.WriteTicks("EURUSD", DAY, 1);
            MainWindow main = mt4.StartSimulation();
            UI.Click(main, "buyBtn_Click");
            // The click opens a buy at ask 1.10010, valued at bid 1.10000, 10 points down. A
            // result of -0.10 means 0.01 lot at $1 per point per lot, so equity is 9999.90.
            Assert.Equal("Buy @ 1.10010", UI.Get<Button>(main, "buyBtn").Text);
            Assert.Equal("Sell @ 1.10000", UI.Get<Button>(main, "sellBtn").Text);
            // The 10-point spread over a 10-point pip is 1.0 pip.
            Assert.Equal("Spread: 1.0 pips", UI.Get<Label>(main, "spreadLbl").Text);
            Assert.Equal("Paused / EURUSD / Account: USD / [DEMO]", main.Text);
            Assert.Equal("10000.00", UI.Get<Label>(main, "balanceLbl").Text);
            Assert.Equal("-0.10", UI.Get<Label>(main, "floatingPlLbl").Text);
            Assert.Equal("9999.90", UI.Get<Label>(main, "equityLbl").Text);
        }

        [Fact]
        public void DemoTradeLimitEndsTheSimulationWithoutRewind()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            var end = UI.ExpectMessage();
            // The <= gives MAX_DEMO_TRADES + 1 clicks, one past the limit. Every order opened, the
            // extra one included, ends as CLOSE_AT_END.
            for (int i = 0; i <= GlobalSettings.MAX_DEMO_TRADES; i++)
            {
                UI.Click(main, "buyBtn_Click");
            }
            UI.Pump(() => end.Count == 1);
            Assert.StartsWith("You have reached the limit of trades for demo version!", end[0]);
            Assert.Equal(GlobalSettings.MAX_DEMO_TRADES + 1, sim.closedMarketOrders.Count(o => o.closeOperationType == OperationType.CLOSE_AT_END));
            // After the limit ends the run, previous bar requests no rewind, so chartIdToSkipBack
            // stays -1.
            UI.Click(main, "prevBarBtn_Click");
            Assert.Equal(-1, UI.Get<int>(main, "chartIdToSkipBack"));
        }

        [Fact]
        public void BankruptcyEndsTheSimulation()
        {
            TickFileBuilder builder = new TickFileBuilder(Path.Combine(mt4.DataFolder, "EURUSD_Dukascopy.ctf"), 5, false);
            builder.Create();
            // 100 ticks one second apart, the bid rising 100 points each time.
            builder.AddDay(Enumerable.Range(0, 100).Select(i => new Tick(110000 + 100 * i, 110010 + 100 * i, DAY * Utils.DAY_SECONDS + i, 0)).ToList());
            builder.Close();
            MainWindow main = mt4.StartSimulation(w =>
            {
                UI.Get<NumericUpDown>(w, "balanceBox").Value = 100;
                UI.Get<NumericUpDown>(w, "leverageBox").Value = 1000;
            });
            // 0.80 lot sold with $100 at 1:1000. The spread costs 8. The next ask of 110110 puts
            // it 88 down, leaving equity at 12, and the tick after drives equity below zero.
            sim.OpenMarketOrder(OrderType.SELL, 80, 0, 0);
            var end = UI.ExpectMessage();
            UI.Get<TrackBar>(main, "speedSlider").Value = 20;
            UI.Click(main, "pauseBtn_Click");
            UI.Pump(() => end.Count == 1);
            Assert.StartsWith("You are bankrupt!", end[0]);
            Assert.True(sim.account.equity <= 0);
        }

        [Fact]
        public void SavedSimulationLoadsBack()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
            MainWindow main = mt4.StartSimulation();
            sim.OpenMarketOrder(OrderType.BUY, 20, 109900, 0).comment = "kept";
            sim.PlacePendingOrder(OrderType.SELLSTOP, 109800, 10, 0, 0);
            UI.Click(main, "chartNextBarBtn_Click");
            UI.Click(main, "pauseBtn_Click");
            // Runs past 30 seconds, then pauses again before the state to compare is read.
            UI.Pump(() => sim.LastTick.Time > DAY * Utils.DAY_SECONDS + 30);
            UI.Click(main, "pauseBtn_Click");
            Tick last = sim.LastTick;
            double equity = sim.account.equity;
            string file = Path.Combine(mt4.DataFolder, "round.sim");
            UI.ExpectFile(file);
            UI.ExpectMessage();
            UI.Click(main, "saveBtn_Click");

            // Resetting with default settings first means the values checked next must come from
            // the file.
            sim.Preset(new SimulationSettings());
            sim.Load(file);
            Assert.Equal(last, sim.LastTick);
            Assert.Equal(new object[] { "EURUSD", 20, "kept", 109900 }, new object[] { sim.settings.symbol, sim.marketOrders.Single().lots, sim.marketOrders[0].comment, sim.marketOrders[0].stopLoss });
            Assert.Equal(OrderType.SELLSTOP, sim.pendingOrders.Single().type);
            // Tickets 1 and 2 went to the two orders, so the next is 3.
            Assert.Equal(3, sim.NextTicket());
            Assert.Equal(equity, sim.account.equity);
            Assert.True(sim.settings.CapableOfRewinding);
        }

        [Fact]
        public void LastUsedSettingsAreRestored()
        {
            mt4.WriteTicks("EURUSD", DAY, 3);
            MainWindow main = mt4.StartSimulation(w =>
            {
                // These three values are checked again when the last settings are restored below.
                UI.Get<NumericUpDown>(w, "balanceBox").Value = 2500;
                UI.Get<ComboBox>(w, "timeZoneBox").SelectedIndex = 1;
                UI.Get<CheckBox>(w, "rewindingBox").Checked = false;
            });
            UI.ExpectMessage(DialogResult.Yes);
            main.Close();
            // Queued before the start window's new simulation button opens the window;
            // lastSettingsBtn refills it from the previous run.
            UI.Expect<NewSimulationWindow>(w =>
            {
                UI.Click(w, "lastSettingsBtn_Click");
                Assert.Equal(2500, UI.Get<NumericUpDown>(w, "balanceBox").Value);
                Assert.Equal(1, UI.Get<ComboBox>(w, "timeZoneBox").SelectedIndex);
                Assert.False(UI.Get<CheckBox>(w, "rewindingBox").Checked);
                w.Close();
            });
            UI.Click(mt4.Window, "newSimBtn_Click");
            // Every queued dialog answer in the test was used.
            Assert.True(UI.AllAnswered());
        }
    }
}
