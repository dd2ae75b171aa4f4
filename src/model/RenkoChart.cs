/*
 * Builds renko boxes from ticks. The reference band is the body of the previous candle, or the
 * first candle's open while only one exists. Each full box size the bid moves beyond the band
 * completes the forming candle as a box and appends a new one, and the loop repeats for large
 * jumps. Ticks inside the band only reshape the forming candle. WillStartNewCandle repeats the
 * same band test without changing any candle.
 */
using System;
using System.Linq;

namespace Trading_Simulator.model
{
    [Serializable]
    public class RenkoChart : Chart
    {
        private int boxSizePts;
        private int boxSizePips;
        private bool showWicks;

        public RenkoChart(int boxSizePips, bool wicks) : base()
        {
            this.boxSizePips = boxSizePips;
            // The box size in points is fixed once here from the simulation's pip size.
            boxSizePts = boxSizePips * Simulation.Instance.settings.pipSizePts;
            showWicks = wicks;
        }

        public bool ShowWicks { get { return showWicks; } }

        public override int GetChartPeriod()
        {
            return boxSizePips;
        }

        public override string GetTypePrefix()
        {
            if (showWicks) return "!RKW";
            return "!RKO";
        }

        public override string ToString()
        {
            return (showWicks ? "Renko (wicks) - " : "Renko - ") + boxSizePips + " pips";
        }

        protected override void UpdateTick(Tick tick)
        {
            if (Count == 0)
            {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
                return;
            }
            int lineLow, lineHigh;
            int boxesAdded = 0;
            var candle = Last;
            if (Count == 1)
            {
                lineLow = candle.open;
                lineHigh = candle.open;
            }
            else
            {
                var prevCandle = PrevLast;
                // The band edges are the lower and higher of the previous candle's open and close,
                // whichever way that candle went.
                lineLow = prevCandle.close < prevCandle.open ? prevCandle.close : prevCandle.open;
                lineHigh = prevCandle.close > prevCandle.open ? prevCandle.close : prevCandle.open;
            }
            // Add higher boxes if needed
            while (tick.Bid >= lineHigh + boxSizePts)
            {
                candle.open = lineHigh;
                if (!showWicks) candle.low = lineHigh;
                lineHigh += boxSizePts;
                candle.close = lineHigh;
                candle.high = lineHigh;
                boxesAdded++;
                // The appended candle starts at the new box line, with its other prices clamped so
                // they don't pass the tick's bid; candle then points to it, so the next iteration
                // completes that one.
                Add(lineHigh, Math.Min(tick.Bid, lineHigh), lineHigh, Math.Min(tick.Bid, lineHigh + boxSizePts), tick.Time, 1, tick);
                candle = Last;
            }
            // Adds lower boxes if needed
            while (tick.Bid <= lineLow - boxSizePts)
            {
                candle.open = lineLow;
                if (!showWicks) candle.high = lineLow;
                lineLow -= boxSizePts;
                candle.close = lineLow;
                candle.low = lineLow;
                boxesAdded++;
                Add(lineLow, Math.Max(tick.Bid, lineLow), lineLow, Math.Max(tick.Bid, lineLow - boxSizePts), tick.Time, 1, tick);
                candle = Last;
            }
            // Example: with a box of 100 points, a band of 1000 to 1000 and a bid of 1250, boxes
            // 1000-1100 and 1100-1200 complete and a third candle is left forming, so boxesAdded
            // is 2.
            if (boxesAdded > 1)
            {
                // Zero volume for in-between candles
                int startIdx = StartPos + Count - boxesAdded;
                // The loop stops before last, so only boxes this same tick created and completed
                // get zero volume; the earlier candle keeps its count and the forming one keeps 1.
                int last = StartPos + Count - 1;
                for (int i = startIdx; i < last; ++i)
                {
                    candles[InArrayPos(i)].volume = 0;
                }
            }
            // Update current
            else if(boxesAdded == 0)
            {
                candle.close = tick.Bid;
                ++candle.volume;
                // The forming candle's open is pinned to whichever band edge the close has passed,
                // so its body grows out from the previous box; inside the band the body collapses
                // to the close.
                if (candle.close > lineHigh)
                    candle.open = lineHigh;
                else if (candle.close < lineLow)
                    candle.open = lineLow;
                else candle.open = candle.close;
                if (showWicks)
                {
                    if (tick.Bid > candle.high) candle.high = tick.Bid;
                    else if (tick.Bid < candle.low) candle.low = tick.Bid;
                }
                else
                {
                    // Without wicks, high and low are just the two ends of the body.
                    candle.high = candle.close > candle.open ? candle.close : candle.open;
                    candle.low = candle.close < candle.open ? candle.close : candle.open;
                }
            }
        }

        public override bool WillStartNewCandle(Tick tick)
        {
            if (Count == 0) return true;
            int lineLow, lineHigh;
            if (Count == 1)
                lineHigh = lineLow = Last.open;
            else
            {
                var prevCandle = PrevLast;
                lineLow = prevCandle.close < prevCandle.open ? prevCandle.close : prevCandle.open;
                lineHigh = prevCandle.close > prevCandle.open ? prevCandle.close : prevCandle.open;
            }
            if (tick.Bid >= lineHigh + boxSizePts) return true;
            if (tick.Bid <= lineLow - boxSizePts) return true;
            return false;
        }
    }
}
