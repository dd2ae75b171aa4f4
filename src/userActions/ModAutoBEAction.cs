/*
 * A recorded action that sets an order's breakeven trigger and target when it is executed, then
 * records a copy of itself.
 */
using System;

using Trading_Simulator.model;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Change AutoBE settings of an already open order
    /// </summary>
    [Serializable]
    public class ModAutoBEAction : UserAction
    {
        public int breakEvenAt;
        public int breakEvenMoveTo;

        public ModAutoBEAction(Tick tick, int ticket, int beAt, int beMoveTo) : 
            base(tick, ticket)
        {
            this.breakEvenAt = beAt;
            this.breakEvenMoveTo = beMoveTo;
        }

        public override void Execute(Simulation sim)
        {             
            Order ord = sim.FindOrder(ticket);
            if(ord != null)
            {
                // Both fields are overwritten together, so passing values for only one of them is
                // not possible.
                ord.breakEvenAt = breakEvenAt;
                ord.breakEvenMoveTo = breakEvenMoveTo;
                // needed to track change
                UserAction action = new ModAutoBEAction(new Tick(0, 0, time, tickInSecond), ticket, breakEvenAt, breakEvenMoveTo);
                // The copy keeps this action's time and tickInSecond, with price fields of 0.
                sim.AddUserAction(action);
            }            
        }
    }
}
