/*
 * Tracks a simulated trading account: balance, equity, floating profit, used and free margin, and
 * paid commissions. Balance and commissions change only through UpdateBalance. Update recomputes
 * the floating figures from per-side totals: lots and the volume-weighted average open price for
 * each side. MarketOrdersNumberHasChanged builds those totals from the simulation's market orders.
 * The totals, the point size and the simulation reference are not serialized, so Preset must run
 * after construction or deserialization. MarketOrdersNumberHasChanged must also run whenever the
 * set of market orders changes, before Update reads the cached totals.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class Account
    {
        public double initialBalance = 10000.00;
        public double balance = 10000.00;
        public double equity = 10000.00;
        public double freeMargin = 10000.00;
        public double profit;
        public double usedMargin;
        
        [NonSerialized]
        private int buyLots;
        [NonSerialized]
        private int sellLots;
        [NonSerialized]
        private double buyAvgPrice;
        [NonSerialized]
        private double sellAvgPrice;
        [NonSerialized]
        private double pointSize;
        [NonSerialized]
        private Simulation sim;
        
        [System.Runtime.Serialization.OptionalField]
        public double paidCommissions;
		
        /// <summary>
        /// Runs before deserialized values are applied, so a stream that lacks paidCommissions
        /// leaves it at 0, while one that has it overwrites this default.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        private void SetCorrectDefaults(System.Runtime.Serialization.StreamingContext sc)
        {
            paidCommissions = 0.0;
        }
        
        /// <summary>
        /// Field initializers give a 10000.00 starting balance, but pointSize and sim stay unset
        /// until Preset is called.
        /// </summary>
        public Account()
        {
        }
        
        public Account(double startingBalance)
        {
            initialBalance = startingBalance;
            balance = startingBalance;
            equity = startingBalance;
            freeMargin = startingBalance;
            profit = 0.0;
            usedMargin = 0.0;
            paidCommissions = 0.0;
            Preset();
        }
        
        public void Preset()
        {
            pointSize = Utils.PriceAsDouble(1);
            sim = Simulation.Instance;
            MarketOrdersNumberHasChanged();
        }
        
        public double PointValue()
        {
            return PointValue(sim.LastTick.Bid);
        }
        
        public double PointValue(int bidPrice)
        {
            if (bidPrice <= 0) return 0.0;
            // With useBaseCurrency the value is divided by the bid converted to a price; otherwise
            // the factor is 1.
            double baseTick = sim.settings.useBaseCurrency ? 1.0/Utils.PriceAsDouble(bidPrice) : 1.0;
            return sim.settings.lotSize * pointSize * baseTick;
        }
        
        public int CalcLotsForRiskedMoney(int dist, double money)
        {
            double val = PointValue() * dist;
            // Lots are counted in hundredths, hence the factor 100: with a point value of 1.0,
            // dist 200 and money 100, 100 / 200 * 100 = 50, i.e. 0.50 lots, rounded down so the
            // risk stays at or under money.
            return (int)Math.Floor(money / val * 100.0); 	
        }
        
        public void UpdateBalance(double profitLoss, double commission)
        {
            // Commission is both accumulated in paidCommissions and deducted from balance, and
            // both are rounded to two decimals after each call.
            paidCommissions = Utils.FastRoundToTwoDigits(paidCommissions + commission);
            balance = Utils.FastRoundToTwoDigits(balance + profitLoss - commission);
        }
        
        public void MarketOrdersNumberHasChanged()
        {
            buyLots = 0;
            sellLots = 0;
            buyAvgPrice = 0;
            sellAvgPrice = 0;
            foreach (Order ord in sim.marketOrders)
            {
                if (ord.type == OrderType.BUY)                                                   
                {
                    buyLots += ord.lots;
                    // Accumulates open price times lots, divided by the side's total below; e.g.
                    // 10 lots at 1000 and 30 at 1200 give 46000 / 40 = 1150.
                    buyAvgPrice += (double)ord.openPrice * ord.lots;
                } else //OP_SELL
                {
                    sellLots += ord.lots;
                    sellAvgPrice += (double)ord.openPrice * ord.lots;
                }
            }
            
            // Guarded so a side with no lots keeps an average of 0, which Update treats as no
            // position on that side.
            if (buyLots > 0) buyAvgPrice /= buyLots;
            if (sellLots > 0) sellAvgPrice /= sellLots;
        }
        
        public double MarginRatio()
        {
            // With no margin in use the ratio is treated as infinite, so IsMarginWarning is false
            // and MarginRatioStr shows a dash.
            if (usedMargin < 0.001) return double.MaxValue;
            return equity / usedMargin;
        }
        
        public bool IsMarginWarning()
        {
            // The warning level is a percentage while the ratio is a fraction: a level of 50 warns
            // once equity is at or below half the used margin.
            return MarginRatio() <= sim.settings.marginWarningLevel * 0.01;
        }
        
        public bool IsBankrupt()
        {
            return equity <= 0.0;
        }
        
        public void Update()
        {
            if (sim.marketOrders.Count > 0)
            {
                double pointValue = PointValue();
                double profit = 0.0;
                // Margin is charged on the larger side only, so offsetting buy and sell lots do
                // not add up.
                double usedMargin = sim.settings.CalcMarginRequirement(buyLots > sellLots ? buyLots : sellLots, sim.LastTick.Bid);
                double commissions = 0.0;
                if (buyAvgPrice > 0)
                {
                    // Long positions are valued at the bid and short ones at the ask; the price
                    // distance times lots becomes money through pointValue * 0.01 below.
                    profit += (sim.LastTick.Bid - buyAvgPrice) * buyLots;
                    // Commission for each side is computed on its aggregate lots and subtracted
                    // from the floating profit.
                    commissions += Order.CalcCommission(buyLots);
                }
                if (sellAvgPrice > 0)
                {
                    profit += (sellAvgPrice - sim.LastTick.Ask) * sellLots;
                    commissions += Order.CalcCommission(sellLots);
                }
                profit *= pointValue * 0.01;
                this.profit = Utils.FastRoundToTwoDigits(profit - commissions);
                this.usedMargin = Utils.FastRoundToTwoDigits(usedMargin);
                equity = Utils.FastRoundToTwoDigits(balance + this.profit);
                freeMargin = Utils.FastRoundToTwoDigits(equity - this.usedMargin);
            }
            else
            {
                // Outside the if-block these names refer to the fields, so the floating figures
                // reset and equity equals balance.
                profit = 0.0;
                usedMargin = 0.0;
                equity = balance;
                freeMargin = equity;
            }
        }
        
        public string MarginRatioStr
        {
            get
            {
                if (usedMargin < 0.001) return "-";
                return String.Format(sim.globalSettings.cultureInfo, "{0:0.0}%", equity / usedMargin * 100.0);
            }
        }
    }
}
