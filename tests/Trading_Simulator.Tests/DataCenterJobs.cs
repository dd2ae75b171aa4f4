/*
 * Tests the Data Center window from end to end: each test gets a new Mt4 harness, with the start
 * window connected and a temporary data folder, and a local cloud server that the download address
 * points at. A test seeds tick days or calendar rows on the server, opens the window with Open,
 * and calls the window's private handlers by name through reflection. Grid text is read back
 * through the virtual-mode cell handler. Each modal dialog needs its answer queued with UI.Expect
 * or UI.ExpectMessage before the call that opens it. Asynchronous downloads are awaited with
 * WaitForDownload.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs B4-B7: the Data Center window against the cloud stand-in.
    /// </summary>
    public class DataCenterJobs : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every Fact, so each test gets its own temporary MT4
        /// folders, pipe name and settings.
        /// </summary>
        readonly Mt4 mt4 = new Mt4();
        readonly Cloud cloud = new Cloud();
        /// <summary>
        /// Today's day number, counted in Utils.DAY_SECONDS since the Unix epoch in UTC; the cloud
        /// ranges below are set relative to it.
        /// </summary>
        readonly int today = Utils.ToUnixTime(DateTime.UtcNow) / Utils.DAY_SECONDS;
        /// <summary>
        /// Set only by Open; Cell and WaitForDownload read it, so every test must call Open first.
        /// </summary>
        DataWindow window;

        public void Dispose()
        {
            // The cloud server goes first because mt4.Dispose throws any collected dialog
            // failures, which would otherwise skip the server's cleanup.
            cloud.Dispose();
            mt4.Dispose();
        }

        /// <summary>
        /// The Data Center as the start window's button opens it, on Dukascopy (EURUSD is row 0,
        /// GBPUSD row 9).
        /// </summary>
        DataWindow Open()
        {
            // Only under Mono is the .NET version dialog expected; its answer is queued before
            // Show, and the assertion after Show requires that it was shown and answered.
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono's registry has no .NET 4.5 Release value.
                UI.Expect<DotNetDialog>(d => UI.Click(d, "okBtn_Click"));
            }
            window = new DataWindow();
            window.Show();
            Assert.True(UI.AllAnswered());
            return window;
        }

        /// <summary>
        /// Asks the grid's CellValueNeeded handler for the text, as the grid would in virtual mode.
        /// The event args take the column first, so Cell(0, 2) reads column 2 of row 0.
        /// </summary>
        string Cell(int row, int col)
        {
            DataGridViewCellValueEventArgs e = new DataGridViewCellValueEventArgs(col, row);
            UI.Call(window, "dataGridView1_CellValueNeeded", null, e);
            return (string)e.Value;
        }

        string Range(int fromDay, int toDay)
        {
            // Multiplies as long, so day numbers past about 24855 (int.MaxValue / 86400) do not
            // overflow; the format matches the range text in column 2.
            return Utils.FromUnixTime(fromDay * 86400L).ToString("dd/MM/yyyy") + " --> " + Utils.FromUnixTime(toDay * 86400L).ToString("dd/MM/yyyy");
        }

        void WaitForDownload()
        {
            // Both must hold: the tick download clears currentDownload and the calendar runs on
            // eventsWorker. Pump throws after its default 20 s.
            UI.Pump(() => UI.Get<DownloadParams>(window, "currentDownload") == null && !UI.Get<BackgroundWorker>(window, "eventsWorker").IsBusy);
        }

        [Fact]
        public void Job04_SeeDownloadedDataAndChangeTheDataFolder()
        {
            // Three days starting at day 19000, so the range shown ends at day 19002.
            mt4.WriteTicks("EURUSD", 19000, 3);
            Open();
            Assert.Equal(Range(19000, 19002), Cell(0, 2));
            Assert.Equal("", Cell(1, 2));

            string other = Directory.CreateDirectory(Path.Combine(mt4.Folder, "other")).FullName;
            // The folder answer is queued before the click because the browse handler opens the
            // dialog modally.
            UI.ExpectFolder(UI.Get<FolderBrowserDialog>(window, "folderBrowser"), other);
            UI.Click(window, "browseBtn_Click");
            Assert.Equal(other, Simulation.Instance.globalSettings.dataFolder);
            Assert.Contains("DF|" + other, File.ReadAllLines(Mt4.SettingsFile));
            // The new folder holds no tick file yet, so row 0 shows nothing.
            Assert.Equal("", Cell(0, 2));
        }

        [Fact]
        public void Job05_DownloadUpdateAndClearOneInstrument()
        {
            cloud.HasDays("EURUSD", today - 400, today - 10);
            Open();
            // Row 0 is EURUSD; the DownloadDialog answer must be queued before the handler opens
            // it.
            UI.Expect<DownloadDialog>(d => UI.Click(d, "downloadBtn_Click"));
            UI.Call(window, "HandleDownloadOrStop", 0);
            WaitForDownload();
            Assert.Equal(Range(today - 400, today - 10), Cell(0, 2));

            cloud.HasDays("EURUSD", today - 400, today);
            UI.Call(window, "HandleUpdateOrStop", 0);
            WaitForDownload();
            // The cloud now reaches today, yet the stored range ends at today - 1.
            Assert.Equal(Range(today - 400, today - 1), Cell(0, 2));

            // Confirms the clear prompt; without the queued Yes the watchdog would cancel it after
            // 15 s.
            UI.ExpectMessage(DialogResult.Yes);
            UI.Call(window, "HandleClear", 0);
            Assert.False(File.Exists(Path.Combine(mt4.DataFolder, "EURUSD_Dukascopy.ctf")));
            Assert.Equal("", Cell(0, 2));
        }

        [Fact]
        public void Job06_DownloadUpdateAndClearAllSelected()
        {
            cloud.HasDays("EURUSD", today - 30, today - 10);
            cloud.HasDays("GBPUSD", today - 30, today - 10);
            Open();
            // Marks rows 0 (EURUSD) and 9 (GBPUSD) by raising the value-changed handler for column
            // 0, which the selection buttons act on.
            UI.Call(window, "dataGridView_CellValueChanged", null, new DataGridViewCellEventArgs(0, 0));
            UI.Call(window, "dataGridView_CellValueChanged", null, new DataGridViewCellEventArgs(0, 9));
            UI.Expect<DownloadDialog>(d => UI.Click(d, "downloadBtn_Click"));
            UI.Click(window, "downloadSelBtn_Click");
            // One DownloadDialog serves both rows; the grid is checked straight after the click
            // with no wait.
            Assert.True(UI.AllAnswered());
            Assert.Equal(Range(today - 30, today - 10), Cell(0, 2));
            Assert.Equal(Range(today - 30, today - 10), Cell(9, 2));

            cloud.HasDays("GBPUSD", today - 30, today - 4);
            UI.Click(window, "updateSelBtn_Click");
            // Only GBPUSD gained days, so EURUSD's range stays at today - 10.
            Assert.Equal(Range(today - 30, today - 10), Cell(0, 2));
            Assert.Equal(Range(today - 30, today - 4), Cell(9, 2));

            UI.ExpectMessage(DialogResult.Yes);
            UI.Click(window, "clearSelBtn_Click");
            Assert.Empty(Directory.GetFiles(mt4.DataFolder, "*.ctf"));
        }

        [Fact]
        public void Job07_DownloadAndClearTheEconomicCalendar()
        {
            // The second row leaves the actual and previous values empty.
            cloud.HasEvents("2026-11-02 13:30:00,USD,1,Non-Farm Payrolls,210K,180K,150K", "2026-11-05 09:00:00,EUR,2,German Ifo,,95.1,");
            Open();
            Assert.Equal("No events", UI.Get<Label>(window, "eventsLbl").Text);
            UI.Click(window, "downloadBtn_Click");
            WaitForDownload();
            Assert.Equal("Downloaded:   02/11/2026 --> 05/11/2026", UI.Get<Label>(window, "eventsLbl").Text);
            // Once events exist, the same button reads Update.
            Assert.Equal("Update", UI.Get<Button>(window, "downloadBtn").Text);

            UI.Click(window, "clearBtn_Click");
            Assert.Equal("No events", UI.Get<Label>(window, "eventsLbl").Text);
            Assert.False(File.Exists(CloudDownloader.FullEventsFilePath()));
        }
    }
}
