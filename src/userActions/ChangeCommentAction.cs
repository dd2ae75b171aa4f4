/*
 * A recorded action that sets an open order's comment when it is executed, then records a copy of
 * itself in the simulation.
 */
using System;

using Trading_Simulator.model;

namespace Trading_Simulator.userActions
{
    /// <summary>
    /// Change the comment of an already open order
    /// </summary>
    [Serializable]
    public class ChangeCommentAction : UserAction
    {
        public string comment;

        public ChangeCommentAction(Tick tick, int ticket, string comment) : 
            base(tick, ticket)
        {
            this.comment = comment;
        }

        public override void Execute(Simulation sim)
        {             
            Order ord = sim.FindOrder(ticket);
            // An unknown ticket does nothing and records nothing.
            if(ord != null)
            {
                ord.comment = comment;
                // needed to track change
                UserAction action = new ChangeCommentAction(new Tick(0, 0, time, tickInSecond), ticket, comment);
                // The copy carries only this action's time and tickInSecond; both price fields are
                // 0.
                sim.AddUserAction(action);
            }            
        }
    }
}
