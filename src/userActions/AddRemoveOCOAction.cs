/*
 * A recorded action that toggles a pending order's membership in the simulation's OCO group when
 * it is executed.
 */
using System;

using Trading_Simulator.model;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Add/Remove a pending order to/from the OCO group
    /// </summary>
    [Serializable]
    public class AddRemoveOCOAction : UserAction
    {        
        public AddRemoveOCOAction(Tick tick, int ticket) : 
            base(tick, ticket)
        {            
        }

        public override void Execute(Simulation sim)
        {
            Order ord = sim.FindOrder(ticket);
            // A missing ticket or a market order is ignored silently.
            if (ord != null && !ord.IsMarket) sim.ocoGroup.AddOrRemoveOrder(ord);
        }
    }
}
