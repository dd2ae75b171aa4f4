/*
 * Runs the data-management window: one grid row per symbol of the chosen tick provider, with
 * per-row and bulk actions to update, download or delete local tick files, plus an economic events
 * calendar download. The grid is in virtual mode, so dataGridView1_CellValueNeeded builds every
 * cell from the parallel arrays, currentDownload and progressInfo each time a cell is repainted. A
 * single-symbol download or update runs on tickDataWorker, and events run on eventsWorker. Each
 * action calls DisableAllButtons before it starts, and ScanDataFolder afterwards reloads the file
 * ranges from disk and turns the controls back on. Bulk actions hand a list of DownloadParams to a
 * modal MultiDownloadWindow instead of a worker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Trading_Simulator.io;
using Trading_Simulator.model;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace Trading_Simulator
{
    public partial class DataWindow : MyFormBase
    {
        /// <summary>
        /// Shared simulation singleton; its globalSettings supply the data folder and the culture
        /// used for date text.
        /// </summary>
        private Simulation sim;
        private CloudDownloader downloader = new CloudDownloader();
        /// <summary>
        /// Provider currently shown in the grid, set from providerBox in
        /// providerBox_SelectedIndexChanged.
        /// </summary>
        private TICK_PROVIDER provider;

        // Downloaded information
        private IProviderInfo providerInfo;
        /// <summary>
        /// Row count of the grid; it is zero until a provider is first selected, so CellValueNeeded
        /// returns empty text for every row before then.
        /// </summary>
        private int nSymbols;
        /// <summary>
        /// Day numbers (days since the Unix epoch) of the first and last day held in each symbol's
        /// tick file, indexed by row. A value of zero means no file or an unreadable one.
        /// </summary>
        private int[] downloadedFrom;
        private int[] downloadedTo;
        /// <summary>
        /// Check-box state for each row, kept here because the virtual-mode grid holds no cell
        /// values of its own. It is reallocated, and so cleared, whenever the provider changes.
        /// </summary>
        private bool[] selection;

        /// <summary>
        /// Last progress report from tickDataWorker. Only the row it names shows text in the
        /// Progress column.
        /// </summary>
        private MyProgress progressInfo; // Info about current downloading progress
        /// <summary>
        /// Set when a single-row download or update starts and reset to null when tickDataWorker
        /// completes. While it is set, that row's link shows Stop, every other row's links show
        /// empty text, and the form refuses to close.
        /// </summary>
        private DownloadParams currentDownload; // Params of current tick download
        private Color linksColor = Color.Blue;
        private Color clearLinkColor = Color.Crimson;

        public DataWindow()
        {
            InitializeComponent();
            // Switched on for the grid after InitializeComponent, so it applies to the
            // designer-created control.
            Utils.DoubleBuffered(dataGridView, true);
            sim = Simulation.Instance;
        }

        private void DataWindow_Load(object sender, EventArgs e)
        {
            // The folder dialog starts at the saved data folder, so Change Folder opens at the
            // current location.
            folderBrowser.SelectedPath = sim.globalSettings.dataFolder;
            folderLbl.Text = sim.globalSettings.dataFolder;

            providerBox.Items.Clear();
            providerBox.Items.AddRange(TickFileUtils.GetProviderNames());

            // Don't allow Metatrader
            providerBox.Items.Remove(TICK_PROVIDER.Metatrader.ToString());

            // Setting the index raises providerBox_SelectedIndexChanged, which sizes the arrays,
            // sets the row count and scans the folder. Without this step the grid stays empty.
            providerBox.SelectedIndex = 0;

            // Check .NET version installed
            if (!IsDotNet45Installed())
            {
                // Shown when the registry check below returns false.
                new DotNetDialog().ShowDialog(this);
            }
        }

        /// <summary>
        /// Returns false when the 32-bit view of the NDP v4 Full key is missing or has no Release
        /// value. If the registry cannot be read, it returns true, so no dialog is shown.
        /// </summary>
        private bool IsDotNet45Installed()
        {
            try
            {
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                    .OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
                {
                    return ndpKey != null && ndpKey.GetValue("Release") != null;
                }
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Maps the combo index to the provider at the same position in
        /// TickFileUtils.GetProviders(), then rebuilds all per-row state for that provider's symbol
        /// list.
        /// </summary>
        private void providerBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            provider = TickFileUtils.GetProviders()[providerBox.SelectedIndex];
            providerInfo = TickFileUtils.GetProviderInfo(provider);            
            nSymbols = providerInfo.AvailableSymbols().Length;

            downloadedFrom = new int[nSymbols];
            downloadedTo = new int[nSymbols];
            selection = new bool[nSymbols];
            downloadedFrom.Initialize();
            downloadedTo.Initialize();
            selection.Initialize();

            dataGridView.RowCount = nSymbols;
            for (int i = 0; i < nSymbols; i++)
            {
                // Forex symbols get white rows and all other symbols get WhiteSmoke rows, matching
                // the description text that column 1 adds for non-forex symbols.
                dataGridView.Rows[i].DefaultCellStyle.BackColor = providerInfo.IsForexSymbol(providerInfo.AvailableSymbols()[i]) ? Color.White : Color.WhiteSmoke;
            }

            // Reads each row's downloaded range from the new provider's files, so the Update and
            // Clear links appear only where a file exists.
            ScanDataFolder();
            dataGridView.Invalidate();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Closing is blocked while any download runs. DataWindow_FormClosing applies the same
            // check to the title-bar close.
            if(AnyWorkerBusy())
            {
                MessageBox.Show(this, "Download is in progress. \nPlease stop it first.");
                return;
            }

            Close();
        }
        /// <summary>
        /// True only when no single-row tick download and no events download is running. When it is
        /// false, the idle link texts are hidden on every row.
        /// </summary>
        private bool IsNoWorkInProgress()
        {
            return currentDownload == null && !eventsWorker.IsBusy;
        }

        /// <summary>
        /// The two checks below split currentDownload by its update flag, so only the column that
        /// started the work shows Stop.
        /// </summary>
        private bool IsMyDownloadInProgress(int row)
        {
            return currentDownload != null && currentDownload.row == row && !currentDownload.update;
        }

        private bool IsMyUpdateInProgress(int row)
        {
            return currentDownload != null && currentDownload.row == row && currentDownload.update;
        }
        /// <summary>
        /// Supplies every visible cell on demand. Link columns 3 to 5 show empty text when their
        /// action is not available, and this is how the links are hidden without disabling the
        /// cells.
        /// </summary>
        private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            // Covers repaints before the arrays match the grid's row count.
            if (row >= nSymbols)
            {
                e.Value = "";
                return;
            }

            switch (col)
            {
                case 0:
                    e.Value = selection[row];
                    break;
                case 1:
                    string s = providerInfo.AvailableSymbols()[row];
                    if (!providerInfo.IsForexSymbol(s))
                        e.Value = s + " - " + providerInfo.SymbolDescription(s);
                    else
                        e.Value = s;
                    break;
                case 2:
                    if (downloadedFrom[row] > 0 && downloadedTo[row] > 0)
                    {
                        // The cast to long comes before the multiplication, so the day-to-seconds
                        // product is computed in 64 bits rather than in int.
                        DateTime dateFrom = Utils.FromUnixTime((long)downloadedFrom[row] * Utils.DAY_SECONDS);
                        DateTime dateTo = Utils.FromUnixTime((long)downloadedTo[row] * Utils.DAY_SECONDS);

                        e.Value = dateFrom.ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo) + " --> " + dateTo.ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo);
                    }
                    else
                        e.Value = "";
                    break;
                case 3:
                    // The text depends on two flags. If this row's update is running, the cell
                    // shows Stop, or Stopping... once cancellation is pending. Otherwise it shows
                    // Update only when a file exists and nothing else is running.
                    e.Value = IsMyUpdateInProgress(row) ? tickDataWorker.CancellationPending ? "Stopping..." : "Stop" : (IsUpdatePossible(row) && IsNoWorkInProgress() ? "Update" : "");
                    break;
                case 4:
                    // Download needs no existing file, so an idle row with no data still shows the
                    // Download link.
                    e.Value = IsMyDownloadInProgress(row) ? tickDataWorker.CancellationPending ? "Stopping..." : "Stop" : (IsNoWorkInProgress() ? "Download" : "");
                    break;
                case 5:
                    e.Value = IsClearPossible(row)  && IsNoWorkInProgress() ? "Clear" : "";
                    break;
                case 6:
                    // Only the row named in the last progress report shows text; every other row's
                    // progress cell is blank.
                    if (progressInfo != null && progressInfo.row == row)
                    {
                        e.Value = progressInfo.ToString();
                    }
                    else
                        e.Value = "";
                    break;
            }
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            // Header clicks arrive with row -1 and are ignored here.
            if (row < 0 || row >= nSymbols)
                return;

            // The check-box and text columns are not link cells, so clicks on them do nothing
            // further.
            if (!(dataGridView.Rows[row].Cells[col] is DataGridViewLinkCell))
                return;

            switch (col)
            {
                case 3:
                    HandleUpdateOrStop(row);
                    break;
                case 4:
                    HandleDownloadOrStop(row);
                    break;
                case 5:
                    HandleClear(row);
                    break;
            }
        }

        /// <summary>
        /// The same link starts an update or stops it. Which one happens depends on whether
        /// tickDataWorker is busy.
        /// </summary>
        private void HandleUpdateOrStop(int row)
        {
            if (!tickDataWorker.IsBusy)
            {
                // Update latest data
                int fromDay = downloadedTo[row] + 1;
                // The update starts the day after the last stored day. For example, a file ending
                // on day 19000 gives fromDay 19001.
                string symbol = providerInfo.AvailableSymbols()[row];
                // Buttons are disabled before the worker starts.
                // downloadBackgroundWorker_RunWorkerCompleted turns them back on through
                // ScanDataFolder.
                DisableAllButtons();

                currentDownload = new DownloadParams
                                  {
                                      symbol = symbol,
                                      digits = providerInfo.NumberOfDigits(symbol),
                                      fromDay = fromDay,
                                      provider = provider,
                                      row = row,
                                      tickFilePath = GetTickFilePath(row),
                                      update = true
                                  };
                // currentDownload is set before this call, so the repaint that follows already
                // shows Stop on this row.
                tickDataWorker.RunWorkerAsync(currentDownload);
            }
            else
            {
                // Stop downloading
                if(currentDownload != null && currentDownload.update) {
                    tickDataWorker.CancelAsync();
                    dataGridView.InvalidateCell(3, row);
                }
            }
        }

        private void HandleDownloadOrStop(int row)
        {
            if (!tickDataWorker.IsBusy )
            {
                // Confirm overwrite
                if (IsClearPossible(row))
                {
                    DialogResult res = MessageBox.Show(this, "You are about to overwrite existing " + providerInfo.AvailableSymbols()[row] + " historical data with a new range of data. \nAre you sure to continue?", "Download", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (res != DialogResult.Yes) return;
                }

                DownloadDialog dlg = new DownloadDialog();
                dlg.ShowDialog(this);

                if (dlg.DownloadClicked)
                {
                    DisableAllButtons();

                    // Download new data
                    string symbol = providerInfo.AvailableSymbols()[row];
                    // Start day is today in UTC minus the chosen number of years, converted to a
                    // day number. For example, choosing 2 years gives the day number of the same
                    // date two years back.
                    int fromDay = Utils.ToUnixTime(DateTime.UtcNow.AddYears(-dlg.YearsSelected)) / Utils.DAY_SECONDS;

                    currentDownload = new DownloadParams
                                      {
                                          symbol = symbol,
                                          digits = providerInfo.NumberOfDigits(symbol),
                                          fromDay = fromDay,
                                          provider = provider,
                                          row = row,
                                          tickFilePath = GetTickFilePath(row),
                                          update = false
                                      };
                    tickDataWorker.RunWorkerAsync(currentDownload);
                }
                // The dialog is disposed whether or not Download was clicked. If it was not
                // clicked, nothing was disabled, so nothing needs restoring.
                dlg.Dispose();
            }
            else
            {
                // Stop downloading
                if (currentDownload != null && !currentDownload.update)
                {
                    tickDataWorker.CancelAsync();
                    dataGridView.InvalidateCell(4, row);
                }
            }
        }

        /// <summary>
        /// Deletes the row's tick file after confirmation. A failed delete is reported, but the
        /// folder is still rescanned, which also turns the buttons back on.
        /// </summary>
        private void HandleClear(int row)
        {
            DialogResult res = MessageBox.Show(this, "Are you sure to delete all " + providerInfo.AvailableSymbols()[row] + " historical data?", "Clear data", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (res == DialogResult.Yes)
            {
                DisableAllButtons();
                string tickFilePath = GetTickFilePath(row);
                try
                {
                    if(File.Exists(tickFilePath))
                        File.Delete(tickFilePath);
                }
                catch
                {
                    MessageBox.Show(this, "Could not delete file: " + tickFilePath);
                }
                ScanDataFolder();
                dataGridView.Invalidate();
            }
        }

        /// <summary>
        /// The path depends on the current data folder, so changing the folder changes every row's
        /// file.
        /// </summary>
        private string GetTickFilePath(int row)
        {
            string fileName = TickFileUtils.SymbolToFileName(providerInfo.AvailableSymbols()[row], provider);
            return Path.Combine(sim.globalSettings.dataFolder, fileName);
        }

        /// <summary>
        /// Runs on a background thread. The worker is passed in so the downloader can report
        /// progress and see cancellation requests, and the returned DOWNLOAD_RESULT becomes
        /// e.Result.
        /// </summary>
        private void downloadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DownloadParams args = (DownloadParams)e.Argument;
            e.Result = downloader.DownloadTickData(args, tickDataWorker);
        }
    
        private void downloadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // State is cleared before the rescan so AnyWorkerBusy and the link texts return to
            // idle at once.
            progressInfo = null;
            currentDownload = null;
            ScanDataFolder();
            dataGridView.Invalidate();

            if (e.Error != null)
            {
                MessageBox.Show(this, "Error occurred! Please try again. \n\n" + e.Error.ToString());
            }
            else if (!e.Cancelled && ((DOWNLOAD_RESULT) e.Result) == DOWNLOAD_RESULT.NO_NEW_DATA)
            {
                MessageBox.Show(this, "There is no new available data.");
            }
        }

        private void downloadBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must be a MyProgress. Only that row's progress cell is repainted.
            progressInfo = (MyProgress) e.UserState;
            dataGridView.InvalidateCell(6, progressInfo.row);
        }

        /// <summary>
        /// Rereads every row's range and the events file, then turns back on the controls that
        /// DisableAllButtons turned off. The events Download and Clear buttons are set inside
        /// ScanEventsData instead.
        /// </summary>
        private void ScanDataFolder()
        {
            for (int i = 0; i < nSymbols; i++)
            {
                ScanData(i);
            }

            ScanEventsData();
            
            // Enable buttons
            browseBtn.Enabled = true;
            providerBox.Enabled = true;
            updateSelBtn.Enabled = true;
            downloadSelBtn.Enabled = true;
            clearSelBtn.Enabled = true;
            selectBtn.Enabled = true;
            dataGridView.Invalidate();
        }

        private void ScanData(int row)
        {
            // Ranges are zeroed first, so a missing or unreadable file leaves the row showing no
            // range, with no Update or Clear link.
            downloadedFrom[row] = 0;
            downloadedTo[row] = 0;
            string tickFilePath = GetTickFilePath(row);
            try
            {
                if (File.Exists(tickFilePath))
                {
                    // Only the header is read, and its first and last day are enough to fill the
                    // range column.
                    TickFileReader reader = new TickFileReader(tickFilePath);
                    TickFileHeader header = reader.ReadOnlyHeader();
                    downloadedFrom[row] = header.firstDay;
                    downloadedTo[row] = header.lastDay;
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog(ex.ToString());
            }
        }

        /// <summary>
        /// A row counts as downloaded only when both day numbers are positive. Clear uses the same
        /// rule.
        /// </summary>
        private bool IsUpdatePossible(int row)
        {
            return downloadedFrom[row] > 0 && downloadedTo[row] > 0;
        }

        private bool IsClearPossible(int row)
        {
            return IsUpdatePossible(row);
        }

        private void ScanEventsData()
        {
            try
            {
                if (downloader.EventsFileExists())
                {
                    int fromDay, toDay;
                    downloader.CheckEventsFile(out fromDay, out toDay);

                    // The day number of today in UTC, used to decide whether the events file is
                    // out of date.
                    int currDay = Utils.ToUnixTime(DateTime.UtcNow) / Utils.DAY_SECONDS;

                    string fromDateStr = Utils.FromUnixTime((long)fromDay * Utils.DAY_SECONDS).ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo);
                    string toDateStr = Utils.FromUnixTime((long)toDay * Utils.DAY_SECONDS).ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo);
                    eventsLbl.Text = "Downloaded:   " + fromDateStr + " --> " + toDateStr;
                    downloadBtn.Text = "Update";
                    // Update is enabled only when the last stored day is more than one day before
                    // today. For example, with today 20000, toDay 19998 enables it (19999 >
                    // 19998), but toDay 19999 does not.
                    downloadBtn.Enabled = currDay - 1 > toDay; // Not updated since 2 days
                    clearBtn.Enabled = true;
                }
                else
                {
                    eventsLbl.Text = "No events";
                    downloadBtn.Enabled = true;
                    downloadBtn.Text = "Download";
                    clearBtn.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog(ex.ToString());

                // Corrupted file
                try
                {
                    // A file that fails to read is deleted. Any error while deleting is ignored,
                    // so the window still falls back to the No events state.
                    downloader.DeleteEventsFile();
                }
                catch
                {
                }
                eventsLbl.Text = "No events";
                downloadBtn.Enabled = true;
                downloadBtn.Text = "Download";
                clearBtn.Enabled = false;
             }
        }

        /// <summary>
        /// Locks every control that could start new work or change the folder or provider. The grid
        /// is repainted so its links switch to their busy texts.
        /// </summary>
        private void DisableAllButtons()
        {
            browseBtn.Enabled = false;
            downloadBtn.Enabled = false;
            clearBtn.Enabled = false;
            providerBox.Enabled = false;
            updateSelBtn.Enabled = false;
            downloadSelBtn.Enabled = false;
            clearSelBtn.Enabled = false;
            selectBtn.Enabled = false;
            dataGridView.Invalidate();
        }

        private void browseBtn_Click(object sender, EventArgs e)
        {
            if (folderBrowser.ShowDialog(this) == DialogResult.OK)
            {
                // The new folder is saved to settings right away, and the rescan then reads ranges
                // from files in that folder.
                sim.globalSettings.dataFolder = folderBrowser.SelectedPath;
                sim.globalSettings.SaveSettings();

                folderLbl.Text = sim.globalSettings.dataFolder;

                ScanDataFolder();
            }
        }
        
        private void DataWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (AnyWorkerBusy())
            {
                e.Cancel = true;
                MessageBox.Show(this, "Download is in progress. \nPlease stop it first.");
            }
        }

        /// <summary>
        /// Broader than IsNoWorkInProgress, because it also counts tickDataWorker while it is busy.
        /// </summary>
        private bool AnyWorkerBusy()
        {
            return currentDownload != null || tickDataWorker.IsBusy || eventsWorker.IsBusy;
        }

        #region Events calendar download
        private void downloadBtn_Click(object sender, EventArgs e)
        {
            // The same button starts the events download or cancels it.
            if (!eventsWorker.IsBusy)
            {
                DisableAllButtons();
                eventsLbl.Text = "Downloading...";
                downloadBtn.Text = "Stop";
                // Enabled again after DisableAllButtons so it can act as the Stop button.
                downloadBtn.Enabled = true;
                eventsWorker.RunWorkerAsync();
            }
            else
            {
                eventsWorker.CancelAsync();
            }
        }

        private void eventsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            downloader.DownloadEvents(eventsWorker);
        }

        private void eventsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            // Check download errors
            if (args.Error != null && !args.Cancelled)
            {
                MessageBox.Show(this, "Error occurred! Please try again. \n\n" + args.Error.ToString());
            }

            ScanDataFolder();
        }

        private void clearBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // If deletion throws, the full path is shown to the user. The rescan then shows
                // whatever state the file is left in.
                downloader.DeleteEventsFile();
            }
            catch
            {
                string file = CloudDownloader.FullEventsFilePath();
                string msg = "Could not delete file: " + file;
                MessageBox.Show(this, msg);
            }

            ScanDataFolder();
        }
        #endregion

        #region group selection
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Any row highlight is removed as soon as it appears, so only the check boxes show
            // what is selected.
            dataGridView.ClearSelection();
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The stored flag is flipped rather than read from the cell, because in virtual mode
            // CellValueNeeded returns it on the next repaint. Changes are ignored while any
            // download runs.
            if (e.ColumnIndex == 0 && e.RowIndex > -1 && !AnyWorkerBusy())
            {
                selection[e.RowIndex] = !selection[e.RowIndex];
            }
        }

        private void dataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Save changes of checkbox
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                // Commits the check-box edit on mouse-up, so CellValueChanged fires right after
                // the click rather than when the cell loses focus.
                dataGridView.EndEdit();
            }
        }

        private void updateSelBtn_Click(object sender, EventArgs e)
        {
            // Only selected rows that already have data are updated. If nothing is selected, or no
            // selected row has data, the user is told and nothing starts.
            List<int> selectedRows = SelectedRows();
            List<int> rows = new List<int>();
            List<DownloadParams> paramsList = new List<DownloadParams>();
                
            if (selectedRows.Count == 0)
            {
                MessageBox.Show(this, "Nothing is selected.");
                return;
            }

            foreach(int row in selectedRows)
            {
                if (IsUpdatePossible(row))
                    rows.Add(row);
            }
            if(rows.Count == 0)
            {
                MessageBox.Show(this, "There is nothing to update.");
                return;
            }

            // Update latest data
            foreach (int row in rows)
            {
                // As in the single-row update, each row continues from the day after its last
                // stored day.
                int fromDay = downloadedTo[row] + 1;
                string symbol = providerInfo.AvailableSymbols()[row];
                DownloadParams dlParams = new DownloadParams
                    {
                        symbol = symbol,
                        digits = providerInfo.NumberOfDigits(symbol),
                        fromDay = fromDay,
                        provider = provider,
                        row = row,
                        tickFilePath = GetTickFilePath(row),
                        update = true
                    };
                paramsList.Add(dlParams);
            }

            DisableAllButtons();

            // The modal window runs the whole batch. The rescan after it closes turns the buttons
            // back on and shows the new ranges.
            MultiDownloadWindow dlg = new MultiDownloadWindow(providerInfo, paramsList);
            dlg.ShowDialog(this);
            dlg.Dispose();

            ScanDataFolder();
        }

        private void downloadSelBtn_Click(object sender, EventArgs e)
        {
            List<int> selectedRows = SelectedRows();
            List<DownloadParams> paramsList = new List<DownloadParams>();

            if (selectedRows.Count == 0)
            {
                MessageBox.Show(this, "Nothing is selected.");
                return;
            }

            // Counts selected rows that already have files, so one prompt can cover every
            // overwrite in the batch.
            int nOverwrite = 0;
            foreach(int row in selectedRows)
            {
                if (IsClearPossible(row))
                    nOverwrite++;
            }

            // Confirm overwrite
            if (nOverwrite > 0)
            {
                DialogResult res = MessageBox.Show(this, "You are about to overwrite historical data for " + nOverwrite + " instrumet(s) with a new range of data. \nAre you sure to continue?", "Download", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (res != DialogResult.Yes) return;
            }

            DownloadDialog dlg = new DownloadDialog();
            dlg.ShowDialog(this);

            if (dlg.DownloadClicked)
            {
                // Every selected row shares one start day taken from the chosen number of years.
                int fromDay = Utils.ToUnixTime(DateTime.UtcNow.AddYears(-dlg.YearsSelected)) / Utils.DAY_SECONDS;

                foreach (int row in selectedRows)
                {
                    // Download new data
                    string symbol = providerInfo.AvailableSymbols()[row];

                    DownloadParams dlParams = new DownloadParams
                    {
                        symbol = symbol,
                        digits = providerInfo.NumberOfDigits(symbol),
                        fromDay = fromDay,
                        provider = provider,
                        row = row,
                        tickFilePath = GetTickFilePath(row),
                        update = false
                    };
                    paramsList.Add(dlParams);
                }

                DisableAllButtons();

                MultiDownloadWindow mdlg = new MultiDownloadWindow(providerInfo, paramsList);
                mdlg.ShowDialog(this);
                mdlg.Dispose();

                ScanDataFolder();
            }
            // If the dialog was closed without Download, no buttons were disabled, so no rescan is
            // needed.
            dlg.Dispose();
        }

        private void clearSelBtn_Click(object sender, EventArgs e)
        {
            List<int> selectedRows = SelectedRows();
            List<int> rows = new List<int>();

            if (selectedRows.Count == 0)
            {
                MessageBox.Show(this, "Nothing is selected.");
                return;
            }

            foreach (int row in selectedRows)
            {
                // Same test as IsClearPossible: only rows with a valid range are deleted.
                if (downloadedFrom[row] > 0 && downloadedTo[row] > 0)
                    rows.Add(row);
            }

            if (rows.Count == 0)
            {
                MessageBox.Show(this, "Nothing to delete.");
                return;
            }

            DialogResult res = MessageBox.Show(this, "Are you sure to delete " + rows.Count + " historical data files?", "Clear data", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (res == DialogResult.Yes)
            {
                DisableAllButtons();

                // Delete selected
                foreach (int row in rows)
                {
                    string symbol = providerInfo.AvailableSymbols()[row];
                    string tickFilePath = GetTickFilePath(row);
                    
                    try
                    {
                        if (File.Exists(tickFilePath))
                            File.Delete(tickFilePath);
                    }
                    catch
                    {
                        // Failures are only logged, not shown, so a batch delete carries on past a
                        // file it cannot remove.
                        Utils.AddLog("Could not delete file: " + tickFilePath);
                    }
                }
                
                ScanDataFolder();
            }
        }
        
        /// <summary>
        /// Returns the checked row indices in ascending order. The list is empty when nothing is
        /// checked.
        /// </summary>
        private List<int> SelectedRows()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < selection.Length; i++)
                if (selection[i])
                    result.Add(i);

            return result;
        } 
        #endregion

        private void deselectBtn_Click(object sender, EventArgs e)
        {
            // Selects every row when none are checked; otherwise unchecks every row. For example,
            // with 3 of 10 rows checked, the click clears all 10.
            bool newValue = SelectedRows().Count == 0;
            for (int i = 0; i < selection.Length; i++)
                selection[i] = newValue;

            // Repaints the check-box column so CellValueNeeded returns the new flags.
            dataGridView.InvalidateColumn(0);
        }
    }
}
