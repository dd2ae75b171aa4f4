/*
 * Holds one order's state in integer price points and lots, and derives its profit, drawdown,
 * commission and display strings from the simulation singleton's account and settings. Point and
 * money profit are cached in private fields and refreshed lazily by UpdateProfit only while the
 * order is an open market one, so once it is closed they keep the last computed values.
 * UpdateDrawdowns, UpdateBreakEven and UpdateTrailingStop take tick data and change the order in
 * place, and the last two report whether they moved the stop. An OnDeserializing hook resets the
 * optional fields, so streams that lack them load with defaults.
 */
using System;
using System.Runtime.Serialization;

namespace Trading_Simulator.model
{
    [Serializable]
    public class Order
    {
        public OrderType type;
        /// <summary>
        /// Unix seconds; a closeTime above zero is what marks the order as closed (see IsClosed).
        /// </summary>
        public int openTime;
        public int closeTime;
        public int openPrice;
        /// <summary>
        /// Profit for an open order is measured against closePrice, so this field must hold the
        /// current price for the result to be live.
        /// </summary>
        public int closePrice;
        public int stopLoss;
        public int takeProfit;
        /// <summary>
        /// Money formulas multiply lots by 0.01, so a value of 100 counts as 1.0 in them.
        /// </summary>
        public int lots;
        /// <summary>
        /// Cached results of UpdateProfit; read them through GetProfit and GetPointProfit so that
        /// an open market order is refreshed first.
        /// </summary>
        private double profit;
        private int pointProfit;
        public int ticket;
        /// <summary>
        /// Trailing and break-even distances in pips, converted to points with settings.pipSizePts
        /// by UpdateTrailingStop and UpdateBreakEven.
        /// </summary>
        public int trailingStop;
        public int trailingStart;
        public int breakEvenAt;
        public int breakEvenMoveTo;
        public double balance;
        public double equity;
        public OperationType closeOperationType;
        [OptionalField]
        public int fromTicket = 0;
        [OptionalField]
        public int toTicket = 0;
        [OptionalField]
        public int initialSL = 0;
        [OptionalField]
        public string comment = "";
        /// <summary>
        /// Worst point profit seen so far, zero or negative, together with the rate recorded at
        /// that moment so that GetDrawdown can price it later.
        /// </summary>
        [OptionalField]
        public int maxPointDrawdown = 0;
        [OptionalField]
        public int maxPointDrawdownRate = 0;

        public Order()
        {
        }

        /// <summary>
        /// The deserializer runs neither field initializers nor the constructor, so this hook
        /// restores the optional defaults before stored values overwrite them.
        /// </summary>
        [OnDeserializing]
        void SetCorrectDefaults(StreamingContext sc)
        {
            fromTicket = 0;
            toTicket = 0;
            initialSL = 0;
            comment = "";
            maxPointDrawdown = 0;
            maxPointDrawdownRate = 0;
        }

        public bool IsMarket
        {
            get
            {
                return type == OrderType.BUY || type == OrderType.SELL;
            }
        }

        public bool IsLong
        {
            get
            {
                return type == OrderType.BUY || type == OrderType.BUYLIMIT || type == OrderType.BUYSTOP;
            }
        }

        public bool IsClosed
        {
            get
            {
                return closeTime > 0;
            }
        }

        /// <summary>
        /// Refreshes profit first, then requires a market order to be at least stopLevelPts points
        /// in profit; with stopLevelPts 1, any gain of one point qualifies.
        /// </summary>
        public bool CanInstantlyMoveToBE()
        {
            UpdateProfit();
            return IsMarket && pointProfit >= Simulation.Instance.settings.stopLevelPts;
        }

        /// <summary>
        /// A market order with neither SL nor TP does not qualify, while a pending order always
        /// does.
        /// </summary>
        public bool CanModify()
        {
            return stopLoss > 0 || takeProfit > 0 || !IsMarket;
        }

        /// <summary>
        /// The stop must sit at or beyond entry on the profitable side: for a Buy opened at 10500,
        /// a stop of 10500 or higher qualifies; for a Sell, 10500 or lower.
        /// </summary>
        public bool IsSecuredAtBE()
        {
            if (!IsMarket)
            {
                return false;
            }

            if(stopLoss == 0)
            {
                return false;
            }

            if (type == OrderType.BUY)
            {
                return stopLoss >= openPrice;
            }
            else
            {
                return stopLoss <= openPrice;
            }
        }

        public double GetProfit()
        {
            UpdateProfit();
            return profit;
        }

        public int GetPointProfit()
        {
            UpdateProfit();
            return pointProfit;
        }

