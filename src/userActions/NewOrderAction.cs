/*
 * A recorded action that opens a market order or places a pending one with the stored type, price,
 * SL, TP and lots when it is executed.
 */
using Trading_Simulator.model;
using System;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Creates a new order.
    /// </summary>
    [Serializable]
    public class NewOrderAction : UserAction
    {
        public OrderType type;
        public int openPrice;
        public int stopLoss;
        public int takeProfit;
        public int lots;

        /// <summary>
        /// The ticket is 0 because the order does not exist yet.
        /// </summary>
        public NewOrderAction(Tick tick, OrderType type, int openPrice, int sl, int tp, int lots) :
            base(tick, 0)
        {
            this.type = type;
            this.openPrice = openPrice;
            this.stopLoss = sl;
            this.takeProfit = tp;
            this.lots = lots;
        }

        public override void Execute(Simulation sim)
        {
            if (type == OrderType.BUY || type == OrderType.SELL)
            {
                // openPrice is ignored for market orders; they fill at the simulation's current
                // price.
                sim.OpenMarketOrder(type, lots, stopLoss, takeProfit);
            }
            else
            {
                sim.PlacePendingOrder(type, openPrice, lots, stopLoss, takeProfit);
            }
        }
    }
}
