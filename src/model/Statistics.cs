/*
 * Accumulates run statistics for the account held by the simulation singleton. Each Update
 * refreshes spread and drawdown figures from the given tick or the simulation's last tick, then
 * folds in any market orders closed since the previous call. Closed trades are consumed by index,
 * with nClosedTrades as a cursor into simulation.closedMarketOrders, so each order appended to
 * that list is counted once. Drawdowns are zero or negative and only ever go lower, and trade
 * results are taken net of commission.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class Statistics
    {
        /// <summary>
        /// Replaced with simulation.account on every Update, so the constructor argument matters
        /// only until the first update.
        /// </summary>
        private Account account;

        // these variables are being updated on every tick
        public long ticks = 0;

        public int maxSpread = 0;
        /// <summary>
        /// Starts at Int32.MaxValue so that the first observed spread becomes the minimum.
        /// </summary>
        public int minSpread = Int32.MaxValue;

        public int curSpread = 0;

        /// <summary>
        /// Summed only over real ticks, the same ones counted in ticks, so avgSpread is their mean.
        /// </summary>
        private long sumSpread = 0;
        public int avgSpread = 0;

        public double absoluteDrawdown = 0.0;
        public double absoluteDrawdownPercent = 0.0;

        public double maxMoneyDrawdown = 0.0;
        public double maxMoneyDrawdownPercent = 0.0;

        public double maxRelativeDrawdown = 0.0;
        public double maxRelativeDrawdownMoney = 0.0;

        // updated when trades closed
        public double grossProfit = 0.0;
        public double grossLoss = 0.0;

        public double profitFactor = 0.0; // grossProfit / grossLoss

        public double expectedPayoff = 0.0;

        private double sumProfits = 0.0;
        private double sumLosses = 0.0;

        public int nClosedTrades = 0;
        public int longTrades = 0;
        public int shortTrades = 0;
        public int longTradesWon = 0;
        public int shortTradesWon = 0;
        public int profitTrades = 0;
        public int lossTrades = 0;

        public double largestProfitTrade = 0.0;
        public double largestLossTrade = 0.0;

        public double avgProfitTrade = 0.0;
        public double avgLossTrade = 0.0;

        public int maxConsecutiveNumberOfWins = 0;
        public int maxConsecutiveNumberOfLosses = 0;

        private int curConsecutiveTrades = 0;
        private double curConsecutivePL = 0.0; // PL = profit or loss

        public double maxConsecutiveProfit = 0.0;
        public double maxConsecutiveLoss = 0.0;

        /// <summary>
        /// Highest balance seen across updates and the reference for money and relative drawdowns;
        /// starting at zero, it takes the current balance on the first update when that balance is
        /// positive.
        /// </summary>
        private double maxBalance = 0.0;

        public Statistics(Account acc)
        {
            this.account = acc;
        }

        public void Update()
        {
            // A null tick makes Update reuse the last simulation tick without counting it or
            // adding its spread.
            Update(Tick.NullTick());
        }

        public void Update(Tick tick)
        {
            Simulation simulation = Simulation.Instance;

            account = simulation.account;

            if (tick.IsNull())
            {
                // A reused tick still feeds the current, min and max spread, but not the tick
                // count or the spread sum.
                tick = simulation.LastTick;
            }
            else
            {
                ++ticks;
                sumSpread += tick.Ask - tick.Bid;
            }

            // spread stats
            this.curSpread = tick.Ask - tick.Bid;

            if (this.curSpread < minSpread)
            {
                minSpread = this.curSpread;
            }

            if (this.curSpread > maxSpread)
            {
                maxSpread = this.curSpread;
            }

            // Spreads of 10, 12 and 14 give sumSpread 36 and avgSpread 12.
            avgSpread = Utils.FastRound((double)sumSpread / ticks);

            // drawdown stats
            if (account.balance > maxBalance)
            {
                maxBalance = account.balance;
            }

            // Measured from the starting balance: an initial 10000 with equity 9500 records
            // -500.00 and -5%.
            var absoluteDrawdownActual = Utils.FastRoundToTwoDigits(account.equity - account.initialBalance);
            if (absoluteDrawdownActual < absoluteDrawdown)
            {
                absoluteDrawdown = absoluteDrawdownActual;
                absoluteDrawdownPercent = absoluteDrawdown / account.initialBalance * 100.0;
            }

            // Measured from the peak balance instead: a peak of 12000 with equity 11000 gives
            // -1000.00 and about -8.33%.
            var maxMoneyDrawdownActual = Utils.FastRoundToTwoDigits(account.equity - maxBalance);
            if (maxMoneyDrawdownActual < maxMoneyDrawdown)
            {
                maxMoneyDrawdown = maxMoneyDrawdownActual;
                maxMoneyDrawdownPercent = maxMoneyDrawdown / maxBalance * 100.0;
            }

            // Tracked apart from the money figure, so the worst percentage and the worst amount
            // can come from different moments; the money stored here is the amount at the
            // worst-percentage moment.
            var maxRelativeDrawdownActual = (account.equity - maxBalance) / maxBalance * 100.0;
            if (maxRelativeDrawdownActual < maxRelativeDrawdown)
            {
                maxRelativeDrawdown = maxRelativeDrawdownActual;
                maxRelativeDrawdownMoney = maxMoneyDrawdownActual;
            }

            // trade-related stats
            if (simulation.closedMarketOrders.Count > this.nClosedTrades)
            {
                // Only orders past the cursor are processed, so a closed trade is not recounted on
                // later ticks.
                int allNClosedTrades = simulation.closedMarketOrders.Count;

                for (int i = nClosedTrades; i < allNClosedTrades; i++)
                {
                    Order closedOrder = simulation.closedMarketOrders[i];

                    // A profit of 12.50 with 1.40 commission gives a net 11.10.
                    var profit = Utils.FastRoundToTwoDigits(closedOrder.GetProfit() - closedOrder.GetCommission());

                    if (closedOrder.IsLong)
                    {
                        ++longTrades;

                        // Side win counts use a plain above-zero test, separate from the
                        // classification below.
                        if (profit > 0.0)
                        {
                            ++longTradesWon;
                        }
                    }
                    else
                    {
                        ++shortTrades;
                        if (profit > 0.0)
                        {
                            ++shortTradesWon;
                        }
                    }

                    // Profit above 0.0001 is a win and below -0.0001 a loss; a break-even trade
                    // takes the final else, which ends any streak.
                    if (profit > 0.0001)
                    {
                        grossProfit = Math.Round(grossProfit + profit, 2);
                        sumProfits = Math.Round(sumProfits + profit, 2);

                        ++profitTrades;

                        avgProfitTrade = Math.Round(sumProfits / profitTrades, 2);

                        if (profit > largestProfitTrade)
                        {
                            largestProfitTrade = profit;
                        }

                        // consecutive calcs
                        if (curConsecutivePL > 0.0001)
                        {
                            curConsecutivePL = Math.Round(curConsecutivePL + profit, 2);
                            ++curConsecutiveTrades;
                        }
                        else // different value
                        {
                            curConsecutivePL = profit;
                            curConsecutiveTrades = 1;
                        }

                        if (curConsecutiveTrades > maxConsecutiveNumberOfWins)
                        {
                            maxConsecutiveNumberOfWins = curConsecutiveTrades;
                        }

                        if (curConsecutivePL > maxConsecutiveProfit)
                        {
                            maxConsecutiveProfit = curConsecutivePL;
                        }
                    }
                    else if (profit < -0.0001)
                    {
                        grossLoss = Math.Round(grossLoss + profit, 2);
                        sumLosses = Math.Round(sumLosses + profit, 2);

                        ++lossTrades;

                        avgLossTrade = Math.Round(sumLosses / lossTrades, 2);

                        if (profit < largestLossTrade)
                        {
                            largestLossTrade = profit;
                        }

                        // consecutive calcs
                        if (curConsecutivePL < 0.0001)
                        {
                            curConsecutivePL = Math.Round(curConsecutivePL + profit, 2);
                            ++curConsecutiveTrades;
                        }
                        else // different value
                        {
                            curConsecutivePL = profit;
                            curConsecutiveTrades = 1;
                        }

                        if (curConsecutiveTrades > maxConsecutiveNumberOfLosses)
                        {
                            maxConsecutiveNumberOfLosses = curConsecutiveTrades;
                        }

                        if (curConsecutivePL < maxConsecutiveLoss)
                        {
                            maxConsecutiveLoss = curConsecutivePL;
                        }
                    }
                    else
                    {
                        curConsecutivePL = 0.0;
                        curConsecutiveTrades = 0;
                    }

                    // Stays 0.0 until losses reach at least one cent in total; a gross profit of
                    // 300 with a gross loss of -120 gives 2.5.
                    profitFactor = grossLoss > -0.01 ? 0.0 : Math.Abs(grossProfit / grossLoss);
                    
                    // Divides by all closed trades, break-even ones included: a net 180 across 6
                    // trades gives 30.00.
                    expectedPayoff = Math.Round((sumProfits + sumLosses) / allNClosedTrades, 2);
                }

                // The cursor advances after the loop, so the next Update starts at the first
                // unseen order.
                this.nClosedTrades = allNClosedTrades;
            }
        }
    }
}
