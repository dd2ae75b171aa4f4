/*
 * Turns imported bar history into a tick file on a background worker, with a progress bar and one
 * button that starts, cancels or moves on. If the data is not yet loaded, the user picks a mode
 * and the bars are read from the history file, and a gzip copy of them is kept in
 * settings.importedHstData. Otherwise that in-memory copy is read back with the mode already held
 * in settings. Either way each valid bar is expanded into ticks by QueueBar and buffered per day;
 * CheckAndWriteQueue must run before each bar is queued so a finished day is passed to the
 * builder, and WriteQueue flushes the last day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;

namespace Trading_Simulator
{
    public partial class TickGenerationWindow : MyFormBase
    {
        /// <summary>
        /// Size in bytes of the history file header; the file starts with an Int32 version and the
        /// bar records begin right after this header.
        /// </summary>
        private static readonly int HST_HEADER_LENGTH = 148;

        private bool isLoaded;
        private SimulationSettings settings;
        private TickFileBuilder builder;
        private List<Tick> ticksBuffer = new List<Tick>();

        /// <summary>
        /// Set only after a run finishes without cancel or error; it switches the button from
        /// starting work to closing the window.
        /// </summary>
        private bool workCompleted;
        private bool userGoesNext;

        public TickGenerationWindow(bool loaded)
        {
            InitializeComponent();

            this.isLoaded = loaded;
            this.settings = Simulation.Instance.settings;
            this.builder = new TickFileBuilder(settings.tickDataFile, settings.digits, false);
        }

        /// <summary>
        /// True only when generation succeeded and the user then pressed Start Simulation; closing
        /// the window any other way leaves it false.
        /// </summary>
        public bool Completed
        {
            get { return userGoesNext; }
        }

        private void helpLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(helpLbl, "Generation modes: \n\n"
                + "All ticks - Number of ticks in each bar is equal to the volume of that bar (so it preserves the original volume). It is required "
                + "when your trading technique is based on volume. This mode may be slower. \n\n"
                + "OHLC - Generates up to 4 ticks per bar: open, high, low and close. It is faster, but it does not preserve the original volume, "
                + "so indicators and techniques based on volumes may fail.", System.Windows.Forms.Cursor.Position);
        }

        private void TickGenerationWindow_Load(object sender, EventArgs e)
        {
            // With data already in memory there is no mode to choose, so the selectors are hidden
            // and generation starts at once.
            if (isLoaded)
            {
                methodBox.Visible = false;
                methodLbl.Visible = false;
                helpLbl.Visible = false;

                startStopBtn.Text = "Cancel";
                mainLbl.Text = "Loading historical data... Generating ticks... Please wait";
                generatorWorker.RunWorkerAsync();
            }
            else
            {
                mainLbl.Text = "The simulator must generate ticks from imported data. Please select method and press Generate.";

                // Item order must match TICK_GENERATION_MODE, because startStopBtn_Click casts the
                // selected index straight to that enum.
                methodBox.Items.Clear();
                methodBox.Items.Add("All ticks (preserve volume)");
                methodBox.Items.Add("OHLC only (max. 4 ticks per bar)");
                methodBox.SelectedIndex = 0;
            }
        }

        private void generatorWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Exceptions thrown here, such as EmptyHstException or NoDataInMemoryException, reach
            // generatorWorker_RunWorkerCompleted as e.Error.
            if (!isLoaded) {
                GenerateFromHstFile(e);
            } else {
                GenerateFromMemory(e);
            }
        }

        private void generatorWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void generatorWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On cancel or error the partial results are discarded: the in-memory bars are dropped
            // and the tick file is deleted, ignoring any delete failure. Only a real error shows a
            // message before the window closes.
            if (e.Cancelled || e.Error != null)
            {
                settings.importedHstData = null;
                try {
                    File.Delete(settings.tickDataFile);
                } catch { }
                if (e.Error != null) {
                    MessageBox.Show("Error occurred: \n\n" + e.Error.Message);
                }
                Close();
            }
            else
            {
                startStopBtn.Text = "Start Simulation";
                mainLbl.Text = "Tick generation complete. Press Start Simulation";
                methodBox.Enabled = false;
                workCompleted = true;
            }
        }

        /// <summary>
        /// One button with three roles, checked in order: cancel a running job, close after
        /// success, or start generation. With data loaded and no job running, a click does nothing.
        /// </summary>
        private void startStopBtn_Click(object sender, EventArgs e)
        {
            if (generatorWorker.IsBusy) {
                generatorWorker.CancelAsync();
            } else if (workCompleted) {
                userGoesNext = true;
                Close();
            } else if (!isLoaded) {
                settings.tickGenerationMode = (TICK_GENERATION_MODE)methodBox.SelectedIndex;
                startStopBtn.Text = "Cancel";
                methodBox.Enabled = false;
                generatorWorker.RunWorkerAsync();
            }
        }

        private void GenerateFromHstFile(DoWorkEventArgs e)
        {
            string hstFile = Path.Combine(Simulation.Instance.globalSettings.historyPath,
                settings.symbol + settings.hstDataTimeframeInMinutes.ToString() + ".hst");

            string tempFile = Path.Combine(Simulation.Instance.globalSettings.historyPath,
                "fxsimtemp_" + DateTime.Now.Ticks.ToString() + ".tmp");

            // The finally block closes the builder and deletes the temp file even when the loop
            // returns early on cancel or throws.
            try
            {
                builder.Create();

                using (BinaryReader reader = new BinaryReader(File.OpenRead(hstFile)))
                {
                    using (BinaryWriter writer = new BinaryWriter(new GZipStream(File.Create(tempFile, 1048576), CompressionLevel.Fastest)))
                    {
                        // Versions above 400 use 60-byte records (8 time, 4 doubles of 8, 8
                        // volume, 4 spread, 8 real volume); older ones use 44 bytes (4 time, 5
                        // doubles of 8).
                        bool newVersion = reader.ReadInt32() > 400; // version write first in the file
                        int barChunkSize = newVersion ? 60 : 44;

                        reader.BaseStream.Seek(HST_HEADER_LENGTH, SeekOrigin.Begin);
                        // Integer division drops any partial trailing record; for example a
                        // 60-byte format file of 148 + 600 bytes gives 10 bars.
                        int barsCount = (int)((reader.BaseStream.Length - HST_HEADER_LENGTH) / barChunkSize);
                        // The gzip copy starts with the bar count so GenerateFromMemory knows how
                        // many records to read back.
                        writer.Write(barsCount);

                        if (barsCount == 0) {
                            throw new EmptyHstException(hstFile);
                        }

                        int progCounter = 0;
                        int invalidBars = 0;
                        for (int i = 0; i < barsCount; i++)
                        {
                            OHLCTV bar;
                            if (newVersion) {
                                long ctm = reader.ReadInt64();
                                double open = reader.ReadDouble();
                                double high = reader.ReadDouble();
                                double low = reader.ReadDouble();
                                double close = reader.ReadDouble();
                                long vol = reader.ReadInt64();
                                reader.ReadInt32(); // spread
                                reader.ReadInt64(); // realvolume
                                bar = new OHLCTV(ctm, open, high, low, close, vol);

                                if (bar.IsValid()) {
                                    CheckAndWriteQueue((int)ctm);
                                    QueueBar(bar);
                                }
                                else {
                                    invalidBars++;
                                }
                            }
                            else {
                                // The old record stores low before high, so the reads follow that
                                // order and the constructor gets them in open, high, low, close
                                // order.
                                int ctm = reader.ReadInt32();
                                double open = reader.ReadDouble();
                                double low = reader.ReadDouble();
                                double high = reader.ReadDouble();
                                double close = reader.ReadDouble();
                                double vol = reader.ReadDouble();
                                bar = new OHLCTV(ctm, open, high, low, close, vol);

                                if (bar.IsValid()) {
                                    CheckAndWriteQueue(ctm);
                                    QueueBar(bar);
                                }
                                else {
                                    invalidBars++;
                                }
                            }
                            // Every bar is written to the gzip copy whether or not it was valid;
                            // only valid bars produce ticks.
                            bar.Write(writer);

                            // Progress and cancel are checked only when the counter passes 1000,
                            // so a cancel takes effect at most about a thousand bars later. At bar
                            // 5000 of 10000 the bar shows 50.
                            if (progCounter > 1000)
                            {
                                progCounter = 0;
                                generatorWorker.ReportProgress((int)(100.0 * (((double)i) / barsCount)));
                                if (generatorWorker.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else {
                                progCounter++;
                            }
                        }
                    }
                }
                // Runs after both using blocks have closed, so the gzip stream is finished before
                // its bytes are read into memory.
                settings.importedHstData = File.ReadAllBytes(tempFile);
                WriteQueue();
                generatorWorker.ReportProgress(100);
            }
            finally {
                builder.Close();
                File.Delete(tempFile);
            }
        }

        private void GenerateFromMemory(DoWorkEventArgs e) 
        {
            // Checked before the builder is created, so a missing copy leaves no tick file open.
            if (settings.importedHstData == null || settings.importedHstData.Length == 0) {
                throw new NoDataInMemoryException();
            }
            try 
            {
                builder.Create();

                using (BinaryReader reader = new BinaryReader(new GZipStream(new MemoryStream(settings.importedHstData), CompressionMode.Decompress)))
                {
                    // Reads the same layout GenerateFromHstFile writes: a bar count followed by
                    // OHLCTV records.
                    int barsCount = reader.ReadInt32();
                    int progCounter = 0;

                    for (int i = 0; i < barsCount; i++)
                    {
                        OHLCTV bar = OHLCTV.Read(reader);
                        if (bar.IsValid()) {   
                            CheckAndWriteQueue(bar.time);
                            QueueBar(bar);
                        }

                        progCounter++;
                        if (progCounter > 1000) {
                            progCounter = 0;
                            // Uses i + 1 so progress counts bars already done; with 2002 bars the
                            // first report, after bar 1001, shows 50.
                            generatorWorker.ReportProgress((int)(100.0 * (((double)(i + 1)) / barsCount)));

                            if (generatorWorker.CancellationPending) {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
                WriteQueue();
                generatorWorker.ReportProgress(100);
            }
            finally
            {
                builder.Close();
            }
        }

        /// <summary>
        /// Groups ticks by whole days of time / Utils.DAY_SECONDS. If the buffer holds an earlier
        /// day it is passed to the builder and cleared, and every day in between gets an empty
        /// entry; for example buffered day 10 and a bar on day 13 flush day 10 and add empty days
        /// 11 and 12.
        /// </summary>
        private void CheckAndWriteQueue(int time) 
        {
            if (ticksBuffer.Count > 0)
            {
                int currentDay = time / Utils.DAY_SECONDS;
                int queuedDay = ticksBuffer[0].Time / Utils.DAY_SECONDS;
                if (queuedDay < currentDay) {
                    builder.AddDay(ticksBuffer);
                    ticksBuffer.Clear();
                }
                // Add maybe some empty days if string of bars is gapped.
                for (int i = queuedDay + 1; i < currentDay; i++) {
                    builder.AddEmptyDay(i);
                }
            }
        }

        /// <summary>
        /// Flushes whatever is left after the last bar, since CheckAndWriteQueue only flushes when
        /// a later day arrives.
        /// </summary>
        private void WriteQueue() 
        {
            if (ticksBuffer.Count > 0)
            {
                builder.AddDay(ticksBuffer);
                ticksBuffer.Clear();
            }
        }

        /// <summary>
        /// Expands one bar into ticks whose ask is the bid plus the fixed spread in points. The
        /// first tick is at the bar time and the last at lastSec, the final second of the bar's
        /// period.
        /// </summary>
        private void QueueBar(OHLCTV bar)
        {
            int volume = bar.volume;
            int spread = settings.fixedSpreadPoints;
            int periodSecs = settings.hstDataTimeframeInMinutes * 60;
            // True when the open is nearer the high, so the high is visited first and the low
            // later.
            bool bullishForming = bar.high - bar.open < bar.open - bar.low;
            // Aligns to the period start and adds one period minus a second; for a 60-minute bar
            // at time 3700 this is 3600 + 3600 - 1 = 7199.
            int lastSec = bar.time - (bar.time % periodSecs) + periodSecs - 1;

            if (volume == 1)
            {
                ticksBuffer.Add(new Tick(bar.close, bar.close + spread, bar.time, 0));
            }
            else if (volume == 2)
            {
                ticksBuffer.Add(new Tick(bar.open, bar.open + spread, bar.time, 0));
                ticksBuffer.Add(new Tick(bar.close, bar.close + spread, lastSec, 0));
            }
            else if (volume == 3)
            {
                ticksBuffer.Add(new Tick(bar.open, bar.open + spread, bar.time, 0));
                int midTime = (lastSec - bar.time) / 2 + bar.time;
                // With three ticks the middle one goes to whichever extreme lies outside the
                // open-close body, high first, or else to the body's midpoint.
                if (bar.high > Math.Max(bar.open, bar.close)) {
                    ticksBuffer.Add(new Tick(bar.high, bar.high + spread, midTime, 0));
                }
                else if (bar.low < Math.Min(bar.open, bar.close)) {
                    ticksBuffer.Add(new Tick(bar.low, bar.low + spread, midTime, 0));
                }
                else {
                    int midPrice = (bar.open + bar.close) / 2;
                    ticksBuffer.Add(new Tick(midPrice, midPrice + spread, midTime, 0));
                }
                ticksBuffer.Add(new Tick(bar.close, bar.close + spread, lastSec, 0));
            }
            else
            {
                // Spaces the ticks evenly over the bar; with volume 5 over 59 seconds the step is
                // 14.75, giving offsets 0, 14, 29, 44 and 59 after truncation.
                double times = (double)(lastSec - bar.time) / (volume - 1);
                ticksBuffer.Add(new Tick(bar.open, bar.open + spread, bar.time, 0));

                int prc = bullishForming ? bar.high : bar.low;
                ticksBuffer.Add(new Tick(prc, prc + spread, (int)(bar.time + times), 0));

                // ALL_TICKS adds volume - 4 random ticks between the two extremes, so the bar
                // yields exactly volume ticks; OHLC mode yields four.
                if ((settings.tickGenerationMode == TICK_GENERATION_MODE.ALL_TICKS))
                {
                    // Seeding with the bar time makes a given bar produce the same random ticks on
                    // every run.
                    Random rand = new Random(bar.time);
                    for (int i = 2; i < volume - 2; i++)
                    {
                        // The upper bound of Next is exclusive, so high + 1 lets the high itself
                        // be drawn.
                        prc = rand.Next(bar.low, bar.high + 1);
                        ticksBuffer.Add(new Tick(prc, prc + spread, (int)(bar.time + i * times), 0));
                    }
                }

                prc = bullishForming ? bar.low : bar.high;
                ticksBuffer.Add(new Tick(prc, prc + spread, (int)(bar.time + (volume - 2) * times), 0));
                ticksBuffer.Add(new Tick(bar.close, bar.close + spread, lastSec, 0));
            }
        }

        private void TickGenerationWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only asks the worker to stop; the window can close before the worker reaches its
            // next cancellation check.
            if (generatorWorker.IsBusy) {
                generatorWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Thrown when no full bar record follows the header.
        /// </summary>
        private class EmptyHstException : Exception
        {
            public EmptyHstException(string file) : base("History file " + file + " is empty!") {}
        }

        /// <summary>
        /// Thrown when the loaded path finds no gzip copy of the bars in settings.
        /// </summary>
        private class NoDataInMemoryException : Exception
        {
            public NoDataInMemoryException() : base("Error while loading data from .sim file!") { }
        }
    }
}
