/*
 * Reads a binary tick file made of a header, a table with one 8-byte stream offset per day, and
 * delta-encoded tick records, and turns the records into Tick values for the Simulation singleton
 * and its charts. Sequential reads go through a refillable byte buffer plus a one-tick lookahead
 * (PreviewNext and GetNext), so the Feed methods can stop in front of a tick without losing it.
 * Open must run before any read. The Move methods seek through the day table and reset the
 * decoding state, and the Feed methods then hand ticks to Simulation.Feed until their stop
 * condition. PreparationFeed decodes whole days in parallel straight into charts, bypassing the
 * sequential buffer.
 */
namespace Trading_Simulator.io
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading.Tasks;
    using Trading_Simulator.model;
    using Trading_Simulator.userActions;

    public class TickFileReader
    {
        private TickFileHeader header;
        private BinaryReader reader;
        /// <summary>
        /// FillBuffer keeps 16 or more bytes ahead of bufPos while the file allows; that is more
        /// than the largest record, which is 13 bytes.
        /// </summary>
        private static int BUF_SIZE = 16000;
        private string path;
        /// <summary>
        /// Stream length taken in Open; FillBuffer subtracts the stream position from it to learn
        /// how much is left to read.
        /// </summary>
        private long length;
        /// <summary>
        /// Decoding state: the last raw time, ask and bid, to which the delta codes of each record
        /// are added.
        /// </summary>
        private int lastTime;
        private int lastAsk;
        private int lastBid;
        /// <summary>
        /// Position of the current tick within its raw second, starting at 1; it orders ticks that
        /// share the same second.
        /// </summary>
        private int tickInSecond;
        private Simulation sim;
        private byte[] buffer = new byte[BUF_SIZE];
        /// <summary>
        /// Next unread byte in buffer, and the number of valid bytes in it.
        /// </summary>
        private int bufPos;
        private int bufCount;
        /// <summary>
        /// One-tick lookahead filled by PreviewNext; NullTick means it is empty.
        /// </summary>
        private Tick bufferedTick = Tick.NullTick();
        /// <summary>
        /// PreparationFeed rounds its end day up to the end of a block of this many days.
        /// </summary>
        public static int PREPARATION_DAYS_AHEAD = 30000;
        /// <summary>
        /// Seconds added to raw times of HistDataCom files before the time-zone adjustment.
        /// </summary>
        private static int EST_OFFSET = 18000;
        /// <summary>
        /// Adjusted time at which reading ends: a tick at or after it is returned as NullTick.
        /// </summary>
        private int endOfSimulationSecond;
        private TICK_PROVIDER provider;

        /// <summary>
        /// Only stores the path and the Simulation singleton; Open opens the file.
        /// </summary>
        public TickFileReader(string path)
        {
            this.sim = Simulation.Instance;
            this.path = path;
        }

        /// <summary>
        /// Closes the reader if one was opened; the field keeps its reference.
        /// </summary>
        public void Close()
        {
            if (this.reader != null)
            {
                this.reader.Close();
            }
        }

        /// <summary>
        /// Processor count clamped to 1..8, e.g. 12 cores give 8. PreparationFeed uses it as the
        /// number of days decoded per batch.
        /// </summary>
        private int GetThreadsCount() => 
            Math.Min(8, Math.Max(1, Environment.ProcessorCount));

        /// <summary>
        /// Returns the lookahead tick if PreviewNext filled it, otherwise decodes a new one, and
        /// empties the lookahead either way. A NullTick means the data has ended or the end second
        /// has been reached.
        /// </summary>
        public Tick GetNext()
        {
            Tick tick = (!this.bufferedTick.IsNull()) ? this.bufferedTick : this.NextFromFile();
            this.bufferedTick = Tick.NullTick();
            return tick;
        }

        /// <summary>
        /// Positions reading at the first tick of day, with day clamped into the header's
        /// firstDay..lastDay range.
        /// </summary>
        public void MoveToDayStart(int day)
        {
            if (day < this.header.firstDay)
            {
                day = this.header.firstDay;
            }
            if (day > this.header.lastDay)
            {
                day = this.header.lastDay;
            }
            // Reading starts at the previous day's table entry, except on firstDay. Ticks are then
            // skipped until their adjusted time reaches the day start, so ticks of day stored
            // under the previous entry are still reached.
            int seekDay = (day > this.header.firstDay) ? (day - 1) : day;
            int dayStartTime = day * Utils.DAY_SECONDS;
            // The day table follows the header with one Int64 offset per day number, so the entry
            // for day d lies at HEADER_SIZE + d * 8.
            this.reader.BaseStream.Seek(TickFileHeader.HEADER_SIZE + seekDay * 8L, SeekOrigin.Begin);
            long offset = this.reader.ReadInt64();
            this.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            // Decoding state is zeroed here, so the record at a day offset has to carry full
            // values for the decoded prices to be right.
            this.ResetBuffer();
            if (seekDay < day)
            {
                while (true)
                {
                    Tick tick = this.PreviewNext();
                    if (tick.IsNull() || (tick.Time >= dayStartTime))
                    {
                        break;
                    }
                    this.GetNext();
                }
            }
        }

        /// <summary>
        /// Positions reading at the tick (time, tickInSec). Returns false if time's day is outside
        /// the header's range or the data ends before the target. On an exact match that tick is
        /// consumed, so the next GetNext returns the tick after it; if the target is passed, the
        /// first later tick stays in the lookahead.
        /// </summary>
        public bool MoveToExactTime(int time, int tickInSec)
        {
            int day = time / Utils.DAY_SECONDS;
            if (day < this.header.firstDay)
            {
                return false;
            }
            if (day > this.header.lastDay)
            {
                return false;
            }
            int seekDay = (day > this.header.firstDay) ? (day - 1) : day;
            this.reader.BaseStream.Seek(TickFileHeader.HEADER_SIZE + seekDay * 8L, SeekOrigin.Begin);
            long offset = this.reader.ReadInt64();
            this.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            this.ResetBuffer();
            while (true)
            {
                Tick tick = this.PreviewNext();
                if (tick.IsNull())
                {
                    break;
                }
                if ((tick.Time == time) && (tick.TickInSecond == tickInSec))
                {
                    this.GetNext();
                    return true;
                }
                if ((tick.Time > time) || ((tick.Time == time) && (tick.TickInSecond > tickInSec)))
                {
                    return true;
                }
                this.GetNext();
            }
            return false;
        }

        private Tick NextFromFile()
        {
            if (this.FillBuffer())
            {
                return this.ReadTickFromBuffer();
            }
            return Tick.NullTick();
        }

        /// <summary>
        /// Decodes one record. Its flags byte holds the time code in the top 2 bits, then two 3-bit
        /// groups for the bid and ask codes. A time code of 3 or a price code of 7 means a full
        /// little-endian Int32 follows. Smaller codes are deltas: time plus 0..2, price plus code -
        /// 3, so -3..+3. E.g. flags 0x5A gives time code 1, bid code 3 (bid unchanged) and ask code
        /// 2 (ask - 1).
        /// </summary>
        private Tick ReadTickFromBuffer()
        {
            byte flags = this.NextByte();
            byte timeCode = (byte) (flags >> 6);
            byte bidCode = (byte) ((flags >> 3) & 7);
            byte askCode = (byte) (flags & 7);
            int time;
            if (timeCode > 2)
            {
                time = this.NextInt32();
            }
            else
            {
                time = this.lastTime + timeCode;
            }
            if (bidCode > 6)
            {
                this.lastBid = this.NextInt32();
            }
            else
            {
                this.lastBid += bidCode - 3;
            }
            if (askCode > 6)
            {
                this.lastAsk = this.NextInt32();
            }
            else
            {
                this.lastAsk += askCode - 3;
            }
            // With a fixed spread the ask is bid plus fixedSpreadPoints, but lastAsk is still
            // updated so that later ask deltas stay in step.
            int ask = (this.sim.settings.spreadType == SPREAD_TYPE.FIXED) ? (this.lastBid + this.sim.settings.fixedSpreadPoints) : this.lastAsk;
            // tickInSecond is based on raw times: it restarts at 1 when the time advances and
            // increments when the time repeats.
            if (time > this.lastTime)
            {
                this.tickInSecond = 1;
            }
            else
            {
                this.tickInSecond++;
            }
            this.lastTime = time;
            int localTime = (this.provider == TICK_PROVIDER.HistDataCom) ? (time + EST_OFFSET) : time;
            localTime = Utils.AdjustTimeZone(localTime);
            // A tick past the end second comes back as NullTick, so callers treat it as the end of
            // data.
            if (localTime >= this.endOfSimulationSecond)
            {
                return Tick.NullTick();
            }
            return new Tick(this.lastBid, ask, localTime, this.tickInSecond);
        }

        private byte NextByte() => 
            this.buffer[this.bufPos++];

        /// <summary>
        /// Assembles a little-endian Int32 from the next four buffer bytes; FillBuffer must have
        /// left them in the buffer.
        /// </summary>
        private int NextInt32()
        {
            int value = this.buffer[this.bufPos] | (this.buffer[this.bufPos + 1] << 8) | (this.buffer[this.bufPos + 2] << 16) | (this.buffer[this.bufPos + 3] << 24);
            this.bufPos += 4;
            return value;
        }

        public TickFileHeader Header =>
            this.header;

        public long FileLength =>
            this.reader.BaseStream.Length;

        /// <summary>
        /// Walks second by second from the start of targetTime's day, taking ticks from the current
        /// read position. Every tick up to and including (targetTime, targetTickInSec) is passed to
        /// Feed with the actions stack, and FeedNoNewTick is called for a second once the next tick
        /// lies beyond it.
        /// </summary>
        public void FeedAfterRewinding(int targetTime, int targetTickInSec, Stack<UserAction> actions)
        {
            // Start of the day, e.g. targetTime = 3 * DAY_SECONDS + 100 gives 3 * DAY_SECONDS.
            int time = targetTime - (targetTime % Utils.DAY_SECONDS);
            while (time <= targetTime)
            {
                Tick tick = this.PreviewNext();
                // The next tick is missing or later than this second, so the simulation handles
                // the second without a tick before the loop steps on.
                if (tick.IsNull() || (tick.Time > time))
                {
                    this.sim.FeedNoNewTick(time, actions);
                }
                else if ((tick.Time < targetTime) || ((tick.Time == targetTime) && (tick.TickInSecond <= targetTickInSec)))
                {
                    // A tick at or before the target is fed, and the same second is checked again
                    // without advancing.
                    this.sim.Feed(this.GetNext(), actions);
                    continue;
                }
                // Reached without feeding only at the target second, when the next tick comes
                // after the target tick; time then passes targetTime and the loop ends.
                time++;
            }
        }

        /// <summary>
        /// Updates only the given chart, not the simulation, with every tick up to and including
        /// (time, tickInSec). A later tick stays in the lookahead, and the end of data simply stops
        /// the loop.
        /// </summary>
        public void FeedChartUntil(Chart ch, int time, int tickInSec)
        {
            while (true)
            {
                Tick tick = this.PreviewNext();
                if (tick.IsNull())
                {
                    break;
                }
                if ((tick.Time == time) && (tick.TickInSecond == tickInSec))
                {
                    ch.Update(tick);
                    this.GetNext();
                    return;
                }
                if ((tick.Time > time) || ((tick.Time == time) && (tick.TickInSecond > tickInSec)))
                {
                    break;
                }
                ch.Update(tick);
                this.GetNext();
            }
        }

        /// <summary>
        /// Feeds the simulation all ticks earlier than time, then calls FeedNoNewTick for time and
        /// returns true. Returns false at the end of data or when the account is bankrupt. If Feed
        /// reports an auto pause, it returns true at once with autoPauseFired set and pauseTime set
        /// to that tick's time, and FeedNoNewTick is not called.
        /// </summary>
        public bool FeedInRealTime(int time, ref bool autoPauseFired, ref int pauseTime)
        {
            autoPauseFired = false;
            while (true)
            {
                Tick tick = this.PreviewNext();
                if (tick.IsNull())
                {
                    return false;
                }
                if (tick.Time >= time)
                {
                    this.sim.FeedNoNewTick(time, null);
                    return true;
                }
                tick = this.GetNext();
                bool autoPaused = this.sim.Feed(tick, null);
                if (this.sim.account.IsBankrupt())
                {
                    return false;
                }
                if (autoPaused)
                {
                    autoPauseFired = true;
                    pauseTime = tick.Time;
                    return true;
                }
            }
        }

        /// <summary>
        /// Feeds up to n ticks; returns false at the end of data or on bankruptcy, otherwise true.
        /// ticksFed is written only when an auto pause stops the loop early, e.g. a pause on the
        /// third tick gives 3; after all n ticks it keeps the caller's value.
        /// </summary>
        public bool FeedNTicks(int n, ref bool autoPauseFired, ref int ticksFed)
        {
            autoPauseFired = false;
            for (int i = 0; i < n; i++)
            {
                Tick tick = this.GetNext();
                if (tick.IsNull())
                {
                    return false;
                }
                bool autoPaused = this.sim.Feed(tick, null);
                if (this.sim.account.IsBankrupt())
                {
                    return false;
                }
                if (autoPaused)
                {
                    autoPauseFired = true;
                    ticksFed = i + 1;
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Feeds ticks until the lookahead tick would start a new candle on chart, so the chart's
        /// current candle has had all its ticks, and then returns true. Returns false at the end of
        /// data or on bankruptcy.
        /// </summary>
        public bool FeedOneCandleInClosePriceMode(Chart chart)
        {
            while (true)
            {
                Tick tick = this.GetNext();
                if (tick.IsNull())
                {
                    break;
                }
                this.sim.Feed(tick, null);
                if (this.sim.account.IsBankrupt())
                {
                    return false;
                }
                Tick nextTick = this.PreviewNext();
                if (!nextTick.IsNull() && chart.WillStartNewCandle(nextTick))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Feeds ticks until chart.IsNewCandle is true after a Feed call, so the tick that opened
        /// the candle has already been fed. Returns false at the end of data or on bankruptcy.
        /// </summary>
        public bool FeedOneCandleInOpenPriceMode(Chart chart)
        {
            while (true)
            {
                Tick tick = this.GetNext();
                if (tick.IsNull())
                {
                    return false;
                }
                this.sim.Feed(tick, null);
                if (this.sim.account.IsBankrupt())
                {
                    return false;
                }
                if (chart.IsNewCandle)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns true while bytes remain to decode. Nothing is read while 16 or more bytes lie
        /// ahead. Otherwise the unread tail moves to the front and the buffer is topped up from the
        /// file. E.g. bufPos 15990 and bufCount 16000 leave 10 bytes; they move to 0..9 and up to
        /// 15990 more bytes are read behind them. At the end of the file it returns true only while
        /// tail bytes are left.
        /// </summary>
        private bool FillBuffer()
        {
            if ((this.bufPos + 15) < this.bufCount)
            {
                return true;
            }
            long remaining = this.length - this.reader.BaseStream.Position;
            int leftover = this.bufCount - this.bufPos;
            if (remaining == 0L)
            {
                return (leftover > 0);
            }
            for (int i = this.bufPos; i < this.bufCount; i++)
            {
                this.buffer[i - this.bufPos] = this.buffer[i];
            }
            int count = (remaining > (BUF_SIZE - leftover)) ? (BUF_SIZE - leftover) : ((int) remaining);
            this.bufCount = this.reader.Read(this.buffer, leftover, count) + leftover;
            this.bufPos = 0;
            return true;
        }

        /// <summary>
        /// Must run before any reading: opens the file for shared reading, reads the header, moves
        /// to the first tick record, computes the end second and resets the decoder.
        /// </summary>
        public void Open()
        {
            this.reader = new BinaryReader(File.Open(this.path, FileMode.Open, FileAccess.Read, FileShare.Read));
            this.header = TickFileHeader.ReadHeader(this.reader);
            // Tick records start after the header and its 30000 day-offset entries.
            this.reader.BaseStream.Seek(TickFileHeader.DATA_START, SeekOrigin.Begin);
            this.length = this.reader.BaseStream.Length;
            // The end second is (endingDay + 1) * DAY_SECONDS, e.g. endingDay 10 gives 11 *
            // DAY_SECONDS. When endingDay is 0, header.lastDay + 1 is used in its place, which
            // gives (lastDay + 2) * DAY_SECONDS.
            this.endOfSimulationSecond = (((this.sim.settings.endingDay == 0) ? (this.header.lastDay + 1) : this.sim.settings.endingDay) * Utils.DAY_SECONDS) + Utils.DAY_SECONDS;
            // The provider is taken from the settings' tickDataFile name, not from path.
            this.provider = TickFileUtils.GetProviderFromFileName(this.sim.settings.tickDataFile);
            this.ResetBuffer();
        }

        /// <summary>
        /// Decodes a tick into the lookahead only if it is empty, so repeated calls return the same
        /// tick until GetNext consumes it.
        /// </summary>
        private Tick PreviewNext()
        {
            if (this.bufferedTick.IsNull())
            {
                this.bufferedTick = this.NextFromFile();
            }
            return this.bufferedTick;
        }

        /// <summary>
        /// Decodes days from max(startingDay, header.firstDay) up to a computed end day, reading
        /// straight from the file into every chart in batches of GetThreadsCount() days. The days
        /// of a batch are decoded in parallel, then every chart takes the batch's days in order in
        /// its own task. The end is stored in sim.chartsPreparedToTime, or int.MaxValue once the
        /// last day is included, and the next call derives its end day from that value.
        /// </summary>
        public void PreparationFeed(List<Chart> charts, int startingDay, bool isFirstPreparation, BackgroundWorker worker)
        {
            int firstDay = Math.Max(startingDay, this.header.firstDay);
            // End day before rounding: with nothing prepared yet it is the last tick's day plus
            // PREPARATION_DAYS_AHEAD; otherwise it is the prepared-to day, one less on a first
            // preparation.
            int day = (this.sim.chartsPreparedToTime <= 0) ? ((this.sim.LastTick.Time / Utils.DAY_SECONDS) + PREPARATION_DAYS_AHEAD) : (isFirstPreparation ? ((this.sim.chartsPreparedToTime / Utils.DAY_SECONDS) - 1) : (this.sim.chartsPreparedToTime / Utils.DAY_SECONDS));
            // Rounds up to the last day of its PREPARATION_DAYS_AHEAD block, e.g. with 30000, day
            // 12345 becomes 29999 and day 42345 becomes 59999.
            day = (((day / PREPARATION_DAYS_AHEAD) * PREPARATION_DAYS_AHEAD) + PREPARATION_DAYS_AHEAD) - 1;
            int lastDay = this.header.lastDay;
            if (this.sim.settings.endingDay > 0)
            {
                lastDay = Math.Min(lastDay, this.sim.settings.endingDay);
            }
            // An end day more than 30 days before lastDay is kept, and the next day's start is
            // recorded. Otherwise preparation runs to lastDay and int.MaxValue marks everything as
            // prepared.
            if ((day + 30) < lastDay)
            {
                this.sim.chartsPreparedToTime = (day + 1) * Utils.DAY_SECONDS;
            }
            else
            {
                day = lastDay;
                this.sim.chartsPreparedToTime = int.MaxValue;
            }
            int totalDays = (day - firstDay) + 1;
            int count = charts.Count;
            int threadsCount = this.GetThreadsCount();
            Task<int>[] tasks = new Task<int>[threadsCount];
            Task[] chartTasks = new Task[count];
            // One reusable Tick array per batch slot. Arrays are only ever added or grown, so a
            // later batch can see more arrays than it has days, which tickCounts handles.
            List<Tick[]> allTicks = new List<Tick[]>();
            int[] tickCounts = new int[threadsCount];
            long[] dayTable = TickFileHeader.ReadDayTable(this.reader);
            this.reader.BaseStream.Seek(TickFileHeader.HEADER_SIZE + firstDay * 8L, SeekOrigin.Begin);
            long offset = this.reader.ReadInt64();
            this.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[4000000];
            int i = firstDay;
            while (i <= day)
            {
                int daysInBatch = Math.Min((day - i) + 1, threadsCount);
                // Bytes of the batch: from day i's offset to the offset of the first day after the
                // batch, or to the end of the file when that day lies past header.lastDay.
                int bytesToRead = ((i + daysInBatch) > this.header.lastDay) ? ((int) (this.reader.BaseStream.Length - dayTable[i])) : ((int) (dayTable[i + daysInBatch] - dayTable[i]));
                if (bytesToRead > buffer.Length)
                {
                    // Grows with 1,000,000 extra bytes, so a batch that is slightly larger next
                    // time does not allocate again.
                    buffer = new byte[bytesToRead + 1000000];
                }
                bytesToRead = this.reader.Read(buffer, 0, bytesToRead);
                for (int j = 0; j < daysInBatch; j++)
                {
                    // Locals declared inside the loop are captured fresh by each lambda, so each
                    // task gets its own day's bounds and Tick array.
                    byte[] myBuf = buffer;
                    // Day j's span within buffer, relative to day i's offset; the last day ends at
                    // the number of bytes actually read.
                    int startOffset = (int) (dayTable[i + j] - dayTable[i]);
                    int endOffset = (j == (daysInBatch - 1)) ? bytesToRead : ((int) (dayTable[(i + j) + 1] - dayTable[i]));
                    if (allTicks.Count < daysInBatch)
                    {
                        // Each record takes at least one byte, so a span's byte count bounds its
                        // tick count; 100000 more slots are added on top.
                        allTicks.Add(new Tick[(endOffset - startOffset) + 100000]);
                    }
                    if ((endOffset - startOffset) > allTicks[j].Length)
                    {
                        allTicks[j] = new Tick[(endOffset - startOffset) + 100000];
                    }
                    Tick[] myTicks = allTicks[j];
                    tasks[j] = Task<int>.Factory.StartNew(delegate {
                        return this.BytesToTicks(myBuf, startOffset, endOffset, myTicks);
                    });
                }
                // Every day of the batch must finish decoding before any chart reads the arrays.
                for (int k = 0; k < daysInBatch; k++)
                {
                    tasks[k].Wait();
                    tickCounts[k] = tasks[k].Result;
                }
                // A shorter last batch leaves the previous batch's days in the slots after its
                // own; a zero count keeps the charts from reading them again.
                Array.Clear(tickCounts, daysInBatch, threadsCount - daysInBatch);
                for (int m = 0; m < count; m++)
                {
                    Chart myChart = charts[m];
                    // Each chart task writes only to its own chart and shares the Tick arrays for
                    // reading.
                    chartTasks[m] = Task.Factory.StartNew(delegate {
                        this.PrepareChart(myChart, allTicks, tickCounts);
                    });
                }
                for (int n = 0; n < count; n++)
                {
                    chartTasks[n].Wait();
                }
                // Percent of days done, e.g. 16 of 64 days gives 25.
                worker.ReportProgress((int) ((100.0 * ((i + daysInBatch) - firstDay)) / totalDays));
                // Steps by threadsCount; only the last batch can be shorter, and after it i passes
                // day.
                i += threadsCount;
            }
            for (int index = 0; index < count; index++)
            {
                charts[index].FillEmptyDays();
            }
            tasks = null;
            chartTasks = null;
            allTicks = null;
            dayTable = null;
            GC.Collect();
        }

        /// <summary>
        /// Hands each slot's Tick array and count to the chart in day order; a slot with count 0
        /// adds nothing.
        /// </summary>
        private void PrepareChart(Chart chart, List<Tick[]> allTicks, int[] tickCounts)
        {
            for (int i = 0; i < allTicks.Count; i++)
            {
                chart.PreparationUpdate(allTicks[i], tickCounts[i]);
            }
        }

        /// <summary>
        /// Decodes records in bytes[startOffset, endOffset) into ticks and returns how many it
        /// wrote. It uses the same format as ReadTickFromBuffer, but its state is local and starts
        /// at zero for each span, so many spans can be decoded at once. It stops at the first tick
        /// at or after endOfSimulationSecond.
        /// </summary>
        private int BytesToTicks(byte[] bytes, int startOffset, int endOffset, Tick[] ticks)
        {
            int lastTime = 0;
            int ask = 0;
            int bid = 0;
            int tickInSecond = 0;
            int count = 0;
            int index = startOffset;
            bool fixedSpread = this.sim.settings.spreadType == SPREAD_TYPE.FIXED;
            int fixedSpreadPoints = this.sim.settings.fixedSpreadPoints;
            while (index < endOffset)
            {
                int localTime;
                byte flags = bytes[index];
                index++;
                byte timeCode = (byte) (flags >> 6);
                byte bidCode = (byte) ((flags >> 3) & 7);
                byte askCode = (byte) (flags & 7);
                if (timeCode > 2)
                {
                    localTime = bytes[index] | (bytes[index + 1] << 8) | (bytes[index + 2] << 16) | (bytes[index + 3] << 24);
                    index += 4;
                }
                else
                {
                    localTime = lastTime + timeCode;
                }
                if (bidCode > 6)
                {
                    bid = bytes[index] | (bytes[index + 1] << 8) | (bytes[index + 2] << 16) | (bytes[index + 3] << 24);
                    index += 4;
                }
                else
                {
                    bid += bidCode - 3;
                }
                if (askCode > 6)
                {
                    ask = bytes[index] | (bytes[index + 1] << 8) | (bytes[index + 2] << 16) | (bytes[index + 3] << 24);
                    index += 4;
                }
                else
                {
                    ask += askCode - 3;
                }
                int askPrice = fixedSpread ? (bid + fixedSpreadPoints) : ask;
                if (localTime > lastTime)
                {
                    tickInSecond = 1;
                }
                else
                {
                    tickInSecond++;
                }
                // lastTime keeps the raw time; the provider offset and the time-zone adjustment
                // apply only to the stored time.
                lastTime = localTime;
                if (this.provider == TICK_PROVIDER.HistDataCom)
                {
                    localTime += EST_OFFSET;
                }
                localTime = Utils.AdjustTimeZone(localTime);
                if (localTime >= this.endOfSimulationSecond)
                {
                    break;
                }
                ticks[count] = new Tick(bid, askPrice, localTime, tickInSecond);
                count++;
            }
            return count;
        }

        public long[] ReadDayTable() => 
            TickFileHeader.ReadDayTable(this.reader);

        /// <summary>
        /// Empties the buffer and the lookahead and zeroes the delta base; needed after each seek,
        /// because buffered bytes and deltas belong to the old position.
        /// </summary>
        private void ResetBuffer()
        {
            this.bufPos = 0;
            this.bufCount = 0;
            this.bufferedTick = Tick.NullTick();
            this.lastTime = 0;
            this.lastBid = 0;
            this.lastAsk = 0;
            this.tickInSecond = 0;
        }

        /// <summary>
        /// Feeds the first available tick to the simulation; returns false if there is none.
        /// </summary>
        public bool StartFeed()
        {
            Tick tick = this.GetNext();
            if (tick.IsNull())
            {
                return false;
            }
            this.sim.Feed(tick, null);
            return true;
        }

        /// <summary>
        /// Opens the file only to read its header and always closes it again. If Open throws, the
        /// exception propagates after Close. Open still needs the simulation settings.
        /// </summary>
        public TickFileHeader ReadOnlyHeader()
        {
            try
            {
                this.header = null;
                this.Open();
            }
            finally
            {
                this.Close();
            }
            return this.header;
        }
    }
}
