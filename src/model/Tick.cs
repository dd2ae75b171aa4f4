using System;

namespace Trading_Simulator.model
{
    /// <summary>
    /// Structure representing one tick.
    /// Time is unix time - integer - number of seconds since 01/01/1970 00:00:00 GMT
    /// TickInSecond represents a number that will create a unique time for each tick that occurs within the same second
    /// This is possible because MT4 keeps the tick in milliseconds. I.e.
    /// 2009.07.07 23:03:48.340,0.90979,0.90983,8.16
    /// 2009.07.07 23:03:48.347,0.90979,0.90983,8.16
    /// will in unix-time be 1246985028
    /// and TickInSecond will be 340 for the first tick and 347 for the second
    /// </summary>
    [Serializable]
    public struct Tick
    {
        // default int value of candle or tick is min value,
        // but null tick does not indicate an empty candle
        // I think we do not lose anything by keeping null tick like this
        private int bid;
        private int ask;
        
        // time of tick as computed from global start of events stream
        // overrun every 68 years
        private int time;
        
        // comes from MT4 tick
        private int tickInSecond;

        public Tick(int b, int a, int t, int tInSec)
        {
            bid = b;
            ask = a;
            time = t;
            tickInSecond = tInSec;
        }

        public int Time
        {
            get
            {
                return time;
            }
        }

        public int Bid
        {
            get
            {
                return bid;
            }
        }

        public int Ask
        {
            get
            {
                return ask;
            }
        }

        public int TickInSecond
        {
            get
            {
                return tickInSecond;
            }
        }

        /// <summary>
        /// Only time changes; prices and TickInSecond are kept.
        /// </summary>
        public void SetTime(int t)
        {
            time = t;
        }

        /// <summary>
        /// Checks only the prices, so a null tick's time of -1 plays no part.
        /// </summary>
        public bool IsNull()
        {
            return ask == Int32.MinValue && bid == Int32.MinValue;
        }

        public static Tick NullTick()
        {
            return new Tick(Int32.MinValue, Int32.MinValue, -1, -1);
        }

        public override string ToString()
        {
            return "Tick [ask=" + Utils.PriceAsString(this.Ask) +
                ", bid=" + Utils.PriceAsString(this.Bid) + 
                ", t=" + Utils.FromUnixTime(this.Time).ToString() +
                ", TinS=" + this.TickInSecond.ToString() + "]";
        }
    }
}
