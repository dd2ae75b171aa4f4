/*
 * Downloads tick data and the economic events file over HTTP for the simulator. Each download
 * first asks a server script for a download link by sending account and file details in the query
 * string. It then fetches bytes through RetryDownloader, passing the BackgroundWorker so
 * cancellation is checked between steps. Tick files are read header first: the header and day
 * offset table give the byte range of every day, and days are then fetched in blocks and handed to
 * TickFileBuilder one day at a time. The events file is fetched whole, saved in the data folder
 * and later parsed into EconomicEvent objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Trading_Simulator.model;
using System.ComponentModel;
using System.Globalization;
using Trading_Simulator.exception;
using System.Web;

namespace Trading_Simulator.io {
    /// <summary>
    /// Asks SCRIPT_URL, or the download address of the settings, for a signed link per file, then
    /// downloads from that link.
    /// </summary>
    public class CloudDownloader {
        private WebClient webClient = new WebClient();
        private static readonly string SCRIPT_URL = "https://downloads.example/get-signed-url.php";
        /// <summary>
        /// The same name is sent to the server as the requested file and used as the local file
        /// name in the data folder.
        /// </summary>
        public  static readonly string FF_FILENAME = "simulator_ff_events.bin";

        /// <summary>
        /// The first request covers bytes 0 through DATA_START - 1 inclusive, the part that
        /// ReadHeader and ReadDayTable parse before any day data begins.
        /// </summary>
        private const long FIRST_PART_LAST_BYTE = TickFileHeader.DATA_START - 1;
        /// <summary>
        /// Number of days fetched per ranged request; each block is split back into single days
        /// after download.
        /// </summary>
        private const int DAYS_PER_DOWNLOAD = 20;

        public CloudDownloader() {
        }

        /// <summary>
        /// The downloader first gets a signed url from server, then downloads the data in parts. Does not check local or remote file modification time.
        /// </summary>
        public DOWNLOAD_RESULT DownloadTickData(DownloadParams args, BackgroundWorker worker) {
            // The builder is opened or created only after the range checks pass, but the finally
            // block calls TryRemoveBrokenFile and Close on every exit path, including STOPPED,
            // NO_NEW_DATA and exceptions.
            var builder = new TickFileBuilder(args.tickFilePath, args.digits, true);
            try {
                var utcNow = DateTime.UtcNow;
                // Yesterday's day number in UTC, counted as Unix seconds divided by DAY_SECONDS;
                // it caps the range so the current day is never requested.
                var maxDay = Utils.ToUnixTime(utcNow.AddDays(-1)) / Utils.DAY_SECONDS;

                string remoteUrl = GetCtfDownloadUrl(args, worker);
                if (worker.CancellationPending) {
                    return DOWNLOAD_RESULT.STOPPED;
                }
                // dayOffsets is indexed by absolute day number and gives the byte position where
                // that day's data starts in the remote file.
                byte[] firstPart = RetryDownloader.DownloadPartOfFile(remoteUrl, 0, FIRST_PART_LAST_BYTE, worker);
                TickFileHeader remoteHeader = TickFileHeader.ReadHeader(firstPart);
                long[] dayOffsets = TickFileHeader.ReadDayTable(firstPart);

                int remoteFirstD = remoteHeader.firstDay;
                int remoteLastD = remoteHeader.lastDay;

                if (worker.CancellationPending) {
                    return DOWNLOAD_RESULT.STOPPED;
                }

                // A header with a first or last day of zero or less means the remote file has no
                // usable days.
                if (remoteFirstD <= 0 || remoteLastD <= 0) {
                    return DOWNLOAD_RESULT.NO_NEW_DATA;
                }

                // The provider limit is 0 for symbols without an entry, which leaves remoteFirstD
                // unchanged because it is already positive here.
                remoteFirstD = Math.Max(remoteFirstD, TickFileUtils.GetProviderInfo(args.provider).HardcodedFromDayLimit(args.symbol));

                // Example: remote days 15000..15100, fromDay 15050 and yesterday 15080 give a
                // target range of 15050..15080, so targetLength is 31.
                int targetFirstD = Math.Max(remoteFirstD, args.fromDay);
                // do not download today's data as it is not available for download on the server if it is not yet created or it is not yet complete
                var targetLastD = Math.Min(remoteLastD, maxDay);
                int targetLength = targetLastD - targetFirstD + 1;
                if (targetLastD < targetFirstD) {
                    return DOWNLOAD_RESULT.NO_NEW_DATA;
                }

                // Update mode opens the existing local file; otherwise a new file is created.
                if (args.update) {
                    builder.OpenForUpdate();
                } else {
                    builder.Create();
                }

                for (int d = targetFirstD; d <= targetLastD; d += DAYS_PER_DOWNLOAD) {
                    // Progress is the share of target days already passed: with targetFirstD 15050
                    // and targetLength 31, the block at d = 15070 reports 20 / 31 * 100, about
                    // 64.5 percent.
                    worker.ReportProgress(0, new MyProgress(args.row, (double)(d - targetFirstD) / targetLength * 100, "Downloading"));

                    long first = dayOffsets[d];
                    // The block holds the days before next, so no day after targetLastD. long.MaxValue
                    // requests through the end of the file when next is past the last remote day.
                    // last below first means the block holds no bytes.
                    int next = Math.Min(d + DAYS_PER_DOWNLOAD, targetLastD + 1);
                    // Example over days 15050..15080: the block at 15050 has next = 15070 and ends
                    // at dayOffsets[15070] - 1. The block at 15070 has next = 15081, which is
                    // open-ended only when 15080 is also the remote last day.
                    long last = (next > remoteHeader.lastDay ? long.MaxValue : dayOffsets[next] - 1);

                    byte[] bytes;
                    if (last >= first) {
                        bytes = RetryDownloader.DownloadPartOfFile(remoteUrl, first, last, worker);
                    } else {
                        bytes = new byte[0];
                    }

                    // A null download or a pending cancel ends the loop with STOPPED; days from
                    // earlier blocks have already been passed to the builder.
                    if (bytes != null && !worker.CancellationPending) {
                        for (int day = d; day < next; day++) {
                            // dayFrom is relative to the block's first byte because the downloaded
                            // array starts at dayOffsets[d].
                            long dayFrom = dayOffsets[day] - dayOffsets[d];
                            // A day's length is the gap to the next day's offset, except for the
                            // remote last day, which takes the rest of the block. Equal offsets
                            // give a zero-length day, which is still added so every day in the
                            // range reaches the builder.
                            long dayLength = ((day + 1) <= remoteHeader.lastDay) ? dayOffsets[day + 1] - dayOffsets[day] : bytes.Length - dayFrom;
                            byte[] dayBytes = new byte[dayLength];
                            if (dayLength > 0) {
                                Array.Copy(bytes, dayFrom, dayBytes, 0, dayLength);
                            }
                            builder.AddDay(dayBytes, day);
                        }
                        // Dropping the reference before GC.Collect lets the block's array be
                        // reclaimed before the next block is downloaded.
                        bytes = null;
                        GC.Collect();
                    } else {
                        return DOWNLOAD_RESULT.STOPPED;
                    }
                }
                return DOWNLOAD_RESULT.OK;
            } catch (Exception e) {
                // Exceptions are logged and rethrown, and the finally block still runs.
                Utils.AddLog(e.ToString());
                throw;
            } finally {
                if (builder != null) {
                    builder.TryRemoveBrokenFile();
                    builder.Close();
                }
            }
        }

        /// <summary>
        /// Downloads the events file whole; the local file is written, replacing any earlier one,
        /// only when data arrived and no cancel is pending.
        /// </summary>
        public void DownloadEvents(BackgroundWorker worker) {
            try {
                byte[] bytes = RetryDownloader.DownloadWholeFile(GetEventsDownloadUrl(worker), worker);
                if (bytes != null && !worker.CancellationPending) {
                    File.WriteAllBytes(FullEventsFilePath(), bytes);
                }
            } catch (Exception e) {
                Utils.AddLog(e.ToString());
                throw;
            }
        }

        public static string FullEventsFilePath() {
            return Path.Combine(Simulation.Instance.globalSettings.dataFolder, FF_FILENAME);
        }

        /// <summary>
        /// The file starts with three 32-bit integers (first day, last day and record count),
        /// followed by count records each read by EconomicEvent.Load. The two day values are read
        /// only to move past them.
        /// </summary>
        public static List<EconomicEvent> LoadEventsFromFile(bool adjustTimeZone) {
            var events = new List<EconomicEvent>();

            using (BinaryReader br = new BinaryReader(File.OpenRead(FullEventsFilePath()))) {
                var firstDay = br.ReadInt32();
                var lastDay = br.ReadInt32();

                int dataCount = br.ReadInt32();
                // Capacity is set from the stored count so the list does not grow while loading.
                events.Capacity = dataCount;
                for (int i = 0; i < dataCount; i++) {
                    var evt = new EconomicEvent();
                    evt.Load(br);
                    // When requested, each event time is passed through Utils.AdjustTimeZone
                    // before it is stored.
                    if (adjustTimeZone) {
                        evt.time = Utils.AdjustTimeZone(evt.time);
                    }
                    events.Add(evt);
                }
            }
            return events;
        }

        public bool EventsFileExists() {
            return File.Exists(FullEventsFilePath());
        }

        public void DeleteEventsFile() {
            var path = FullEventsFilePath();
            if (File.Exists(path)) {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Reads only the first and last day from the head of the events file, without loading any
        /// events; a missing file makes File.OpenRead throw.
        /// </summary>
        public void CheckEventsFile(out int firstDay, out int lastDay) {
            using (BinaryReader br = new BinaryReader(File.OpenRead(FullEventsFilePath()))) {
                firstDay = br.ReadInt32();
                lastDay = br.ReadInt32();
            }
        }

        /// <summary>
        /// The tick file name comes from the symbol and provider through
        /// TickFileUtils.SymbolToFileName.
        /// </summary>
        private string GetCtfDownloadUrl(DownloadParams args, BackgroundWorker worker) {
            return GetDownloadUrl(TickFileUtils.SymbolToFileName(args.symbol, args.provider), worker);
        }

        private string GetEventsDownloadUrl(BackgroundWorker worker) {
            return GetDownloadUrl(FF_FILENAME, worker);
        }

        private string GetDownloadUrl(string file, BackgroundWorker worker) {
            GlobalSettings gs = Simulation.Instance.globalSettings;
            // A null download address in the global settings falls back to SCRIPT_URL.
            StringBuilder sb = new StringBuilder(gs.downloadUrl ?? SCRIPT_URL);
            sb.Append("?m=");
            // Demo accounts send "demo" for both the m and c values instead of the user's email
            // and code.
            sb.Append(HttpUtility.UrlEncode(gs.isDemo ? "demo" : gs.userEmail));
            sb.Append("&h=");
            // The account number itself is not sent; only the result of Utils.HashSha1 over its
            // string form is.
            sb.Append(HttpUtility.UrlEncode(Utils.HashSha1(gs.accountNumber.ToString())));
            sb.Append("&f=");
            sb.Append(HttpUtility.UrlEncode(file));
            sb.Append("&c=");
            sb.Append(HttpUtility.UrlEncode(gs.isDemo ? "demo" : gs.userCode));
            sb.Append("&v=");
            // Formatting with the invariant culture keeps the version text the same whatever the
            // machine's locale.
            sb.Append(HttpUtility.UrlEncode(gs.myVersion.ToString(CultureInfo.InvariantCulture)));

            try {
                string result = RetryDownloader.DownloadString(sb.ToString(), worker);
                // A valid reply starts with "OK" and is longer than five characters. The link is
                // the text after the first three characters, trimmed; for example "OK abcd" yields
                // "abcd".
                if (result.StartsWith("OK") && result.Length > 5) {
                    return result.Substring(3).Trim();
                } else {
                    Utils.AddLog("Wrong server response: " + result);
                    // Any other reply is logged and turned into WrongServerResponseException,
                    // which passes through the catch below and is rethrown.
                    throw new WrongServerResponseException();
                }
            } catch (Exception e) {
                Utils.AddLog(e.ToString());
                throw;
            }
        }
    }
}
