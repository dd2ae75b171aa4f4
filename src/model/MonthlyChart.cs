/*
 * Builds monthly candles from ticks. A table filled once for the type maps each day index since
 * 1970 to the Unix time of the first day of that day's month. UpdateTick opens a new candle when
 * the tick's month start is later than the last candle's; otherwise it extends that candle.
 * WillStartNewCandle applies the same test without changing anything.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class MonthlyChart : Chart
    {
        private const int MONTH_MINUTES = 43200;
        private const int MAX_DAYS = 30000;
        /// <summary>
        /// Indexed by tick time divided by DAY_SECONDS, so tick times must lie within MAX_DAYS days
        /// of 1970.
        /// </summary>
        private static int[] daysToMonthStartingTimes;
        
        static MonthlyChart()
        {
            daysToMonthStartingTimes = new int[MAX_DAYS];
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            for (int i=0; i<MAX_DAYS; i++)
            {
                DateTime current = dt.AddSeconds(i * Utils.DAY_SECONDS);
                int m = current.Month;
                int y = current.Year;
                // Every day of a month maps to the same value, which changes only on the first day
                // of the next month.
                daysToMonthStartingTimes[i] = Utils.ToUnixTime(new DateTime(y, m, 1));
            }
        }
        
        public MonthlyChart() : base()
        {
        }
        
        // return chart period in minutes (PERIOD_MN1 is 43200)
        public override int GetChartPeriod()
        {
            return MONTH_MINUTES;
        }
        
        public override string GetTypePrefix()
        {
            return "!STD";
        }
        
        public override String ToString()
        {
            return "Standard chart - Monthly";
        }
        
        protected override void UpdateTick(Tick tick)
        {
            int count = Count;
            int currentDay = tick.Time / Utils.DAY_SECONDS;
            if (count == 0)
            {
                // The first candle starts at its month start, not at the tick time, with volume 1
                // and all four prices at the bid.
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, daysToMonthStartingTimes[currentDay], 1, tick);
                return;
            }
            else 
            {
                Candle lastCandle = Last;
                // The last candle's time is a month start, so lastDay is the first day of its
                // month.
                int lastDay = lastCandle.time / Utils.DAY_SECONDS;
                // A tick from the same or an earlier month falls through and is merged into the
                // last candle.
                if (daysToMonthStartingTimes[currentDay] > daysToMonthStartingTimes[lastDay])
                {
                    Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, daysToMonthStartingTimes[currentDay], 1, tick);
                    return;
                }
                
                lastCandle.close = tick.Bid;
                lastCandle.volume++;
                if (tick.Bid > lastCandle.high)
                {
                    lastCandle.high = tick.Bid;
                }
                if (tick.Bid < lastCandle.low)
                {
                    lastCandle.low = tick.Bid;
                }
            }
        }
        
        public override bool WillStartNewCandle(Tick tick)
        {
            // With no candles the next tick always opens one, matching UpdateTick.
            if (Count == 0) return true;
            
            int currentDay = tick.Time / Utils.DAY_SECONDS;
            int lastDay = Last.time / Utils.DAY_SECONDS;
            return daysToMonthStartingTimes[currentDay] > daysToMonthStartingTimes[lastDay];
        }
    }
}