        /// <summary>
        /// Prices the worst point drawdown at the rate captured with it, not the current rate. For
        /// example, -200 points at a point value of 1.0 with 100 lots gives -200 * 1.0 * 100 * 0.01
        /// = -200.00.
        /// </summary>
        public double GetDrawdown()
        {
            // negative
            return Utils.FastRoundToTwoDigits(maxPointDrawdown * Simulation.Instance.account.PointValue(maxPointDrawdownRate) * lots * 0.01);
        }

        public int GetPointDrawdown()
        {
            // negative
            return maxPointDrawdown;
        }

        /// <summary>
        /// Pending and closed orders keep their last stored values; only open market orders are
        /// recomputed.
        /// </summary>
        private void UpdateProfit()
        {
            if (!IsMarket || IsClosed)
            {
                return;
            }

            UpdatePointProfit();
            UpdateMoneyProfit();
        }

        private void UpdatePointProfit()
        {
            // A Buy's profit is close minus open, and a Sell takes the negation: a Sell opened at
            // 10500 with closePrice 10450 yields +50 points.
            pointProfit = closePrice - openPrice;
            if (type == OrderType.SELL)
            {
                pointProfit = -pointProfit;
            }
        }

        private void UpdateMoneyProfit()
        {
            double pointValue = Simulation.Instance.account.PointValue();
            // Points times point value times lots times 0.01, rounded to two digits; 50 points at
            // 1.0 with 100 lots gives 50.00.
            profit = Utils.FastRoundToTwoDigits(pointProfit * pointValue * lots * 0.01);
        }

        // gets a single-directional point drawdown and converts it into money value drawdown
        public void UpdateDrawdowns(int bid)
        {
            // Runs whatever IsMarket and IsClosed say, and records only a new low. Because
            // maxPointDrawdown starts at zero, a trade that never goes negative keeps zero and
            // never stores a rate.
            UpdatePointProfit();
            if (pointProfit < maxPointDrawdown)
            {
                maxPointDrawdown = pointProfit;
                maxPointDrawdownRate = bid;
            }
        }

        public bool UpdateBreakEven(Tick tick)
        {
            // returns true, if this order was updated (i.e. BE triggered)
            int pipSizePts = Simulation.Instance.settings.pipSizePts;

            // Fires once price has moved breakEvenAt pips in favour and only ever tightens the
            // stop. For example, a Buy at 10500 with pipSizePts 10, breakEvenAt 20 and
            // breakEvenMoveTo 2: a Bid of 10700 or more sets the stop to 10520, unless it is
            // already at or above that.
            if (type == OrderType.BUY && tick.Bid >= openPrice + breakEvenAt * pipSizePts)
            {
                // set sl at even if not already
                if (stopLoss == 0 || stopLoss < openPrice + breakEvenMoveTo * pipSizePts)
                {
                    stopLoss = openPrice + breakEvenMoveTo * pipSizePts;
                    return true;
                }
            }

            // The Sell mirror uses Ask and moves the stop down to openPrice minus breakEvenMoveTo
            // pips; a zero stop counts as no stop and is always replaced.
            if (type == OrderType.SELL && tick.Ask <= openPrice - breakEvenAt * pipSizePts)
            {
                // set sl at even if not already
                if (stopLoss == 0 || stopLoss > openPrice - breakEvenMoveTo * pipSizePts)
                {
                    stopLoss = openPrice - breakEvenMoveTo * pipSizePts;
                    return true;
                }
            }

            return false;
        }

        public bool UpdateTrailingStop(Tick tick)
        {
            // returns true, if this order was updated (i.e. trailing stop moved)
            int pipSizePts = Simulation.Instance.settings.pipSizePts;

            // Once Bid is trailingStart pips above entry, the stop follows trailingStop pips
            // behind Bid and never moves back. For example, a Buy at 10500 with pipSizePts 10,
            // trailingStart 10 and trailingStop 15: a Bid of 10650 puts the stop at 10500, and a
            // later Bid of 10620 leaves it there.
            if (type == OrderType.BUY && tick.Bid >= openPrice + trailingStart * pipSizePts)
            {
                // move sl behind price if not already there
                if (stopLoss == 0 || stopLoss < tick.Bid - trailingStop * pipSizePts)
                {
                    stopLoss = tick.Bid - trailingStop * pipSizePts;
                    return true;
                }
            }

            // For a Sell, the trigger and distance use Ask, and the stop sits above price and only
            // moves down.
            if (type == OrderType.SELL && tick.Ask <= openPrice - trailingStart * pipSizePts)
            {
                // move sl behind price if not already there
                if (stopLoss == 0 || stopLoss > tick.Ask + trailingStop * pipSizePts)
                {
                    stopLoss = tick.Ask + trailingStop * pipSizePts;
                    return true;
                }
            }

            return false;
        }

