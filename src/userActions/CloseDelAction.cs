/*
 * A recorded action that removes an order when it is executed: a full or partial close for market
 * orders, or a delete for pending ones.
 */
using Trading_Simulator.model;
using System;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Close or delete an existing order.
    /// </summary>
    [Serializable]
    public class CloseDelAction : UserAction
    {
        public int lotsToClose;

        /// <summary>
        /// A lotsToClose of 0, the default, means close the whole position.
        /// </summary>
        public CloseDelAction(Tick tick, int ticket, int lotsToClose = 0) : 
            base(tick, ticket)
        { 
            this.lotsToClose = lotsToClose;
        }

        public override void Execute(Simulation sim)
        {
            Order ord = sim.FindOrder(ticket);
            if (ord != null)
            {
                if (ord.IsMarket)
                {
                    // Any nonzero value requests a partial close of that many lots instead.
                    if (lotsToClose == 0)
                    {                        
                        sim.CloseMarketOrder(ord, OperationType.CLOSE_MARKET);
                    }
                    else
                    {
                        sim.ClosePartiallyMarketOrder(ord, lotsToClose, OperationType.PARTIAL_CLOSE);
                    }
                }
                else
                {                    
                    // lotsToClose is ignored for pending orders; they are always deleted outright.
                    sim.DeletePendingOrder(ord, OperationType.DEL_PENDING);
                }
            }
        }
    }
}
