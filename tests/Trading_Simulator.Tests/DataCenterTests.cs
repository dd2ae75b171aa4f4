/*
 * Calls CloudDownloader directly, with no window, against a local cloud server seeded with two
 * EURUSD ticks per day at 01:00:00 and 01:00:01. The constructor points the data folder inside the
 * cloud's temporary folder, so disposing the cloud also deletes the downloaded files. Each test
 * downloads through a fresh BackgroundWorker and checks the tick file through TickFileReader.
 * Updates start at the day after the header's last day, and the tests check that an update only
 * appends, and that a cancelled run keeps or leaves no file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Downloads through the program's CloudDownloader from the cloud stand-in on this machine.
    /// </summary>
    public class DataCenterTests : IDisposable
    {
        readonly Cloud cloud = new Cloud();
        readonly string tickFile;
        /// <summary>
        /// Day number used to place the cloud's days around the current date.
        /// </summary>
        readonly int today = Utils.ToUnixTime(DateTime.UtcNow) / Utils.DAY_SECONDS;

        public DataCenterTests()
        {
            Simulation sim = Simulation.Instance;
            // Under the cloud folder, so Cloud.Dispose deletes the tick files as well.
            sim.globalSettings.dataFolder = Directory.CreateDirectory(Path.Combine(cloud.Folder, "data")).FullName;
            tickFile = Path.Combine(sim.globalSettings.dataFolder, "EURUSD_Dukascopy.ctf");
            // Presets the simulation with the same tick file path the downloads write and ReadAll
            // reads.
            sim.Preset(new SimulationSettings { tickDataFile = tickFile });
            Utils.PrepareTimeZoneShifts();
        }

        public void Dispose()
        {
            cloud.Dispose();
        }

        void CloudHasDays(int fromDay, int toDay)
        {
            cloud.HasDays("EURUSD", fromDay, toDay);
        }

        static BackgroundWorker Worker()
        {
            // Cancellation support is needed by StoppedDownloadsLeaveNoBrokenFile, which calls
            // CancelAsync from a progress report.
            return new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        }

        DownloadParams Params(int fromDay, bool update)
        {
            // Digits 5 matches the cloud prices such as 1.10000; the update flag selects appending
            // to the existing file.
            return new DownloadParams { symbol = "EURUSD", digits = 5, fromDay = fromDay, provider = TICK_PROVIDER.Dukascopy, tickFilePath = tickFile, update = update };
        }

        List<Tick> ReadAll()
        {
            TickFileReader reader = new TickFileReader(tickFile);
            reader.Open();
            List<Tick> ticks = new List<Tick>();
            // The reader marks the end of the file with a null tick.
            for (Tick t = reader.GetNext(); !t.IsNull(); t = reader.GetNext())
            {
                ticks.Add(t);
            }
            reader.Close();
            return ticks;
        }

        [Fact]
        public void DownloadThenUpdateAddsOnlyTheNewDays()
        {
            CloudHasDays(today - 40, today - 10);
            // Only days today - 30 to today - 10 are taken: 21 days times two ticks gives 42.
            Assert.Equal(DOWNLOAD_RESULT.OK, new CloudDownloader().DownloadTickData(Params(today - 30, false), Worker()));
            List<Tick> downloaded = ReadAll();
            Assert.Equal(42, downloaded.Count);
            Assert.Equal((today - 30) * 86400 + 3600, downloaded[0].Time);

            CloudHasDays(today - 40, today - 5);
            TickFileHeader header = new TickFileReader(tickFile).ReadOnlyHeader();
            // Resumes at the day after the file's last day, which is today - 9 here.
            Assert.Equal(DOWNLOAD_RESULT.OK, new CloudDownloader().DownloadTickData(Params(header.lastDay + 1, true), Worker()));
            List<Tick> updated = ReadAll();
            Assert.Equal(downloaded, updated.Take(42));
            // Days today - 30 to today - 5 make 26 days, each with ticks at 3600 and 3601 seconds
            // into the day, 52 in all.
            Assert.Equal(Enumerable.Range(today - 30, 26).SelectMany(d => new[] { d * 86400 + 3600, d * 86400 + 3601 }), updated.Select(t => t.Time));
            // The cloud ends at today - 5, so a start at today - 4 finds nothing.
            Assert.Equal(DOWNLOAD_RESULT.NO_NEW_DATA, new CloudDownloader().DownloadTickData(Params(today - 4, true), Worker()));
        }

        [Fact]
        public void StoppedDownloadsLeaveNoBrokenFile()
        {
            CloudHasDays(today - 60, today - 2);
            BackgroundWorker stopping = Worker();
            // Cancels at the first progress report, so the download stops early.
            stopping.ProgressChanged += (s, e) => stopping.CancelAsync();
            Assert.Equal(DOWNLOAD_RESULT.STOPPED, new CloudDownloader().DownloadTickData(Params(today - 60, false), stopping));
            // A stopped first download must leave no partial file.
            Assert.False(File.Exists(tickFile));

            // A full download first, so the update below has a file to extend.
            new CloudDownloader().DownloadTickData(Params(today - 60, false), Worker());
            CloudHasDays(today - 60, today - 1);
            List<Tick> before = ReadAll();
            stopping = Worker();
            stopping.ProgressChanged += (s, e) => stopping.CancelAsync();
            Assert.Equal(DOWNLOAD_RESULT.STOPPED, new CloudDownloader().DownloadTickData(Params(today - 1, true), stopping));
            // The stopped update must leave the existing ticks unchanged.
            Assert.Equal(before, ReadAll());
        }

        [Fact]
        public void CalendarDownloadIsReadBack()
        {
            // The first name contains a comma, and the second row has an empty actual field.
            cloud.HasEvents("2026-11-02 13:30:00,USD,1,Non-Farm Payrolls, change,210K,180K,150K", "2026-11-02 09:00:00,EUR,3,German Ifo,,95.1,");
            CloudDownloader downloader = new CloudDownloader();
            downloader.DownloadEvents(Worker());

            List<EconomicEvent> events = CloudDownloader.LoadEventsFromFile(false);
            Assert.Equal(2, events.Count);
            // Loaded in time order: the 09:00 row comes before the 13:30 row, although it was
            // written second.
            Assert.Equal(new[] { "German Ifo", "Non-Farm Payrolls, change" }, events.Select(e => e.name));
            // Impact field 1 maps to HIGH.
            Assert.Equal(IMPACT.HIGH, events[1].impact);
            Assert.Equal("210K", events[1].actual);
            // An empty actual field loads as null, not as an empty string.
            Assert.Null(events[0].actual);
            // The time is read as written, with no shift applied.
            Assert.Equal(Utils.ToUnixTime(new DateTime(2026, 11, 2, 9, 0, 0)), events[0].time);
        }
    }
}
