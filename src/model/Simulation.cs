/*
 * Runs a single trading simulation: it holds the account, the open, pending and closed orders, the
 * charts and the recorded user actions, and advances them one tick at a time. Feed is the main
 * loop step: it prepares charts when due, takes a daily snapshot, checks the auto-pause price
 * cross, moves each chart and order, then replays any recorded user actions for that tick. Order
 * entry, modify, close and delete methods validate against the last tick and the stop level, then
 * log an Operation and, for user-initiated changes, a UserAction. Save and Load write and read one
 * binary stream whose field order must match. RewindToDayBeforeTargetTime restores the last daily
 * snapshot and returns the actions to replay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Trading_Simulator.exception;
using Trading_Simulator.pipe;
using Trading_Simulator.userActions;
using Trading_Simulator.Properties;
using System.IO.Compression;


namespace Trading_Simulator.model {
	public sealed class Simulation {
		private static readonly Simulation instance = new Simulation();
		/// <summary>
		/// Rebuilt from the new account in Preset and replaced by Load and LoadDailySave, so it is
		/// null until one of those runs.
		/// </summary>
		public Statistics statistics;
		/// <summary>
		/// Highest ticket handed out so far. NextTicket pre-increments it, so the first order gets
		/// ticket 1.
		/// </summary>
		private int lastTicket;
		/// <summary>
		/// Feed and FeedNoNewTick call PrepareCharts once the feed time reaches this value while
		/// charts exist. Preset and Load set it to 0, so the next feed at a non-negative time
		/// prepares charts.
		/// </summary>
		public int chartsPreparedToTime = 0;
		public MainWindow mainWin;
		public Account account = new Account();
		public SimulationSettings settings = new SimulationSettings();
		public GlobalSettings globalSettings = new GlobalSettings();
		public List<Operation> operations = new List<Operation>();
		public List<Order> closedMarketOrders = new List<Order>();
		public List<Order> marketOrders = new List<Order>();
		public List<Order> pendingOrders = new List<Order>();
		public List<Chart> charts = new List<Chart>();
		public List<UserAction> userActions = new List<UserAction>();
		/// <summary>
		/// Orders whose display needs refreshing. Because it is a set, an order marked several
		/// times in one step appears once.
		/// </summary>
		public HashSet<Order> ordersToUpdate = new HashSet<Order>();
		public OCOGroup ocoGroup = new OCOGroup();
		private Tick lastTick = Tick.NullTick();
		/// <summary>
		/// One compressed snapshot per day index, taken from the feed time divided by
		/// Utils.DAY_SECONDS. A null entry means no snapshot exists for that day yet.
		/// </summary>
		private List<byte[]> dailySaves = new List<byte[]>(MAX_DAYS);	// days 0, 1, 2...
		private static int MAX_DAYS = 30000;

		private Simulation() { }

		public static Simulation Instance {
			get { return instance; }
		}

		public int CurrentTime {
			get { return lastTick.Time; }
		}

		public Tick LastTick {
			get { return lastTick; }
		}

		/// <summary>
		/// Spread in points. It is 0 before any real tick. For example, Bid 10000 and Ask 10003
		/// give 3.
		/// </summary>
		public int Spread {
			get { return lastTick.IsNull() ? 0 : lastTick.Ask - lastTick.Bid; }
		}

		public string SpreadStr {
			get { return Utils.PointsToPipsString(Spread); }
		}

		/// <summary>
		/// The ticket counter includes pending orders and partial-close remainders, so each of
		/// these counts toward the demo limit.
		/// </summary>
		public bool HasDemoExpired() {
			return globalSettings.isDemo && lastTicket > GlobalSettings.MAX_DEMO_TRADES;
		}

		/// <summary>
		/// Starts a fresh run with these settings. It replaces the account and statistics and
		/// empties the order, chart, action and snapshot lists.
		/// </summary>
		public void Preset(SimulationSettings settings) {
			this.settings = settings;
			account = new Account(settings.startingBalance);
            statistics = new Statistics(account);
            operations.Clear();
            closedMarketOrders.Clear();
            marketOrders.Clear();
            pendingOrders.Clear();
            charts.Clear();
            userActions.Clear();
            dailySaves.Clear();
			// preinitialize to make sure that all indexes from 0 to MAX_DAYS-1 can be set
			dailySaves.AddRange(Enumerable.Repeat<byte[]>(null, MAX_DAYS));
			// Ticket numbering restarts, so the next order gets ticket 1 again.
			lastTicket = 0;
			lastTick = new Tick();
			account.Preset();
			chartsPreparedToTime = 0;
		}

		public int NextTicket() {
			return ++lastTicket;
		}

		// Feeds a new tick. Returns true if an auto pause has been triggered.
		public bool Feed(Tick tick, Stack<UserAction> actionsToTake = null) {
			if (tick.Time >= chartsPreparedToTime && charts.Count > 0) {
				PrepareCharts();
			}
			if (settings.CapableOfRewinding) {
				CheckAndMakeDailySave(tick.Time);
			}
			bool autoPauseFlag = false;
			// The check compares the previous bid with the new one, so it must run before lastTick
			// is replaced. For example, with trigger 11000, a last bid of 10995 and a new bid of
			// 11002, the price crossed upward and the flag is set. If the last bid equals the
			// trigger exactly, neither strict comparison holds and nothing fires.
			if (settings.autoPause.onBidPrice && !lastTick.IsNull()) {
				if ((lastTick.Bid < settings.autoPause.bidPrice && tick.Bid >= settings.autoPause.bidPrice)
				|| (lastTick.Bid > settings.autoPause.bidPrice && tick.Bid <= settings.autoPause.bidPrice)) {
					autoPauseFlag = true;
					settings.autoPause.onBidPrice = false;	// disable this trigger
				}
			}
			this.lastTick = tick;
			// Iterating from the end keeps the loop valid if a chart update changes the list.
			for (int i = charts.Count - 1; i >= 0; i--) {
				charts[i].Update(tick);
			}
			UpdateMarketOrders(ref autoPauseFlag);
			UpdatePendingOrders(ref autoPauseFlag);
			UpdateOCO();
			account.Update();
			statistics.Update(tick);
			// The stack must hold actions in time order with the earliest on top, as
			// ShortenUserActionsList builds it. Only actions whose time and tick-in-second both
			// match this tick are executed, and the first mismatch stops replay until a later
			// tick.
			if (actionsToTake != null) {
				while (actionsToTake.Count > 0) {
					var act = actionsToTake.Peek();
					if (act.time != tick.Time || act.tickInSecond != tick.TickInSecond) {
						break;
					}
					actionsToTake.Pop().Execute(this);
				}
			}
			return autoPauseFlag;
		}

		// Goes 1 second (time) into the future. No new tick shall be created.
		// Only user activities can be checked.
		public void FeedNoNewTick(int time, Stack<UserAction> actionsToTake = null) {
			if (time >= chartsPreparedToTime && charts.Count > 0) {
				PrepareCharts();
			}
			if (settings.CapableOfRewinding) {
				CheckAndMakeDailySave(time);
			}
			lastTick.SetTime(time);
			if (actionsToTake != null) {
				while (actionsToTake.Count > 0) {
					var act = actionsToTake.Peek();
					if (time != act.time) {
						break;
					}
					actionsToTake.Pop().Execute(this);
				}
			}
		}

		private void UpdateOCO() {
			if (ocoGroup.IsTriggered()) {
				ocoGroup.DeleteRemainingOrders();
			}
		}

		/// <summary>
		/// Iterates backward so that RemoveAt does not skip the next order. A BUY is judged on Bid
		/// and a SELL on Ask. Stop loss is tested before take profit, so a tick satisfying both
		/// closes the order by SL.
		/// </summary>
		private void UpdateMarketOrders(ref bool autoPauseFired) {
			if (marketOrders.Count > 0) {
				// Called once per tick before the loop, and only when market orders exist.
				account.PointValue(); // update point value
				for (int i = marketOrders.Count - 1; i >= 0; i--) {
					var ord = marketOrders[i];
					if (ord.stopLoss > 0) {
						// check stop loss
						if (ord.type == OrderType.BUY && lastTick.Bid <= ord.stopLoss) {
							marketOrders.RemoveAt(i);
							// The order is removed from marketOrders here, before the close
							// routine runs, because CloseOrderBySL does not remove it itself.
							CloseOrderBySL(ord);
							if (settings.autoPause.onSlTp) {
								autoPauseFired = true;
							}
							continue;
						} else if (ord.type == OrderType.SELL && lastTick.Ask >= ord.stopLoss) {
							marketOrders.RemoveAt(i);
							CloseOrderBySL(ord);
							if (settings.autoPause.onSlTp) {
								autoPauseFired = true;
							}
							continue;
						}
					}
					if (ord.takeProfit > 0) {
						// check take profit
						if (ord.type == OrderType.BUY && lastTick.Bid >= ord.takeProfit) {
							marketOrders.RemoveAt(i);
							CloseOrderByTP(ord);
							if (settings.autoPause.onSlTp) {
								autoPauseFired = true;
							}
							continue;
						} else if (ord.type == OrderType.SELL && lastTick.Ask <= ord.takeProfit) {
							marketOrders.RemoveAt(i);
							CloseOrderByTP(ord);
							if (settings.autoPause.onSlTp) {
								autoPauseFired = true;
							}
							continue;
						}
					}
					// Orders that stay open get their floating close price from the side they
					// would close on.
					if (ord.type == OrderType.BUY) {
						ord.closePrice = lastTick.Bid;
					} else {
						ord.closePrice = lastTick.Ask;
					}
					ord.UpdateDrawdowns(lastTick.Bid);
					// check break even & trailing
					bool changed = false;
					// Break-even is only attempted while the trigger distance exceeds the move-to
					// distance. Both break-even and trailing may move the stop in the same tick.
					if (ord.breakEvenAt > ord.breakEvenMoveTo && ord.UpdateBreakEven(lastTick)) {
						changed = true;
					}
					if (ord.trailingStop > 0 && ord.UpdateTrailingStop(lastTick)) {
						changed = true;
					}
					if (changed) {
						MarkOrderForUpdate(ord);
					}
				}
			}
		}

		/// <summary>
		/// Trigger rules: buy limit fills when Ask falls to the entry or below, buy stop when Ask
		/// rises to it or above, sell limit when Bid rises to it or above, and sell stop when Bid
		/// falls to it or below. A triggered order leaves the pending list whether or not it could
		/// be filled.
		/// </summary>
		private void UpdatePendingOrders(ref bool autoPauseFired) {
			for (int i = pendingOrders.Count - 1; i >= 0; i--) {
				var ord = pendingOrders[i];
				if (ord.type == OrderType.BUYLIMIT && lastTick.Ask <= ord.openPrice) {
					ExecutePending(ord);
					pendingOrders.RemoveAt(i);
					if (settings.autoPause.onPendingExecution) {
						autoPauseFired = true;
					}
				} else if (ord.type == OrderType.BUYSTOP && lastTick.Ask >= ord.openPrice) {
					ExecutePending(ord);
					pendingOrders.RemoveAt(i);
					if (settings.autoPause.onPendingExecution) {
						autoPauseFired = true;
					}
				} else if (ord.type == OrderType.SELLLIMIT && lastTick.Bid >= ord.openPrice) {
					ExecutePending(ord);
					pendingOrders.RemoveAt(i);
					if (settings.autoPause.onPendingExecution) {
						autoPauseFired = true;
					}
				} else if (ord.type == OrderType.SELLSTOP && lastTick.Bid <= ord.openPrice) {
					ExecutePending(ord);
					pendingOrders.RemoveAt(i);
					if (settings.autoPause.onPendingExecution) {
						autoPauseFired = true;
					}
				} else {
					// only update close price
					if (ord.IsLong) {
						ord.closePrice = lastTick.Ask;
					} else {
						ord.closePrice = lastTick.Bid;
					}
				}
			}
		}

		/// <summary>
		/// Turns a triggered pending order into a market order, or records why it could not. On the
		/// margin or commission failure paths, the order only gets a close time and an operation,
		/// and it is not added to any list.
		/// </summary>
		private void ExecutePending(Order ord) {
			OrderType type = (ord.type == OrderType.BUYLIMIT || ord.type == OrderType.BUYSTOP)
				? OrderType.BUY : OrderType.SELL;
			if (!CheckMarginForNewTrade(type, ord.lots)) {
				// no margin
				ord.closeTime = lastTick.Time;
				Operation opNoMargin = new Operation(ord, OperationType.DEL_PENDING_NO_MARGIN);
				operations.Add(opNoMargin);
			}
			else if (!CheckCommissionForNewTrade(ord.lots)) {
				// not enough equity for commission
				ord.closeTime = lastTick.Time;
				Operation opNoEquityForCommission = new Operation(ord, OperationType.DEL_PENDING_NO_EQ_FOR_COMMISSION);
				operations.Add(opNoEquityForCommission);
			}
			else {
				// market order placed
				ord.openTime = lastTick.Time;
				// Keeps the original ticket and entry price. Only the type changes to plain BUY or
				// SELL. initialSL is fixed at this moment.
				ord.type = ord.IsLong ? OrderType.BUY : OrderType.SELL;
				ord.initialSL = ord.stopLoss;
				marketOrders.Add(ord);
				account.MarketOrdersNumberHasChanged();
				account.Update();
				Operation opExecute = new Operation(ord, OperationType.EXECUTE_PENDING);
				operations.Add(opExecute);
				statistics.Update();
			}
			MarkOrderForUpdate(ord);
		}

		/// <summary>
		/// The fill is booked at the stop level itself, not at the tick price that crossed it. The
		/// balance and equity after the close are stamped on the order.
		/// </summary>
		private void CloseOrderBySL(Order ord) {
			ord.closePrice = ord.stopLoss;
			ord.UpdateDrawdowns(lastTick.Bid);
			account.UpdateBalance(ord.GetProfit(), ord.GetCommission());
			ord.closeTime = lastTick.Time;
			account.MarketOrdersNumberHasChanged();
			account.Update();
			ord.balance = account.balance;
			ord.equity = account.equity;
			ord.closeOperationType = OperationType.SL;
			closedMarketOrders.Add(ord);
			Operation opSl = new Operation(ord, OperationType.SL);
			operations.Add(opSl);
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		/// <summary>
		/// Same as CloseOrderBySL, but the order is filled at the take-profit level and tagged TP.
		/// </summary>
		private void CloseOrderByTP(Order ord) {
			ord.closePrice = ord.takeProfit;
			ord.UpdateDrawdowns(lastTick.Bid);
			account.UpdateBalance(ord.GetProfit(), ord.GetCommission());
			ord.closeTime = lastTick.Time; 
			account.MarketOrdersNumberHasChanged();
			account.Update();
			ord.balance = account.balance;
			ord.equity = account.equity;
			ord.closeOperationType = OperationType.TP;
			closedMarketOrders.Add(ord);
			Operation opTp = new Operation(ord, OperationType.TP);
			operations.Add(opTp);
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		/// <summary>
		/// All checks run before any state changes, so a thrown exception leaves the simulation
		/// untouched. For example, with Bid 10000 and Ask 10002, a BUY opens at 10002 with close
		/// price 10000, so it starts 2 points down. Any type other than BUY is priced as a sell.
		/// </summary>
		public Order OpenMarketOrder(OrderType type, int lots, int sl, int tp) {
			if (lots <= 0) {
				throw new RiskException();
			}
			// may throw exceptions
			CheckMarket(type, sl, tp, lots);
			var ord = new Order();
			ord.lots = lots;
			ord.openPrice = (type == OrderType.BUY) ? lastTick.Ask : lastTick.Bid;
			ord.closePrice = (type == OrderType.BUY) ? lastTick.Bid : lastTick.Ask;
			ord.openTime = lastTick.Time;
			ord.stopLoss = sl;
			ord.initialSL = sl;
			ord.takeProfit = tp;
			ord.ticket = NextTicket();
			ord.type = type;
			marketOrders.Add(ord);
			Operation op = new Operation(ord, OperationType.OPEN_MARKET);
			operations.Add(op);
			// user action
			UserAction act = new NewOrderAction(lastTick, type, ord.openPrice, sl, tp, lots);
			userActions.Add(act);
			// update account and marks on chart
			account.MarketOrdersNumberHasChanged();
			account.Update();
			MarkOrderForUpdate(ord);
			statistics.Update();
			return ord;
		}

		// throws exceptions
		public void CheckMarket(OrderType type, int sl, int tp, int lots = 0, Order ord = null) {
			if ((lots > 0) && !CheckMarginForNewTrade(type, lots)) {
				throw new NotEnoughMarginException();
			}
			if ((lots > 0) && !CheckCommissionForNewTrade(lots)) {
				throw new NotEnoughMoneyForCommissionException();
			}
			if (type == OrderType.BUY) {
				if ((sl > 0) && (sl > lastTick.Bid - settings.stopLevelPts)) {	// in MT4, SL == (lastTick.Bid - settings.stopLevelPts) is allowed
					if ((ord == null) || (sl != ord.stopLoss)) {	// trying to change sl => exception, as well
						throw new SlTooCloseException();
					}
				}
				if ((tp > 0) && (tp < lastTick.Bid + settings.stopLevelPts)) {
					if ((ord == null) || (tp != ord.takeProfit)) {	// trying to change tp => exception, as well
						throw new TpTooCloseException();
					}
				}
			}
			if (type == OrderType.SELL) {
				if ((sl > 0) && (sl < lastTick.Ask + settings.stopLevelPts)) {
					if ((ord == null) || (sl != ord.stopLoss)) {	// trying to change sl => exception, as well
						throw new SlTooCloseException();
					}
				}
				if ((tp > 0) && (tp > lastTick.Ask - settings.stopLevelPts)) {
					if ((ord == null) || (tp != ord.takeProfit)) {	// trying to change tp => exception, as well
						throw new TpTooCloseException();
					}
				}
			}
		}

		public Order PlacePendingOrder(OrderType type, int price, int lots, int sl, int tp) {
			if (lots <= 0) {
				throw new RiskException();
			}
			// may throw exceptions
			CheckPending(type, price, sl, tp);
			var ord = new Order();
			ord.lots = lots;
			ord.openPrice = price;
			ord.type = type;
			ord.closePrice = (ord.IsLong ? lastTick.Ask : lastTick.Bid);
			ord.openTime = lastTick.Time;
			ord.stopLoss = sl;
			ord.takeProfit = tp;
			ord.ticket = NextTicket();
			pendingOrders.Add(ord);
			Operation op = new Operation(ord, OperationType.PLACE_PENDING);
			// user action
			UserAction act = new NewOrderAction(lastTick, type, ord.openPrice, sl, tp, lots);
			userActions.Add(act);
			
			operations.Add(op);
			MarkOrderForUpdate(ord);
			statistics.Update();
			return ord;
		}

		// throws exceptions
		public void CheckPending(OrderType type, int price, int sl, int tp, Order ord = null) {
			if (price <= 0) {
				throw new InvalidEntryPriceException();
			}
			if (type == OrderType.BUYLIMIT && price > lastTick.Ask - settings.stopLevelPts) {
				if ((ord == null) || (price != ord.openPrice)) {	// trying to change entry prise => exception, as well
					throw new PendingTooCloseException();
				}
			}
			if (type == OrderType.BUYSTOP && price < lastTick.Ask + settings.stopLevelPts) {
				if ((ord == null) || (price != ord.openPrice)) {	// trying to change entry prise => exception, as well
					throw new PendingTooCloseException();
				}
			}
			if (type == OrderType.SELLLIMIT && price < lastTick.Bid + settings.stopLevelPts) {
				if ((ord == null) || (price != ord.openPrice)) {	// trying to change entry prise => exception, as well
					throw new PendingTooCloseException();
				}
			}
			if (type == OrderType.SELLSTOP && price > lastTick.Bid - settings.stopLevelPts) {
				if ((ord == null) || (price != ord.openPrice)) {	// trying to change entry prise => exception, as well
					throw new PendingTooCloseException();
				}
			}
			if ((type == OrderType.BUYLIMIT) || (type == OrderType.BUYSTOP)) {
				if ((sl > 0) && (sl > price - settings.stopLevelPts)) {
					throw new SlTooCloseException();
				}
				if ((tp > 0) && (tp < price + settings.stopLevelPts)) {
					throw new TpTooCloseException();
				}
			}
			if ((type == OrderType.SELLLIMIT) || (type == OrderType.SELLSTOP)) {
				if ((sl > 0) && (sl < price + settings.stopLevelPts)) {
					throw new SlTooCloseException();
				}
				if ((tp > 0) && (tp > price - settings.stopLevelPts)) {
					throw new TpTooCloseException();
				}
			}
		}

		/// <summary>
		/// Fills at the current closing side: Bid for BUY, Ask otherwise. Only CLOSE_MARKET records
		/// a user action, so automatic closes are not replayed.
		/// </summary>
		public void CloseMarketOrder(Order ord, OperationType operationType) {
			ord.closePrice = (ord.type == OrderType.BUY) ? lastTick.Bid : lastTick.Ask;
			ord.UpdateDrawdowns(lastTick.Bid);
			account.UpdateBalance(ord.GetProfit(), ord.GetCommission());
			ord.closeTime = lastTick.Time;
			marketOrders.Remove(ord);
			account.MarketOrdersNumberHasChanged();
			account.Update();
			ord.balance = account.balance;
			ord.equity = account.equity;
			ord.closeOperationType = operationType;
			closedMarketOrders.Add(ord);
			Operation op = new Operation(ord, operationType);
			operations.Add(op);
			if (operationType == OperationType.CLOSE_MARKET) {
				var act = new CloseDelAction(lastTick, ord.ticket);
				userActions.Add(act);
			}
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		// returns the newly created order, if there is any lot remaining from the original.
		public Order ClosePartiallyMarketOrder(Order ord, int lots, OperationType operationType) {
			int remaining = ord.lots - lots;
			if (remaining <= 0) {
				CloseMarketOrder(ord, (operationType == OperationType.PARTIAL_CLOSE) ? OperationType.CLOSE_MARKET : operationType);
				return null;
			}
			// closing order ord
			ord.closePrice = (ord.type == OrderType.BUY) ? lastTick.Bid : lastTick.Ask;
			ord.lots = lots;
			ord.UpdateDrawdowns(lastTick.Bid);
			account.UpdateBalance(ord.GetProfit(), ord.GetCommission());
			ord.closeTime = lastTick.Time;
			marketOrders.Remove(ord);
			// placing a new Order for the rest
			var newOrd = new Order();			
			newOrd.lots = remaining;
			newOrd.openPrice = ord.openPrice;
			newOrd.type = ord.type;
			newOrd.closePrice = (newOrd.type == OrderType.BUY) ? lastTick.Bid : lastTick.Ask;
			newOrd.openTime = ord.openTime;
			newOrd.stopLoss = ord.stopLoss;
			newOrd.initialSL = ord.initialSL;
			newOrd.takeProfit = ord.takeProfit;
			newOrd.ticket = NextTicket();
			newOrd.trailingStop = ord.trailingStop;
			newOrd.trailingStart = ord.trailingStart;
			newOrd.breakEvenAt = ord.breakEvenAt;
			newOrd.breakEvenMoveTo = ord.breakEvenMoveTo;
			newOrd.comment = ord.comment;
			// we copy statistics, so that A.MAE + A.MFE = A.MAE1 + A.MFE1 + A.MAE2 + A.MFE2
			newOrd.maxPointDrawdownRate = ord.maxPointDrawdownRate;
			newOrd.maxPointDrawdown = ord.maxPointDrawdown;
			// link order tickets together
			newOrd.fromTicket = ord.ticket;
			ord.toTicket = newOrd.ticket;
			marketOrders.Add(newOrd);
			account.MarketOrdersNumberHasChanged();
			account.Update();
			ord.balance = account.balance;
			ord.equity = account.equity;
			ord.closeOperationType = operationType;
			closedMarketOrders.Add(ord);
			// operations
			Operation op = new Operation(ord, operationType);
			operations.Add(op);
			if (operationType == OperationType.PARTIAL_CLOSE) {
				var act = new CloseDelAction(lastTick, ord.ticket, lots);
				userActions.Add(act);
			}
			// mark both to view updates
			MarkOrderForUpdate(ord);
			MarkOrderForUpdate(newOrd);
			statistics.Update();
			return newOrd;
		}

		/// <summary>
		/// Only DEL_PENDING records a user action. Deletions caused by other operation types are
		/// not replayed.
		/// </summary>
		public void DeletePendingOrder(Order ord, OperationType operationType) {
			ord.closeTime = lastTick.Time;
			ord.closeOperationType = operationType;
			pendingOrders.Remove(ord);
			Operation op = new Operation(ord, operationType);
			operations.Add(op);
			if (operationType == OperationType.DEL_PENDING) {
				var act = new CloseDelAction(lastTick, ord.ticket);
				userActions.Add(act);
			}
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		public void ModifyMarketOrder(Order ord, int sl, int tp) {
			CheckMarket(ord.type, sl, tp, 0, ord);	// throws exception
			ord.stopLoss = sl;
			ord.takeProfit = tp;
			// An entry price of 0 in the action marks a market-order modification.
			var act = new ModOrderAction(lastTick, ord.ticket, 0, sl, tp);
			userActions.Add(act);
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		public void ModifyPendingOrder(Order ord, int price, int sl, int tp) {
			CheckPending(ord.type, price, sl, tp, ord);
			ord.openPrice = price;
			ord.stopLoss = sl;
			ord.takeProfit = tp;
			var act = new ModOrderAction(lastTick, ord.ticket, price, sl, tp);
			userActions.Add(act);
			MarkOrderForUpdate(ord);
			statistics.Update();
		}

		/// <summary>
		/// Searches open orders first, then pending ones. Closed orders are only reachable through
		/// FindClosedMarketOrder.
		/// </summary>
		public Order FindOrder(int ticket) {
			for (int i = 0; i < marketOrders.Count; i++) {
				if (marketOrders[i].ticket == ticket) {
					return marketOrders[i];
				}
			}
			for (int i = 0; i < pendingOrders.Count; i++) {
				if (pendingOrders[i].ticket == ticket) {
					return pendingOrders[i];
				}
			}
			// not found
			return null;
		}

		public Order FindClosedMarketOrder(int ticket) {
			for (int i = 0; i < closedMarketOrders.Count; i++) {
				if (closedMarketOrders[i].ticket == ticket) {
					return closedMarketOrders[i];
				}
			}
			// no such order found
			return null;
		}

		// check whether Orders with the applied parameters can be placed
		private bool CheckMarginForNewTrade(OrderType type, int lots) {
			// calculate existing lot numbers
			int lotsLong = lots;
			int lotsShort = 0;
			for (int i = marketOrders.Count - 1; i >= 0; i--) {
				var ord = marketOrders[i];
				if (ord.type == type) {
					lotsLong += ord.lots;
				} else {
					lotsShort += ord.lots;
				}
			}
			// now calculate margin only if greater side...
			if (lotsLong > lotsShort) {
				double margin = settings.CalcMarginRequirement(Math.Min(lotsLong - lotsShort, lots), lastTick.Bid);
				if (margin > account.freeMargin) {
					return false;
				}
			}
			// check successful
			return true;
		}

		// check whether Orders with the applied parameters can be placed
		private bool CheckCommissionForNewTrade(int lots) {
			// Commission equal to the equity already counts as too much.
			double commission = Order.CalcCommission(lots);
			if (commission >= account.equity) {
				return false;
			}
			return true;
		}

		public void CloseAllMarketOrders(OperationType opType = OperationType.CLOSE_MARKET) {
			// Iterates backward because each close removes the order from marketOrders.
			for (int i = marketOrders.Count - 1; i >= 0; i--) {
				CloseMarketOrder(marketOrders[i], opType);
			}
		}

		public void CloseWinners() {
			for (int i = marketOrders.Count - 1; i >= 0; i--) {
				// The 0.001 band keeps orders at about zero profit out of both CloseWinners and
				// CloseLosers.
				if (marketOrders[i].GetProfit() > 0.001) {
					CloseMarketOrder(marketOrders[i], OperationType.CLOSE_MARKET);
				}
			}
		}

		public void CloseLosers() {
			for (int i = marketOrders.Count - 1; i >= 0; i--) {
				if (marketOrders[i].GetProfit() < -0.001) {
					CloseMarketOrder(marketOrders[i], OperationType.CLOSE_MARKET);
				}
			}
		}

		public void DeleteAllPendingOrders(OperationType opType = OperationType.DEL_PENDING) {
			for (int i = pendingOrders.Count - 1; i >= 0; i--) {
				DeletePendingOrder(pendingOrders[i], opType);
			}
		}

		/// <summary>
		/// The newest order is chosen by open time. On a tie, the strict comparison keeps the first
		/// one met in the backward scan, which is the later one in the list.
		/// </summary>
		public void CloseLastMarketOrder() {
			Order target = null;
			for (int i = marketOrders.Count - 1; i >= 0; i--) {
				if (target == null || marketOrders[i].openTime > target.openTime) {	// take the newest
					target = marketOrders[i];
				}
			}
			if (target != null) {
				CloseMarketOrder(target, OperationType.CLOSE_MARKET);	// user action is automatically saved
			}
		}

		public void DeleteLastPendingOrder() {
			Order target = null;
			for (int i = pendingOrders.Count - 1; i >= 0; i--) {
				if (target == null || pendingOrders[i].openTime > target.openTime) {	// take the newest
					target = pendingOrders[i];
				}
			}
			if (target != null) {
				DeletePendingOrder(target, OperationType.DEL_PENDING);	// user action is automatically saved
			}
		}

		public void WriteChartsToHst() {
			foreach (var chart in charts) {
				chart.WriteToHst();
			}
		}

		public void DeleteHstAndChtFiles() {
			foreach (var chart in charts) {
				chart.DeleteFiles();
			}
		}

		private void MarkOrderForUpdate(Order ord) {
			ordersToUpdate.Add(ord);
		}

		/// <summary>
		/// Rebuilds the set from scratch so that it covers every known order across all three
		/// lists.
		/// </summary>
		public void MarkAllOrdersForUpdate() {
			ordersToUpdate.Clear();
			foreach (var ord in closedMarketOrders) {
				ordersToUpdate.Add(ord);
			}
			foreach (var ord in marketOrders) {
				ordersToUpdate.Add(ord);
			}
			foreach (var ord in pendingOrders) {
				ordersToUpdate.Add(ord);
			}
		}

		public Chart FindChart(int id) {
			for (int i = charts.Count - 1; i >= 0; i--) {
				if (charts[i].Id == id) {
					return charts[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Template files named in the response may still be appearing, so it waits up to 10 tries
		/// of 200 ms, about 2 seconds. It then continues with whichever templates exist.
		/// </summary>
		public void Save(string file, SaveResponse resp) {
			mainWin.SaveAllUserSettings();	// make Settings.Default all up to date
			// files
			List<string> templatePaths = new List<string>();
			for (int i = 0; i < resp.templateNames.Count; i++) {
				templatePaths.Add(Path.Combine(globalSettings.templatesPath, resp.templateNames[i]));
			}
			for (int t = 0; t < 10; t++) {
				if (AllFilesExist(templatePaths)) {
					break;	// good
				} else {
					System.Threading.Thread.Sleep(200);	// retry
				}
			}
			for (int i = 0; i < resp.templateNames.Count; i++) {
				string path = templatePaths[i];
				int chartId = resp.chartIds[i];
				// Each existing template is gzipped into the settings under its chart ID, and the
				// file is then deleted with delete errors ignored. The GZipStream is disposed
				// before ToArray so the compressed data is complete.
				if (File.Exists(path)) {
					// A template that cannot be read fails the save and stays in place.
					var bytes = File.ReadAllBytes(path);
					using (var memoryStream = new MemoryStream()) {
						using (var gzipStream = new GZipStream(memoryStream, CompressionLevel.Fastest)) {
							gzipStream.Write(bytes, 0, bytes.Length);
						}
						settings.AddChartTemplate(chartId, memoryStream.ToArray());
					}
					try {
						File.Delete(path);
					} catch { }
				}
			}
			// actual file
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None)) {
				bf.Serialize(fs, account);
				bf.Serialize(fs, statistics);
				bf.Serialize(fs, settings);
				bf.Serialize(fs, marketOrders);
				bf.Serialize(fs, pendingOrders);
				bf.Serialize(fs, closedMarketOrders);
				bf.Serialize(fs, operations);
				bf.Serialize(fs, charts);
				bf.Serialize(fs, ocoGroup);
				bf.Serialize(fs, lastTicket);
				bf.Serialize(fs, lastTick);
				if (settings.CapableOfRewinding) {
					bf.Serialize(fs, userActions);
					bf.Serialize(fs, dailySaves);
				}
			}
			// Runs only after the file has been written successfully. An exception above leaves
			// those settings in place.
			settings.ClearSaveLoadOnlySettings();
		}

		private bool AllFilesExist(List<string> files) {
			foreach (var file in files) {
				if (!File.Exists(file)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads fields in the same order Save wrote them, through SaveFileBinder, which refuses
		/// foreign types. An `as` cast yields null rather than throwing if the stream holds a
		/// different type.
		/// </summary>
		public void Load(string file) {
			// actual file
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveFileBinder();
			using (var fs = File.OpenRead(file)) {
				account = bf.Deserialize(fs) as Account;
				statistics = bf.Deserialize(fs) as Statistics;
				settings = bf.Deserialize(fs) as SimulationSettings;
				marketOrders = bf.Deserialize(fs) as List<Order>;
				pendingOrders = bf.Deserialize(fs) as List<Order>;
				closedMarketOrders = bf.Deserialize(fs) as List<Order>;
				operations = bf.Deserialize(fs) as List<Operation>;
				charts = bf.Deserialize(fs) as List<Chart>;
				ocoGroup = bf.Deserialize(fs) as OCOGroup;
				lastTicket = (int)bf.Deserialize(fs);
				lastTick = (Tick)bf.Deserialize(fs);
				if (settings.CapableOfRewinding) {
					userActions = bf.Deserialize(fs) as List<UserAction>;
					dailySaves = bf.Deserialize(fs) as List<byte[]>;
				} else {
					userActions.Clear();
					dailySaves.Clear();
				}
			}
			// init charts after load
			var maxId = 0;
			foreach (Chart chart in charts) {
				chart.Init();
				if (chart.Id > maxId) {
					maxId = chart.Id;
				}
			}
			Chart.SetIdCounter(maxId);
			account.Preset();
			ocoGroup.MatchOrdersAfterDeserialization();
			// Resetting this forces chart preparation on the next feed.
			chartsPreparedToTime = 0;
		}

		private void LogLoadedSimulation() {
			foreach (Chart chart in charts) {
				Utils.AddLog(chart.Id.ToString() + " " + chart.ToString());
			}
			Utils.AddLog("market: " + marketOrders.Count);
			Utils.AddLog("closed: " + closedMarketOrders.Count);
			Utils.AddLog("pending: " + pendingOrders.Count);
			Utils.AddLog("operations: " + operations.Count);
			Utils.AddLog("lastTick: " + lastTick.ToString());
			Utils.AddLog("lastTicket: " + lastTicket);
			Utils.AddLog("cur. day: " + (lastTick.Time / Utils.DAY_SECONDS));
			Utils.AddLog("starting day: " + settings.startingDay);
			Utils.AddLog("ending day: " + settings.endingDay);
			Utils.AddLog("started on version: " + settings.simulationStartedOnVersion);
			Utils.AddLog("preceding days: " + settings.precedingDays);
			Utils.AddLog("time zone: " + settings.timeZone);
			Utils.AddLog("saved charts count: " + settings.savedChartIds.Count);
		}

		// save time is in epoch seconds
		private void CheckAndMakeDailySave(int time) {
			if (dailySaves[time / Utils.DAY_SECONDS] != null) {
				return;	// save exists already
			}
			// something to save :)
			BinaryFormatter bf = new BinaryFormatter();
			using (var memstream = new MemoryStream()) {
				// The zip stream must be disposed before memstream.ToArray so that all compressed
				// bytes are flushed.
				using (var zipStream = new GZipStream(memstream, CompressionLevel.Fastest)) {	// compress stream
					bf.Serialize(zipStream, account);
					bf.Serialize(zipStream, statistics);
					bf.Serialize(zipStream, marketOrders);
					bf.Serialize(zipStream, pendingOrders);
					bf.Serialize(zipStream, ocoGroup);
					bf.Serialize(zipStream, lastTicket);
					bf.Serialize(zipStream, lastTick);
				}
				int arrPos = time / Utils.DAY_SECONDS;
				dailySaves[arrPos] = memstream.ToArray();
			}
		}

		// days = epoch sec / Utils.DAY_SECONDS
		private void LoadDailySave(int days) {
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveFileBinder();	// daily saves come from the loaded file, too
			using (MemoryStream memstream = new MemoryStream(dailySaves[days], false)) {
				using (var zipStream = new GZipStream(memstream, CompressionMode.Decompress)) {
					account = bf.Deserialize(zipStream) as Account;
					statistics = bf.Deserialize(zipStream) as Statistics;
					marketOrders = bf.Deserialize(zipStream) as List<Order>;
					pendingOrders = bf.Deserialize(zipStream) as List<Order>;					
					ocoGroup = bf.Deserialize(zipStream) as OCOGroup;
					lastTicket = (int)bf.Deserialize(zipStream);
					lastTick = (Tick)bf.Deserialize(zipStream);
				}
			}
			// refresh all necessary data
			account.Preset();
			ocoGroup.MatchOrdersAfterDeserialization();
		}

		public void AddUserAction(UserAction act) {
			userActions.Add(act);
		}

		// call this before removing a days' save
		// removes all user actions after shortenTime and returns those that can be taken again (time <= targetTime, popped)
		private Stack<UserAction> ShortenUserActionsList(int shortenTime, int targetTime) {
			Stack<UserAction> retVal = new Stack<UserAction>();
			int i = userActions.Count - 1;
			for(; i >= 0 && userActions[i].time >= shortenTime; i--) {
				if (userActions[i].time <= targetTime) {
					retVal.Push(userActions[i]);
				}
			}
			userActions.RemoveRange(i + 1, userActions.Count - i - 1);
			return retVal;
		}

		// sets daily saves from days fromDay to toDay to null
		private void ShortenDailySavesList(int fromDay, int toDay) {
			for (int i = fromDay; i <= toDay; i++) {
				dailySaves[i] = null;
			}
		}

		/// <summary>
		/// Both lists are cut by scanning back while times are at or after shortenTime, so they are
		/// assumed sorted by operation time and close time respectively.
		/// </summary>
		private void ShortenTradeHistory(int shortenTime) {
			int i = operations.Count - 1;
			for(; i >= 0 && operations[i].time >= shortenTime; i--) {
			}
			operations.RemoveRange(i + 1, operations.Count - i - 1);
			i = closedMarketOrders.Count - 1;
			for (; i >= 0 && closedMarketOrders[i].closeTime >= shortenTime; i--) {
			}
			closedMarketOrders.RemoveRange(i + 1, closedMarketOrders.Count - i - 1);
		}

		// returns user actions between time of recent daily save and targetTime (aka userActions to take again)
		public Stack<UserAction> RewindToDayBeforeTargetTime(int targetTime) {
			int targetDay = targetTime / Utils.DAY_SECONDS;
			int curDay = (lastTick.Time) / Utils.DAY_SECONDS;
			int shortenTime = targetDay * Utils.DAY_SECONDS; // place where we cut everything
			ShortenTradeHistory(shortenTime);
			ShortenDailySavesList(targetDay + 1, curDay);
			var userActionsToTake = ShortenUserActionsList(shortenTime, targetTime);
			LoadDailySave(targetDay);
			return userActionsToTake;
		}

		private void PrepareCharts() {
			// The timer is paused while the modal loading window is open, then restarted.
			mainWin.StopTimer(); // stop timer, it may be ran from game (!)
			new LoadingWindow("Preparing charts... ", mainWin).ShowDialog(mainWin);
			mainWin.StartTimer();
		}

		// A save holds only the simulation's own types and the framework's values, arrays, lists
		// and dictionaries in them; any other type named in a file is refused, not created.
		private sealed class SaveFileBinder : SerializationBinder {
			private static readonly string[] FRAMEWORK_GENERICS = { "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
				"System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1" };

			public override Type BindToType(string assemblyName, string typeName) {
				Type type = Type.GetType(typeName + ", " + assemblyName);
				if (type == null || !IsSaveType(type)) {
					throw new SerializationException("Not a simulation save: it holds " + typeName);
				}
				return type;
			}

			/// <summary>
			/// Arrays are judged by their element type. Generics must be one of the listed
			/// core-library definitions, and each type argument must also pass. For example,
			/// List&lt;Order&gt; passes because List`1 is listed and Order lives in the simulation
			/// assembly, while a list of a type from some other library fails. Non-generic types
			/// pass if they come from the simulation's own assembly or are primitives, string,
			/// decimal or DateTime.
			/// </summary>
			private static bool IsSaveType(Type type) {
				if (type.IsArray) {
					return IsSaveType(type.GetElementType());
				}
				if (type.IsGenericType) {
					return type.Assembly == typeof(object).Assembly && FRAMEWORK_GENERICS.Contains(type.GetGenericTypeDefinition().FullName)
						&& type.GetGenericArguments().All(IsSaveType);
				}
				return type.Assembly == typeof(Simulation).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
			}
		}
	}
}
