/*
 * Builds range bars from ticks: each candle grows with the bid until price moves more than a fixed
 * number of points above its low or below its high. It is then capped at exactly that span, and a
 * new candle starts at the tick's bid.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class RangeChart : Chart
    {
        private int rangePts;
        private int rangePips;

        public RangeChart(int rangePips)
        {
            this.rangePips = rangePips;
            // The point span is computed once here from the simulation's pip size.
            rangePts = rangePips * Simulation.Instance.settings.pipSizePts;
        }

        public override string GetTypePrefix()
        {
            return "!RNG";
        }

        public override int GetChartPeriod()
        {
            return rangePips;
        }

        public override string ToString()
        {
            return "Range chart - " + rangePips + " pips";
        }

        protected override void UpdateTick(Tick tick)
        {
            if (Count == 0)
            {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
                return;
            }
            var candle = Last;
            bool newCandle = false;
            // Example: with rangePts 50 and low 1000, a bid of 1060 exceeds 1050, so close and
            // high become 1050 and a new one-tick candle opens at 1060.
            if (tick.Bid > candle.low + rangePts)
            {
                candle.close = candle.low + rangePts;
                candle.high = candle.low + rangePts;
                newCandle = true;
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
            }
            if (tick.Bid < candle.high - rangePts)
            {
                candle.close = candle.high - rangePts;
                candle.low = candle.high - rangePts;
                newCandle = true;
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
            }
            if (!newCandle)
            {
                candle.close = tick.Bid;
                ++candle.volume;
                // else-if is enough, because a bid cannot be both above the high and below the
                // low.
                if (tick.Bid > candle.high) candle.high = tick.Bid;
                else if (tick.Bid < candle.low) candle.low = tick.Bid;
            }
        }

        /// <summary>
        /// Applies the same thresholds as UpdateTick to Last without changing it.
        /// </summary>
        public override bool WillStartNewCandle(Tick tick)
        {
            if (Count == 0) return true;
            if (tick.Bid > Last.low + rangePts) return true;
            if (tick.Bid < Last.high - rangePts) return true;
            return false;
        }
    }
}
