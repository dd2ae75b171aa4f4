/*
 * Places orders through the simulation window's buttons, keys and preset dialogs, and checks the
 * results in Simulation.Instance's order lists. Each test writes two days of EURUSD ticks, starts
 * a simulation from the start window with Mt4.StartSimulation, and sets values straight on the
 * window's private controls. Prices are integer points with 5 digits, so one pip is 10 points.
 * Lots are counted in hundredths, so 0.5 lots reads 50. Modal dialogs are answered by queued
 * UI.Expect handlers; an answer can itself queue the dialog it opens next, as in the visual order
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.exception;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs E18-E23: orders from the simulation window. The first tick is bid 1.10000, ask
    /// 1.10010.
    /// </summary>
    public class OrderJobs : IDisposable
    {
        /// <summary>
        /// A new harness for each Fact gives every test an empty simulation and its own data
        /// folder.
        /// </summary>
        readonly Mt4 mt4 = new Mt4();
        readonly Simulation sim = Simulation.Instance;
        MainWindow main;

        public OrderJobs()
        {
            // Two days from day 19000; StartSimulation takes the first instrument of the data
            // folder.
            mt4.WriteTicks("EURUSD", 19000, 2);
        }

        public void Dispose()
        {
            mt4.Dispose();
        }

        NumericUpDown Box(string name)
        {
            return UI.Get<NumericUpDown>(main, name);
        }

        [Fact]
        public void Job18_MarketOrdersInLotsAndByRisk()
        {
            // The chart selection that opens on the first run is closed, so there is no chart.
            main = mt4.StartSimulation();
            Box("lotsBox").Value = 0.5m;
            Box("slBox").Value = 20;
            Box("tpBox").Value = 30;
            UI.Click(main, "buyBtn_Click");
            // Ctrl+S places a sell with the same lots, SL and TP as the buy.
            main.HandleKeyDown(new KeyEventArgs(Keys.Control | Keys.S));
            Order buy = sim.marketOrders[0], sell = sim.marketOrders[1];
            // The buy opens at the ask of 110010; SL 20 pips = 200 points gives 109810, and TP 30
            // pips = 300 points gives 110310.
            Assert.Equal(new object[] { OrderType.BUY, 50, 110010, 109810, 110310 }, new object[] { buy.type, buy.lots, buy.openPrice, buy.stopLoss, buy.takeProfit });
            // The sell opens at the bid of 110000, so SL and TP sit on the other side: 110200 and
            // 109700.
            Assert.Equal(new object[] { OrderType.SELL, 50, 110000, 110200, 109700 }, new object[] { sell.type, sell.lots, sell.openPrice, sell.stopLoss, sell.takeProfit });

            // Index 1 switches sizing away from plain lots, so a box value of 1 yields 50
            // hundredths, with SL still at 20.
            UI.Get<ComboBox>(main, "lotsBtn").SelectedIndex = 1;
            Box("lotsBox").Value = 1;
            UI.Click(main, "buyBtn_Click");
            Assert.Equal(50, sim.marketOrders[2].lots);
        }

        [Fact]
        public void Job19_PendingOrdersAtADistance()
        {
            main = mt4.StartSimulation();
            Box("pendingBox").Value = 20;
            Box("slBox").Value = 10;
            UI.Click(main, "buyStopBtn_Click");
            UI.Click(main, "buyLmtBtn_Click");
            UI.Click(main, "sellStopBtn_Click");
            UI.Click(main, "sellLmtBtn_Click");
            Assert.Equal(new[] { OrderType.BUYSTOP, OrderType.BUYLIMIT, OrderType.SELLSTOP, OrderType.SELLLIMIT }, sim.pendingOrders.Select(o => o.type).ToArray());
            // At 20 pips = 200 points: buy stop 110010 + 200, buy limit 110010 - 200, sell stop
            // 110000 - 200, and sell limit 110000 + 200.
            Assert.Equal(new[] { 110210, 109810, 109800, 110200 }, sim.pendingOrders.Select(o => o.openPrice));
            // SL 10 pips = 100 points beyond each order's open price, away from the trade's
            // direction.
            Assert.Equal(new[] { 110110, 109710, 109900, 110300 }, sim.pendingOrders.Select(o => o.stopLoss));
        }

        [Fact]
        public void Job20_VisualOrderTakesTheDraggedLines()
        {
            // Visual mode needs a chart to draw the lines, so the M1 chart is added on the first
            // run.
            main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            UI.Get<CheckBox>(main, "visualModeBtn").Checked = true;
            // The outer answer queues the defaults dialog before clicking its link; it is taken
            // off the queue before it runs, so the inner answer is next in line.
            UI.Expect<VisualOrderWindow>(w =>
            {
                UI.Expect<DefaultSlTpWindow>(d =>
                {
                    UI.Get<NumericUpDown>(d, "slTpBox").Value = 30;
                    UI.Click(d, "saveBtn_Click");
                });
                UI.Call(w, "changeDefaultsLink_LinkClicked", null, null);
                // The MT4 side reports the dragged lines through the pipe, so the window is pumped
                // until slLine shows the new value and Accept is enabled.
                mt4.Terminal.Command("lines 109800 110400 0");
                UI.Pump(() => UI.Get<int>(w, "slLine") == 109800 && UI.Get<Button>(w, "acceptBtn").Enabled);
                UI.Click(w, "acceptBtn_Click");
            });
            UI.Click(main, "buyBtn_Click");
            Assert.True(UI.AllAnswered());
            // Saving in the defaults dialog sets the static default distance.
            Assert.Equal(30, DefaultSlTpWindow.DEFAULT_SL_TP_DIST_PIPS);
            Order order = sim.marketOrders.Single();
            Assert.Equal(new[] { 109800, 110400 }, new[] { order.stopLoss, order.takeProfit });
            // The MT4 side must receive a refresh that draws the SL as a line.
            mt4.WaitFor("REFRESH showHistory=1 bid=110000 ask=110010 time=2022-01-08 00:00:00 sl=LINE:");
        }

        [Fact]
        public void Job21_CloseAndDeleteLastAndAll()
        {
            main = mt4.StartSimulation();
            UI.Click(main, "buyBtn_Click");
            UI.Click(main, "sellBtn_Click");
            UI.Click(main, "buyStopBtn_Click");
            UI.Click(main, "sellLmtBtn_Click");
            // Close last removes the sell, the newest market order.
            UI.Click(main, "closeLastBtn_Click");
            Assert.Equal(OrderType.BUY, sim.marketOrders.Single().type);
            // Ctrl+A closes every market order left.
            main.HandleKeyDown(new KeyEventArgs(Keys.Control | Keys.A));
            Assert.Empty(sim.marketOrders);
            UI.Click(main, "delLastBtn_Click");
            Assert.Equal(OrderType.BUYSTOP, sim.pendingOrders.Single().type);
            UI.Click(main, "delAllBtn_Click");
            Assert.Empty(sim.pendingOrders);
            // Only the two closed market orders are counted there; deleted pending orders are not.
            Assert.Equal(2, sim.closedMarketOrders.Count);
        }

        [Fact]
        public void Job22_PresetsGoOnNewOrders()
        {
            main = mt4.StartSimulation();
            // Each dialog's answer is queued before the link that opens it, because the link
            // handler waits on the modal dialog.
            UI.Expect<CommentWindow>(w =>
            {
                UI.Get<TextBox>(w, "commentBox").Text = "breakout";
                UI.Click(w, "acceptBtn_Click");
            });
            UI.Call(main, "commentLink_LinkClicked", null, null);
            UI.Expect<TSWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "stopBox").Value = 15;
                UI.Get<NumericUpDown>(w, "startBox").Value = 10;
                UI.Click(w, "acceptBtn_Click");
            });
            UI.Call(main, "tsLink_LinkClicked", null, null);
            UI.Expect<BEWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "beAtBox").Value = 20;
                UI.Get<NumericUpDown>(w, "beToBox").Value = 5;
                UI.Click(w, "acceptBtn_Click");
            });
            UI.Call(main, "beLink_LinkClicked", null, null);
            UI.Click(main, "buyBtn_Click");
            Order order = sim.marketOrders.Single();
            // All four presets carry over to the next order placed.
            Assert.Equal(new object[] { "breakout", 15, 10, 20, 5 }, new object[] { order.comment, order.trailingStop, order.trailingStart, order.breakEvenAt, order.breakEvenMoveTo });
        }

        [Fact]
        public void Job23_OrderTemplateSavedAndApplied()
        {
            main = mt4.StartSimulation();
            UI.Expect<TemplatesWindow>(w =>
            {
                UI.Get<TextBox>(w, "nameBox").Text = "Scalp";
                UI.Get<NumericUpDown>(w, "lotsBoxNew").Value = 0.3m;
                UI.Get<NumericUpDown>(w, "slBoxNew").Value = 12;
                // Saving shows a message box, so its answer is queued inside the template answer
                // before the save click.
                UI.ExpectMessage();
                UI.Click(w, "saveBtn_Click");
                // Applying uses the selected entry, so the new template at index 0 is selected
                // first.
                UI.Get<ListBox>(w, "templatesList").SelectedIndex = 0;
                UI.Click(w, "applyBtn_Click");
            });
            UI.Click(main, "templateBtn_Click");
            Assert.True(UI.AllAnswered());
            Assert.Equal(0.3m, Box("lotsBox").Value);
            Assert.Equal(12, Box("slBox").Value);
            Assert.Contains(File.ReadAllLines(Mt4.SettingsFile), l => l.StartsWith("OT|") && l.Contains("Scalp"));
            // The settings file sits beside the exe and is shared by every test, so the saved
            // template is removed again.
            Simulation.Instance.globalSettings.RemoveOrderTemplate(Simulation.Instance.globalSettings.ListOrderTemplates().Single());
        }

        [Fact]
        public void RiskSizingNeedsAStopLoss()
        {
            main = mt4.StartSimulation();
            // With index 2, the box value of 50 is not a lot count, and the order needs a stop
            // loss.
            UI.Get<ComboBox>(main, "lotsBtn").SelectedIndex = 2;
            Box("lotsBox").Value = 50;
            var refused = UI.ExpectMessage();
            UI.Click(main, "sellBtn_Click");
            // Without SL the sell is refused with NoSlException's message, and no order is placed.
            Assert.Equal(new NoSlException().Message, refused.Single());
            Assert.Empty(sim.marketOrders);
            Box("slBox").Value = 25;
            UI.Click(main, "sellBtn_Click");
            // With SL 25 the same box value yields 20 hundredths of a lot.
            Assert.Equal(20, sim.marketOrders.Single().lots);
        }
    }
}