        public string TypeStr
        {
            get
            {
                return TypeToString(type);
            }
        }

        public static string TypeToString(OrderType type)
        {
            switch (type)
            {
                case OrderType.BUY:
                    return "Buy";
                case OrderType.SELL:
                    return "Sell";
                case OrderType.BUYLIMIT:
                    return "Buy Limit";
                case OrderType.BUYSTOP:
                    return "Buy Stop";
                case OrderType.SELLLIMIT:
                    return "Sell Limit";
                case OrderType.SELLSTOP:
                    return "Sell Stop";
                default:
                    return "";
            }
        }

        public string LotsStr
        {
            get
            {
                return Utils.LotsToStr(lots);
            }
        }

        public string ProfitStr
        {
            get
            {
                UpdateProfit();
                return String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}", profit);
            }
        }

        public string PipsStr
        {
            get
            {
                UpdateProfit();
                return Utils.PointsToPipsString(pointProfit);
            }
        }

        public string DrawdownStr
        {
            get
            {
                // negative
                return String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}", GetDrawdown());
            }
        }

        public string DrawdownPipsStr
        {
            get
            {
                // negative
                return Utils.PointsToPipsString(maxPointDrawdown);
            }
        }

        public string OpenTimeStr
        {
            get
            {
                if (openTime == 0)
                {
                    return "";
                }

                return Utils.FromUnixTime(openTime).ToString("dd/MM/yyyy HH:mm:ss", Simulation.Instance.globalSettings.cultureInfo);
            }
        }

        public string CloseTimeStr
        {
            get
            {
                if (closeTime == 0)
                {
                    return "";
                }

                return Utils.FromUnixTime(closeTime).ToString("dd/MM/yyyy HH:mm:ss", Simulation.Instance.globalSettings.cultureInfo);
            }
        }

        public string OpenPriceStr
        {
            get
            {

                return Utils.PriceAsString(openPrice);
            }
        }

        public string ClosePriceStr
        {
            get
            {
                return Utils.PriceAsString(closePrice);
            }
        }

        public double PointDistanceMoneyValue(int points)
        {
            // Uses the current point value and Math.Round; 30 points with 50 lots at a point value
            // of 1.0 gives 15.00.
            return Math.Round(lots * 0.01 * Simulation.Instance.account.PointValue() * points, 2);
        }

        public int Duration
        {
            get
            {
                // Meaningful only for a closed order, since an open one has closeTime zero.
                return closeTime - openTime;
            }
        }

        public string DurationAsString()
        {
            int diff = Duration;

            // Splits seconds into days, hours, minutes and seconds, and shows days only when
            // positive: 90061 gives "1d 01:01:01" and 3725 gives "01:02:05".
            int days = diff / (60 * 60 * 24);
            diff %= (60 * 60 * 24);
            int hours = diff / (60 * 60);
            diff %= (60 * 60);
            int minutes = diff / (60);
            diff %= (60);
            int seconds = diff;

            return (days > 0 ? (days.ToString() + "d ") : "") + ZeroStr(hours) + ":" + ZeroStr(minutes) + ":" + ZeroStr(seconds);
        }

        private string ZeroStr(int x)
        {
            // Pads 0–9 to two digits, so 5 becomes "05".
            if (x > 9)
                return x.ToString();

            return "0" + x.ToString();
        }

        public static bool IsCommentAccepted(string comm, ref string message)
        {
            // Rejects the word set in any letter case, and any text containing a pipe, writing the
            // reason into message; comm must not be null, because ToLower is called on it.
            if (comm.ToLower() == "set")
            {
                message = "You cannot use 'set' word as comment.";
                return false;
            }

            if (comm.Contains("|"))
            {
                message = "Sign '|' is not allowed in comments.";
                return false;
            }

            return true;
        }

        public double GetCommission()
        {
            // Pending orders carry no commission; market orders are charged by lot count.
            if (!IsMarket)
            {
                return 0.0;
            }
            
            return CalcCommission(lots);
        }

        public string GetCommissionStr()
        {
            double commission = GetCommission();

            return String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}", -commission);
        }

        public static double CalcCommission(int lots)
        {   
            // Lots times 0.01 times commissionPerLot, rounded to two digits; 150 lots at 7.00 per
            // lot gives 10.50.
            return Utils.FastRoundToTwoDigits(lots * 0.01 * Simulation.Instance.settings.commissionPerLot);
        }
    }
}
