/*
 * A recorded action that applies new SL and TP values, and for pending orders a new entry price,
 * to an existing order when it is executed.
 */
using Trading_Simulator.model;
using System;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Moves either TP or SL of an existing order or modifies both.
    /// </summary>
    [Serializable]
    public class ModOrderAction : UserAction
    {
        /// <summary>
        /// Used only for pending orders; market orders keep their open price.
        /// </summary>
        public int newAP;
        public int newSL;
        public int newTP;        

        public ModOrderAction(Tick tick, int ticket, int ap, int sl, int tp) : 
            base(tick, ticket)
        {
            this.newAP = ap;
            this.newSL = sl;
            this.newTP = tp;
        }

        public override void Execute(Simulation sim)
        {
            Order ord = sim.FindOrder(ticket);
            if (ord != null)
            {
                if (ord.IsMarket)
                {
                    // Market and pending orders go through different simulation calls; newAP is
                    // dropped on this path.
                    sim.ModifyMarketOrder(ord, newSL, newTP);
                }
                else
                {
                    sim.ModifyPendingOrder(ord, newAP, newSL, newTP);
                }
            }
        }
    }
}
