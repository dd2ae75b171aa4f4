/*
 * Builds price candles from ticks and keeps the newest in a fixed ring of reusable Candle objects.
 * Subclasses decide in UpdateTick when a tick opens a candle and call Add. The base class tracks
 * the last two candles, trims the ring and writes it to a .hst file through HstWriter, in full or
 * from the last written position. During preparation phases, the first tick of each day appends
 * closed candles to a .cht file and stores that day's file offset and a copy of the open candle,
 * so RewindToDay can rebuild the chart as of any day's start.
 */
using Trading_Simulator.io;
using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Trading_Simulator.model {
    [Serializable]
    public abstract class Chart {
        [NonSerialized]
        private static int idCounter = 0;
        /// <summary>
        /// Assigned from the static counter in the constructor; SetIdCounter sets where the next id
        /// continues from.
        /// </summary>
        private int id;

        /// <summary>
        /// Bytes per stored candle in the .cht file: ten fields, each written and read back as a
        /// 4-byte integer.
        /// </summary>
        private const int CANDLE_SIZE = 40;
        /// <summary>
        /// Length of the per-day tables, which are indexed by day number (tick time divided by
        /// DAY_SECONDS), so day numbers must stay below this.
        /// </summary>
        private const int MAX_DAYS = 30000;
        /// <summary>
        /// When the ring holds more than maxCandles plus this many candles, Add drops this many of
        /// the oldest candles at once rather than one per new candle.
        /// </summary>
        private const int EXCEED_LIMIT = 1000;
        /// <summary>
        /// Capacity of the ring; positions wrap from ARRAY_LEN - 1 back to 0.
        /// </summary>
        private const int ARRAY_LEN = 262144;

        [NonSerialized]
        protected Candle[] candles;

        /// <summary>
        /// Newest and second newest candles; both point into the ring rather than holding copies.
        /// </summary>
        [NonSerialized]
        private Candle last, prevLast;

        /// <summary>
        /// startPos is the oldest candle and endPos the slot after the newest.
        /// updatePositionFromStart is the candle index, counted from startPos, where the next
        /// WriteToHst resumes; -1 forces a full rewrite with header.
        /// </summary>
        [NonSerialized]
        private int startPos, endPos, updatePositionFromStart;

        [NonSerialized]
        private HstWriter hstWriter;
        [NonSerialized]
        private string hstPath, hstFullPath;
        [NonSerialized]
        private bool newCandle;

        [NonSerialized]
        private BinaryWriter chtWriter;
        /// <summary>
        /// Candle number at the last WriteCandles call; -1 means nothing has been written to the
        /// current .cht file yet.
        /// </summary>
        [NonSerialized]
        private long lastWritten = -1;
        /// <summary>
        /// Per day, the .cht position reached after that day's first WriteCandles; ReadCandles
        /// reads backwards from it.
        /// </summary>
        [NonSerialized]
        private long[] historyFileOffsets;
        /// <summary>
        /// Per day, a copy of the candle that was open when the day's first tick arrived, or an
        /// empty candle if the chart had none.
        /// </summary>
        [NonSerialized]
        private Candle[] savedLastCandles;
        [NonSerialized]
        private string chtFullPath;
        /// <summary>
        /// Counts candles added while a preparation phase is active; compared with lastWritten to
        /// know how many closed candles are new.
        /// </summary>
        [NonSerialized]
        private long candleNumber;
        [NonSerialized]
        private bool preparationPhase;

        /// <summary>
        /// Both fields are set together through MaxChartLength.
        /// </summary>
        [OptionalField]
        public int maxCandles;
        [OptionalField]
        public int candlesSavedPerDay;

        /// <summary>
        /// Deserialization does not run this constructor, so the non-serialized arrays stay null
        /// until Init is called.
        /// </summary>
        public Chart() {
            id = ++idCounter;
            Init();
        }

        /// <summary>
        /// Resets the chart to empty and allocates a new ring and new per-day tables, discarding
        /// earlier candles, offsets and saved day candles.
        /// </summary>
        public void Init() {
            candles = new Candle[ARRAY_LEN];
            historyFileOffsets = new long[MAX_DAYS];
            savedLastCandles = new Candle[MAX_DAYS];

            updatePositionFromStart = -1;
            hstWriter = null;
            newCandle = false;
            last = null;
            prevLast = null;
            startPos = endPos = 0;

            // force memory allocation
            for (int ii = 0; ii < ARRAY_LEN; ii++) {
                // Add and ReadCandles overwrite these objects in place instead of allocating a new
                // one per candle.
                candles[ii] = new Candle();
            }
        }

        [OnDeserializing]
        private void SetCorrectDefaults(StreamingContext sc) {
            // Runs before stored values are applied, so streams that lack the optional fields keep
            // 5000 saved candles and a limit of 5010.
            MaxChartLength = 5000;
        }

        /// <summary>
        /// Setting 5000 gives candlesSavedPerDay 5000 and maxCandles 5010.
        /// </summary>
        public int MaxChartLength {
            get {
                return candlesSavedPerDay;
            }
            set {
                candlesSavedPerDay = value;
                maxCandles = value + 10;
            }
        }

        abstract protected void UpdateTick(Tick tick);
        abstract public bool WillStartNewCandle(Tick tick);
        abstract public string GetTypePrefix();
        abstract public int GetChartPeriod();

        public static void SetIdCounter(int val) {
            idCounter = val;
        }

        public int Id {
            get { return id; }
        }

        public string HstPath {
            get { return hstPath; }
        }

        /**
         * How many candles have we now?
         */
        public int Count {
            get {
                // Example: startPos 262140 and endPos 4 after wrapping give 4 + 262144 - 262140 =
                // 8 candles.
                if (endPos < startPos)
                    return endPos + ARRAY_LEN - startPos;
                else
                    return endPos - startPos;
            }
        }

        public bool IsNewCandle {
            get { return newCandle; }
        }

        /**
         * Delete all candles
         */
        public void Clear() {
            // Resets positions only; the Candle objects and per-day tables are kept.
            endPos = startPos = 0;
            updatePositionFromStart = -1;
            last = prevLast = null;
        }

        public Candle Last {
            get { return last; }
        }

        public Candle PrevLast {
            get { return prevLast; }
        }

        protected int StartPos {
            get { return startPos; }
        }

        protected int LastPos {
            // Returns -1 when empty; when endPos has wrapped to 0, the newest candle is in the
            // final slot.
            get {
                if (endPos == startPos)
                    return -1;
                else if (endPos <= 0)
                    return ARRAY_LEN - 1;
                return endPos - 1;
            }
        }

        protected int InArrayPos(int pos) {
            // Folds an index that has run past the end back by one ring length, so 262150 becomes
            // 6; indexes of twice ARRAY_LEN or more are not folded further.
            return (pos < ARRAY_LEN ? pos : pos - ARRAY_LEN);
        }

        /// <summary>
        /// Returns -1 when pos is already the oldest candle, which ends backward walks such as the
        /// one in GetCandleToStepBack.
        /// </summary>
        protected int PrevPos(int pos) {
            if (pos == startPos)
                return -1;
            else if (pos <= 0)
                return ARRAY_LEN - 1;
            return (pos - 1);
        }

        protected int NextPos(int pos) {
            return (pos + 1 < ARRAY_LEN) ? (pos + 1) : 0;
        }

        public void Update(Tick tick) {
            DoUpdate(tick);
        }

        public void PreparationUpdate(Tick[] ticks, int cnt) {
            for (int ii = 0; ii < cnt; ii++) {
                // Day number of the tick; the first tick seen for a day triggers the snapshot
                // below before that tick changes any candle.
                var day = ticks[ii].Time / Utils.DAY_SECONDS;

                if (savedLastCandles[day] == null) {
                    if (last != null) {
                        savedLastCandles[day] = new Candle(last);
                    } else {
                        savedLastCandles[day] = new Candle();
                    }
                    // Requires the .cht writer opened by StartFirstPreparationPhase or
                    // StartNextPreparationPhase.
                    historyFileOffsets[day] = WriteCandles();
                }

                DoUpdate(ticks[ii]);
            }
        }

        private void DoUpdate(Tick tick) {
            // newCandle is cleared first so IsNewCandle reports only whether this tick made Add
            // open a candle.
            newCandle = false;
            UpdateTick(tick);

            if (last != null) {
                // Stamped after UpdateTick so the mark lands on whichever candle is newest after
                // this tick.
                last.lastTickTime = tick.Time;
                last.lastTickInSecond = tick.TickInSecond;
            }
        }

        /// <summary>
        /// Walking from the highest day down, each day without a snapshot takes a copy of the
        /// nearest later day's candle and offset. Example: snapshots on days 10 and 13 fill days 11
        /// and 12 from day 13 and days 0 to 9 from day 10, while days after 13 stay empty.
        /// </summary>
        public void FillEmptyDays() {
            long offset = 0;
            Candle candle = null;
            for (int i = MAX_DAYS - 1; i >= 0; i--) {
                if (savedLastCandles[i] != null) {
                    candle = savedLastCandles[i];
                    offset = historyFileOffsets[i];
                } else if (candle != null) {
                    savedLastCandles[i] = new Candle(candle);
                    historyFileOffsets[i] = offset;
                }
            }
        }

        public string GetChartSymbol() {
            string chartSymbol = GetTypePrefix() + "_" + Simulation.Instance.settings.symbol;

            // Names are cut to 11 characters: "!TCK_EURUSD" is exactly 11 and kept, while longer
            // prefix and symbol combinations lose their tail.
            if (chartSymbol.Length > 11)
                return chartSymbol.Substring(0, 11);
            else
                return chartSymbol;
        }

        public void SetHstPath(string path) {
            var chartSymbol = GetChartSymbol();
            hstPath = path;
            // Example: a 100-tick chart for EURUSD uses "!TCK_EURUSD100.hst", and the .cht file
            // shares that name with the other extension.
            string hstFileName = chartSymbol + GetChartPeriod() + ".hst";
            hstFullPath = Path.Combine(hstPath, hstFileName);
            chtFullPath = Path.ChangeExtension(hstFullPath, ".cht");
            hstWriter = new HstWriter(hstFullPath, chartSymbol, GetChartPeriod());
        }

        public void WriteToHst() {
            if (hstWriter == null)
                return;

            int cnt = Count;

            // A full rewrite starts with the header, then writes every candle from the oldest.
            if (updatePositionFromStart < 0) {
                hstWriter.WriteHeader();
                // we have to write all the candles
                for (int ii = 0; ii < cnt; ii++) {
                    hstWriter.WriteCandle(candles[InArrayPos(startPos + ii)]);
                }
            } else {
                // Otherwise only candles from the saved index onward are written over their
                // earlier copies in the file.
                hstWriter.SeekCandle(updatePositionFromStart);
                for (int ii = startPos + updatePositionFromStart; ii < startPos + cnt; ii++) {
                    hstWriter.WriteCandle(candles[InArrayPos(ii)]);
                }
            }

            hstWriter.Flush();

            // The newest candle may still change with later ticks, so the next call starts by
            // rewriting it: with 50 candles the next write begins at index 49.
            updatePositionFromStart = cnt - 1;
        }

        protected void Add(int o, int h, int l, int cl, int t, int v, Tick firstTick) {
            // The slot at endPos is reused, and its previous values are overwritten field by
            // field.
            Candle c = candles[endPos];
            c.open = o;
            c.high = h;
            c.close = cl;
            c.low = l;
            c.time = t;
            c.volume = v;
            c.firstTickTime = firstTick.Time;
            c.firstTickInSecond = firstTick.TickInSecond;
            c.lastTickTime = firstTick.Time;
            c.lastTickInSecond = firstTick.TickInSecond;
            // prevLast and last move before endPos advances, so Last always points to the candle
            // just filled.
            prevLast = last;
            last = c;
            newCandle = true;

            if (preparationPhase) {
                candleNumber++;
            }

            endPos = NextPos(endPos);

            // check len
            if (Count > maxCandles + EXCEED_LIMIT) {
                // Example with maxCandles 5010: when Count reaches 6011, startPos moves ahead by
                // 1000 and Count drops to 5011. Indexes from startPos then refer to other candles,
                // so the .hst file must be rewritten in full.
                startPos = InArrayPos(startPos + EXCEED_LIMIT);
                updatePositionFromStart = -1;
            }
        }

        /// <summary>
        /// Closes both writers before deleting so the files are not held open; each step ignores
        /// its own errors, so one failure does not stop the others.
        /// </summary>
        public void DeleteFiles() {
            // close the .hst and .cht files
            try {
                if (hstWriter != null)
                    hstWriter.Dispose();
                if (chtWriter != null)
                    chtWriter.Dispose();
            } catch { }

            // delete them as well
            try {
                if (hstFullPath != null && File.Exists(hstFullPath))
                    File.Delete(hstFullPath);
            } catch {
            }

            try {
                if (chtFullPath != null && File.Exists(chtFullPath)) {
                    File.Delete(chtFullPath);
                }
            } catch { }
        }

        public string TimeframeToString(int tfMinutes) {
            // Examples: 43200 gives "Monthly", 10080 "Weekly", 1440 "Daily", 2880 "D2", 240 "H4"
            // and 15 "M15". The monthly and weekly checks come first because both values are also
            // whole days.
            if (tfMinutes == 43200)
                return "Monthly";
            if (tfMinutes == 10080)
                return "Weekly";
            if (tfMinutes % 1440 == 0)
                if (tfMinutes == 1440)
                    return "Daily";
                else
                    return "D" + (tfMinutes / 1440);
            if (tfMinutes % 60 == 0)
                return "H" + (tfMinutes / 60);
            else
                return "M" + tfMinutes;
        }

        /// <summary>
        /// Returns the candle a step back should go to, or null when there is none on or after the
        /// simulation's starting day.
        /// </summary>
        public Candle GetCandleToStepBack() {
            var candlePos = LastPos;
            var startingDayStartSeconds = Simulation.Instance.settings.startingDay * Utils.DAY_SECONDS;
            if (candlePos < 0 || candles[candlePos].time < startingDayStartSeconds) {
                return null;
            }


            // With nextBarMovesToClosePrice off, a newest candle that has taken more than one tick
            // is itself the target.
            if (!Simulation.Instance.globalSettings.nextBarMovesToClosePrice && candles[candlePos].volume > 1) {
                return candles[candlePos];
            }

            candlePos = PrevPos(candlePos);
            // Otherwise the walk skips back over candles with no volume; PrevPos gives -1 past the
            // oldest candle, which ends the walk.
            while (candlePos >= 0 && candles[candlePos].volume <= 0) {
                candlePos = PrevPos(candlePos);
            }

            if (candlePos < 0 || candles[candlePos].time < startingDayStartSeconds) {
                return null;
            }

            return candles[candlePos];
        }

        public void RewindToDay(int day) {
            // Loads the candles saved up to the day's offset, then appends that day's saved open
            // candle, rebuilding the ring as it stood when the day's first tick arrived.
            var offset = historyFileOffsets[day];
            ReadCandles(offset);

            if (savedLastCandles[day] != null && !savedLastCandles[day].IsEmpty) {
                candles[endPos].Set(savedLastCandles[day]);
                prevLast = last;
                last = candles[endPos];
                // endPos is incremented without wrapping; ReadCandles starts from 0 and fills at
                // most candlesSavedPerDay - 1 slots, so this stays inside the ring.
                endPos++;
            }

            // Positions changed, so the next WriteToHst rewrites the whole .hst file.
            updatePositionFromStart = -1;
        }

        public void StartFirstPreparationPhase() {
            // FileMode.Create empties any existing .cht file; FileShare.ReadWrite lets other
            // handles open it while it is written.
            chtWriter = new BinaryWriter(new FileStream(chtFullPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 65536));
            // In case of finishing in progress with user stopping, the next simulation stop/resume might starts as first preparation phase. So create new .cht file and reset unsaved candles counter.
            lastWritten = -1;
            candleNumber = 0;
            preparationPhase = true;
        }

        public void StartNextPreparationPhase() {
            // Later phases keep the existing file and append at its end, so offsets recorded in
            // earlier phases stay valid.
            chtWriter = new BinaryWriter(new FileStream(chtFullPath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite, 65536));
            chtWriter.Seek(0, SeekOrigin.End);

            preparationPhase = true;
        }

        public void StopPreparationPhase() {
            // We have to rebuild the chart!
            updatePositionFromStart = -1;
            preparationPhase = false;
            if (chtWriter != null) {
                // Disposing flushes the 64 KB buffer, so candles written during the phase reach
                // the file.
                chtWriter.Dispose();
                chtWriter = null;
            }
        }

        private int NextInt32(byte[] buffer, int bufPos) {
            var b1 = buffer[bufPos];
            var b2 = buffer[bufPos + 1];
            var b3 = buffer[bufPos + 2];
            var b4 = buffer[bufPos + 3];
            // Rebuilds a little-endian 32-bit integer, the byte order BinaryWriter.Write(int)
            // produces; the shift by 24 puts the top byte's high bit in the sign bit, so negative
            // values come back unchanged.
            return b1 | b2 << 8 | b3 << 16 | b4 << 24;
        }

        /// <summary>
        /// Appends closed candles, all but the newest, to the .cht file and returns the file
        /// position afterwards, or 0 when the chart is empty.
        /// </summary>
        public long WriteCandles() {
            var cnt = Count;
            if (cnt == 0) {
                return 0;
            }

            int fromCount = cnt - candlesSavedPerDay;

            // For the case the chart was not available in the last daily preparation phase (only a few ticks), then do not save the whole chart content for the day.
            if (lastWritten >= 0) {
                // Example: with 300 candles, candlesSavedPerDay 5000 and 12 candles added since
                // the last write, fromCount is 300 - 12 - 1 = 287, so indexes 287 to 298 are
                // written. Without an earlier write, fromCount would be -4700, clamped to 0, and
                // 299 candles go out.
                long numOfCandlesSinceLastDay = candleNumber - lastWritten;
                if (numOfCandlesSinceLastDay < candlesSavedPerDay) {
                    fromCount = cnt - (int)(numOfCandlesSinceLastDay) - 1;
                }
            }

            if (fromCount < 0) {
                fromCount = 0;
            }

            // The newest candle is left out because it may still change; RewindToDay restores it
            // from savedLastCandles instead.
            for (int i = fromCount; i < cnt - 1; i++) {
                var c = candles[InArrayPos(startPos + i)];
                chtWriter.Write(c.time);
                chtWriter.Write(c.open);
                chtWriter.Write(c.low);
                chtWriter.Write(c.high);
                chtWriter.Write(c.close);
                chtWriter.Write(c.volume);
                chtWriter.Write(c.firstTickTime);
                chtWriter.Write(c.firstTickInSecond);
                chtWriter.Write(c.lastTickTime);
                chtWriter.Write(c.lastTickInSecond);
            }
            // Recording the count lets the next day's call write only candles added after this
            // one.
            lastWritten = candleNumber;

            
            return chtWriter.BaseStream.Position;
        }

        /// <summary>
        /// The ring is emptied and restarted at slot 0 before reading; an offset of 0 leaves the
        /// chart empty.
        /// </summary>
        public void ReadCandles(long offset) {
            last = prevLast = null;
            endPos = 0;
            startPos = 0;

            if (offset > 0) {
                using (var br = new BinaryReader(File.Open(chtFullPath, FileMode.Open, FileAccess.Read))) {
                    int count;
                    int maxCandlesToRead = candlesSavedPerDay - 1; // -1 as the last candle is from the next day
                    // Reads at most candlesSavedPerDay - 1 records ending at offset. With 5000 the
                    // limit is 199960 bytes, so offset 80000 reads all bytes from 0 (2000
                    // candles), and offset 400000 reads bytes 200040 to 399999.
                    if (offset - (maxCandlesToRead * CANDLE_SIZE) < 0) {
                        count = (int)offset;
                        offset = 0;
                    } else {
                        count = maxCandlesToRead * CANDLE_SIZE;
                        offset -= count;
                    }
                    br.BaseStream.Seek(offset, SeekOrigin.Begin);
                    byte[] bytes = br.ReadBytes(count);

                    var bufPos = 0;
                    while (bufPos < bytes.Length) {
                        Candle c = candles[endPos++];
                        // Field order here must match the write order in WriteCandles: time, open,
                        // low, high, close, volume, then the first and last tick marks.
                        c.time = NextInt32(bytes, bufPos);
                        c.open = NextInt32(bytes, bufPos + 4);
                        c.low = NextInt32(bytes, bufPos + 8);
                        c.high = NextInt32(bytes, bufPos + 12);
                        c.close = NextInt32(bytes, bufPos + 16);
                        c.volume = NextInt32(bytes, bufPos + 20);
                        c.firstTickTime = NextInt32(bytes, bufPos + 24);
                        c.firstTickInSecond = NextInt32(bytes, bufPos + 28);
                        c.lastTickTime = NextInt32(bytes, bufPos + 32);
                        c.lastTickInSecond = NextInt32(bytes, bufPos + 36);
                        prevLast = last;
                        last = c;
                        bufPos += CANDLE_SIZE;
                    }
                }
            }
        }
    }

    // chart of ticks
    [Serializable]
    public class TickChart : Chart {
        /// <summary>
        /// Number of ticks each candle holds; also used as the chart period in the .hst file name.
        /// </summary>
        private int ticks;

        public TickChart(int tcks) {
            ticks = tcks;
       }

        public int Ticks {
            get {
                return ticks;
            }
        }

        public override int GetChartPeriod() {
            return ticks;
        }

        public override string GetTypePrefix() {
            return "!TCK";
        }

        public override string ToString() {
            return "Tick chart - " + ticks.ToString() + " ticks";
        }

        protected override void UpdateTick(Tick tick) {
            if (Count == 0) {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
                return;
            }
            Candle last = Last;
            // Example with 100 ticks: once the last candle's volume reaches 100, the 101st tick
            // opens a new candle with volume 1 and the tick's own time.
            if (last.volume >= ticks) {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, tick.Time, 1, tick);
                return;
            }
            // Otherwise the tick extends the open candle: close follows the bid, volume counts
            // ticks, and high and low widen as needed.
            last.close = tick.Bid;
            last.volume++;
            if (tick.Bid > last.high)
                last.high = tick.Bid;
            if (tick.Bid < last.low)
                last.low = tick.Bid;
        }

        public override bool WillStartNewCandle(Tick tick) {
            // Same test as UpdateTick, without changing any state.
            if (Count == 0) {
                return true;
            }

            return Last.volume >= ticks;
        }
    }

    // chart of weeks
    [Serializable]
    public class WeeklyChart : Chart {
        private const int WEEK_MINUTES = 10080; // 7 * 1440
        /// <summary>
        /// WEEK_MINUTES expressed in seconds, 10080 * 60.
        /// </summary>
        private const int WEEK_SECONDS = 604800;
        private const int EPOCH_SHIFT = 345600;

        public WeeklyChart() : base() {}

        public override int GetChartPeriod() {
            return WEEK_MINUTES;
        }

        public override string GetTypePrefix() {
            return "!STD";
        }

        public override string ToString() {
            return "Standard chart - Weekly";
        }

        protected override void UpdateTick(Tick tick) {
            if (Count == 0) {
                // Candle times are the start of the tick's week, not the tick's own time.
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, StartOfWeek(tick.Time), 1, tick);
                return;
            }
            Candle last = Last;
            // A candle opens only when the tick's week starts later than the last candle's; a tick
            // from the same or an earlier week updates the open candle.
            if (StartOfWeek(tick.Time) > StartOfWeek(last.time)) {
                Add(tick.Bid, tick.Bid, tick.Bid, tick.Bid, StartOfWeek(tick.Time), 1, tick);
                return;
            }
            last.close = tick.Bid;
            last.volume++;
            if (tick.Bid > last.high)
                last.high = tick.Bid;
            if (tick.Bid < last.low)
                last.low = tick.Bid;
        }

        public override bool WillStartNewCandle(Tick tick) {
            if (Count == 0) {
                return true;
            }

            return StartOfWeek(tick.Time) > StartOfWeek(Last.time);
            
        }
        private int StartOfWeek(int t) {
            // Rounds t down to a week boundary, with boundaries shifted by EPOCH_SHIFT from
            // multiples of WEEK_SECONDS. Example: t = 1000000 gives 1345600 - 136000 - 345600 =
            // 864000, and every t from 864000 to 1468799 maps to 864000.
            return t + EPOCH_SHIFT - (t + EPOCH_SHIFT) % WEEK_SECONDS - EPOCH_SHIFT;
        }

        
    }
}
