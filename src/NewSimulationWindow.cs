/*
 * A setup form gathers everything needed to start a trading simulation and hands it to the shared
 * Simulation instance. Choices cascade from one control to the next. Picking a provider rebuilds
 * the instrument list. Picking an instrument, plus a timeframe for TICK_PROVIDER.Metatrader, calls
 * InstrumentFullySelected, which reads the date range and symbol details from a tick-data file or
 * an .hst file and then enables the rest of the form. The fields after the combo-box comment hold
 * those details until GrabSimulationSettings turns the controls into a SimulationSettings object.
 * Each start appends those settings to a capped list on disk, and the restore button replays the
 * newest entry through the same cascade.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Trading_Simulator.pipe;

namespace Trading_Simulator
{
    public class NewSimulationWindow : MyFormBase
    {
        /// <summary>
        /// File name of the saved settings history, placed in the folder from
        /// GlobalSettings.GetSettingsPath(). Its contents are written by DataContractSerializer, so
        /// the extension says nothing about the format.
        /// </summary>
        private const string LAST_SETTINGS_FILENAME = "last_simulation_settings.bin";
        /// <summary>
        /// Upper bound on the saved history. startSimBtn_Click drops the oldest entries beyond this
        /// count before saving.
        /// </summary>
        private const int MAX_SETTINGS_ON_THE_LIST = 50;

        /// <summary>
        /// Byte offset of the first bar in an .hst file. GetSymbolDetails seeks here to read the
        /// first bar's time, and UpdateImportedInstrumentsList uses it in its file-size filter.
        /// </summary>
        private static readonly int HST_HEADER_LENGTH = 148;
        /// <summary>
        /// Read only by the size filter in UpdateImportedInstrumentsList: a file must be longer
        /// than 148 + 60 = 208 bytes to be listed. GetSymbolDetails chooses its own bar length from
        /// the file's version.
        /// </summary>
        private static readonly int HST_BAR_LENGTH = 60;
        /// <summary>
        /// Parallel to MT4_TIMEFRAMES: index i pairs a period in minutes with its label, for
        /// example 240 with "H4". GetSelectedTimeframe and PeriodToTimeframe convert through the
        /// shared index, so both arrays must keep the same length and order. Periods are also
        /// appended to symbols to build .hst file names, such as symbol + 60 + ".hst".
        /// </summary>
        private static readonly int[] MT4_PERIODS = { 1, 5, 15, 30, 60, 240, 1440 };
        private static readonly string[] MT4_TIMEFRAMES = { "M1", "M5", "M15", "M30", "H1", "H4", "D1" };

        /// <summary>
        /// Set to true only after a successful start. Callers read it through StartClicked to tell
        /// a start from a plain close of the form.
        /// </summary>
        private bool startClicked = false;
        /// <summary>
        /// True only once InstrumentFullySelected has run to its end. While it is false,
        /// GrabSimulationSettings returns null.
        /// </summary>
        private bool instrumentFullySelected = false;
        private readonly Simulation sim;
        /// <summary>
        /// Kept parallel to timeZoneBox.Items: index 0 holds the UTC id, index 1 an empty
        /// placeholder for the New York close entry, and index 2 onward each system zone's id. A
        /// box index therefore maps straight to an id.
        /// </summary>
        private List<string> timeZoneIds = new List<string>();

        //from combo-boxes
        private TICK_PROVIDER provider;
        /// <summary>
        /// Provider-specific symbol rules. They supply lot size, pip size, quote currency and forex
        /// detection for non-Metatrader data, and the symbol order used to sort the instrument
        /// list.
        /// </summary>
        private IProviderInfo providerInfo;
        /// <summary>
        /// Symbol metadata from the server reply. It is filled only on the Metatrader path and
        /// searched by GetSymbolInfo.
        /// </summary>
        private List<SymbolInfo> symbolInfoList;
        private string[] hstFullPaths;
        /// <summary>
        /// File names, not paths, of .hst files large enough to hold a bar. The instrument and
        /// timeframe lists are built by testing candidate names against this set.
        /// </summary>
        private HashSet<string> hstFiles;
        private string symbol;
        private int digits;
        /// <summary>
        /// Full path of the provider's data file for the symbol. It is computed for every provider,
        /// and its file name later lets TryToLoadSettings infer the provider.
        /// </summary>
        private string tickDataFile;
        /// <summary>
        /// Bar period in minutes for Metatrader data; 0 for other providers.
        /// </summary>
        private int timeframe;
        /// <summary>
        /// Both values are floored to whole days and bound both date pickers.
        /// </summary>
        private DateTime firstDay, lastDay;
        private int lotSize;
        private int pipSize;
        // Symbol info
        private bool isForex;
        private string cur1;
        private string cur2;
        private string quoteCur;

        #region Init

        public NewSimulationWindow()
        {
            InitializeComponent();
            // Settings are pushed into this shared instance through Preset when the user starts a
            // simulation.
            sim = Simulation.Instance;
        }

        public bool StartClicked => startClicked;

        /// <summary>
        /// Resets every control to its defaults. Selecting provider index 0 at the end of the
        /// method starts the selection cascade that fills the instrument list.
        /// </summary>
        private void NewSimulationWindow_Load(object sender, EventArgs e)
        {
            currencyHelp.TabStop = false;
            balanceHelp.TabStop = false;
            pipSizeHelp.TabStop = false;
            lotSizeHelp.TabStop = false;
            leverageHelp.TabStop = false;
            spreadHelp.TabStop = false;
            daysBackHelp.TabStop = false;
            rewindingHelp.TabStop = false;
            commissionHelp.TabStop = false;

            leverageBox.Value = 100m;
            // Default indices into the designer lists: index 10 of lotSizeBox is "100000" and
            // index 1 of pipSizeBox is "10". InstrumentFullySelected later replaces both choices
            // with instrument-specific values.
            lotSizeBox.SelectedIndex = 10;
            pipSizeBox.SelectedIndex = 1;
            availableTimeLbl.Text = "";
            spreadTypeBox.SelectedIndex = 0;
            historyDaysBox.Value = SimulationSettings.DEFAULT_PRECEDING_DAYS;

            startClicked = false;

            mt4WarnLbl.Visible = false;
            linkLabel1.Visible = false;

            commissionCheckbox.Checked = false;
            commissionBox.Enabled = false;

            // The range labels are built from each control's own Minimum and Maximum, so they
            // follow any change to those limits in InitializeComponent.
            balanceMinMax.Text = $@"(min:{balanceBox.Minimum}  max:{balanceBox.Maximum})";
            leverageMinMax.Text = $@"(min:{leverageBox.Minimum}  max:{leverageBox.Maximum})";
            daysBackMinMax.Text = $@"(min:{historyDaysBox.Minimum}  max:{historyDaysBox.Maximum})";
            commissionMinMax.Text = $@"(min:{commissionBox.Minimum}  max:{commissionBox.Maximum})";

            // Keeps every setting disabled until an instrument has been read successfully.
            InstrumentNotSelected();

            providerBox.Items.Clear();
            providerBox.Items.AddRange(TickFileUtils.GetProviderNames());
            // Setting the index fires providerBox_SelectedIndexChanged, which fills the instrument
            // list and selects its first entry.
            providerBox.SelectedIndex = 0;

            timeZoneBox.Items.Clear();
            timeZoneIds.Clear();
            // Items and ids are added in lockstep to keep timeZoneIds parallel. The New York entry
            // gets an empty id because GrabSimulationSettings stores no id for indices 0 and 1.
            timeZoneBox.Items.Add(SimulationSettings.GMT_STR);
            timeZoneIds.Add(TimeZoneInfo.Utc.Id);
            timeZoneBox.Items.Add(SimulationSettings.NEW_YORK_CLOSE_STR);
            timeZoneIds.Add("");
            foreach (TimeZoneInfo tz in TimeZoneInfo.GetSystemTimeZones())
            {
                timeZoneBox.Items.Add(Utils.TimeZoneToStr(tz));
                timeZoneIds.Add(tz.Id);
            }
            timeZoneBox.SelectedIndex = 0;
        }

        #endregion

        #region ComboBox_Change

        /// <summary>
        /// Maps the box index to a provider through TickFileUtils.GetProviders(), which must list
        /// providers in the same order as GetProviderNames() used to fill the box. Metatrader
        /// symbols come from the server; other providers are found by scanning the data folder.
        /// </summary>
        private void providerBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            provider = TickFileUtils.GetProviders()[providerBox.SelectedIndex];
            providerInfo = TickFileUtils.GetProviderInfo(provider);

            if (provider == TICK_PROVIDER.Metatrader)
            {
                UpdateImportedInstrumentsList();
                timeframeBox.Visible = true;
                timeframeLbl.Visible = true;
                mt4WarnLbl.Visible = true;
                linkLabel1.Visible = true;
            }
            else
            {
                UpdateInstrumentsList();
                timeframeBox.Visible = false;
                timeframeLbl.Visible = false;
                mt4WarnLbl.Visible = false;
                linkLabel1.Visible = false;
            }

            // Selecting index 0 fires instrumentBox_SelectedIndexChanged. For an empty list,
            // InstrumentNotSelected is called directly so the settings are disabled whether or not
            // the selection event fires.
            if (instrumentBox.Items.Count > 0)
            {
                instrumentBox.SelectedIndex = 0;
            }
            else
            {
                instrumentBox.SelectedIndex = -1;
                InstrumentNotSelected();
            }
        }

        /// <summary>
        /// For Metatrader data the instrument only decides which timeframes exist. Setting the
        /// timeframe index then fires timeframeBox_SelectedIndexChanged, which completes the
        /// selection. Other providers complete the selection here.
        /// </summary>
        private void instrumentBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (provider == TICK_PROVIDER.Metatrader)
            {
                UpdateTimeframesList();
                if (timeframeBox.Items.Count > 0)
                {
                    timeframeBox.SelectedIndex = 0;
                }
                else
                {
                    timeframeBox.SelectedIndex = -1;
                }
            }
            else
            {
                if (instrumentBox.SelectedIndex < 0)
                {
                    InstrumentNotSelected();
                }
                else
                {
                    InstrumentFullySelected();
                }
            }
        }

        /// <summary>
        /// Final step of the Metatrader cascade: a valid timeframe loads the instrument, and -1
        /// disables the form.
        /// </summary>
        private void timeframeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (timeframeBox.SelectedIndex < 0)
            {
                InstrumentNotSelected();
            }
            else
            {
                InstrumentFullySelected();
            }
        }

        private void InstrumentNotSelected()
        {
            SetEnabledAll(false);
            SetInfoLabels(null, null, null);
            instrumentFullySelected = false;
        }

        /// <summary>
        /// Loads the chosen instrument's details, then sets the date limits, currencies, lot size,
        /// pip size and info labels. Any exception, such as a missing or unreadable data file,
        /// returns the form to the unselected state, logs the stack trace and shows the message.
        /// </summary>
        private void InstrumentFullySelected()
        {
            try
            {
                GetSymbolDetails();

                // The ranges are widened first because DateTimePicker throws
                // ArgumentOutOfRangeException when a new MinDate is later than the current
                // MaxDate. That happens when the new instrument's range lies entirely after the
                // previous one.
                startTimePicker.MinDate = DateTimePicker.MinimumDateTime;
                startTimePicker.MaxDate = DateTimePicker.MaximumDateTime;
                endTimePicker.MinDate = DateTimePicker.MinimumDateTime;
                endTimePicker.MaxDate = DateTimePicker.MaximumDateTime;

                startTimePicker.MinDate = firstDay;
                startTimePicker.MaxDate = lastDay;
                endTimePicker.MinDate = firstDay;
                endTimePicker.MaxDate = lastDay;

                // With D = DEFAULT_PRECEDING_DAYS: if D were 15 and the data spanned 100 days, 30
                // < 100 and the start moves to day 15, leaving D days of chart history. A 20-day
                // span keeps firstDay.
                DateTime defaultStartDate = firstDay;
                if (firstDay.AddDays(SimulationSettings.DEFAULT_PRECEDING_DAYS * 2) < lastDay)
                {
                    defaultStartDate = firstDay.AddDays(SimulationSettings.DEFAULT_PRECEDING_DAYS);
                }
                startTimePicker.Value = defaultStartDate;
                endTimePicker.Value = lastDay;

                String availDates = firstDay.ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo) + " --> " + lastDay.ToString("dd/MM/yyyy", sim.globalSettings.cultureInfo);
                currencyBox.Items.Clear();

                if (isForex)
                {
                    currencyBox.Items.Add(cur1);
                    currencyBox.Items.Add(cur2);
                    // A forex pair defaults to its second currency, except when that is JPY.
                    // EUR/USD defaults to USD, and USD/JPY defaults to USD through the first slot.
                    int pos = 1;
                    if (cur2 == "JPY") pos = 0;
                    currencyBox.SelectedIndex = pos;
                }
                else
                {
                    currencyBox.Items.Add(quoteCur);
                    currencyBox.SelectedIndex = 0;
                }

                // LotSizePos rebuilds the lot list so the instrument's own lot size is always
                // present and selectable.
                lotSizeBox.SelectedIndex = LotSizePos(lotSize);
                pipSizeBox.SelectedIndex = PipSizePos(pipSize);

                balanceCurrLbl.Text = currencyBox.SelectedItem.ToString();
                commissionCurLbl.Text = currencyBox.SelectedItem.ToString();

                // The sample renders the raw integer 123456 with the instrument's number of
                // decimal digits, showing users how prices will look.
                String dig = digits + "   (e.g. " + Utils.PriceAsString(123456, digits) + ")";
                pipLbl.Text = PipLblText();
                spreadLbl.Text = SpreadLblText();
                String pointExample = Utils.PriceAsString(1, digits);

                // Order matters here. SetEnabledAll(true) enables spreadTypeBox, and
                // SetVisibiltyForProvider then disables it again for Metatrader data. Swapping the
                // two calls would leave the spread type editable for that provider.
                SetEnabledAll(true);
                SetInfoLabels(availDates, dig, pointExample);
                SetVisibiltyForProvider();
                // Set last, so the flag is true only when every step above succeeded.
                instrumentFullySelected = true;
            }
            catch (Exception ex)
            {
                InstrumentNotSelected();
                Utils.AddLog(ex.ToString());
                MessageBox.Show("Could not select instrument: \n\n" + ex.Message);
            }
        }

        /// <summary>
        /// Fills the symbol fields for the selected instrument. Metatrader data combines the
        /// server's symbol list with the first and last bar of the .hst file; other providers use
        /// the tick file header and providerInfo.
        /// </summary>
        private void GetSymbolDetails()
        {
            symbol = instrumentBox.SelectedItem.ToString();
            tickDataFile = System.IO.Path.Combine(sim.globalSettings.dataFolder, TickFileUtils.SymbolToFileName(symbol, provider));
            if (provider == TICK_PROVIDER.Metatrader)
            {
                // Returns the bar period in minutes. It is used in the .hst file name below and is
                // stored in the settings.
                timeframe = GetSelectedTimeframe();

                SymbolInfo si = GetSymbolInfo(symbol);
                string hstFile = System.IO.Path.Combine(sim.globalSettings.historyPath, symbol + timeframe + ".hst");

                if (si != null)
                {
                    digits = si.digits;
                    cur1 = si.cur1;
                    cur2 = si.cur2;
                    // EUR/USD counts as forex; a symbol whose two currencies match, or whose first
                    // currency starts with "X", does not.
                    isForex = (cur1 != cur2 && !cur1.StartsWith("X"));
                    quoteCur = cur2;
                    lotSize = si.lotSize;
                    // An odd digit count gives 10 points per pip and an even one gives 1. For
                    // example, 5 or 3 digits give 10, and 4 or 2 digits give 1.
                    pipSize = (digits % 2 == 1) ? 10 : 1;
                }

                using (System.IO.BinaryReader fr = new System.IO.BinaryReader(System.IO.File.OpenRead(hstFile)))
                {
                    // The header's first Int32 is a format version. Above 400 means 60-byte bars
                    // with 64-bit times; otherwise bars are 44 bytes with 32-bit times.
                    bool ver401 = fr.ReadInt32() > 400;
                    int barLength = (ver401 ? 60 : 44);
                    fr.BaseStream.Seek(HST_HEADER_LENGTH, System.IO.SeekOrigin.Begin);
                    int from = ver401 ? (int)fr.ReadInt64() : fr.ReadInt32();
                    // Seeking one bar length back from the end reads the last bar's time, so the
                    // file must hold at least one complete bar.
                    fr.BaseStream.Seek(-barLength, System.IO.SeekOrigin.End);
                    int to = ver401 ? (int)fr.ReadInt64() : fr.ReadInt32();
                    // Times are floored to day boundaries: a bar 3 days and 5 hours after the
                    // epoch becomes exactly day 3.
                    firstDay = Utils.FromUnixTime(from - (from % Utils.DAY_SECONDS));
                    lastDay = Utils.FromUnixTime(to - (to % Utils.DAY_SECONDS));
                }
            }
            else
            {
                TickFileReader fr = new TickFileReader(tickDataFile);
                TickFileHeader header = fr.ReadOnlyHeader();
                // The header stores day numbers, which are multiplied back to seconds;
                // GrabSimulationSettings divides by the same factor.
                firstDay = Utils.FromUnixTime(header.firstDay * Utils.DAY_SECONDS);
                lastDay = Utils.FromUnixTime(header.lastDay * Utils.DAY_SECONDS);
                digits = header.digits;
                isForex = providerInfo.IsForexSymbol(symbol);
                lotSize = providerInfo.LotSize(symbol);
                pipSize = providerInfo.PipSize(symbol);
                timeframe = 0;
                // A forex symbol is split as two three-letter codes, so "EURUSD" gives "EUR" and
                // "USD". This needs at least six characters.
                cur1 = isForex ? symbol.Substring(0, 3) : null;
                cur2 = isForex ? symbol.Substring(3, 3) : null;
                quoteCur = providerInfo.QuoteCurrency(symbol);
            }
        }

        /// <summary>
        /// Converts the selected label to minutes through the parallel arrays, or returns 0 when
        /// the label is unknown.
        /// </summary>
        private int GetSelectedTimeframe()
        {
            string selected = timeframeBox.SelectedItem.ToString();
            for (int i = 0; i < MT4_TIMEFRAMES.Length; ++i)
            {
                if (MT4_TIMEFRAMES[i] == selected) return MT4_PERIODS[i];
            }
            return 0;
        }

        /// <summary>
        /// Linear search by exact symbol; returns null when the symbol is absent from the server
        /// list.
        /// </summary>
        private SymbolInfo GetSymbolInfo(String symbol)
        {
            foreach (SymbolInfo si in symbolInfoList)
            {
                if (si.symbol == symbol) return si;
            }

            return null;
        }
        /// <summary>
        /// Metatrader data hides the time zone choice and forces a fixed spread. Other providers
        /// default to real spread.
        /// </summary>
        private void SetVisibiltyForProvider()
        {
            bool mt4 = provider == TICK_PROVIDER.Metatrader;
            gmtLbl.Visible = !mt4;
            timeZoneBox.Visible = !mt4;
            spreadTypeBox.Enabled = !mt4;

            if (mt4)
            {
                spreadTypeBox.SelectedIndex = 1;
            }
            else
            {
                spreadTypeBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The SortedSet merges the instrument's lot size with the standard sizes, drops duplicates
        /// and keeps ascending order. The items become ints in place of the designer's strings, so
        /// matching goes through ToString. For example, 100000 lands at index 10, and 25 lands at
        /// index 3 between 10 and 50. Because the set always contains lotSize, the loop finds it.
        /// </summary>
        private int LotSizePos(int lotSize)
        {
            lotSizeBox.Items.Clear();
            foreach (int v in new SortedSet<int> { 1, 5, 10, 50, 100, 500, 1000, 5000, 10000, 50000, 100000, lotSize })
            {
                lotSizeBox.Items.Add(v);
            }
            for (int i = 0; i < lotSizeBox.Items.Count; ++i)
            {
                if (lotSizeBox.Items[i].ToString() == lotSize.ToString()) return i;
            }
            return lotSizeBox.Items.Count - 1;
        }

        /// <summary>
        /// Looks up pipSize among the designer's string items and falls back to index 1, which is
        /// "10", when there is no match.
        /// </summary>
        private int PipSizePos(int pipSize)
        {
            for (int i = 0; i < pipSizeBox.Items.Count; ++i)
            {
                if (pipSizeBox.Items[i].ToString() == pipSize.ToString()) return i;
            }
            return 1;
        }

        private String PipLblText()
        {
            // The pip size is parsed from the selected string item and shown as a price at the
            // instrument's decimal digits.
            return "points    (" + Utils.PriceAsString(Int32.Parse(pipSizeBox.SelectedItem.ToString()), digits) + ")";
        }

        private String SpreadLblText()
        {
            return "points    (" + Utils.PriceAsString((int)spreadSizeBox.Value, digits) + ")";
        }

        /// <summary>
        /// Lists the tick files for the current provider. With no data folder configured, the list
        /// stays empty.
        /// </summary>
        private void UpdateInstrumentsList()
        {
            instrumentBox.Items.Clear();
            List<string> archiveFilenames = new List<string>();
            if (sim.globalSettings.dataFolder != null)
            {
                archiveFilenames = TickFileUtils.ListTickFiles(sim.globalSettings.dataFolder, provider, true);
            }
            // Sorting uses SymbolComparison, which orders symbols by their position in the
            // provider's symbol list.
            archiveFilenames.Sort(SymbolComparison);
            instrumentBox.Items.AddRange(archiveFilenames.ToArray());
        }

        #endregion

        #region MT4ImportRelated

        /// <summary>
        /// Sends a request over the StartingWindow.server connection and reads the reply
        /// synchronously. The reply supplies the history folder and the symbol metadata.
        /// </summary>
        private void UpdateImportedInstrumentsList()
        {
            instrumentBox.Items.Clear();

            StartingWindow.server.Send(new GetSymbolsMessage());
            GetSymbolsResponse reply = new GetSymbolsResponse(StartingWindow.server);
            reply.Receive();

            // Stored before GetSymbolDetails runs, because that method builds .hst paths from
            // historyPath.
            Simulation.Instance.globalSettings.historyPath = reply.historyPath;
            symbolInfoList = reply.symbolInfoList;
            symbolInfoList.Sort(SymbolInfoComparison);

            hstFullPaths = System.IO.Directory.GetFiles(reply.historyPath, "*.hst", System.IO.SearchOption.TopDirectoryOnly);
            hstFiles = new HashSet<String>();
            
            foreach (String path in hstFullPaths)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                // A file must be larger than a header plus one 60-byte bar. Shorter files are left
                // out, so symbols that only have them are not offered.
                if (fi.Length > HST_HEADER_LENGTH + HST_BAR_LENGTH)
                {
                    hstFiles.Add(System.IO.Path.GetFileName(path));
                }
            }

            foreach (SymbolInfo si in symbolInfoList)
            {
                // Skips entries with no name or a non-positive lot size. The break adds a symbol
                // once, even when several of its timeframes have files.
                if (si.symbol != null && si.symbol != "" && si.lotSize > 0)
                {
                    foreach (int tf in MT4_PERIODS)
                    {
                        string name = si.symbol + tf + ".hst";
                        if (hstFiles.Contains(name))
                        {
                            instrumentBox.Items.Add(si.symbol);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists, in ascending period order, only the timeframes whose .hst file passed the size
        /// filter.
        /// </summary>
        private void UpdateTimeframesList()
        {
            timeframeBox.Items.Clear();
            if (instrumentBox.SelectedIndex >= 0)
            {
                String symbol = instrumentBox.SelectedItem.ToString();

                for (int i = 0; i < MT4_PERIODS.Length; ++i)
                {
                    int period = MT4_PERIODS[i];
                    string name = symbol + period + ".hst";
                    if (hstFiles.Contains(name))
                    {
                        timeframeBox.Items.Add(MT4_TIMEFRAMES[i]);
                    }
                }
            }
        }


        #endregion
        #region GUIVisibility

        private void SetEnabledAll(bool enabled)
        {
            startTimePicker.Enabled = enabled;
            lastDayCheckbox.Enabled = enabled;
            // The end picker stays disabled unless the end-date checkbox is ticked.
            endTimePicker.Enabled = enabled && lastDayCheckbox.Checked;
            balanceBox.Enabled = enabled;
            currencyBox.Enabled = enabled;
            pipSizeBox.Enabled = enabled;
            lotSizeBox.Enabled = enabled;
            leverageBox.Enabled = enabled;
            spreadTypeBox.Enabled = enabled;
            pipLbl.Enabled = enabled;
            balanceCurrLbl.Enabled = enabled;
            historyDaysBox.Enabled = enabled;
            daysBackLbl.Enabled = enabled;
            timeZoneBox.Enabled = enabled;

            spreadLbl.Enabled = enabled;
            spreadSizeBox.Enabled = enabled;

            balanceMinMax.Enabled = enabled;
            leverageMinMax.Enabled = enabled;
            daysBackMinMax.Enabled = enabled;

            startSimBtn.Enabled = enabled;

            rewindingBox.Enabled = enabled;
            commissionCheckbox.Enabled = enabled;
            // commissionBox is enabled along with everything else. ShowHideCommissionBox then
            // hides it while the checkbox is unticked, rather than disabling it.
            commissionBox.Enabled = enabled;
            commissionMinMax.Enabled = enabled;
            commissionCurLbl.Enabled = enabled;

            ShowHideSpreadBox();
            ShowHideCommissionBox();
        }

        private void ShowHideCommissionBox()
        {
            bool comm = commissionCheckbox.Checked;
            commissionCurLbl.Visible = comm;
            commissionBox.Visible = comm;
            commissionMinMax.Visible = comm;
        }

        private void ShowHideSpreadBox()
        {
            // Index 1 of spreadTypeBox is "Fixed". The spread size controls show only for that
            // choice.
            bool fixedSpread = (spreadTypeBox.SelectedIndex == 1);
            spreadLbl.Visible = fixedSpread;
            spreadSizeBox.Visible = fixedSpread;
        }

        /// <summary>
        /// A null argument shows "-"; InstrumentNotSelected passes null for all three labels.
        /// </summary>
        private void SetInfoLabels(String availData, String digits, String onePoint)
        {
            availableTimeLbl.Text = (availData == null ? "-" : availData);
            digitsLbl.Text = (digits == null ? "-" : digits);
            pointLbl.Text = (onePoint == null ? "-" : onePoint);
        }

        #endregion
        #region Events

        private void spreadTypeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowHideSpreadBox();
        }

        /// <summary>
        /// Both currency labels follow the chosen account currency.
        /// </summary>
        private void currencyBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            balanceCurrLbl.Text = currencyBox.SelectedItem.ToString();
            commissionCurLbl.Text = currencyBox.SelectedItem.ToString();
        }

        private void pipSizeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            pipLbl.Text = PipLblText();
        }

        private void spreadSizeBox_ValueChanged(object sender, EventArgs e)
        {
            spreadLbl.Text = SpreadLblText();
        }

        /// <summary>
        /// Each help link shows a static popup at the mouse position.
        /// </summary>
        private void pipSizeHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(pipSizeHelp,
                "Forex Simulator displays SL/TP distances, trading statistics and several other values in pips." +
                "This setting allows you to change the size of 1 pip." +
                "\n\nFor Forex pairs 1 pip is usually 10 points, which means 0.01 for JPY pairs and 0.0001 for non-JPY pairs." +
                "\nFor other instruments there is no strict definition.",
                Cursor.Position);
        }

        private void lotSizeHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(lotSizeHelp,
                "Lot size is the size of one contract." +
                "\n\nFor Forex instruments it is 100 000. Other instruments may have different contract sizes.",
                Cursor.Position);
        }

        private void leverageHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(leverageHelp,
                "Using a ratio of 100:1 as an example, means that it is possible to enter into a trade for up to 100 dollars for every dollar in the account.",
                Cursor.Position);
        }

        private void spreadHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(spreadHelp,
                "Real (variable) spread uses real spread sizes recorded on the market." +
                "\n\nFixed spread allows you to set your own constant spread size." +
                "\nFixed spread should be entered in points, not in pips.",
                Cursor.Position);
        }

        private void daysBackHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(daysBackHelp,
                "Sets the initial length of charts." +
                "\n\nYour charts should begin at least a few days before the start of simulation, so they are not empty when the simulation starts.",
                Cursor.Position);
        }

        private void currencyHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(currencyHelp,
                "Your profit/loss, balance, equity and other statistics will be displayed in this currency." +
                "\n\nFor Forex pairs you can choose between two currencies: base and quote." +
                "\nFor other instruments there is usually only one possible currency.",
                Cursor.Position);
        }

        private void balanceHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(balanceHelp, "Your initial amount of money.", Cursor.Position);
        }

        private void rewindingHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(rewindingHelp,
                "When rewinding is enabled you will be able to move back in time candle-by-candle. " +
                "However, rewinding also lets you cheat and obtain too optimistic results.",
                Cursor.Position);
        }

        private void commissionHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Help.ShowPopup(commissionHelp, "Round trip commission paid for each traded lot.", Cursor.Position);
        }

        private void lastDayCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            endTimePicker.Enabled = (lastDayCheckbox.Checked);
        }

        /// <summary>
        /// Validates the dates, pushes the settings into Simulation and appends them to the saved
        /// history before closing.
        /// </summary>
        private void startSimBtn_Click(object sender, EventArgs e)
        {
            if (instrumentBox.SelectedIndex < 0) return;

            // Equal start and end dates pass this check; only an end date before the start date is
            // rejected.
            if (endTimePicker.Value < startTimePicker.Value)
            {
                MessageBox.Show(this,
                    "Wrong simulation starting/ending dates. \nThe last day must be after the first day.");
                return;
            }

            SimulationSettings set = GrabSimulationSettings();
            sim.Preset(set);
            Utils.PrepareTimeZoneShifts();
            startClicked = true;

            List<SimulationSettings> lastSettingsList = LoadLastSettingsList();
            lastSettingsList.Add(set);
            // History is capped by removing the oldest entries from the front. For example, 51
            // entries lose the first one, leaving 50.
            if (lastSettingsList.Count > MAX_SETTINGS_ON_THE_LIST)
            {
                lastSettingsList.RemoveRange(0, lastSettingsList.Count - MAX_SETTINGS_ON_THE_LIST);
            }
            SaveLastSettingsList(lastSettingsList);

            Close();
        }

        /// <summary>
        /// Copies the current control values into a new SimulationSettings object. Returns null
        /// when no instrument has been fully loaded.
        /// </summary>
        private SimulationSettings GrabSimulationSettings()
        {
            if (!instrumentFullySelected) return null;

            Simulation sim = Simulation.Instance;

            SimulationSettings newSettings = new SimulationSettings();

            newSettings.saveLoadFileName = null;
            newSettings.accountCurrency = currencyBox.SelectedItem.ToString();
            newSettings.digits = digits;
            newSettings.leverage = (int)leverageBox.Value;
            newSettings.lotSize = Int32.Parse(lotSizeBox.SelectedItem.ToString());
            newSettings.pipSizePts = Int32.Parse(pipSizeBox.SelectedItem.ToString());
            newSettings.startingBalance = (int)balanceBox.Value;
            newSettings.symbol = symbol;
            newSettings.tickDataFile = tickDataFile;
            // Base currency applies when the account currency differs from the quote currency. For
            // EURUSD, an account in EUR sets it to true and an account in USD sets it to false.
            newSettings.useBaseCurrency = (newSettings.accountCurrency != quoteCur);
            // Integer division turns the picker dates into day numbers. An endingDay of 0 means no
            // fixed end date, and TryToLoadSettings reads it back the same way.
            newSettings.startingDay = Utils.ToUnixTime(startTimePicker.Value) / Utils.DAY_SECONDS;
            newSettings.endingDay = (lastDayCheckbox.Checked) ? Utils.ToUnixTime(endTimePicker.Value) / Utils.DAY_SECONDS : 0;
            newSettings.spreadType = (SPREAD_TYPE)((spreadTypeBox.SelectedIndex == 1) ? SPREAD_TYPE.FIXED : SPREAD_TYPE.REAL);
            newSettings.fixedSpreadPoints = (int)spreadSizeBox.Value;
            newSettings.precedingDays = (int)historyDaysBox.Value;
            newSettings.isForexSymbol = isForex;
            newSettings.simulationStartedOnVersion = sim.globalSettings.myVersion;
            newSettings.isImportedFromMT4 = provider == TICK_PROVIDER.Metatrader;
            newSettings.hstDataTimeframeInMinutes = timeframe;
            newSettings.rewindingEnabled = rewindingBox.Checked;
            newSettings.commissionPerLot = commissionCheckbox.Checked ? (double)commissionBox.Value : 0;

            // Metatrader data is always stored as GMT, whatever the hidden time zone box holds.
            if (timeZoneBox.SelectedIndex == 0 || provider == TICK_PROVIDER.Metatrader)
            {
                newSettings.timeZone = TIME_ZONE.GMT;
            }
            else if (timeZoneBox.SelectedIndex == 1)
            {
                newSettings.timeZone = TIME_ZONE.NEW_YORK;
            }
            else
            {
                newSettings.timeZone = TIME_ZONE.OTHER;
            }
            // Only system time zones, at index 2 and above, carry an id; GMT and New York store
            // null.
            newSettings.timeZoneId = (timeZoneBox.SelectedIndex < 2) ? null : timeZoneIds[timeZoneBox.SelectedIndex];
            return newSettings;
        }

        /// <summary>
        /// Opens a web page through the shell's default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example/software/forex-simulator-using-mt4-data.php");
        }

        private void commissionCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ShowHideCommissionBox();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Ranks symbols by their index in the provider's AvailableSymbols array. Unknown symbols
        /// get -1 and sort before known ones. The array is fetched again on every comparison.
        /// </summary>
        private int SymbolComparison(string s1, string s2)
        {
            string[] availableSymbols = providerInfo.AvailableSymbols();
            return Array.IndexOf(availableSymbols, s1).CompareTo(Array.IndexOf(availableSymbols, s2));
        }

        /// <summary>
        /// Orders server symbols with the culture-sensitive string.Compare.
        /// </summary>
        private int SymbolInfoComparison(SymbolInfo info1, SymbolInfo info2)
        {
            return string.Compare(info1.symbol, info2.symbol);
        }

        /// <summary>
        /// Never returns null. A missing folder or file, or any read or deserialization error,
        /// yields an empty list, and errors are logged.
        /// </summary>
        private List<SimulationSettings> LoadLastSettingsList()
        {
            List<SimulationSettings> res = null;
            try
            {
                string path = GlobalSettings.GetSettingsPath();
                if (path != null && System.IO.Directory.Exists(path))
                {
                    var filePath = System.IO.Path.Combine(path, LAST_SETTINGS_FILENAME);
                    if (System.IO.File.Exists(filePath))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(List<SimulationSettings>));
                        using (var fsIn = System.IO.File.OpenRead(filePath))
                        {
                            res = serializer.ReadObject(fsIn) as List<SimulationSettings>;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog("Could not load the list of last simulation settings. \n\n" + ex.ToString());
            }
            if (res != null) return res;
            return new List<SimulationSettings>();
        }

        /// <summary>
        /// FileMode.Create overwrites the whole file. Failures are only logged, and nothing is
        /// written if the settings folder does not exist.
        /// </summary>
        private void SaveLastSettingsList(List<SimulationSettings> list)
        {
            try
            {
                string path = GlobalSettings.GetSettingsPath();
                if (path != null && System.IO.Directory.Exists(path))
                {
                    var filePath = System.IO.Path.Combine(path, LAST_SETTINGS_FILENAME);
                    DataContractSerializer serializer = new DataContractSerializer(typeof(List<SimulationSettings>));
                    using (var fsOut = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                        serializer.WriteObject(fsOut, list);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog("Could not save the list of last simulation settings. \n\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Restores the newest saved settings into the form.
        /// </summary>
        private void lastSettingsBtn_Click(object sender, EventArgs e)
        {
            List<SimulationSettings> lastSettingsList = LoadLastSettingsList();
            if (lastSettingsList == null || lastSettingsList.Count == 0)
            {
                MessageBox.Show(this, "There is nothing to restore. You have no saved settings yet.");
                return;
            }

            String errorMsg;
            // The current settings are captured before the restore changes any control. If the
            // restore fails partway, they are applied again so the form returns to its prior
            // choices. The value is null when no instrument was loaded.
            SimulationSettings currentSettings = GrabSimulationSettings();
            bool currentSettingLoaded = TryToLoadSettings(lastSettingsList[lastSettingsList.Count - 1], out errorMsg);
            // errorMsg can be non-empty even when the restore succeeds, for example when the saved
            // dates fall outside the data range.
            if (errorMsg != "")
            {
                MessageBox.Show(this, "Could not restore settings. \n\n\n" + errorMsg);
            }
            if (!currentSettingLoaded && currentSettings != null)
            {
                TryToLoadSettings(currentSettings, out errorMsg);
            }
        }

        /// <summary>
        /// Replays saved settings through the controls in dependency order. Each selection fires
        /// its cascade and repopulates the next list, so the provider must be set before the
        /// instrument and the instrument before the timeframe.
        /// </summary>
        private bool TryToLoadSettings(SimulationSettings set, out String errorMsg)
        {
            errorMsg = "";
            try
            {
                // The provider is inferred from the saved tick file name, which is stored for
                // every provider including Metatrader.
                TICK_PROVIDER provider = TickFileUtils.GetProviderFromFileName(set.tickDataFile);
                int providerIdx = FindProviderIndex(provider);
                if (providerIdx < 0)
                {
                    errorMsg = "No data provider: " + provider;
                    return false;
                }
                providerBox.SelectedIndex = providerIdx;

                int instrumentIdx = FindInstrumentIndex(set.symbol);
                if (instrumentIdx < 0)
                {
                    errorMsg = "There is no historical data for " + set.symbol + " [" + provider + "]";
                    return false;
                }
                instrumentBox.SelectedIndex = instrumentIdx;

                if (provider == TICK_PROVIDER.Metatrader)
                {
                    int timeframeIdx = FindTimeframeIndex(set.hstDataTimeframeInMinutes);
                    if (timeframeIdx < 0)
                    {
                        errorMsg = "There is no historical data for " + set.symbol + " " + PeriodToTimeframe(set.hstDataTimeframeInMinutes) + " [" + provider + "]";
                        return false;
                    }
                    timeframeBox.SelectedIndex = timeframeIdx;
                }
                // The checkbox is set before the dates so the end picker is enabled to match.
                lastDayCheckbox.Checked = (set.endingDay != 0);
                // Dates outside the pickers' limits throw ArgumentOutOfRangeException. The default
                // dates from InstrumentFullySelected then remain, and the method still goes on and
                // returns true with a message.
                try
                {
                    startTimePicker.Value = Utils.FromUnixTime(set.startingDay * Utils.DAY_SECONDS);
                    if (set.endingDay != 0)
                    {
                        endTimePicker.Value = Utils.FromUnixTime(set.endingDay * Utils.DAY_SECONDS);
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    errorMsg = "There is no historical data for the required range of time. \n\nDefault start and end dates will be used.";
                }
                // SelectOnDropdownList leaves the current choice in place when no item matches.
                SelectOnDropdownList(currencyBox, set.accountCurrency);
                balanceBox.Value = set.startingBalance;
                rewindingBox.Checked = set.rewindingEnabled;
                SelectOnDropdownList(pipSizeBox, set.pipSizePts.ToString());
                // LotSizePos inserts the saved lot size into the list if it is not already there.
                lotSizeBox.SelectedIndex = LotSizePos(set.lotSize);
                leverageBox.Value = set.leverage;
                spreadTypeBox.SelectedIndex = (set.spreadType == SPREAD_TYPE.REAL) ? 0 : 1;
                if (set.spreadType == SPREAD_TYPE.FIXED)
                {
                    spreadSizeBox.Value = set.fixedSpreadPoints;
                }
                // A positive commission means the feature was on; GrabSimulationSettings stores 0
                // when it was off.
                commissionCheckbox.Checked = (set.commissionPerLot > 0);
                if (set.commissionPerLot > 0)
                {
                    commissionBox.Value = (decimal)set.commissionPerLot;
                }
                historyDaysBox.Value = set.precedingDays;
                if (set.timeZone == TIME_ZONE.GMT)
                {
                    timeZoneBox.SelectedIndex = 0;
                }
                else if (set.timeZone == TIME_ZONE.NEW_YORK)
                {
                    timeZoneBox.SelectedIndex = 1;
                }
                else
                {
                    // other
                    if (set.timeZoneId != null)
                    {
                        // Looks up the saved id in the parallel timeZoneIds list.
                        timeZoneBox.SelectedIndex = timeZoneIds.IndexOf(set.timeZoneId);
                    }
                    else
                    {
                        timeZoneBox.SelectedIndex = 0;
                    }
                }
                return true;
            }
            catch
            {
                // Any other exception is reported with a generic message and counts as a failed
                // restore.
                errorMsg = "Unknown error";
                return false;
            }
        }

        /// <summary>
        /// Returns the position in GetProviders(), which is also the providerBox index as long as
        /// both lists share their order.
        /// </summary>
        private int FindProviderIndex(TICK_PROVIDER provider)
        {
            TICK_PROVIDER[] availProviders = TickFileUtils.GetProviders();
            for (int i = 0; i < availProviders.Length; i++)
            {
                if (availProviders[i] == provider) return i;
            }
            return -1;
        }

        private int FindInstrumentIndex(string symbol)
        {
            for (int i = 0; i < instrumentBox.Items.Count; i++)
            {
                if (instrumentBox.Items[i].ToString() == symbol) return i;
            }
            return -1;
        }

        /// <summary>
        /// An unknown period maps to "", which matches no item, so the result is -1.
        /// </summary>
        private int FindTimeframeIndex(int tfInMinutes)
        {
            String tfStr = PeriodToTimeframe(tfInMinutes);
            for (int i = 0; i < timeframeBox.Items.Count; i++)
            {
                if (timeframeBox.Items[i].ToString() == tfStr) return i;
            }
            return -1;
        }

        /// <summary>
        /// Removes itself on every call, so it runs once per opened dropdown, plus once from the
        /// initial designer subscription. While the list is open it moves focus back to the combo
        /// box.
        /// </summary>
        private void instrumentBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            ComboBox cb =  (ComboBox)sender;
            cb.PreviewKeyDown -= instrumentBox_PreviewKeyDown;
            if (cb.DroppedDown)
            {
                cb.Focus();
            }
        }

        /// <summary>
        /// Re-attaches the one-shot key handler each time the list opens.
        /// </summary>
        private void instrumentBox_DropDown(object sender, EventArgs e)
        {
            ((ComboBox)sender).PreviewKeyDown += instrumentBox_PreviewKeyDown;
        }

        /// <summary>
        /// Reverse of GetSelectedTimeframe; returns "" for a period not in MT4_PERIODS.
        /// </summary>
        private String PeriodToTimeframe(int period)
        {
            for (int i = 0; i < MT4_PERIODS.Length; ++i)
            {
                if (MT4_PERIODS[i] == period) return MT4_TIMEFRAMES[i];
            }
            return "";
        }

        /// <summary>
        /// Selects the first item whose text matches exactly.
        /// </summary>
        private void SelectOnDropdownList(ComboBox list, String item)
        {
            for (int i = 0; i < list.Items.Count; ++i)
            {
                if (list.Items[i].ToString() == item)
                {
                    list.SelectedIndex = i;
                    return;
                }
            }
        }
        #endregion

        #region Designer

        private IContainer components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ComboBox instrumentBox;
        private Label label1;
        private GroupBox groupBox3;
        private ComboBox currencyBox;
        private Label label4;
        private NumericUpDown balanceBox;
        private Label label3;
        private Label label2;
        private DateTimePicker startTimePicker;
        private ComboBox lotSizeBox;
        private Label label6;
        private ComboBox pipSizeBox;
        private Label label5;
        private Label label7;
        private Label availableTimeLbl;
        private Button startSimBtn;
        private Label balanceCurrLbl;
        private Label spreadLbl;
        private NumericUpDown spreadSizeBox;
        private ComboBox spreadTypeBox;
        private Label label10;
        private Label pipLbl;
        private Label pointLbl;
        private Label digitsLbl;
        private Label label12;
        private Label label11;
        private Label label9;
        private ComboBox providerBox;
        private Label label8;
        private Label daysBackLbl;
        private NumericUpDown historyDaysBox;
        private Label label13;
        private ComboBox timeZoneBox;
        private Label gmtLbl;
        private DateTimePicker endTimePicker;
        private LinkLabel pipSizeHelp;
        private LinkLabel daysBackHelp;
        private LinkLabel spreadHelp;
        private LinkLabel leverageHelp;
        private LinkLabel lotSizeHelp;
        private LinkLabel balanceHelp;
        private LinkLabel currencyHelp;
        private Label balanceMinMax;
        private Label leverageMinMax;
        private Label daysBackMinMax;
        private ComboBox timeframeBox;
        private Label timeframeLbl;
        private CheckBox lastDayCheckbox;
        private CheckBox rewindingBox;
        private LinkLabel rewindingHelp;
        private Label mt4WarnLbl;
        private LinkLabel linkLabel1;
        private Label commissionMinMax;
        private LinkLabel commissionHelp;
        private Label commissionCurLbl;
        private NumericUpDown commissionBox;
        private Label label16;
        private CheckBox commissionCheckbox;
        private Button lastSettingsBtn;
        private NumericUpDown leverageBox;
        private Label label14;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler, including Load, which drives the setup.
        /// Start values set here, such as 15 history days or leverage 100, are replaced in Load.
        /// The numeric limits set here feed the min/max labels, and the string items of lotSizeBox
        /// and pipSizeBox are what the pip parsing and LotSizePos rely on.
        /// </summary>
        private void InitializeComponent()
        {
            lastSettingsBtn = new Button();
            startSimBtn = new Button();
            groupBox3 = new GroupBox();
            linkLabel1 = new LinkLabel();
            mt4WarnLbl = new Label();
            timeframeBox = new ComboBox();
            timeframeLbl = new Label();
            providerBox = new ComboBox();
            label8 = new Label();
            label9 = new Label();
            pointLbl = new Label();
            availableTimeLbl = new Label();
            digitsLbl = new Label();
            label12 = new Label();
            label11 = new Label();
            label1 = new Label();
            instrumentBox = new ComboBox();
            groupBox2 = new GroupBox();
            leverageBox = new NumericUpDown();
            label14 = new Label();
            commissionCheckbox = new CheckBox();
            commissionMinMax = new Label();
            commissionHelp = new LinkLabel();
            commissionCurLbl = new Label();
            commissionBox = new NumericUpDown();
            label16 = new Label();
            leverageMinMax = new Label();
            daysBackMinMax = new Label();
            daysBackHelp = new LinkLabel();
            spreadHelp = new LinkLabel();
            leverageHelp = new LinkLabel();
            lotSizeHelp = new LinkLabel();
            pipSizeHelp = new LinkLabel();
            daysBackLbl = new Label();
            historyDaysBox = new NumericUpDown();
            label13 = new Label();
            spreadLbl = new Label();
            spreadSizeBox = new NumericUpDown();
            spreadTypeBox = new ComboBox();
            label10 = new Label();
            pipLbl = new Label();
            label7 = new Label();
            lotSizeBox = new ComboBox();
            label6 = new Label();
            pipSizeBox = new ComboBox();
            label5 = new Label();
            groupBox1 = new GroupBox();
            rewindingHelp = new LinkLabel();
            rewindingBox = new CheckBox();
            lastDayCheckbox = new CheckBox();
            balanceMinMax = new Label();
            balanceHelp = new LinkLabel();
            currencyHelp = new LinkLabel();
            endTimePicker = new DateTimePicker();
            timeZoneBox = new ComboBox();
            gmtLbl = new Label();
            balanceCurrLbl = new Label();
            currencyBox = new ComboBox();
            label4 = new Label();
            balanceBox = new NumericUpDown();
            label3 = new Label();
            label2 = new Label();
            startTimePicker = new DateTimePicker();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)leverageBox).BeginInit();
            ((ISupportInitialize)commissionBox).BeginInit();
            ((ISupportInitialize)historyDaysBox).BeginInit();
            ((ISupportInitialize)spreadSizeBox).BeginInit();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)balanceBox).BeginInit();
            SuspendLayout();
            // 
            // lastSettingsBtn
            // 
            lastSettingsBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lastSettingsBtn.AutoSize = true;
            lastSettingsBtn.Location = new Point(9, 581);
            lastSettingsBtn.Name = "lastSettingsBtn";
            lastSettingsBtn.Size = new Size(200, 32);
            lastSettingsBtn.TabIndex = 3;
            lastSettingsBtn.Text = "Restore last used settings";
            lastSettingsBtn.UseVisualStyleBackColor = true;
            lastSettingsBtn.Click += new EventHandler(lastSettingsBtn_Click);
            // 
            // startSimBtn
            // 
            startSimBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            startSimBtn.AutoSize = true;
            startSimBtn.Location = new Point(394, 581);
            startSimBtn.Name = "startSimBtn";
            startSimBtn.Size = new Size(200, 32);
            startSimBtn.TabIndex = 4;
            startSimBtn.Text = "Start simulation";
            startSimBtn.UseVisualStyleBackColor = true;
            startSimBtn.Click += new EventHandler(startSimBtn_Click);
            // 
            // groupBox3
            // 
            groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox3.Controls.Add(linkLabel1);
            groupBox3.Controls.Add(mt4WarnLbl);
            groupBox3.Controls.Add(timeframeBox);
            groupBox3.Controls.Add(timeframeLbl);
            groupBox3.Controls.Add(providerBox);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(label9);
            groupBox3.Controls.Add(pointLbl);
            groupBox3.Controls.Add(availableTimeLbl);
            groupBox3.Controls.Add(digitsLbl);
            groupBox3.Controls.Add(label12);
            groupBox3.Controls.Add(label11);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(instrumentBox);
            groupBox3.Location = new Point(8, 12);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(588, 175);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Historical Data";
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(10, 150);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(149, 13);
            linkLabel1.TabIndex = 13;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "Click here for more information";
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // mt4WarnLbl
            // 
            mt4WarnLbl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            mt4WarnLbl.AutoSize = true;
            mt4WarnLbl.ForeColor = Color.Red;
            mt4WarnLbl.Location = new Point(9, 128);
            mt4WarnLbl.Name = "mt4WarnLbl";
            mt4WarnLbl.Size = new Size(436, 13);
            mt4WarnLbl.TabIndex = 12;
            mt4WarnLbl.Text = "Selecting Metatrader as data provider brings certain limitations and usually means less data.";
            // 
            // timeframeBox
            // 
            timeframeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            timeframeBox.FormattingEnabled = true;
            timeframeBox.Location = new Point(89, 78);
            timeframeBox.Name = "timeframeBox";
            timeframeBox.Size = new Size(143, 21);
            timeframeBox.TabIndex = 2;
            timeframeBox.SelectedIndexChanged += new EventHandler(timeframeBox_SelectedIndexChanged);
            // 
            // timeframeLbl
            // 
            timeframeLbl.AutoEllipsis = true;
            timeframeLbl.Location = new Point(10, 78);
            timeframeLbl.Name = "timeframeLbl";
            timeframeLbl.Size = new Size(73, 18);
            timeframeLbl.TabIndex = 11;
            timeframeLbl.Text = "Timeframe:";
            timeframeLbl.TextAlign = ContentAlignment.MiddleRight;
            // 
            // providerBox
            // 
            providerBox.DropDownStyle = ComboBoxStyle.DropDownList;
            providerBox.FormattingEnabled = true;
            providerBox.Location = new Point(89, 25);
            providerBox.Name = "providerBox";
            providerBox.Size = new Size(143, 21);
            providerBox.TabIndex = 0;
            providerBox.SelectedIndexChanged += new EventHandler(providerBox_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.AutoEllipsis = true;
            label8.Location = new Point(13, 25);
            label8.Name = "label8";
            label8.Size = new Size(70, 18);
            label8.TabIndex = 10;
            label8.Text = "Provider:";
            label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            label9.AutoEllipsis = true;
            label9.Location = new Point(245, 28);
            label9.Name = "label9";
            label9.Size = new Size(103, 18);
            label9.TabIndex = 9;
            label9.Text = "Available data:";
            label9.TextAlign = ContentAlignment.TopRight;
            // 
            // pointLbl
            // 
            pointLbl.AutoSize = true;
            pointLbl.ForeColor = Color.DarkGreen;
            pointLbl.Location = new Point(347, 75);
            pointLbl.Name = "pointLbl";
            pointLbl.Size = new Size(10, 13);
            pointLbl.TabIndex = 8;
            pointLbl.Text = "-";
            // 
            // availableTimeLbl
            // 
            availableTimeLbl.AutoSize = true;
            availableTimeLbl.ForeColor = Color.DarkGreen;
            availableTimeLbl.Location = new Point(347, 28);
            availableTimeLbl.Name = "availableTimeLbl";
            availableTimeLbl.Size = new Size(10, 13);
            availableTimeLbl.TabIndex = 6;
            availableTimeLbl.Text = "-";
            // 
            // digitsLbl
            // 
            digitsLbl.AutoSize = true;
            digitsLbl.ForeColor = Color.DarkGreen;
            digitsLbl.Location = new Point(347, 51);
            digitsLbl.Name = "digitsLbl";
            digitsLbl.Size = new Size(10, 13);
            digitsLbl.TabIndex = 7;
            digitsLbl.Text = "-";
            // 
            // label12
            // 
            label12.AutoEllipsis = true;
            label12.Location = new Point(248, 75);
            label12.Name = "label12";
            label12.Size = new Size(100, 18);
            label12.TabIndex = 6;
            label12.Text = "1 point:";
            label12.TextAlign = ContentAlignment.TopRight;
            // 
            // label11
            // 
            label11.AutoEllipsis = true;
            label11.Location = new Point(248, 51);
            label11.Name = "label11";
            label11.Size = new Size(100, 18);
            label11.TabIndex = 5;
            label11.Text = "Digits:";
            label11.TextAlign = ContentAlignment.TopRight;
            // 
            // label1
            // 
            label1.AutoEllipsis = true;
            label1.Location = new Point(13, 51);
            label1.Name = "label1";
            label1.Size = new Size(70, 18);
            label1.TabIndex = 3;
            label1.Text = "Instrument:";
            label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // instrumentBox
            // 
            instrumentBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            instrumentBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            instrumentBox.FormattingEnabled = true;
            instrumentBox.Location = new Point(89, 51);
            instrumentBox.Name = "instrumentBox";
            instrumentBox.Size = new Size(143, 21);
            instrumentBox.TabIndex = 1;
            instrumentBox.DropDown += new EventHandler(instrumentBox_DropDown);
            instrumentBox.SelectedIndexChanged += new EventHandler(instrumentBox_SelectedIndexChanged);
            instrumentBox.PreviewKeyDown += new PreviewKeyDownEventHandler(instrumentBox_PreviewKeyDown);
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(leverageBox);
            groupBox2.Controls.Add(label14);
            groupBox2.Controls.Add(commissionCheckbox);
            groupBox2.Controls.Add(commissionMinMax);
            groupBox2.Controls.Add(commissionHelp);
            groupBox2.Controls.Add(commissionCurLbl);
            groupBox2.Controls.Add(commissionBox);
            groupBox2.Controls.Add(label16);
            groupBox2.Controls.Add(leverageMinMax);
            groupBox2.Controls.Add(daysBackMinMax);
            groupBox2.Controls.Add(daysBackHelp);
            groupBox2.Controls.Add(spreadHelp);
            groupBox2.Controls.Add(leverageHelp);
            groupBox2.Controls.Add(lotSizeHelp);
            groupBox2.Controls.Add(pipSizeHelp);
            groupBox2.Controls.Add(daysBackLbl);
            groupBox2.Controls.Add(historyDaysBox);
            groupBox2.Controls.Add(label13);
            groupBox2.Controls.Add(spreadLbl);
            groupBox2.Controls.Add(spreadSizeBox);
            groupBox2.Controls.Add(spreadTypeBox);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(pipLbl);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(lotSizeBox);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(pipSizeBox);
            groupBox2.Controls.Add(label5);
            groupBox2.Location = new Point(8, 357);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(589, 214);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "Advanced settings";
            // 
            // leverageBox
            // 
            leverageBox.Location = new Point(158, 84);
            leverageBox.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            leverageBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            leverageBox.Name = "leverageBox";
            leverageBox.Size = new Size(90, 20);
            leverageBox.TabIndex = 2;
            leverageBox.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label14
            // 
            label14.Location = new Point(142, 86);
            label14.Name = "label14";
            label14.Size = new Size(16, 18);
            label14.TabIndex = 29;
            label14.Text = "1:";
            // 
            // commissionCheckbox
            // 
            commissionCheckbox.AutoSize = true;
            commissionCheckbox.Location = new Point(142, 148);
            commissionCheckbox.Name = "commissionCheckbox";
            commissionCheckbox.Size = new Size(15, 14);
            commissionCheckbox.TabIndex = 5;
            commissionCheckbox.UseVisualStyleBackColor = true;
            commissionCheckbox.CheckedChanged += new EventHandler(commissionCheckbox_CheckedChanged);
            // 
            // commissionMinMax
            // 
            commissionMinMax.AutoSize = true;
            commissionMinMax.Location = new Point(311, 148);
            commissionMinMax.Name = "commissionMinMax";
            commissionMinMax.Size = new Size(105, 13);
            commissionMinMax.TabIndex = 28;
            commissionMinMax.Text = "(min: 1 max: 100000)";
            // 
            // commissionHelp
            // 
            commissionHelp.AutoSize = true;
            commissionHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            commissionHelp.LinkColor = Color.Blue;
            commissionHelp.Location = new Point(433, 148);
            commissionHelp.Name = "commissionHelp";
            commissionHelp.Size = new Size(16, 13);
            commissionHelp.TabIndex = 27;
            commissionHelp.TabStop = true;
            commissionHelp.Text = " ?";
            commissionHelp.VisitedLinkColor = Color.Blue;
            commissionHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(commissionHelp_LinkClicked);
            // 
            // commissionCurLbl
            // 
            commissionCurLbl.AutoSize = true;
            commissionCurLbl.Location = new Point(252, 148);
            commissionCurLbl.Name = "commissionCurLbl";
            commissionCurLbl.Size = new Size(13, 13);
            commissionCurLbl.TabIndex = 26;
            commissionCurLbl.Text = "$";
            // 
            // commissionBox
            // 
            commissionBox.DecimalPlaces = 2;
            commissionBox.Location = new Point(163, 146);
            commissionBox.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            commissionBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            commissionBox.Name = "commissionBox";
            commissionBox.Size = new Size(85, 20);
            commissionBox.TabIndex = 6;
            commissionBox.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label16
            // 
            label16.AutoEllipsis = true;
            label16.Location = new Point(9, 145);
            label16.Name = "label16";
            label16.Size = new Size(125, 18);
            label16.TabIndex = 25;
            label16.Text = "Commission per lot:";
            label16.TextAlign = ContentAlignment.MiddleRight;
            // 
            // leverageMinMax
            // 
            leverageMinMax.AutoSize = true;
            leverageMinMax.Location = new Point(277, 86);
            leverageMinMax.Name = "leverageMinMax";
            leverageMinMax.Size = new Size(93, 13);
            leverageMinMax.TabIndex = 23;
            leverageMinMax.Text = "(min: 1 max: 1000)";
            // 
            // daysBackMinMax
            // 
            daysBackMinMax.AutoSize = true;
            daysBackMinMax.Location = new Point(338, 177);
            daysBackMinMax.Name = "daysBackMinMax";
            daysBackMinMax.Size = new Size(111, 13);
            daysBackMinMax.TabIndex = 21;
            daysBackMinMax.Text = "(min: 10 max: 100000)";
            // 
            // daysBackHelp
            // 
            daysBackHelp.AutoSize = true;
            daysBackHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            daysBackHelp.LinkColor = Color.Blue;
            daysBackHelp.Location = new Point(465, 177);
            daysBackHelp.Name = "daysBackHelp";
            daysBackHelp.Size = new Size(16, 13);
            daysBackHelp.TabIndex = 20;
            daysBackHelp.TabStop = true;
            daysBackHelp.Text = " ?";
            daysBackHelp.VisitedLinkColor = Color.Blue;
            daysBackHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(daysBackHelp_LinkClicked);
            // 
            // spreadHelp
            // 
            spreadHelp.AutoSize = true;
            spreadHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            spreadHelp.LinkColor = Color.Blue;
            spreadHelp.Location = new Point(507, 118);
            spreadHelp.Name = "spreadHelp";
            spreadHelp.Size = new Size(16, 13);
            spreadHelp.TabIndex = 19;
            spreadHelp.TabStop = true;
            spreadHelp.Text = " ?";
            spreadHelp.VisitedLinkColor = Color.Blue;
            spreadHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(spreadHelp_LinkClicked);
            // 
            // leverageHelp
            // 
            leverageHelp.AutoSize = true;
            leverageHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            leverageHelp.LinkColor = Color.Blue;
            leverageHelp.Location = new Point(433, 86);
            leverageHelp.Name = "leverageHelp";
            leverageHelp.Size = new Size(16, 13);
            leverageHelp.TabIndex = 18;
            leverageHelp.TabStop = true;
            leverageHelp.Text = " ?";
            leverageHelp.VisitedLinkColor = Color.Blue;
            leverageHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(leverageHelp_LinkClicked);
            // 
            // lotSizeHelp
            // 
            lotSizeHelp.AutoSize = true;
            lotSizeHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            lotSizeHelp.LinkColor = Color.Blue;
            lotSizeHelp.Location = new Point(272, 57);
            lotSizeHelp.Name = "lotSizeHelp";
            lotSizeHelp.Size = new Size(16, 13);
            lotSizeHelp.TabIndex = 17;
            lotSizeHelp.TabStop = true;
            lotSizeHelp.Text = " ?";
            lotSizeHelp.VisitedLinkColor = Color.Blue;
            lotSizeHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(lotSizeHelp_LinkClicked);
            // 
            // pipSizeHelp
            // 
            pipSizeHelp.AutoSize = true;
            pipSizeHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            pipSizeHelp.LinkColor = Color.Blue;
            pipSizeHelp.Location = new Point(357, 28);
            pipSizeHelp.Name = "pipSizeHelp";
            pipSizeHelp.Size = new Size(16, 13);
            pipSizeHelp.TabIndex = 16;
            pipSizeHelp.TabStop = true;
            pipSizeHelp.Text = " ?";
            pipSizeHelp.VisitedLinkColor = Color.Blue;
            pipSizeHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(pipSizeHelp_LinkClicked);
            // 
            // daysBackLbl
            // 
            daysBackLbl.AutoSize = true;
            daysBackLbl.Location = new Point(257, 177);
            daysBackLbl.Name = "daysBackLbl";
            daysBackLbl.Size = new Size(56, 13);
            daysBackLbl.TabIndex = 15;
            daysBackLbl.Text = "days back";
            // 
            // historyDaysBox
            // 
            historyDaysBox.Location = new Point(142, 175);
            historyDaysBox.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            historyDaysBox.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            historyDaysBox.Name = "historyDaysBox";
            historyDaysBox.Size = new Size(106, 20);
            historyDaysBox.TabIndex = 7;
            historyDaysBox.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // label13
            // 
            label13.AutoEllipsis = true;
            label13.Location = new Point(4, 174);
            label13.Name = "label13";
            label13.Size = new Size(132, 18);
            label13.TabIndex = 13;
            label13.Text = "Initial history on charts:";
            label13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // spreadLbl
            // 
            spreadLbl.AutoSize = true;
            spreadLbl.Location = new Point(324, 117);
            spreadLbl.Name = "spreadLbl";
            spreadLbl.Size = new Size(35, 13);
            spreadLbl.TabIndex = 12;
            spreadLbl.Text = "points";
            // 
            // spreadSizeBox
            // 
            spreadSizeBox.Location = new Point(257, 113);
            spreadSizeBox.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            spreadSizeBox.Name = "spreadSizeBox";
            spreadSizeBox.Size = new Size(61, 20);
            spreadSizeBox.TabIndex = 4;
            spreadSizeBox.TextAlign = HorizontalAlignment.Right;
            spreadSizeBox.Value = new decimal(new int[] { 10, 0, 0, 0 });
            spreadSizeBox.ValueChanged += new EventHandler(spreadSizeBox_ValueChanged);
            // 
            // spreadTypeBox
            // 
            spreadTypeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            spreadTypeBox.FormattingEnabled = true;
            spreadTypeBox.Items.AddRange(new object[] { "Real (variable)", "Fixed" });
            spreadTypeBox.Location = new Point(142, 112);
            spreadTypeBox.Name = "spreadTypeBox";
            spreadTypeBox.Size = new Size(106, 21);
            spreadTypeBox.TabIndex = 3;
            spreadTypeBox.SelectedIndexChanged += new EventHandler(spreadTypeBox_SelectedIndexChanged);
            // 
            // label10
            // 
            label10.AutoEllipsis = true;
            label10.Location = new Point(9, 112);
            label10.Name = "label10";
            label10.Size = new Size(127, 18);
            label10.TabIndex = 9;
            label10.Text = "Spread:";
            label10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pipLbl
            // 
            pipLbl.AutoSize = true;
            pipLbl.Location = new Point(257, 28);
            pipLbl.Name = "pipLbl";
            pipLbl.Size = new Size(35, 13);
            pipLbl.TabIndex = 8;
            pipLbl.Text = "points";
            // 
            // label7
            // 
            label7.AutoEllipsis = true;
            label7.Location = new Point(6, 83);
            label7.Name = "label7";
            label7.Size = new Size(130, 18);
            label7.TabIndex = 4;
            label7.Text = "Leverage:";
            label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lotSizeBox
            // 
            lotSizeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            lotSizeBox.FormattingEnabled = true;
            lotSizeBox.Items.AddRange(new object[] { "1", "5", "10", "50", "100", "500", "1000", "5000", "10000", "50000", "100000" });
            lotSizeBox.Location = new Point(142, 54);
            lotSizeBox.Name = "lotSizeBox";
            lotSizeBox.Size = new Size(106, 21);
            lotSizeBox.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoEllipsis = true;
            label6.Location = new Point(9, 51);
            label6.Name = "label6";
            label6.Size = new Size(127, 18);
            label6.TabIndex = 2;
            label6.Text = "Lot size:";
            label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pipSizeBox
            // 
            pipSizeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            pipSizeBox.FormattingEnabled = true;
            pipSizeBox.Items.AddRange(new object[] { "1", "10", "100", "1000", "10000" });
            pipSizeBox.Location = new Point(142, 25);
            pipSizeBox.Name = "pipSizeBox";
            pipSizeBox.Size = new Size(106, 21);
            pipSizeBox.TabIndex = 0;
            pipSizeBox.SelectedIndexChanged += new EventHandler(pipSizeBox_SelectedIndexChanged);
            // 
            // label5
            // 
            label5.AutoEllipsis = true;
            label5.Location = new Point(6, 25);
            label5.Name = "label5";
            label5.Size = new Size(130, 18);
            label5.TabIndex = 0;
            label5.Text = "Pip size:";
            label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(rewindingHelp);
            groupBox1.Controls.Add(rewindingBox);
            groupBox1.Controls.Add(lastDayCheckbox);
            groupBox1.Controls.Add(balanceMinMax);
            groupBox1.Controls.Add(balanceHelp);
            groupBox1.Controls.Add(currencyHelp);
            groupBox1.Controls.Add(endTimePicker);
            groupBox1.Controls.Add(timeZoneBox);
            groupBox1.Controls.Add(gmtLbl);
            groupBox1.Controls.Add(balanceCurrLbl);
            groupBox1.Controls.Add(currencyBox);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(balanceBox);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(startTimePicker);
            groupBox1.Location = new Point(7, 193);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(589, 158);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Main settings";
            // 
            // rewindingHelp
            // 
            rewindingHelp.AutoSize = true;
            rewindingHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            rewindingHelp.LinkColor = Color.Blue;
            rewindingHelp.Location = new Point(283, 136);
            rewindingHelp.Name = "rewindingHelp";
            rewindingHelp.Size = new Size(16, 13);
            rewindingHelp.TabIndex = 23;
            rewindingHelp.TabStop = true;
            rewindingHelp.Text = " ?";
            rewindingHelp.VisitedLinkColor = Color.Blue;
            rewindingHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(rewindingHelp_LinkClicked);
            // 
            // rewindingBox
            // 
            rewindingBox.AutoSize = true;
            rewindingBox.Checked = true;
            rewindingBox.CheckState = CheckState.Checked;
            rewindingBox.Location = new Point(134, 135);
            rewindingBox.Name = "rewindingBox";
            rewindingBox.Size = new Size(115, 17);
            rewindingBox.TabIndex = 6;
            rewindingBox.Text = "Rewinding allowed";
            rewindingBox.UseVisualStyleBackColor = true;
            // 
            // lastDayCheckbox
            // 
            lastDayCheckbox.AutoSize = true;
            lastDayCheckbox.Location = new Point(277, 25);
            lastDayCheckbox.Name = "lastDayCheckbox";
            lastDayCheckbox.Size = new Size(112, 17);
            lastDayCheckbox.TabIndex = 1;
            lastDayCheckbox.Text = "End simulation on:";
            lastDayCheckbox.UseVisualStyleBackColor = true;
            lastDayCheckbox.CheckedChanged += new EventHandler(lastDayCheckbox_CheckedChanged);
            // 
            // balanceMinMax
            // 
            balanceMinMax.AutoSize = true;
            balanceMinMax.Location = new Point(283, 81);
            balanceMinMax.Name = "balanceMinMax";
            balanceMinMax.Size = new Size(111, 13);
            balanceMinMax.TabIndex = 22;
            balanceMinMax.Text = "(min: 10 max: 100000)";
            // 
            // balanceHelp
            // 
            balanceHelp.AutoSize = true;
            balanceHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            balanceHelp.LinkColor = Color.Blue;
            balanceHelp.Location = new Point(420, 81);
            balanceHelp.Name = "balanceHelp";
            balanceHelp.Size = new Size(16, 13);
            balanceHelp.TabIndex = 0;
            balanceHelp.TabStop = true;
            balanceHelp.Text = " ?";
            balanceHelp.VisitedLinkColor = Color.Blue;
            balanceHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(balanceHelp_LinkClicked);
            // 
            // currencyHelp
            // 
            currencyHelp.AutoSize = true;
            currencyHelp.LinkBehavior = LinkBehavior.NeverUnderline;
            currencyHelp.LinkColor = Color.Blue;
            currencyHelp.Location = new Point(274, 53);
            currencyHelp.Name = "currencyHelp";
            currencyHelp.Size = new Size(19, 13);
            currencyHelp.TabIndex = 17;
            currencyHelp.TabStop = true;
            currencyHelp.Text = " ? ";
            currencyHelp.VisitedLinkColor = Color.Blue;
            currencyHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(currencyHelp_LinkClicked);
            // 
            // endTimePicker
            // 
            endTimePicker.CustomFormat = "dd/MM/yyyy";
            endTimePicker.Format = DateTimePickerFormat.Custom;
            endTimePicker.Location = new Point(409, 23);
            endTimePicker.Name = "endTimePicker";
            endTimePicker.Size = new Size(106, 20);
            endTimePicker.TabIndex = 2;
            // 
            // timeZoneBox
            // 
            timeZoneBox.DropDownStyle = ComboBoxStyle.DropDownList;
            timeZoneBox.FormattingEnabled = true;
            timeZoneBox.ItemHeight = 13;
            timeZoneBox.Location = new Point(134, 106);
            timeZoneBox.Name = "timeZoneBox";
            timeZoneBox.Size = new Size(436, 21);
            timeZoneBox.TabIndex = 5;
            // 
            // gmtLbl
            // 
            gmtLbl.AutoEllipsis = true;
            gmtLbl.Location = new Point(10, 107);
            gmtLbl.Name = "gmtLbl";
            gmtLbl.Size = new Size(121, 18);
            gmtLbl.TabIndex = 8;
            gmtLbl.Text = "Time zone:";
            gmtLbl.TextAlign = ContentAlignment.MiddleRight;
            // 
            // balanceCurrLbl
            // 
            balanceCurrLbl.AutoSize = true;
            balanceCurrLbl.Location = new Point(246, 81);
            balanceCurrLbl.Name = "balanceCurrLbl";
            balanceCurrLbl.Size = new Size(13, 13);
            balanceCurrLbl.TabIndex = 7;
            balanceCurrLbl.Text = "$";
            // 
            // currencyBox
            // 
            currencyBox.DropDownStyle = ComboBoxStyle.DropDownList;
            currencyBox.FormattingEnabled = true;
            currencyBox.Location = new Point(134, 50);
            currencyBox.Name = "currencyBox";
            currencyBox.Size = new Size(106, 21);
            currencyBox.TabIndex = 3;
            currencyBox.SelectedIndexChanged += new EventHandler(currencyBox_SelectedIndexChanged);
            // 
            // label4
            // 
            label4.AutoEllipsis = true;
            label4.Location = new Point(10, 51);
            label4.Name = "label4";
            label4.Size = new Size(121, 18);
            label4.TabIndex = 4;
            label4.Text = "Account currency:";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // balanceBox
            // 
            balanceBox.Increment = new decimal(new int[] { 1000, 0, 0, 0 });
            balanceBox.Location = new Point(134, 78);
            balanceBox.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            balanceBox.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            balanceBox.Name = "balanceBox";
            balanceBox.Size = new Size(106, 20);
            balanceBox.TabIndex = 4;
            balanceBox.ThousandsSeparator = true;
            balanceBox.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // label3
            // 
            label3.AutoEllipsis = true;
            label3.Location = new Point(10, 79);
            label3.Name = "label3";
            label3.Size = new Size(121, 18);
            label3.TabIndex = 2;
            label3.Text = "Starting balance:";
            label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoEllipsis = true;
            label2.Location = new Point(7, 23);
            label2.Name = "label2";
            label2.Size = new Size(124, 18);
            label2.TabIndex = 1;
            label2.Text = "Start simulation from:";
            label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // startTimePicker
            // 
            startTimePicker.CustomFormat = "dd/MM/yyyy";
            startTimePicker.Format = DateTimePickerFormat.Custom;
            startTimePicker.Location = new Point(134, 23);
            startTimePicker.Name = "startTimePicker";
            startTimePicker.Size = new Size(106, 20);
            startTimePicker.TabIndex = 0;
            // 
            // NewSimulationWindow
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(608, 625);
            Controls.Add(lastSettingsBtn);
            Controls.Add(startSimBtn);
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "NewSimulationWindow";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New Simulation";
            Load += new EventHandler(NewSimulationWindow_Load);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((ISupportInitialize)leverageBox).EndInit();
            ((ISupportInitialize)commissionBox).EndInit();
            ((ISupportInitialize)historyDaysBox).EndInit();
            ((ISupportInitialize)spreadSizeBox).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)balanceBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
