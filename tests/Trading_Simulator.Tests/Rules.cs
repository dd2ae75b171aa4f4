/*
 * Drives the shared Simulation singleton directly, with no main window. The constructor resets it
 * through Start, and each test then places orders and pushes ticks through Feed, one second apart,
 * checking the fills, closes, balances and statistics that result. Prices are integer points at
 * five digits (110000 is 1.10000), and lots are hundredths (100 is 1.00 lot). Some tests instead
 * build tick files in a per-test temporary folder or write the settings file or the HTML report,
 * and Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trading_Simulator.exception;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Trading_Simulator.userActions;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// The rules the jobs rest on, through the model: order checks, fills, stops, OCO, partial
    /// close, rewind, statistics, the tick file, time zones, settings and the report. Every
    /// simulation is EURUSD on a USD account, 1 point = $1 per lot, first tick bid 1.10000 ask
    /// 1.10010.
    /// </summary>
    public class Rules : IDisposable
    {
        /// <summary>
        /// Day number used for every simulation; DAY * Utils.DAY_SECONDS is the first second of
        /// that day.
        /// </summary>
        const int DAY = 19000;
        readonly Simulation sim = Simulation.Instance;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary folder
        /// with an eight-hex-digit random suffix.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rules" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        /// <summary>
        /// Clock that Feed advances; Start puts it back to the start of DAY.
        /// </summary>
        int time = DAY * Utils.DAY_SECONDS;

        public Rules()
        {
            // Each test begins from default settings and one tick at bid 110000, ask 110010.
            Start(new SimulationSettings());
        }

        public void Dispose()
        {
            // Recursive, so tick files, reports and images written by the tests go with the
            // folder.
            Directory.Delete(folder, true);
        }

        void Start(SimulationSettings settings)
        {
            settings.symbol = "EURUSD";
            settings.accountCurrency = "USD";
            settings.startingDay = DAY;
            // The singleton is shared by all tests, so any window reference left by another test
            // is dropped before Preset.
            sim.mainWin = null;
            sim.Preset(settings);
            Utils.PrepareTimeZoneShifts();
            // Reset so the first fed tick lands one second after the start of DAY.
            time = DAY * Utils.DAY_SECONDS;
            Feed(110000);
        }

        void Feed(int bid, int spread = 10)
        {
            // The pre-increment puts each tick one second after the last. Ask is bid plus spread,
            // so the default gives a 10-point spread.
            sim.Feed(new Tick(bid, bid + spread, ++time, 1));
        }

        [Fact]
        public void MarginIsCheckedOnTheLargerSideAndWhenAPendingOrderFills()
        {
            Start(new SimulationSettings { startingBalance = 1000, leverage = 100 });
            // With $1000 at 1:100, 1.00 lot is refused but 0.90 fits. A 0.90 sell beside the 0.90
            // buy is accepted, so hedged sides are not added together, and only growing the sell
            // side to 1.00 lot breaks the limit.
            Assert.Throws<NotEnoughMarginException>(() => sim.OpenMarketOrder(OrderType.BUY, 100, 0, 0));
            sim.OpenMarketOrder(OrderType.BUY, 90, 0, 0);
            sim.OpenMarketOrder(OrderType.SELL, 90, 0, 0);
            Assert.Throws<NotEnoughMarginException>(() => sim.OpenMarketOrder(OrderType.SELL, 10, 0, 0));
            // Zero lots fails the risk check before margin is considered.
            Assert.Throws<RiskException>(() => sim.OpenMarketOrder(OrderType.SELL, 0, 0, 0));

            // The sell limit fills when the bid reaches 110020. That would make the sell side 1.90
            // lots, so the order is deleted as DEL_PENDING_NO_MARGIN and leaves both lists.
            Order pending = sim.PlacePendingOrder(OrderType.SELLLIMIT, 110020, 100, 0, 0);
            Feed(110020);
            Assert.Equal(OperationType.DEL_PENDING_NO_MARGIN, sim.operations.Last().opType);
            Assert.DoesNotContain(pending, sim.pendingOrders.Concat(sim.marketOrders));
        }

        [Fact]
        public void CommissionMustBeCoveredByEquity()
        {
            Start(new SimulationSettings { startingBalance = 100, leverage = 10000000, commissionPerLot = 7 });
            // Leverage is set so high that margin never binds: 15.00 lots would owe $105
            // commission, more than the $100 equity. 1.00 lot closed at once loses the 10-point
            // spread ($10) plus $7 commission, leaving 83.
            Assert.Throws<NotEnoughMoneyForCommissionException>(() => sim.OpenMarketOrder(OrderType.BUY, 1500, 0, 0));
            Order order = sim.OpenMarketOrder(OrderType.BUY, 100, 0, 0);
            sim.CloseMarketOrder(order, OperationType.CLOSE_MARKET);
            Assert.Equal(100 - 10 - 7, sim.account.balance);
        }

        [Fact]
        public void StopLevelAndPendingDistance()
        {
            // The quote is bid 110000, ask 110010, and equal prices are refused with no extra
            // distance. A buy's SL must be below the bid and its TP above it, so 109999 and 110001
            // pass. A sell's SL and TP are measured from the ask.
            Assert.Throws<SlTooCloseException>(() => sim.CheckMarket(OrderType.BUY, 110000, 0));
            sim.CheckMarket(OrderType.BUY, 109999, 110001);
            Assert.Throws<TpTooCloseException>(() => sim.CheckMarket(OrderType.SELL, 0, 110010));
            Assert.Throws<SlTooCloseException>(() => sim.CheckMarket(OrderType.SELL, 110010, 0));
            // A pending entry must clear the price it fills on: a buy limit at the ask 110010 is
            // refused and 110009 passes, and a sell stop at the bid 110000 is refused. An SL or TP
            // equal to the entry is too close, and a zero entry is invalid.
            Assert.Throws<PendingTooCloseException>(() => sim.CheckPending(OrderType.BUYLIMIT, 110010, 0, 0));
            sim.CheckPending(OrderType.BUYLIMIT, 110009, 0, 0);
            Assert.Throws<PendingTooCloseException>(() => sim.CheckPending(OrderType.SELLSTOP, 110000, 0, 0));
            Assert.Throws<SlTooCloseException>(() => sim.CheckPending(OrderType.BUYSTOP, 110100, 110100, 0));
            Assert.Throws<TpTooCloseException>(() => sim.CheckPending(OrderType.SELLLIMIT, 110100, 0, 110100));
            Assert.Throws<InvalidEntryPriceException>(() => sim.CheckPending(OrderType.BUYSTOP, 0, 0, 0));

            // Once the bid drops to 109995, keeping SL 109990 is allowed, but moving the SL up to
            // the bid itself is not.
            Order order = sim.OpenMarketOrder(OrderType.BUY, 10, 109990, 0);
            Feed(109995);
            sim.ModifyMarketOrder(order, 109990, 0);
            Assert.Throws<SlTooCloseException>(() => sim.ModifyMarketOrder(order, 109995, 0));
        }

        [Fact]
        public void StopsTargetsAndPendingFills()
        {
            // Buy fills at ask 110010 and sell at bid 110000. The buy's SL and TP are checked
            // against the bid, the sell's against the ask.
            Order buy = sim.OpenMarketOrder(OrderType.BUY, 10, 109990, 110050);
            Order sell = sim.OpenMarketOrder(OrderType.SELL, 10, 110030, 109950);
            Order limit = sim.PlacePendingOrder(OrderType.BUYLIMIT, 109980, 10, 0, 0);
            Order stop = sim.PlacePendingOrder(OrderType.SELLSTOP, 109960, 10, 0, 0);
            // Ask 110029 is one point below the sell SL at 110030, so nothing closes yet. The next
            // tick's ask of 110030 stops it.
            Feed(110019);
            Assert.Equal(2, sim.marketOrders.Count);
            Feed(110020);
            // Sell 0.10 lot from 110000 to 110030: -30 points × 0.1 = -3.0.
            Assert.Equal(new object[] { OperationType.SL, 110030, -3.0 }, new object[] { sell.closeOperationType, sell.closePrice, sell.GetProfit() });
            Feed(110050);
            // Buy 0.10 lot from 110010 to its TP at bid 110050: +40 × 0.1 = 4.0.
            Assert.Equal(new object[] { OperationType.TP, 110050, 4.0 }, new object[] { buy.closeOperationType, buy.closePrice, buy.GetProfit() });
            // Ask 109981 is one point above the buy limit at 109980, so the order waits. At ask
            // 109980 it fills at its own price, with that tick's time.
            Feed(109971);
            Assert.Contains(limit, sim.pendingOrders);
            Feed(109970);
            Assert.Equal(new object[] { OrderType.BUY, 109980, time }, new object[] { limit.type, limit.openPrice, limit.openTime });
            // The sell stop triggers when the bid reaches 109960. Both fills are logged as
            // EXECUTE_PENDING.
            Feed(109960);
            Assert.Equal(OrderType.SELL, stop.type);
            Assert.Equal(new[] { OperationType.EXECUTE_PENDING, OperationType.EXECUTE_PENDING }, sim.operations.Skip(sim.operations.Count - 2).Select(o => o.opType).ToArray());
        }

        [Fact]
        public void BreakEvenMovesOnceAndTrailingStopOnlyTightens()
        {
            Order buy = sim.OpenMarketOrder(OrderType.BUY, 10, 0, 0);
            // Break-even and trailing values are in pips of 10 points. The buy opened at ask
            // 110010. At bid 110039 it is 29 points up, short of 3 pips, so nothing moves. At
            // 110040 the SL moves to entry plus 1 pip, 110020.
            buy.breakEvenAt = 3;
            buy.breakEvenMoveTo = 1;
            Order sell = sim.OpenMarketOrder(OrderType.SELL, 10, 0, 0);
            // Sell opened at bid 110000. Trailing begins once it is 1 pip in profit and keeps the
            // SL 2 pips above the ask.
            sell.trailingStop = 2;
            sell.trailingStart = 1;
            Feed(110039);
            Assert.Equal(0, buy.stopLoss);
            Feed(110040);
            Assert.Equal(110020, buy.stopLoss);
            // Ask 110001 is a loss, so the sell has no SL yet. Ask 109990 is 1 pip up and sets SL
            // 110010.
            Feed(109991);
            Assert.Equal(0, sell.stopLoss);
            Feed(109980);
            Assert.Equal(110010, sell.stopLoss);
            // Ask 109995 would loosen the SL to 110015, so it stays at 110010. Ask 109980 tightens
            // it to 110000.
            Feed(109985);
            Assert.Equal(110010, sell.stopLoss);
            Feed(109970);
            Assert.Equal(110000, sell.stopLoss);
            // The buy's moved SL at 110020 was hit as soon as the bid fell to 109991.
            Assert.Equal(OperationType.SL, buy.closeOperationType);
        }

        [Fact]
        public void OcoGroupDeletesTheRestWhenOneFills()
        {
            Order up = sim.PlacePendingOrder(OrderType.BUYSTOP, 110050, 10, 0, 0);
            Order down = sim.PlacePendingOrder(OrderType.SELLSTOP, 109950, 10, 0, 0);
            Order other = sim.PlacePendingOrder(OrderType.SELLLIMIT, 110100, 10, 0, 0);
            Order alone = sim.PlacePendingOrder(OrderType.BUYLIMIT, 109900, 10, 0, 0);
            // up, down and other form the OCO group; alone stays outside it.
            foreach (Order o in new[] { up, down, other })
            {
                sim.ocoGroup.AddOrRemoveOrder(o);
            }
            // A member deleted by hand keeps its own DEL_PENDING reason when the group later
            // fires.
            sim.DeletePendingOrder(other, OperationType.DEL_PENDING);
            // Ask 110040 is short of the buy stop at 110050, so the three remaining orders stay.
            // The next ask of 110050 fills it, down goes as DEL_PENDING_OCO, and the group ends
            // empty.
            Feed(110030);
            Assert.Equal(3, sim.pendingOrders.Count);
            Feed(110040);
            Assert.Equal(OrderType.BUY, up.type);
            Assert.Equal(OperationType.DEL_PENDING_OCO, down.closeOperationType);
            Assert.Equal(OperationType.DEL_PENDING, other.closeOperationType);
            Assert.Equal(new[] { alone }, sim.pendingOrders);
            Assert.Equal(0, sim.ocoGroup.GroupSize);
        }

        [Fact]
        public void PartialCloseSplitsTheOrderAndAFullPartCloseClosesIt()
        {
            Order order = sim.OpenMarketOrder(OrderType.BUY, 100, 109900, 110200);
            Feed(110020);
            // 1.00 lot bought at 110010 with the bid now at 110020: closing 0.30 books 10 × 0.3 =
            // $3. The original order becomes the closed 0.30 part. The returned order carries the
            // remaining 0.70 with the same SL and TP.
            Order rest = sim.ClosePartiallyMarketOrder(order, 30, OperationType.PARTIAL_CLOSE);
            Assert.Equal(new[] { 30, 70, 109900, 110200 }, new[] { order.lots, rest.lots, rest.stopLoss, rest.takeProfit });
            Assert.Equal(10000 + 3.0, sim.account.balance);
            // The user action log records the partial close together with its size.
            Assert.Equal(30, ((CloseDelAction)sim.userActions.Last()).lotsToClose);
            // Closing the whole remainder returns no new order and closes it as a plain
            // CLOSE_MARKET. Both parts count as closed trades.
            Assert.Null(sim.ClosePartiallyMarketOrder(rest, 70, OperationType.PARTIAL_CLOSE));
            Assert.Equal(OperationType.CLOSE_MARKET, rest.closeOperationType);
            Assert.Equal(2, sim.statistics.nClosedTrades);
        }

        [Fact]
        public void RewindReplaysTheUserActionsUpToTheTarget()
        {
            string file = Path.Combine(folder, "EURUSD_Dukascopy.ctf");
            Mt4.WriteTickFile(file, DAY, 2);
            sim.Preset(new SimulationSettings { symbol = "EURUSD", accountCurrency = "USD", tickDataFile = file, startingDay = DAY, simulationStartedOnVersion = 1.6 });
            TickFileReader reader = new TickFileReader(file);
            reader.Open();
            reader.MoveToDayStart(DAY);
            reader.StartFeed();
            bool paused = false;
            int fed = 0;
            // Feed 729 ticks, open a buy at the last tick's time, close it 20 ticks later, then
            // feed 20 more.
            reader.FeedNTicks(729, ref paused, ref fed);
            int opened = sim.LastTick.Time;
            Order order = sim.OpenMarketOrder(OrderType.BUY, 10, 0, 0);
            reader.FeedNTicks(20, ref paused, ref fed);
            sim.CloseMarketOrder(order, OperationType.CLOSE_MARKET);
            reader.FeedNTicks(20, ref paused, ref fed);

            int target = opened + 100;
            // The rewind returns the recorded user actions. The reader is placed on the target's
            // day (seconds divided by DAY_SECONDS give the day number) and replays up to target
            // with those actions. The order comes back with the same ticket, open time and price.
            // The close is not replayed, so the order is open again and the last logged action is
            // the opening one.
            Stack<UserAction> actions = sim.RewindToDayBeforeTargetTime(target);
            reader.MoveToDayStart(target / Utils.DAY_SECONDS);
            reader.FeedAfterRewinding(target, 1, actions);
            reader.Close();
            Assert.Equal(target, sim.LastTick.Time);
            Order replayed = sim.marketOrders.Single();
            Assert.Equal(new[] { order.ticket, opened, order.openPrice }, new[] { replayed.ticket, replayed.openTime, replayed.openPrice });
            Assert.Empty(sim.closedMarketOrders);
            Assert.IsType<NewOrderAction>(sim.userActions.Last());
        }

        [Fact]
        public void StatisticsOfWinsLossesAndSpread()
        {
            // Three 1.00-lot trades. Buy 110010→110040 gives +30. Sell at bid 110040 closed at ask
            // 110060 after the spread widens to 20 gives -20. Buy at ask 110060 closed at bid
            // 110055 gives -5.
            Order a = sim.OpenMarketOrder(OrderType.BUY, 100, 0, 0);
            Feed(110040);
            sim.CloseMarketOrder(a, OperationType.CLOSE_MARKET);
            Order b = sim.OpenMarketOrder(OrderType.SELL, 100, 0, 0);
            Feed(110040, 20);
            sim.CloseMarketOrder(b, OperationType.CLOSE_MARKET);
            Order c = sim.OpenMarketOrder(OrderType.BUY, 100, 0, 0);
            Feed(110055);
            sim.CloseMarketOrder(c, OperationType.CLOSE_MARKET);
            Statistics s = sim.statistics;
            Assert.Equal(new[] { 30.0, -20.0, -5.0 }, sim.closedMarketOrders.Select(o => o.GetProfit()));
            // Profit factor is 30/25 = 1.2, and expected payoff is 5/3, shown as 1.67. The two
            // losses are back to back, summing to -25, with -20 the largest and -12.5 their mean.
            Assert.Equal(new object[] { 30.0, -25.0, 1.2, 1.67, 1, 2, 2, -25.0, -20.0, -12.5 },
                new object[] { s.grossProfit, s.grossLoss, s.profitFactor, s.expectedPayoff, s.profitTrades, s.lossTrades, s.maxConsecutiveNumberOfLosses, s.maxConsecutiveLoss, s.largestLossTrade, s.avgLossTrade });
            Assert.Equal(new[] { 2, 1, 1, 0 }, new[] { s.longTrades, s.longTradesWon, s.shortTrades, s.shortTradesWon });
            // The only spreads seen are 10 and one tick of 20, which give the max and min.
            Assert.Equal(new[] { 20, 10, 13 }, new[] { s.maxSpread, s.minSpread, s.avgSpread });
            // Equity peaks at 10030 after the first trade. It falls to 9990 when the last buy
            // opens at ask 110060 against bid 110040, a drawdown of 40.
            Assert.Equal(-40.0, s.maxMoneyDrawdown);
        }

        [Fact]
        public void TickFileDayTableCoversEmptyDays()
        {
            string file = Path.Combine(folder, "t.ctf");
            TickFileBuilder builder = new TickFileBuilder(file, 5, true);
            builder.Create();
            // Data only on DAY and DAY+3, with two ticks sharing second 7 of DAY+3.
            builder.AddDay(new List<Tick> { new Tick(110000, 110010, DAY * Utils.DAY_SECONDS + 5, 0) });
            builder.AddDay(new List<Tick> { new Tick(110100, 110110, (DAY + 3) * Utils.DAY_SECONDS + 7, 0), new Tick(110100, 110111, (DAY + 3) * Utils.DAY_SECONDS + 7, 0), new Tick(110101, 110111, (DAY + 3) * Utils.DAY_SECONDS + 8, 0) });
            builder.Close();
            sim.Preset(new SimulationSettings { tickDataFile = file });

            TickFileReader reader = new TickFileReader(file);
            reader.Open();
            // The table is indexed by day number. The empty days DAY+1 and DAY+2 hold the offset
            // of DAY+3, so seeking into the gap lands on the next day with data.
            long[] table = reader.ReadDayTable();
            Assert.Equal(table[DAY + 1], table[DAY + 3]);
            Assert.Equal(table[DAY + 2], table[DAY + 3]);
            Assert.True(table[DAY + 3] > table[DAY]);
            reader.MoveToDayStart(DAY + 1);
            Assert.Equal((DAY + 3) * Utils.DAY_SECONDS + 7, reader.GetNext().Time);
            // After MoveToExactTime with 2 at second 7, the next read is the tick at second 8,
            // past both ticks stamped 7.
            Assert.True(reader.MoveToExactTime((DAY + 3) * Utils.DAY_SECONDS + 7, 2));
            Assert.Equal(new Tick(110101, 110111, (DAY + 3) * Utils.DAY_SECONDS + 8, 1), reader.GetNext());
            // A time after the last day in the file reports false.
            Assert.False(reader.MoveToExactTime((DAY + 5) * Utils.DAY_SECONDS, 1));
            reader.Close();
        }

        [Fact]
        public void TimeZoneShifts()
        {
            // Two instants 180 days apart, one in winter time and one in summer time.
            int winter = DAY * Utils.DAY_SECONDS, summer = (DAY + 180) * Utils.DAY_SECONDS;
            Start(new SimulationSettings { timeZone = TIME_ZONE.GMT });
            Assert.Equal(new[] { winter, summer }, new[] { Utils.AdjustTimeZone(winter), Utils.AdjustTimeZone(summer) });
            Start(new SimulationSettings { timeZone = TIME_ZONE.NEW_YORK });
            // NEW_YORK adds 2 hours in winter and 3 in summer, and TimeShiftInHours reports that 3
            // as a float.
            Assert.Equal(new[] { winter + 2 * 3600, summer + 3 * 3600 }, new[] { Utils.AdjustTimeZone(winter), Utils.AdjustTimeZone(summer) });
            Assert.Equal(3f, Utils.TimeShiftInHours(summer));
            // FindTimeZone is given both a Windows id and an IANA id. Tokyo has no daylight
            // saving, so the shift is a fixed +9 hours.
            Start(new SimulationSettings { timeZone = TIME_ZONE.OTHER, timeZoneId = Utils.FindTimeZone("Tokyo Standard Time", "Asia/Tokyo").Id });
            Assert.Equal(winter + 9 * 3600, Utils.AdjustTimeZone(winter));

            string file = Path.Combine(folder, "EURUSD_HistDataCom.ctf");
            TickFileBuilder builder = new TickFileBuilder(file, 5, false);
            builder.Create();
            builder.AddDay(new List<Tick> { new Tick(110000, 110010, winter + 60, 0) });
            builder.Close();
            // Even with the zone set to GMT, the tick stored at winter+60 in this file is read
            // back 5 hours later.
            sim.Preset(new SimulationSettings { tickDataFile = file, timeZone = TIME_ZONE.GMT });
            Utils.PrepareTimeZoneShifts();
            TickFileReader reader = new TickFileReader(file);
            reader.Open();
            Assert.Equal(winter + 60 + 5 * 3600, reader.GetNext().Time);
            reader.Close();
        }

        [Fact]
        public void SettingsFileKeepsTemplatesCredentialsFolderAndAddress()
        {
            // The settings file at this path is written and read by the test, and deleted at the
            // end.
            string path = Mt4.SettingsFile;
            GlobalSettings saved = new GlobalSettings { dataFolder = folder, downloadUrl = "http://127.0.0.1:8765/get-signed-url.php", userEmail = "trader@example.com", userCode = "abc123", hideCode = true, licenseAccepted = true };
            saved.AddOrderTemplate(new OrderTemplate { name = "Scalp", lots = 0.3m, sl = 12, slAsPrice = true, comment = "breakout run" });
            saved.SaveSettings();
            GlobalSettings loaded = new GlobalSettings();
            // A fresh object, so every value checked comes from the file on disk; the user code
            // comes back uppercased.
            loaded.LoadSettings();
            Assert.Equal(new object[] { folder, "http://127.0.0.1:8765/get-signed-url.php", "trader@example.com", "ABC123", true, true },
                new object[] { loaded.dataFolder, loaded.downloadUrl, loaded.userEmail, loaded.userCode, loaded.hideCode, loaded.licenseAccepted });
            OrderTemplate tpl = loaded.ListOrderTemplates().Single();
            Assert.Equal(new object[] { "Scalp", 0.3m, 12m, true, "breakout run" }, new object[] { tpl.name, tpl.lots, tpl.sl, tpl.slAsPrice, tpl.comment });
            // The file does not contain the code as plain text in any letter case.
            Assert.DoesNotContain("abc123", File.ReadAllText(path), StringComparison.OrdinalIgnoreCase);

            saved.saveCredentials = false;
            saved.SaveSettings();
            loaded = new GlobalSettings();
            loaded.LoadSettings();
            // With saveCredentials off, email and code load as empty strings.
            Assert.Equal(new[] { "", "" }, new[] { loaded.userEmail, loaded.userCode });
            File.Delete(path);
        }

        [Fact]
        public void HtmlReportListsTradesSummaryAndStatistics()
        {
            // Buy 2.00 lots at ask 110010 with SL 109995, then sell 1.00 lot at bid 110000.
            Order stopped = sim.OpenMarketOrder(OrderType.BUY, 200, 109995, 0);
            stopped.comment = "breakout";
            Order split = sim.OpenMarketOrder(OrderType.SELL, 100, 0, 0);
            // Bid 109995 hits the buy SL: -15 × 2 = -30. Closing 0.40 of the sell at ask 110005
            // adds -5 × 0.4 = -2, so the closed P/L is -32.
            Feed(109995);
            sim.ClosePartiallyMarketOrder(split, 40, OperationType.PARTIAL_CLOSE);
            Feed(109990);
            string report = Path.Combine(folder, "r.htm");
            new HtmlReportGenerator().Save(report, Path.Combine(folder, "r.gif"), true, 800, 400);
            string html = File.ReadAllText(report);
            // Row titles carry the comment plus [sl] for ticket 1. Ticket 2 shows "to #3" because
            // its remainder got ticket 3.
            Assert.Contains("<td title=\"breakout[sl]\">1</td>", html);
            Assert.Contains("<td title=\"to #3\">2</td>", html);
            // Money amounts use a space as the thousands separator.
            Assert.Contains("<td class=mspt>10 000.00</td>", html);
            // The expected fragment is written with CRLF and converted to this platform's newline
            // to match the generated text.
            Assert.Contains("Closed P/L:</b></td>\r\n<td colspan=2 align=right title=\"Commission + Swap + Profit + Taxes\" class=mspt><b>-32.00</b>".Replace("\r\n", Environment.NewLine), html);
            // The chart image is linked by file name only, at the 800×400 size passed to Save.
            Assert.Contains("<img src=\"r.gif\" width=800 height=400", html);
            Assert.Contains("<td colspan=2 class=mspt><b>2</b></td>", html);
        }
    }
}
