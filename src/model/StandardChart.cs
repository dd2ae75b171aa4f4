/*
 * Builds time-based candles from ticks for a fixed period in seconds, reporting the period in
 * minutes when it divides evenly by 60 and in seconds otherwise. UpdateTick opens a new candle
 * when the chart is empty or the tick lies a full period or more past the last candle's start. The
 * new candle's time is the tick time rounded down to a period boundary. Otherwise the bid is
 * folded into the last candle's close, high, low and volume. WillStartNewCandle applies the same
 * test without changing anything.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class StandardChart : Chart
    {
        private int periodSeconds;

        public StandardChart(int periodSec)
        {
            periodSeconds = periodSec;
        }

        public int PeriodInSeconds
        {
            get
            {
                return periodSeconds;
            }
        }

        /// <summary>
        /// A 300-second period returns 5 with the !STD prefix, while 90 seconds returns 90 with
        /// !SEC.
        /// </summary>
        public override int GetChartPeriod()
        {
            if (periodSeconds % 60 != 0)
            {
                return periodSeconds;
            }
            else
            {
                return periodSeconds / 60;
            }
        }

        public override string GetTypePrefix()
        {
            if (periodSeconds % 60 != 0)
            {
                return "!SEC";
            }
            else
            {
                return "!STD";
            }
        }

        public override string ToString()
        {
            if (periodSeconds % 60 == 0)
            {
                return "Standard chart - " + TimeframeToString(periodSeconds / 60);
            }
            else
            {
                return "Seconds chart - " + periodSeconds.ToString() + " sec";
            }
        }

        protected override void UpdateTick(Tick tick)
        {
            if (Count == 0)
            {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time - tick.Time % periodSeconds, 1, tick);
                return;
            }

            Candle last = Last;
            if (tick.Time - last.time >= periodSeconds)
            {
                // new candle for standard timeframe or seconds timeframe
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time - tick.Time % periodSeconds, 1, tick);
                return;
            }

            last.close = tick.Bid;
            last.volume++;

            if (tick.Bid > last.high)
            {
                last.high = tick.Bid;
            }

            if (tick.Bid < last.low)
            {
                last.low = tick.Bid;
            }
        }

        public override bool WillStartNewCandle(Tick tick)
        {
            if (Count == 0)
            {
                return true;
            }

            return tick.Time - Last.time >= periodSeconds;
        }
    }
}
