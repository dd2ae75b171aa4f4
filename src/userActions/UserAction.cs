using System;
using Trading_Simulator.model;

namespace Trading_Simulator.userActions
{

    /// <summary>
    /// Userinput which is recorded, e.g. opening / closing orders or setting breakeven.
    /// </summary>
    [Serializable]
    public abstract class UserAction
    {
        /// <summary>
        /// time and tickInSecond together identify the tick the action was recorded at. Prices of
        /// that tick are not kept.
        /// </summary>
        public int time;
        public int ticket;
        public int tickInSecond;

        public abstract void Execute(Simulation sim);

        public UserAction(Tick tick, int ticket)
        {
            this.time = tick.Time;
            this.ticket = ticket;
            this.tickInSecond = tick.TickInSecond;            
        }
    }
}
