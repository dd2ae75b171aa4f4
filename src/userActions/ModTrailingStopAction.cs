/*
 * A recorded action that sets an order's trailing stop and trailing start when it is executed,
 * then records a copy of itself.
 */
using System;

using Trading_Simulator.model;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Change trailing start/stop settings of an already open order
    /// </summary>
    [Serializable]    
    public class ModTrailingStopAction : UserAction
    {
        public int trailingStop;
        public int trailingStart;

        /// <summary>
        /// The parameters are stop first, then start, the reverse of the field declaration order.
        /// </summary>
        public ModTrailingStopAction(Tick tick, int ticket, int stop, int start) : 
            base(tick, ticket)
        {
            this.trailingStart = start;
            this.trailingStop = stop;
        }

        public override void Execute(Simulation sim)
        {             
            Order ord = sim.FindOrder(ticket);
            if(ord != null)
            {
                ord.trailingStart = trailingStart;
                ord.trailingStop = trailingStop;
                // needed to track change
                UserAction action = new ModTrailingStopAction(new Tick(0, 0, time, tickInSecond), ticket, trailingStop, trailingStart);
                sim.AddUserAction(action);
            }            
        }
    }
}
