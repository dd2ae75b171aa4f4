/*
 * Mutable price bar with integer open, high, low and close, a time, a volume and four further tick
 * timing fields. A time of 0 marks the bar as empty, so a default-constructed Candle is empty.
 */
using Trading_Simulator.pipe;

namespace Trading_Simulator.model
{
    public class Candle
    {
        public int open = 0;
        public int high = 0;
        public int low = 0;
        public int close = 0;
        public int time = 0;
        public int volume = 0;
        public int firstTickTime = 0;
        public int lastTickTime = 0;
        public int firstTickInSecond = 0;
        public int lastTickInSecond = 0;
	
        public Candle()
        {
        }
        
        /// <summary>
        /// Copies all ten fields, and Set does the same on an existing instance, so both must
        /// change together when a field is added.
        /// </summary>
        public Candle(Candle c)
        {
            open = c.open;
            high = c.high;
            close = c.close;
            low = c.low;
            time = c.time;
            volume = c.volume;
            firstTickTime = c.firstTickTime;
            firstTickInSecond = c.firstTickInSecond;
            lastTickTime = c.lastTickTime;
            lastTickInSecond = c.lastTickInSecond;
        }
        
        public void Set(Candle c)
        {
            open = c.open;
            high = c.high;
            close = c.close;
            low = c.low;
            time = c.time;
            volume = c.volume;
            firstTickTime = c.firstTickTime;
            firstTickInSecond = c.firstTickInSecond;
            lastTickTime = c.lastTickTime;
            lastTickInSecond = c.lastTickInSecond;
        }
        
        /// <summary>
        /// A bar whose close equals its open is neither bull nor bear.
        /// </summary>
        public bool IsBull()
        {
            return close > open;
        }
        
        public bool IsBear()
        {
            return close < open;
        }
        
        public int Height
        {
            get
            {
                return high - low;
            }
        }
        
        public bool IsEmpty
        {
            get
            {
                return time == 0;
            }
        }
    }
}
