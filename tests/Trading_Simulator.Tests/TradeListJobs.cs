/*
 * Tests the trade list window of a running simulation. Each test gets a fresh Mt4 with two days of
 * EURUSD ticks and a started simulation with one M1 chart. It creates orders through the
 * Simulation singleton, then drives the grids and dialogs by calling their handlers directly.
 * Dialog handlers are queued with UI.Expect before the grid click that opens the dialog. Prices
 * are integer points with five digits, so 1.10010 is 110010 and one pip is 10 points.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs F24-F32: the trade list window. The first tick is bid 1.10000, ask 1.10010.
    /// </summary>
    public class TradeListJobs : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test has its own Mt4, which Dispose
        /// releases.
        /// </summary>
        readonly Mt4 mt4 = new Mt4();
        readonly Simulation sim = Simulation.Instance;
        readonly MainWindow main;
        readonly TradeListWindow list;

        public TradeListJobs()
        {
            mt4.WriteTicks("EURUSD", 19000, 2);
            main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            list = UI.Get<TradeListWindow>(main, "tradeListWindow");
            UI.Get<CheckBox>(main, "showTradesListBtn").Checked = true;
        }

        public void Dispose()
        {
            mt4.Dispose();
        }

        void Tab(string name)
        {
            // Selects the tab, then refreshes so that its grid shows the current orders before it
            // is read.
            UI.Get<TabControl>(list, "tabControl").SelectedTab = UI.Get<TabPage>(list, name);
            main.UpdateAll(false);
        }

        /// <summary>
        /// Clicks a link of the open orders grid on the order's row.
        /// </summary>
        void ClickOrder(Order order, int col)
        {
            main.UpdateAll(false);
            DataGridView grid = UI.Get<DataGridView>(list, "openOrdersGrid");
            // Column 1 holds the ticket, and First throws if no row matches, which fails the test.
            int row = Enumerable.Range(0, grid.RowCount).First(r => grid.Rows[r].Cells[1].Value.ToString() == order.ticket.ToString());
            // col chooses the action. In these tests 0 closes or deletes, 6 and 8 set stop loss
            // and take profit, 11 moves the stop to the open price, 12 and 13 open the break-even
            // and trailing dialogs, 14 modifies, 15 joins the OCO group, 16 closes part and 17
            // comments.
            UI.Call(list, "openOrdersGrid_CellContentClick", null, new DataGridViewCellEventArgs(col, row));
        }

        [Fact]
        public void Job24_OpenOrdersGridFiltersClosesAndDeletes()
        {
            Order first = sim.OpenMarketOrder(OrderType.BUY, 10, 0, 0);
            sim.OpenMarketOrder(OrderType.SELL, 20, 0, 0);
            sim.PlacePendingOrder(OrderType.BUYSTOP, 110300, 10, 0, 0);
            sim.PlacePendingOrder(OrderType.SELLSTOP, 109700, 10, 0, 0);
            main.UpdateAll(false);
            DataGridView grid = UI.Get<DataGridView>(list, "openOrdersGrid");
            // Two market and two pending orders give four rows, and hiding pending orders leaves
            // two.
            Assert.Equal(4, grid.RowCount);
            UI.Get<CheckBox>(list, "pendingBox").Checked = false;
            Assert.Equal(2, grid.RowCount);
            UI.Get<CheckBox>(list, "pendingBox").Checked = true;

            ClickOrder(first, 0);
            Assert.Equal(OperationType.CLOSE_MARKET, first.closeOperationType);
            UI.Click(list, "closeWinnersBtn_Click");
            // The SELL opened at bid 110000 would close at ask 110010, a loss, so closing winners
            // leaves it and only the losers button removes it.
            Assert.Single(sim.marketOrders);
            UI.Click(list, "closeLosersBtn_Click");
            Assert.Empty(sim.marketOrders);
            // Column 0 on a pending row deletes that order, which leaves one order for delete-all.
            ClickOrder(sim.pendingOrders[0], 0);
            Assert.Single(sim.pendingOrders);
            UI.Click(list, "delAllBtn_Click");
            Assert.Empty(sim.pendingOrders);
            Assert.Equal(0, grid.RowCount);
        }

        [Fact]
        public void Job25_StopLossTakeProfitBreakEvenAndTrailingPerOrder()
        {
            Order order = sim.OpenMarketOrder(OrderType.BUY, 10, 0, 0);
            UI.Expect<AddSlTpWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "pipsBox").Value = 5;
                UI.Click(w, "acceptBtn_Click");
            });
            // Column 6 opens the stop-loss dialog: 5 pips below the 110010 open price gives
            // 109960.
            ClickOrder(order, 6);
            UI.Expect<AddSlTpWindow>(w =>
            {
                UI.Get<RadioButton>(w, "priceRadio").Checked = true;
                UI.Get<NumericUpDown>(w, "priceBox").Value = 1.10500m;
                UI.Click(w, "acceptBtn_Click");
            });
            // Column 8 takes the take-profit as a price, and 1.10500 becomes 110500.
            ClickOrder(order, 8);
            Assert.Equal(new[] { 109960, 110500 }, new[] { order.stopLoss, order.takeProfit });
            // Clicking column 6 again clears the stop loss to 0.
            ClickOrder(order, 6);
            Assert.Equal(0, order.stopLoss);

            // The simulation runs at speed 10 until the bid is at least 3 pips above the 110000
            // start, then it is paused again before the click.
            UI.Get<TrackBar>(main, "speedSlider").Value = 10;
            UI.Click(main, "pauseBtn_Click");
            UI.Pump(() => sim.LastTick.Bid >= 110030);
            UI.Click(main, "pauseBtn_Click");
            ClickOrder(order, 11);
            // Column 11 moves the stop loss to the open price, 110010.
            Assert.Equal(110010, order.stopLoss);

            UI.Expect<BEWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "beAtBox").Value = 3;
                UI.Get<NumericUpDown>(w, "beToBox").Value = 1;
                UI.Click(w, "acceptBtn_Click");
            });
            ClickOrder(order, 12);
            UI.Expect<TSWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "stopBox").Value = 2;
                UI.Click(w, "acceptBtn_Click");
            });
            ClickOrder(order, 13);
            // Break-even and trailing values are stored in pips as entered: 3, 1 and 2.
            Assert.Equal(new[] { 3, 1, 2 }, new[] { order.breakEvenAt, order.breakEvenMoveTo, order.trailingStop });
        }

        [Fact]
        public void Job26_ModifyAnOrderVisually()
        {
            Order order = sim.PlacePendingOrder(OrderType.BUYLIMIT, 109800, 10, 109600, 110200);
            UI.Expect<ModifyWindow>(w =>
            {
                // The command sends the stop-loss, take-profit and open-price lines in that order,
                // as the assertion shows. The pump waits until the dialog has taken 109700 and
                // enabled accept.
                mt4.Terminal.Command("lines 109500 110300 109700");
                UI.Pump(() => UI.Get<Button>(w, "acceptBtn").Enabled && UI.Get<int>(w, "apLine") == 109700);
                UI.Click(w, "acceptBtn_Click");
            });
            ClickOrder(order, 14);
            Assert.Equal(new[] { 109700, 109500, 110300 }, new[] { order.openPrice, order.stopLoss, order.takeProfit });
        }

        [Fact]
        public void Job27_OcoGroupDeletesTheOtherOrderWhenOneFills()
        {
            Order up = sim.PlacePendingOrder(OrderType.BUYSTOP, 110030, 10, 0, 0);
            Order down = sim.PlacePendingOrder(OrderType.SELLSTOP, 109900, 10, 0, 0);
            ClickOrder(up, 15);
            ClickOrder(down, 15);
            Assert.True(sim.ocoGroup.ContainsOrder(down));
            UI.Click(main, "pauseBtn_Click");
            // The simulation runs until no pending order is left: the BUYSTOP at 110030 fills, and
            // the SELLSTOP in its OCO group is deleted instead.
            UI.Pump(() => sim.pendingOrders.Count == 0);
            Assert.Equal(OrderType.BUY, sim.marketOrders.Single().type);
            Assert.Equal(OperationType.DEL_PENDING_OCO, down.closeOperationType);
        }

        [Fact]
        public void Job28_PartialCloseLinksTheTickets()
        {
            Order order = sim.OpenMarketOrder(OrderType.BUY, 100, 0, 0);
            UI.Expect<PartialCloseWindow>(w =>
            {
                UI.Get<NumericUpDown>(w, "lotsBox").Value = 0.4m;
                UI.Click(w, "closeBtn_Click");
            });
            ClickOrder(order, 16);
            Order rest = sim.marketOrders.Single();
            // Closing 0.4 lots of 100 hundredths leaves 40 on the closed ticket and 60 on a new
            // ticket, and the two are linked both ways.
            Assert.Equal(new[] { 40, 60 }, new[] { order.lots, rest.lots });
            Assert.Equal(order.ticket, rest.fromTicket);
            Assert.Equal(rest.ticket, order.toTicket);
            Assert.Equal(OperationType.PARTIAL_CLOSE, order.closeOperationType);
        }

        [Fact]
        public void Job29_CommentAnOrderAndAClosedTrade()
        {
            Order order = sim.OpenMarketOrder(OrderType.BUY, 10, 0, 0);
            UI.Expect<CommentWindow>(w =>
            {
                UI.Get<TextBox>(w, "commentBox").Text = "first try";
                UI.Click(w, "acceptBtn_Click");
            });
            ClickOrder(order, 17);
            Assert.Equal("first try", order.comment);

            sim.CloseMarketOrder(order, OperationType.CLOSE_MARKET);
            Tab("closedTradesTab");
            UI.Expect<CommentWindow>(w =>
            {
                UI.Get<TextBox>(w, "commentBox").Text = "too early";
                UI.Click(w, "acceptBtn_Click");
            });
            // A closed trade is commented from column 15 of row 0 in the closed grid, and the new
            // text replaces the earlier comment on the same Order.
            UI.Call(list, "closedTradesGrid_CellContentClick", null, new DataGridViewCellEventArgs(15, 0));
            Assert.Equal("too early", order.comment);
        }

        [Fact]
        public void Job30_HistoryTradesAndStatisticsExportToExcel()
        {
            sim.OpenMarketOrder(OrderType.BUY, 150, 0, 0);
            sim.CloseAllMarketOrders();
            Tab("operationsTab");
            // One open and one close give two history operations but only one closed trade.
            Assert.Equal(2, UI.Get<DataGridView>(list, "historyGrid").RowCount);
            Tab("closedTradesTab");
            Assert.Equal(1, UI.Get<DataGridView>(list, "closedTradesGrid").RowCount);

            string history = Path.Combine(mt4.Folder, "history.xlsx"), trades = Path.Combine(mt4.Folder, "trades.xlsx"), stats = Path.Combine(mt4.Folder, "stats.xlsx");
            // Each export needs a file name and a message answer queued before its click.
            UI.ExpectFile(history);
            UI.ExpectMessage();
            UI.Click(list, "exportHistoryBtn_Click");
            UI.ExpectFile(trades);
            UI.ExpectMessage();
            UI.Click(list, "exportTradesBtn_Click");
            UI.ExpectFile(stats);
            UI.ExpectMessage();
            UI.Click(list, "statsExportBtn_Click");
            Assert.True(UI.AllAnswered());
            using (ExcelPackage xl = new ExcelPackage(new FileInfo(history)))
            {
                // 150 lots are written as 1.5, and the open price as the ask, 1.1001.
                Assert.Equal(1.5, xl.Workbook.Worksheets[1].Cells[2, 5].GetValue<double>());
                Assert.Equal(1.1001, xl.Workbook.Worksheets[1].Cells[2, 6].GetValue<double>());
            }
            using (ExcelPackage xl = new ExcelPackage(new FileInfo(trades)))
            {
                ExcelRange cells = xl.Workbook.Worksheets[1].Cells;
                // Opened at ask 1.10010 and closed at bid 1.10000, the trade loses one pip, shown
                // as -1.0 beside the -15.0 profit.
                Assert.Equal(new object[] { "Buy", 1.5, -15.0, -1.0 }, new object[] { cells[2, 2].Value, cells[2, 3].GetValue<double>(), cells[2, 11].GetValue<double>(), cells[2, 12].GetValue<double>() });
            }
            using (ExcelPackage xl = new ExcelPackage(new FileInfo(stats)))
            {
                ExcelRange cells = xl.Workbook.Worksheets[1].Cells;
                Assert.Equal(new[] { -15.0, 0.0, -15.0, 1.0 }, new[] { cells[2, 2].GetValue<double>(), cells[3, 2].GetValue<double>(), cells[4, 2].GetValue<double>(), cells[8, 2].GetValue<double>() });
            }
        }

        [Fact]
        public void Job31_GraphShowsBalanceEquityAndSizePerTrade()
        {
            sim.OpenMarketOrder(OrderType.BUY, 30, 0, 0);
            sim.CloseAllMarketOrders();
            sim.OpenMarketOrder(OrderType.SELL, 70, 0, 0);
            sim.CloseAllMarketOrders();
            Tab("graphTab");
            var chart = UI.Get<System.Windows.Forms.DataVisualization.Charting.Chart>(list, "chart");
            // Balance points start at the 10000 opening balance, then add one point per closed
            // trade; the lots series starts at 0 and shows 30 and 70 as 0.3 and 0.7.
            Assert.Equal(new[] { 10000, sim.closedMarketOrders[0].balance, sim.account.balance }, chart.Series["balance"].Points.Select(p => p.YValues[0]));
            Assert.Equal(new[] { 0, 0.3, 0.7 }, chart.Series["lots"].Points.Select(p => Math.Round(p.YValues[0], 2)));
        }

        [Fact]
        public void Job32_HistoricalTradesOnMt4Charts()
        {
            UI.Get<CheckBox>(list, "tradesOnChartBox").Checked = false;
            // Unticking the box must reach the terminal as a refresh with showHistory=0 and must
            // also uncheck the main window's box.
            mt4.WaitFor("REFRESH showHistory=0");
            Assert.False(UI.Get<CheckBox>(main, "showHistoryBox").Checked);
        }
    }
}
