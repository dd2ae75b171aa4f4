/*
 * Shows the simulation's open and pending orders, its operation history, its closed trades,
 * summary statistics and a balance and equity graph in five tabs, and exports the history, closed
 * trades and statistics to Excel. Each grid runs in virtual mode. The Update methods only set row
 * counts and colours and mark regions for repaint, and the CellValueNeeded handlers read each
 * cell's text from the shared Simulation singleton when it is drawn. The main window drives
 * UpdateAll, which retitles the form and then refreshes only the selected tab. Clicks on link
 * cells either call Simulation directly or open modal dialogs, wrapped in the main window's
 * PauseBySystem and ResumeBySystem. Closed trades are drawn from a private sorted copy that the
 * grid, the header-click sort and the trades export all share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.model;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Web;

namespace Trading_Simulator
{
    /// <summary>
    /// Closing is cancelled and turned into a hide, so one instance serves the whole session and
    /// its sort state and chart points persist between showings.
    /// </summary>
    public class TradeListWindow : MyFormBase
    {
        /// <summary>
        /// Owning main window; used to gate user actions, pause and resume the run around dialogs,
        /// forward key presses and keep the trade-list and historical-trades check boxes in step.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Set from Simulation.Instance in the constructor; all order lists, operations, the
        /// account and the statistics are read through it.
        /// </summary>
        private Simulation sim;

        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private TabControl tabControl;
        private TabPage openOrdersTab;
        private TabPage operationsTab;
        private TabPage statsTab;
        private TabPage graphTab;
        /// <summary>
        /// Its columns 0 to 17 follow the AddRange order in InitializeComponent, and those numbers
        /// are hard-coded in UpdateOpenOrdersGrid, the value handler and the click handler.
        /// </summary>
        private DataGridView openOrdersGrid;
        private Panel panel1;
        private CheckBox pipsPlBox;
        private Panel panel2;
        /// <summary>
        /// One row per entry of sim.operations, 13 columns.
        /// </summary>
        private DataGridView historyGrid;
        /// <summary>
        /// Column 0 holds labels from firstStatsColumn, column 1 live values and column 2
        /// descriptions from thirdStatsColumn.
        /// </summary>
        private DataGridView statsDataGrid;
        private Button closeLosersBtn;
        private Button closeWinnersBtn;
        private Button delAllBtn;
        private Button closeAllBtn;
        private CheckBox pendingBox;
        private CheckBox marketBox;
        private Panel panel3;
        private Panel panel5;
        private Panel panel4;
        private CheckBox tradesOnChartBox;
        private TabPage closedTradesTab;
        /// <summary>
        /// Rows come from sortedClosedOrders, not straight from the simulation, so the row order
        /// follows the user's header sort.
        /// </summary>
        private DataGridView closedTradesGrid;
        private Panel panel6;
        private Button exportHistoryBtn;
        private Button exportTradesBtn;
        /// <summary>
        /// Shared by all three exports; each one sets its own default file name and folder before
        /// showing it.
        /// </summary>
        private SaveFileDialog exportExcelDialog;
        private DataGridViewTextBoxColumn stat;
        private DataGridViewTextBoxColumn value;
        private DataGridViewTextBoxColumn desc;
        private CheckBox slTpPipsBox;
        private CheckBox slTpInPipsClsd;
        private CheckBox drawdownInPipsBox;
        private DataGridViewTextBoxColumn _num;
        private DataGridViewTextBoxColumn _type;
        private DataGridViewTextBoxColumn _ticket;
        private DataGridViewTextBoxColumn _time;
        private DataGridViewTextBoxColumn _lots;
        private DataGridViewTextBoxColumn _price;
        private DataGridViewTextBoxColumn _sl;
        private DataGridViewTextBoxColumn _tp;
        private DataGridViewTextBoxColumn _pl;
        private DataGridViewTextBoxColumn _pips;
        private DataGridViewTextBoxColumn _comm;
        private DataGridViewTextBoxColumn _balance;
        private DataGridViewTextBoxColumn _comment;
        private Panel panel7;
        private Button statsExportBtn;
        private Panel panel8;
        /// <summary>
        /// From here through comment are openOrdersGrid columns 0 to 17 in order; the link columns
        /// are the clickable actions that the click handler dispatches by column number.
        /// </summary>
        private DataGridViewLinkColumn closeBtn;
        private DataGridViewTextBoxColumn ticket;
        private DataGridViewTextBoxColumn type;
        private DataGridViewTextBoxColumn lots;
        private DataGridViewTextBoxColumn open;
        private DataGridViewTextBoxColumn sl;
        private DataGridViewLinkColumn slBtn;
        private DataGridViewTextBoxColumn tp;
        private DataGridViewLinkColumn tpBtn;
        private DataGridViewTextBoxColumn pl;
        private DataGridViewTextBoxColumn comm;
        private DataGridViewLinkColumn be;
        private DataGridViewLinkColumn autoBE;
        private DataGridViewLinkColumn trailing;
        private DataGridViewLinkColumn mod;
        private DataGridViewLinkColumn oco;
        private DataGridViewLinkColumn close;
        private DataGridViewLinkColumn comment;
        /// <summary>
        /// From here through ccomment are closedTradesGrid columns 0 to 15, the same numbers
        /// OrderComparison uses to choose a sort key.
        /// </summary>
        private DataGridViewTextBoxColumn corder;
        private DataGridViewTextBoxColumn ctype;
        private DataGridViewTextBoxColumn csize;
        private DataGridViewTextBoxColumn copentime;
        private DataGridViewTextBoxColumn copenprice;
        private DataGridViewTextBoxColumn csl;
        private DataGridViewTextBoxColumn cInitialSL;
        private DataGridViewTextBoxColumn ctp;
        private DataGridViewTextBoxColumn cclosetime;
        private DataGridViewTextBoxColumn ccloseprice;
        private DataGridViewTextBoxColumn cpl;
        private DataGridViewTextBoxColumn cpips;
        private DataGridViewTextBoxColumn ccomm;
        private DataGridViewTextBoxColumn cdrawdown;
        private DataGridViewTextBoxColumn cduration;
        private DataGridViewLinkColumn ccomment;
        /// <summary>
        /// Holds series named "balance", "equity" and "lots", which UpdateGraph looks up by those
        /// names.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;

        /// <summary>
        /// Stats grid labels, indexed by grid row, 33 entries, and its length sets the stats grid
        /// row count. Rows 0 and 12 are section headers that UpdateStats styles, and row 11 is a
        /// blank spacer. The stats export writes entry i to worksheet row i+1.
        /// </summary>
        private static String[] firstStatsColumn = {
            "Updated every tick",
            "Realized Profit/Loss",
            "Unrealized Profit/Loss",
            "Total Profit/Loss",
            "Absolute drawdown",
            "Maximum drawdown",
            "Maximum relative drawdown",
            "Max. spread [in pips]",
            "Min. spread [in pips]",
            "Average spread [in pips]",
            "Number of ticks in simulation",
            "",
            "Updated when trade is closed",
            "Gross profit",
            "Gross loss",
            "Expected payoff",
            "Profit factor",
            "Number of closed trades",
            "Profit trades",
            "Loss trades",
            "Largest profit trade",
            "Largest loss trade",
            "Average profit trade",
            "Average loss trade",
            "Long trades",
            "Short trades",
            "Long trades won",
            "Short trades won",
            "Max. consecutive wins",
            "Max. consecutive losses",
            "Max. consecutive profit",
            "Max. consecutive loss",
            "Paid commissions"
        };

        /// <summary>
        /// Description column for the stats grid, 33 entries indexed like firstStatsColumn; an
        /// empty string means the row has no description.
        /// </summary>
        private static String[] thirdStatsColumn = {
            "",
            "Profit/Loss of all closed trades",
            "Profit/Loss of all open trades",
            "Sum of realized and unrealized profit/loss",
            "Max. loss from initial account balance",
            "Max. loss from a peak to a trough, before a new peak is attained",
            "Max. percentage loss from a peak to a trough, before a new peak is attained",
            "",
            "",
            "",
            "",
            "",
            "",
            "Total profit of all won trades",
            "Total loss of all lost trades",
            "Average trade outcome",
            "Gross profit / gross loss",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "Longest winning streak (number of trades)",
            "Longest losing streak (number of trades)",
            "Largest winning streak (total profit)",
            "Largest losing streak (total loss)",
            ""
        };

        /// <summary>
        /// Row back colours; market rows are white and pending rows WhiteSmoke, which separates the
        /// two blocks that GetOrderForRow puts one after the other.
        /// </summary>
        Color marketColor = Color.White;
        Color pendingColor = Color.WhiteSmoke;
        Color headerColor = Color.Lavender;
        /// <summary>
        /// SL and TP link colours: xColor when a level is set and the cell reads "X" (remove),
        /// plusColor when none is set and it reads "+" (add).
        /// </summary>
        Color xColor = Color.Crimson;
        Color plusColor = Color.DarkOliveGreen;
        Color ocoColor = Color.DarkOliveGreen;
        Color stdLinkColor = Color.Blue;
        /// <summary>
        /// Fore colours for the P/L cell, chosen on each tick by the sign of the order's point
        /// profit.
        /// </summary>
        Color profitColor = Color.Green;
        Color lossColor = Color.Red;
        Color zeroColor = Color.Black;

        /// <summary>
        /// Holds 11, the number of rows in the "Updated every tick" section (rows 0 to 10);
        /// UpdateOpenOrdersGrid also passes it as a column index, which repaints column 11.
        /// </summary>
        const int statTickByTickRows = 11;

        /// <summary>
        /// Copy of sim.closedMarketOrders in the current sort order. UpdateClosedTradesGrid
        /// rebuilds it only when forced or when the count changes. Row i of the closed grid and
        /// worksheet row i+2 of the trades export both come from entry i.
        /// </summary>
        List<Order> sortedClosedOrders = new List<Order>();
        /// <summary>
        /// -1 until a header is clicked; OrderComparison then falls back to close time, ascending.
        /// </summary>
        int sortedColumn = -1;
        /// <summary>
        /// Flipped by each repeated click on the same header and reset to true when a different
        /// header is chosen.
        /// </summary>
        bool sortedAscending = true;

        public TradeListWindow(MainWindow mainWin)
        {
            this.mainWindow = mainWin;
            // The simulation is read before InitializeComponent, so the designer code and the
            // first event handlers already find sim set.
            this.sim = Simulation.Instance;

            InitializeComponent();

            // In high contrast mode the export dialog is switched to the older Windows dialog
            // style by clearing AutoUpgradeEnabled.
            if (SystemInformation.HighContrast)
            {
                this.exportExcelDialog.AutoUpgradeEnabled = false;
            }

            // Double buffering the four grids through Utils reduces flicker when they repaint on
            // every tick.
            Utils.DoubleBuffered(historyGrid, true);
            Utils.DoubleBuffered(closedTradesGrid, true);
            Utils.DoubleBuffered(openOrdersGrid, true);
            Utils.DoubleBuffered(statsDataGrid, true);
        }

        private void TradeListWindow_Load(object sender, EventArgs e)
        {
            // Clearing ActiveControl leaves no grid or button focused when the form opens.
            ActiveControl = null;
            Utils.SetFormAboveMT4Window(this);
        }

        /*
         * Load & save user settings.
         */
        public void LoadUserSettings()
        {
            // Each box is stored as the decimal 1 or 0 under its own name. A key that was never
            // saved leaves the designer default, where the market, pending, trades-on-chart and
            // drawdown-in-pips boxes start checked. Any stored value other than 1 unchecks the
            // box. Setting Checked can fire the CheckedChanged handlers, so loading may repaint
            // grids or notify the main window.
            if (sim.settings.AppDecimalSettingExists("marketBox"))
                marketBox.Checked = sim.settings.GetAppDecimalSetting("marketBox", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("pendingBox"))
                pendingBox.Checked = sim.settings.GetAppDecimalSetting("pendingBox", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("pipsPlBox"))
                pipsPlBox.Checked = sim.settings.GetAppDecimalSetting("pipsPlBox", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("slTpPipsBox"))
                slTpPipsBox.Checked = sim.settings.GetAppDecimalSetting("slTpPipsBox", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("slTpInPipsClsd"))
                slTpInPipsClsd.Checked = sim.settings.GetAppDecimalSetting("slTpInPipsClsd", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("tradesOnChartBox"))
                tradesOnChartBox.Checked = sim.settings.GetAppDecimalSetting("tradesOnChartBox", Decimal.MinValue, Decimal.MaxValue) == 1;
            if (sim.settings.AppDecimalSettingExists("drawdownInPipsBox"))
                drawdownInPipsBox.Checked = sim.settings.GetAppDecimalSetting("drawdownInPipsBox", Decimal.MinValue, Decimal.MaxValue) == 1;
        }

        /// <summary>
        /// Writes the same seven keys that LoadUserSettings reads, as 1 or 0; the key strings in
        /// the two methods must stay identical.
        /// </summary>
        public void SaveUserSettings()
        {
            sim.settings.AddAppDecimalSetting("marketBox", marketBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("pendingBox", pendingBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("pipsPlBox", pipsPlBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("slTpPipsBox", slTpPipsBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("slTpInPipsClsd", slTpInPipsClsd.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("tradesOnChartBox", tradesOnChartBox.Checked ? 1 : 0);
            sim.settings.AddAppDecimalSetting("drawdownInPipsBox", drawdownInPipsBox.Checked ? 1 : 0);
        }

        /// <summary>
        /// Cancelling the close and hiding keeps this instance and its state alive; the main
        /// window's trade-list box is unticked so it matches the now hidden form.
        /// </summary>
        private void TradeListWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
            mainWindow.SetTradeListCheckBox(false);
        }

        /*
         * Update methods
         */
        public void UpdateAll(bool needUpdateAll, bool forceUpdateAll = false)
        {
            // Nothing runs until the simulation has a last tick. needUpdateAll rebuilds structure
            // (row counts, colours, link colours), and false means a per-tick pass that repaints
            // only price-dependent cells. forceUpdateAll rebuilds the graph from scratch and
            // re-copies and re-sorts the closed trades. Tabs that are not selected are skipped and
            // catch up when they are selected, because a tab change calls this with both flags
            // set.
            if (sim != null && !sim.LastTick.IsNull())
            {
                // The title counts orders for every tab, not only the open-orders tab.
                UpdateTitle();
                if (tabControl.SelectedTab == openOrdersTab)
                    UpdateOpenOrdersGrid(needUpdateAll);
                else if (tabControl.SelectedTab == graphTab)
                    UpdateGraph(forceUpdateAll);
                else if (tabControl.SelectedTab == operationsTab)
                    UpdateHistoryGrid(needUpdateAll);
                else if (tabControl.SelectedTab == statsTab)
                    UpdateStats();
                else if (tabControl.SelectedTab == closedTradesTab)
                    UpdateClosedTradesGrid(needUpdateAll, forceUpdateAll);
            }
        }

        private void UpdateOpenOrdersGrid(bool needUpdateAll)
        {
            int nMarket = sim.marketOrders.Count;
            int nPending = sim.pendingOrders.Count;

            if (needUpdateAll)
            {
                // The check boxes are read here and again in GetOrderForRow, so both see the same
                // filter and row i maps to the same order.
                bool showMarket = marketBox.Checked;
                bool showPending = pendingBox.Checked;
                // Visible rows are the shown market orders plus the shown pending orders; for
                // example, with 3 market and 2 pending orders and the pending box cleared, the
                // grid gets 3 rows.
                int visibleOrders = (showMarket ? nMarket : 0) + (showPending ? nPending : 0);
                openOrdersGrid.RowCount = visibleOrders;

                for (int i = 0; i < visibleOrders; i++)
                {
                    // In virtual mode the row count only reserves rows; this loop sets per-row
                    // styles, and the cell texts arrive later through
                    // openOrdersGrid_CellValueNeeded.
                    Order order = GetOrderForRow(i);

                    // Rows take the market or pending colour, and the SL and TP link cells
                    // (columns 6 and 8) then get the colour that matches the "X" or "+" text the
                    // value handler will show.
                    openOrdersGrid.Rows[i].DefaultCellStyle.BackColor = order.IsMarket ? marketColor : pendingColor;

                    ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[6]).LinkColor =
                        order.stopLoss > 0 ? xColor : plusColor;
                    ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[6]).ActiveLinkColor =
                        order.stopLoss > 0 ? xColor : plusColor;

                    ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[8]).LinkColor =
                        order.takeProfit > 0 ? xColor : plusColor;
                    ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[8]).ActiveLinkColor =
                        order.takeProfit > 0 ? xColor : plusColor;

                    // Only pending orders can join the OCO group, and column 15 is blank for
                    // market orders, so their link colour is left alone.
                    if (!order.IsMarket)
                    {
                        // Members get ocoColor with the text "OCO"; others get the standard blue
                        // with "Set".
                        if (sim.ocoGroup.ContainsOrder(order))
                        {
                            ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[15]).LinkColor = ocoColor;
                            ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[15]).ActiveLinkColor = ocoColor;
                        }
                        else
                        {
                            ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[15]).LinkColor = stdLinkColor;
                            ((DataGridViewLinkCell)openOrdersGrid.Rows[i].Cells[15]).ActiveLinkColor = stdLinkColor;
                        }
                    }
                }

                // A full invalidate makes the grid ask for every cell again, so changed texts such
                // as SL or TP appear.
                this.openOrdersGrid.Invalidate();
            }
            else
            { // update only the profit cell
                // Per-tick path: the row count and order mapping are assumed unchanged since the
                // last full update, and only the P/L colour is recomputed.
                int nRows = openOrdersGrid.RowCount;
                for (int i = 0; i < nRows; i++)
                {
                    // Positive point profit is green, negative red and zero black; pending rows
                    // are coloured too, though their column 9 text is blank.
                    int p = GetOrderForRow(i).GetPointProfit();
                    if (p > 0)
                    { // if profit
                        openOrdersGrid.Rows[i].Cells[9].Style.ForeColor = profitColor;
                    }
                    else if (p < 0)
                    { // if loss
                        openOrdersGrid.Rows[i].Cells[9].Style.ForeColor = lossColor;
                    }
                    else
                    { // if break even
                        openOrdersGrid.Rows[i].Cells[9].Style.ForeColor = zeroColor;
                    }
                }
                // Column 9 re-reads P/L, and column 11 re-reads the B/E link, whose text depends
                // on CanInstantlyMoveToBE and can change with price. Other columns keep their
                // painted values until the next full update.
                openOrdersGrid.InvalidateColumn(9);
                openOrdersGrid.InvalidateColumn(statTickByTickRows);
            }
        }

        /// <summary>
        /// Maps a grid row to an order: shown market orders come first in list order, then shown
        /// pending orders. With 3 market and 2 pending and both boxes checked, rows 0 to 2 are
        /// market[0] to market[2] and row 4 is pending[4-3], pending[1]. With market hidden the
        /// offset is 0, so row 1 is pending[1]. Rows outside the visible range return null, which
        /// callers treat as an empty row.
        /// </summary>
        private Order GetOrderForRow(int row)
        {
            bool showMarket = marketBox.Checked;
            bool showPending = pendingBox.Checked;
            int nMarket = showMarket ? sim.marketOrders.Count : 0;
            int nPending = showPending ? sim.pendingOrders.Count : 0;

            if (row < 0 || row >= nMarket + nPending) return null;

            int marketOffset = showMarket ? sim.marketOrders.Count : 0;
            if (row >= marketOffset)
                return sim.pendingOrders[row - marketOffset];
            else
                return sim.marketOrders[row];
        }

        private void UpdateHistoryGrid(bool needUpdateAll)
        {
            // Only the row count changes here; rows that already exist re-read their values on the
            // invalidate, and per-tick calls skip the grid.
            if (needUpdateAll)
            {
                this.historyGrid.RowCount = sim.operations.Count;
                this.historyGrid.Invalidate();
            }
        }

        private void UpdateClosedTradesGrid(bool needUpdateAll, bool forceUpdateAll)
        {
            if (needUpdateAll)
            {
                // The copy is rebuilt only when forced or when the number of closed trades
                // differs. A change that keeps the count, such as an edited comment, does not
                // re-sort until a forced update. The shared Order references still show the new
                // text on repaint.
                if (forceUpdateAll || sim.closedMarketOrders.Count != sortedClosedOrders.Count)
                {
                    sortedClosedOrders.Clear();
                    sortedClosedOrders.AddRange(sim.closedMarketOrders);
                    // Sorting with the current column and direction puts new trades at their
                    // sorted position rather than at the end.
                    sortedClosedOrders.Sort(OrderComparison);
                    closedTradesGrid.RowCount = sortedClosedOrders.Count;
                    this.closedTradesGrid.Invalidate();
                }
            }
        }

        private void UpdateStats()
        {
            // On first use the grid is sized to the 33 labels and the two section header rows are
            // bolded; RowCount stays non-zero afterwards, so this runs once.
            if (this.statsDataGrid.RowCount == 0)
            {
                this.statsDataGrid.RowCount = firstStatsColumn.Length;
                this.statsDataGrid.Rows[0].DefaultCellStyle.BackColor = headerColor;
                this.statsDataGrid.Rows[0].DefaultCellStyle.Font = new Font(statsDataGrid.Font, FontStyle.Bold);
                this.statsDataGrid.Rows[12].DefaultCellStyle.BackColor = headerColor;
                this.statsDataGrid.Rows[12].DefaultCellStyle.Font = new Font(statsDataGrid.Font, FontStyle.Bold);
            }

            // Labels and descriptions never change, so each call repaints only value column 1,
            // which re-reads account and statistics.
            this.statsDataGrid.InvalidateColumn(1);
        }

        /// <summary>
        /// Point 0 of each series is the starting balance (0 lots), and point k is the state after
        /// the k-th closed trade. The method brings the three series in line with
        /// sim.closedMarketOrders by trimming or appending, and rebuilds them only when forced.
        /// </summary>
        private void UpdateGraph(bool forceUpdateAll)
        {
            bool needRefreshGraphs = false;
            // A forced call resets each series to the single starting point; SuspendUpdates and
            // ResumeUpdates batch the changes into one redraw.
            if (forceUpdateAll)
            {
                chart.Series.SuspendUpdates();
                this.chart.Series["balance"].Points.Clear();
                this.chart.Series["equity"].Points.Clear();
                this.chart.Series["lots"].Points.Clear();
                this.chart.Series["balance"].Points.Add(
                    new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, (double)sim.settings.startingBalance));
                this.chart.Series["equity"].Points.Add(
                    new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, (double)sim.settings.startingBalance));
                this.chart.Series["lots"].Points.Add(new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
                chart.Series.ResumeUpdates();
                needRefreshGraphs = true;
            }

            int nPoints = chart.Series["balance"].Points.Count;
            // check if a user has deleted some closed trades
            int nClosed = sim.closedMarketOrders.Count;
            // Fewer closed trades than plotted trades means some were removed, so trailing points
            // are dropped. For example, with nPoints 6 (start plus 5 trades) and nClosed 3,
            // indexes 5 and 4 are removed, leaving 4 points, and nPoints becomes 4.
            if (nClosed < nPoints - 1)
            {
                chart.Series.SuspendUpdates();
                needRefreshGraphs = true;
                for (int i = nPoints - 1; i > nClosed; i--)
                {
                    chart.Series["balance"].Points.RemoveAt(i);
                    chart.Series["equity"].Points.RemoveAt(i);
                    chart.Series["lots"].Points.RemoveAt(i);
                }
                chart.Series.ResumeUpdates();
                nPoints = nClosed + 1;
            }
            // check if need to add trades
            if (nClosed > 0 && (nPoints == 0 || nClosed > nPoints - 1))
            {
                chart.Series.SuspendUpdates();
                needRefreshGraphs = true;

                if (nPoints == 0)
                {
                    chart.Series["balance"].Points.Add(
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, (double)sim.settings.startingBalance));
                    chart.Series["equity"].Points.Add(
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, (double)sim.settings.startingBalance));
                    chart.Series["lots"].Points.Add(
                        new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, 0));
                    nPoints++;
                }

                // Point x = i+1 holds trade i. With nPoints 4 (3 trades plotted) and nClosed 6,
                // the loop runs i = 3, 4, 5 and adds x = 4, 5, 6 from closedMarketOrders[3] to
                // closedMarketOrders[5], using the balance and equity stored on each order.
                for (int i = nPoints - 1; i < nClosed; i++)
                {
                    System.Windows.Forms.DataVisualization.Charting.DataPoint
                        dataPointBalance = new System.Windows.Forms.DataVisualization.Charting.DataPoint(i + 1, sim.closedMarketOrders[i].balance);
                    System.Windows.Forms.DataVisualization.Charting.DataPoint
                        dataPointEquity = new System.Windows.Forms.DataVisualization.Charting.DataPoint(i + 1, sim.closedMarketOrders[i].equity);
                    // Lots are scaled by 0.01 for the chart, so a stored 150 plots as 1.50.
                    System.Windows.Forms.DataVisualization.Charting.DataPoint
                        dataPointTradeSize = new System.Windows.Forms.DataVisualization.Charting.DataPoint(i + 1, ((double)sim.closedMarketOrders[i].lots) * 0.01);
                    chart.Series["balance"].Points.Add(dataPointBalance);
                    chart.Series["equity"].Points.Add(dataPointEquity);
                    chart.Series["lots"].Points.Add(dataPointTradeSize);
                }

                // The X axis spans at least 25 trades, so a few trades are not stretched across
                // the width. Both chart areas get the same maximum so the size bars line up under
                // the balance points.
                if (nClosed < 25)
                {
                    chart.ChartAreas[0].AxisX.Maximum = 25;
                    chart.ChartAreas[1].AxisX.Maximum = 25;
                }
                else
                {
                    chart.ChartAreas[0].AxisX.Maximum = nClosed + 1;
                    chart.ChartAreas[1].AxisX.Maximum = nClosed + 1;
                }
                chart.Series.ResumeUpdates();
            }
            // The chart is repainted only when a series actually changed.
            if (needRefreshGraphs)
            {
                this.chart.Invalidate();
            }
        }

        private void UpdateTitle()
        {
            // Total, market and pending counts go into the window title on every UpdateAll.
            this.Text = "Orders: " + (sim.marketOrders.Count + sim.pendingOrders.Count) +
                "    Market: " + this.sim.marketOrders.Count +
                "    Pending: " + sim.pendingOrders.Count;
        }

        /*
         * Orders udpate methods
         */
        private void openOrdersGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks are ignored whenever the main window does not allow user actions.
            if (!mainWindow.UserActionsAllowed()) return;

            int row = e.RowIndex;
            int col = e.ColumnIndex;
            // A row index of -1 is the header row; it and any stale index beyond the current row
            // count are ignored.
            if (row < 0 || row >= openOrdersGrid.RowCount) return;
            // Only link cells carry actions; clicks on plain text cells fall through.
            if (!(openOrdersGrid.Rows[row].Cells[col] is DataGridViewLinkCell)) return;

            // The ticket is read back from column 1 and the order is looked up again by ticket, so
            // the action targets that ticket even if the lists changed since the row was painted.
            String ticketStr = openOrdersGrid.Rows[row].Cells[1].Value.ToString();
            if (ticketStr.Length == 0) return;
            Order order = sim.FindOrder(Convert.ToInt32(ticketStr));
            // An order closed in the meantime is left alone.
            if (order == null || order.IsClosed) return;

            // Exceptions raised by any action below are shown through the main window's paused
            // message instead of escaping the event handler.
            try
            {
                switch (col)
                {
                    // "X": market orders are closed and pending orders deleted, each recorded with
                    // its own operation type, and then the grid is rebuilt.
                    case 0: // close/delete order
                        if (order.IsMarket)
                        {
                            sim.CloseMarketOrder(order, OperationType.CLOSE_MARKET);
                        }
                        else
                        {
                            sim.DeletePendingOrder(order, OperationType.DEL_PENDING);
                        }
                        UpdateAll(true);
                        break;
                    case 6: // add/modify stop loss
                        // An existing stop is removed by passing 0 and keeping the take profit;
                        // pending orders also keep their open price. Without a stop, a dialog asks
                        // for one.
                        if (order.stopLoss > 0)
                        {
                            if (order.IsMarket)
                            {
                                sim.ModifyMarketOrder(order, 0, order.takeProfit);
                            }
                            else
                            {
                                sim.ModifyPendingOrder(order, order.openPrice, 0, order.takeProfit);
                            }
                            UpdateAll(true);
                        }
                        else
                        {
                            // The run is paused and all windows hidden while the modal dialog,
                            // owned by this form, is open; afterwards windows return, the run
                            // resumes and the grid is rebuilt.
                            mainWindow.PauseBySystem();
                            mainWindow.HideAll();
                            new AddSlTpWindow(order, true, mainWindow).ShowDialog(this);
                            mainWindow.ShowAll();
                            mainWindow.ResumeBySystem();
                            UpdateAll(true);
                        }
                        break;
                    case 8: // add/modify take profit
                        if (order.takeProfit > 0)
                        {
                            if (order.IsMarket)
                            {
                                sim.ModifyMarketOrder(order, order.stopLoss, 0);
                            }
                            else
                            {
                                sim.ModifyPendingOrder(order, order.openPrice, order.stopLoss, 0);
                            }
                            UpdateAll(true);
                        }
                        else
                        {
                            mainWindow.PauseBySystem();
                            mainWindow.HideAll();
                            new AddSlTpWindow(order, false, mainWindow).ShowDialog(this);
                            mainWindow.ShowAll();
                            mainWindow.ResumeBySystem();
                            UpdateAll(true);
                        }
                        break;
                    // Uses the same test that decides whether the cell shows "B/E", and moves the
                    // stop to the open price. A failure is swallowed by the inner catch and only
                    // refreshes the grid, so no message appears.
                    case 11: // move order to break even
                        try
                        {
                            if (order.CanInstantlyMoveToBE() && !order.IsSecuredAtBE())
                            {
                                sim.ModifyMarketOrder(order, order.openPrice, order.takeProfit);
                                UpdateAll(true);
                            }
                        }
                        catch
                        {
                            UpdateAll(true);
                        }
                        break;
                    // Auto break-even setup opens without hiding other windows, and the grid is
                    // refreshed before the run resumes.
                    case 12: // set break even
                        mainWindow.PauseBySystem();
                        new BEWindow(order).ShowDialog(this);
                        UpdateAll(true);
                        mainWindow.ResumeBySystem();
                        break;
                    case 13: // set trailing stop
                        mainWindow.PauseBySystem();
                        new TSWindow(order).ShowDialog(this);
                        UpdateAll(true);
                        mainWindow.ResumeBySystem();
                        break;
                    // Modifying needs at least one open chart according to CheckIfAnyChartOpen;
                    // otherwise the click does nothing.
                    case 14: // modify order
                        if (mainWindow.CheckIfAnyChartOpen())
                        {
                            mainWindow.PauseBySystem();
                            mainWindow.HideAll();
                            new ModifyWindow(order, mainWindow).ShowDialog(this);
                            mainWindow.ShowAll();
                            mainWindow.ResumeBySystem();
                            UpdateAll(true);
                        }
                        break;
                    // Toggles OCO membership for pending orders only; the full refresh recolours
                    // the link.
                    case 15: // add/remove order to OCO group
                        if (!order.IsMarket)
                        {
                            sim.ocoGroup.AddOrRemoveOrder(order);
                            UpdateAll(true);
                        }
                        break;
                    // Partial close applies only to market orders, matching the cell that shows
                    // "Close part" only for them.
                    case 16: // close part
                        if (order.IsMarket)
                        {
                            mainWindow.PauseBySystem();
                            new PartialCloseWindow(order).ShowDialog(this);
                            UpdateAll(true);
                            mainWindow.ResumeBySystem();
                        }
                        break;
                    case 17: // add/modify comment
                        // Comments can be set on market and pending orders alike.
                        mainWindow.PauseBySystem();
                        new CommentWindow(order).ShowDialog(this);
                        UpdateAll(true);
                        mainWindow.ResumeBySystem();
                        break;
                }
            }
            catch (Exception ex) { mainWindow.ShowPausedMessage(ex.Message, ""); }
        }

        private void openOrdersGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            // Rows without an order, or with a closed one, leave the cell value unset.
            Order order = GetOrderForRow(row);
            if (order == null || order.IsClosed) return;

            switch (col)
            {
                // The cell texts double as the clickable labels that
                // openOrdersGrid_CellContentClick acts on.
                case 0: e.Value = "X"; break;
                case 1: e.Value = order.ticket; break;
                case 2: e.Value = order.TypeStr; break;
                case 3: e.Value = order.LotsStr; break;
                case 4: e.Value = Utils.PriceAsString(order.openPrice); break;
                // A stop of 0 means none and shows blank; otherwise the check box picks signed
                // pips from the open price or the raw price.
                case 5: e.Value = ((order.stopLoss > 0) ? (slTpPipsBox.Checked ?
                    slAsPipsString(order) : Utils.PriceAsString(order.stopLoss)) : ""); break;
                case 6: e.Value = (order.stopLoss > 0) ? "X" : "+"; break;
                case 7: e.Value = ((order.takeProfit > 0) ? (slTpPipsBox.Checked ?
                    tpAsPipsString(order) : Utils.PriceAsString(order.takeProfit)) : ""); break;
                case 8: e.Value = (order.takeProfit > 0) ? "X" : "+"; break;
                // P/L applies to market orders only, in pips or money depending on the P/L-in-pips
                // box.
                case 9: e.Value = order.IsMarket ? (pipsPlBox.Checked ? order.PipsStr : order.ProfitStr) : ""; break;
                case 10: e.Value = order.IsMarket ? order.GetCommissionStr() : ""; break;
                // Shows "B/E" only while the order can move to break-even at once and is not
                // already secured there; the click handler repeats this test.
                case 11: e.Value = order.CanInstantlyMoveToBE() && !order.IsSecuredAtBE() ? "B/E" : ""; break;
                // When breakEvenAt is not above breakEvenMoveTo (for example both 0) the link
                // offers "Set"; otherwise it shows "trigger / move-to".
                case 12: e.Value = order.breakEvenAt <= order.breakEvenMoveTo ? "Set" :
                    order.breakEvenAt + " / " + order.breakEvenMoveTo; break;
                // Trailing stop shows "Set" at 0 or below, otherwise "stop / start".
                case 13: e.Value = order.trailingStop <= 0 ? "Set" :
                    order.trailingStop + " / " + order.trailingStart; break;
                // "Mod." appears only when CanModify allows it; an empty cell still receives
                // clicks, and the handler then checks for an open chart.
                case 14: e.Value = order.CanModify() ? "Mod." : ""; break;
                case 15: e.Value = order.IsMarket ? "" :
                    (sim.ocoGroup.ContainsOrder(order) ? "OCO" : "Set"); break;
                case 16: e.Value = order.IsMarket ? "Close part" : ""; break;
                // A null or empty comment shows as the link text "Set".
                case 17: e.Value = (order.comment == null || order.comment == "") ? "Set" : order.comment; break;
            }
        }

        /// <summary>
        /// Prices are integer points, and the difference is signed so that a positive value means
        /// the stop lies on the profit side of entry. Long open 110000 with stop 109800 gives -200
        /// and no plus; short open 110000 with stop 109800 gives +200 and a leading "+". The
        /// initial flag uses initialSL for the closed grid's Initial SL column.
        /// </summary>
        private String slAsPipsString(Order ord, bool initial = false)
        {
            int slDif = (initial ? ord.initialSL : ord.stopLoss) - ord.openPrice;
            int slPts = ord.IsLong ? slDif : -slDif;
            return (slPts > 0 ? "+" : "") + Utils.PointsToPipsString(slPts);
        }

        /// <summary>
        /// Same sign rule as the stop: for a long open at 110000 with target 110300 this gives +300
        /// points, shown with a leading "+".
        /// </summary>
        private String tpAsPipsString(Order ord)
        {
            int tpDif = ord.takeProfit - ord.openPrice;
            int tpPts = ord.IsLong ? tpDif : -tpDif;
            return (tpPts > 0 ? "+" : "") + Utils.PointsToPipsString(tpPts);
        }

        private void pipsPlBox_CheckedChanged(object sender, EventArgs e)
        {
            // The header is renamed to match the unit, and column 9 re-reads its values.
            openOrdersGrid.Columns[9].HeaderText = pipsPlBox.Checked ? "Pips" : "P/L";
            openOrdersGrid.InvalidateColumn(9);
        }

        private void slTpPipsBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the SL and TP text columns depend on this box.
            openOrdersGrid.InvalidateColumn(5);
            openOrdersGrid.InvalidateColumn(7);
        }

        private void historyGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            int nOperations = sim.operations.Count;
            // Rows outside the operations list return without a value.
            if (row >= nOperations || row < 0) return;
            Operation operation = sim.operations[row];

            switch (col)
            {
                // The first column is a 1-based running number, not the ticket.
                case 0: e.Value = (row + 1).ToString(); break;
                case 1: e.Value = operation.ShortOpTypeStr; break;
                case 2: e.Value = operation.ticket.ToString(); break;
                case 3: e.Value = operation.TimeStr; break;
                case 4: e.Value = operation.LotsStr; break;
                case 5: e.Value = operation.PriceStr; break;
                case 6: e.Value = operation.stopLoss > 0 ? Utils.PriceAsString(operation.stopLoss) : ""; break;
                case 7: e.Value = operation.takeProfit > 0 ? Utils.PriceAsString(operation.takeProfit) : ""; break;
                // P/L, pips, commission and balance fill only for operations that close a market
                // order and stay blank for all others.
                case 8: e.Value = Operation.IsClosingMarketOrderOperation(operation.opType) ? operation.ProfitStr : ""; break;
                case 9: e.Value = Operation.IsClosingMarketOrderOperation(operation.opType) ? operation.PipsStr : ""; break;
                case 10: e.Value = Operation.IsClosingMarketOrderOperation(operation.opType) ? operation.CommissionStr : ""; break;
                case 11: e.Value = Operation.IsClosingMarketOrderOperation(operation.opType) ? Utils.MoneyToStr(operation.balance) : ""; break;
                case 12: e.Value = operation.OperationTypeStr; break;
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // UpdateAll refreshes only the visible tab, so switching forces a full rebuild of the
            // tab just shown.
            UpdateAll(true, true);
        }

        private void statsDataGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;

            // Column 0 reads its label straight from firstStatsColumn; column 2 reads
            // thirdStatsColumn further down, with a bounds check.
            if (col == 0)
            {
                e.Value = firstStatsColumn[row];
                return;
            }
            if (col == 1)
            {
                Account account = sim.account;
                Statistics stats = sim.statistics;
                switch (row)
                {
                    case 0: e.Value = ""; break;
                    // Money values use the global culture and two decimals; balance and equity are
                    // shown relative to the initial balance.
                    case 1: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                        "{0:0.00}", account.balance - account.initialBalance); break;
                    case 2: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                        "{0:0.00}", account.profit); break;
                    case 3: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                        "{0:0.00}", account.equity - account.initialBalance); break;
                    case 4: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00} ({1:0.00}%)", stats.absoluteDrawdown, stats.absoluteDrawdownPercent); break;
                    case 5: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00} ({1:0.00}%)", stats.maxMoneyDrawdown, stats.maxMoneyDrawdownPercent); break;
                    // Relative drawdown puts the percentage first and the money amount in
                    // brackets, the reverse of the two rows above.
                    case 6: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}% ({1:0.00})", stats.maxRelativeDrawdown, stats.maxRelativeDrawdownMoney); break;
                    case 7: e.Value = Utils.PointsToPipsString(stats.maxSpread); break;
                    // A minimum spread still at Int32.MaxValue means none was recorded and is
                    // shown as "0".
                    case 8: e.Value = stats.minSpread == Int32.MaxValue ? "0" : Utils.PointsToPipsString(stats.minSpread); break;
                    case 9: e.Value = Utils.PointsToPipsString(stats.avgSpread); break;
                    case 10: e.Value = stats.ticks.ToString(); break;
                    case 11: e.Value = ""; break;
                    case 12: e.Value = ""; break;
                    case 13: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.grossProfit); break;
                    case 14: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.grossLoss); break;
                    case 15: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.expectedPayoff); break;
                    case 16: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.profitFactor); break;
                    case 17: e.Value = stats.nClosedTrades.ToString(); break;
                    case 18: e.Value = stats.profitTrades.ToString(); break;
                    case 19: e.Value = stats.lossTrades.ToString(); break;
                    case 20: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.largestProfitTrade); break;
                    case 21: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.largestLossTrade); break;
                    case 22: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.avgProfitTrade); break;
                    case 23: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.avgLossTrade); break;
                    case 24: e.Value = stats.longTrades.ToString(); break;
                    case 25: e.Value = stats.shortTrades.ToString(); break;
                    case 26: e.Value = stats.longTradesWon.ToString(); break;
                    case 27: e.Value = stats.shortTradesWon.ToString(); break;
                    case 28: e.Value = stats.maxConsecutiveNumberOfWins.ToString(); break;
                    case 29: e.Value = stats.maxConsecutiveNumberOfLosses.ToString(); break;
                    case 30: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.maxConsecutiveProfit); break;
                    case 31: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", stats.maxConsecutiveLoss); break;
                    // Paid commissions are shown with their sign flipped.
                    case 32: e.Value = string.Format(Simulation.Instance.globalSettings.cultureInfo,
                            "{0:0.00}", -account.paidCommissions); break;
                    default: e.Value = ""; break;
                }
                return;
            }
            e.Value = (row < thirdStatsColumn.Length) ? thirdStatsColumn[row] : "";
        }

        private void TradeListWindow_VisibleChanged(object sender, EventArgs e)
        {
            // Showing the form forces a full refresh of the selected tab, since it may be stale
            // from its hidden time.
            if (this.Visible)
            {
                UpdateAll(true, true);
            }
        }

        private void closeAllBtn_Click(object sender, EventArgs e)
        {
            // Bulk actions follow the same user-action gate as cell clicks, and the main window
            // then runs its own refresh.
            if (mainWindow.UserActionsAllowed())
            {
                sim.CloseAllMarketOrders(OperationType.CLOSE_MARKET);
                mainWindow.UpdateAll(false);
            }
        }

        private void delAllBtn_Click(object sender, EventArgs e)
        {
            if (mainWindow.UserActionsAllowed())
            {
                sim.DeleteAllPendingOrders(OperationType.DEL_PENDING);
                mainWindow.UpdateAll(false);
            }
        }

        private void closeWinnersBtn_Click(object sender, EventArgs e)
        {
            if (mainWindow.UserActionsAllowed())
            {
                sim.CloseWinners();
                mainWindow.UpdateAll(false);
            }
        }

        private void closeLosersBtn_Click(object sender, EventArgs e)
        {
            if (mainWindow.UserActionsAllowed())
            {
                sim.CloseLosers();
                mainWindow.UpdateAll(false);
            }
        }

        private void statsDataGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Selection is cleared at once, so rows never stay highlighted; link clicks still
            // reach the content click handlers.
            statsDataGrid.ClearSelection();
        }

        private void historyGrid_SelectionChanged(object sender, EventArgs e)
        {
            historyGrid.ClearSelection();
        }

        private void openOrdersGrid_SelectionChanged(object sender, EventArgs e)
        {
            openOrdersGrid.ClearSelection();
        }

        private void marketBox_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding or showing a block changes the row count and row mapping, so a full rebuild
            // is needed.
            UpdateOpenOrdersGrid(true);
        }

        private void pendingBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateOpenOrdersGrid(true);
        }

        private void tradesOnChartBox_CheckedChanged(object sender, EventArgs e)
        {
            // The main window applies the new visibility to its charts.
            mainWindow.SetHistoricalTradesVisibility(tradesOnChartBox.Checked);
        }

        private void closedTradesGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            int nClosedOrders = sortedClosedOrders.Count;
            // Values come from the sorted copy, so row numbers follow the current sort.
            if (row >= nClosedOrders || row < 0) return;
            Order order = sortedClosedOrders[row];

            switch (col)
            {
                case 0: e.Value = order.ticket.ToString(); break;
                case 1: e.Value = order.TypeStr; break;
                case 2: e.Value = order.LotsStr; break;
                case 3: e.Value = order.OpenTimeStr; break;
                case 4: e.Value = order.OpenPriceStr; break;
                case 5: e.Value = order.stopLoss > 0 ? (slTpInPipsClsd.Checked ? slAsPipsString(order) :
                    Utils.PriceAsString(order.stopLoss)) : ""; break;
                // Initial SL uses the same signed-pips rule as the current stop via slAsPipsString
                // with initial set.
                case 6: e.Value = order.initialSL > 0 ? (slTpInPipsClsd.Checked ? slAsPipsString(order, true) :
                    Utils.PriceAsString(order.initialSL)) : ""; break;
                case 7: e.Value = order.takeProfit > 0 ? (slTpInPipsClsd.Checked ? tpAsPipsString(order) :
                    Utils.PriceAsString(order.takeProfit)) : ""; break;
                case 8: e.Value = order.CloseTimeStr; break;
                case 9: e.Value = order.ClosePriceStr; break;
                case 10: e.Value = order.ProfitStr; break;
                case 11: e.Value = order.PipsStr; break;
                case 12: e.Value = order.GetCommissionStr(); break;
                // Drawdown shows pips or money according to drawdownInPipsBox, which
                // OrderComparison also reads so the sort matches the text.
                case 13: e.Value = drawdownInPipsBox.Checked ? order.DrawdownPipsStr : order.DrawdownStr; break;
                case 14: e.Value = order.DurationAsString(); break;
                case 15: e.Value = (order.comment == null || order.comment == "") ? "Set" : order.comment; break;
            }
        }

        private void closedTradesGrid_SelectionChanged(object sender, EventArgs e)
        {
            this.closedTradesGrid.ClearSelection();
        }

        private void tradesOnChartBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Wired in InitializeComponent to drawdownInPipsBox; it repaints drawdown column 13.
            this.closedTradesGrid.InvalidateColumn(13);
        }

        public void SetShowHistoricalTradesBoxes(bool visible)
        {
            // When the requested state differs, setting Checked raises
            // tradesOnChartBox_CheckedChanged, which passes the state back to the main window.
            if (visible != tradesOnChartBox.Checked)
                tradesOnChartBox.Checked = visible;
        }

        private void closedTradesGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int col = e.ColumnIndex;
            // Choosing a new column clears the old header's arrow and starts ascending; clicking
            // the same column again flips the direction.
            if (col != sortedColumn)
            {
                if (sortedColumn >= 0)
                    closedTradesGrid.Columns[sortedColumn].HeaderCell.SortGlyphDirection = SortOrder.None;
                sortedColumn = col;
                sortedAscending = true;
            }
            else
                sortedAscending = !sortedAscending;

            // Sorting happens in place on the copy the grid reads, so a repaint is enough to show
            // the new order.
            sortedClosedOrders.Sort(OrderComparison);
            closedTradesGrid.Columns[sortedColumn].HeaderCell.SortGlyphDirection = sortedAscending ? 
                    SortOrder.Ascending : SortOrder.Descending;
            closedTradesGrid.Invalidate();
        }

        private int OrderComparison(Order o1, Order o2)
        {
            // ret multiplies each comparison by -1 for descending.
            int ret = sortedAscending ? 1 : -1;
            switch (sortedColumn)
            {
                case 0: return ret * o1.ticket.CompareTo(o2.ticket);
                case 1: return ret * o1.type.CompareTo(o2.type);
                case 2: return ret * o1.lots.CompareTo(o2.lots);
                case 3: return ret * o1.openTime.CompareTo(o2.openTime);
                case 4: return ret * o1.openPrice.CompareTo(o2.openPrice);
                case 5: return ret * o1.stopLoss.CompareTo(o2.stopLoss);
                case 6: return ret * o1.initialSL.CompareTo(o2.initialSL);
                case 7: return ret * o1.takeProfit.CompareTo(o2.takeProfit);
                case 8: return ret * o1.closeTime.CompareTo(o2.closeTime);
                case 9: return ret * o1.closePrice.CompareTo(o2.closePrice);
                case 10: return ret * o1.GetProfit().CompareTo(o2.GetProfit());
                case 11: return ret * o1.GetPointProfit().CompareTo(o2.GetPointProfit());
                case 12: return ret * o1.GetCommission().CompareTo(o2.GetCommission());
                // Drawdown sorts by points or by money, following the same box that picks the
                // shown text.
                case 13: return ret * ((!drawdownInPipsBox.Checked) ? 
                    o1.GetDrawdown().CompareTo(o2.GetDrawdown()) : o1.GetPointDrawdown().CompareTo(o2.GetPointDrawdown()));
                case 14: return ret * o1.Duration.CompareTo(o2.Duration);
                // string.Compare puts null comments before non-null ones.
                case 15: return ret * string.Compare(o1.comment, o2.comment);
                // With no sort column chosen, trades order by close time, ascending, whatever
                // sortedAscending holds.
                default: return o1.closeTime.CompareTo(o2.closeTime);
            }
        }

        private void exportHistoryBtn_Click(object sender, EventArgs e)
        {
            // The run is paused before the save dialog and resumed at the end whether the export
            // succeeds, fails or is cancelled.
            mainWindow.PauseBySystem();
            exportExcelDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            exportExcelDialog.FileName = "History.xlsx";
            DialogResult res = exportExcelDialog.ShowDialog(this);

            try
            {
                if (res == DialogResult.OK)
                {
                    // Any existing file is deleted first, and the package is then saved as a new
                    // file at that path.
                    FileInfo fi = new FileInfo(exportExcelDialog.FileName);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                    using (ExcelPackage xlPackage = new ExcelPackage())
                    {
                        String workSheetName = "History";
                        var worksheet = xlPackage.Workbook.Worksheets.Add(workSheetName);
                        worksheet.Name = workSheetName;

                        // Pip decimals come from the digit count of pipSizePts minus one: 10 gives
                        // 1 decimal ("0.0") and 1 gives none ("0"). Price decimals follow
                        // sim.settings.digits, so 5 gives "0.00000".
                        int priceDigitsAfterComma = sim.settings.pipSizePts.ToString().Length - 1;
                        int pointDigitsAfterComma = sim.settings.digits;
                        string pipsFormat = "0";
                        string pointsFormat = "0";
                        string floatFormat = "0.00";
                        if (priceDigitsAfterComma > 0)
                            pipsFormat += "." + new string('0', priceDigitsAfterComma);
                        if (pointDigitsAfterComma > 0)
                            pointsFormat += "." + new string('0', pointDigitsAfterComma);

                        // headers
                        for (int i = 0; i < historyGrid.Columns.Count; i++)
                        {
                            // Header row 1 copies the grid's header texts, so the data columns
                            // written below must keep the grid's column order.
                            ExcelRange cell = worksheet.Cells[1, i + 1];
                            cell.Value = historyGrid.Columns[i].HeaderText;
                            var fill = cell.Style.Fill;
                            fill.PatternType = ExcelFillStyle.Solid;
                            fill.BackgroundColor.SetColor(Color.LightGray);
                            cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        }

                        // data
                        for (int i = 0; i < sim.operations.Count; i++)
                        {
                            Operation op = sim.operations[i];
                            // Data starts at worksheet row 2, and cells get numbers and DateTimes
                            // rather than the grid's strings so Excel can calculate with them.
                            worksheet.Cells[i + 2, 1].Value = i + 1;
                            worksheet.Cells[i + 2, 2].Value = op.ShortOpTypeStr;
                            worksheet.Cells[i + 2, 3].Value = op.ticket;
                            worksheet.Cells[i + 2, 4].Value = op.TimeAsDateTime;
                            worksheet.Cells[i + 2, 4].Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            // Lots go out as decimal hundredths, so a stored 150 becomes 1.50.
                            worksheet.Cells[i + 2, 5].Value = ((decimal)op.lots) * 0.01M;
                            worksheet.Cells[i + 2, 6].Value = Utils.PriceAsDouble(op.price);
                            if (op.stopLoss > 0)
                                worksheet.Cells[i + 2, 7].Value = Utils.PriceAsDouble(op.stopLoss);
                            if (op.takeProfit > 0)
                                worksheet.Cells[i + 2, 8].Value = Utils.PriceAsDouble(op.takeProfit);
                            // Money, pips, commission and balance are written only for operations
                            // that close a market order; other rows leave those cells empty.
                            if (Operation.IsClosingMarketOrderOperation(op.opType))
                            {
                                worksheet.Cells[i + 2, 9].Value = op.profit;
                                worksheet.Cells[i + 2, 10].Value = Utils.PointsToPips(op.pointProfit);
                                worksheet.Cells[i + 2, 11].Value = -op.commission;
                                worksheet.Cells[i + 2, 12].Value = op.balance;
                            }
                            worksheet.Cells[i + 2, 13].Value = op.OperationTypeStr;
                        }

                        // Column formats are set after the data, by column number; size and money
                        // use two decimals and prices use the point format.
                        worksheet.Column(5).Style.Numberformat.Format = floatFormat;
                        worksheet.Column(6).Style.Numberformat.Format = pointsFormat;
                        worksheet.Column(7).Style.Numberformat.Format = pointsFormat;
                        worksheet.Column(8).Style.Numberformat.Format = pointsFormat;
                        worksheet.Column(9).Style.Numberformat.Format = floatFormat;
                        worksheet.Column(10).Style.Numberformat.Format = pipsFormat;
                        worksheet.Column(11).Style.Numberformat.Format = floatFormat;
                        worksheet.Column(12).Style.Numberformat.Format = floatFormat;

                        for (int i = 0; i < historyGrid.Columns.Count; i++)
                        {
                            worksheet.Column(i + 1).AutoFit();
                        }

                        xlPackage.SaveAs(fi);
                    }
                    // The success message appears only after a save on OK; Cancel shows nothing.
                    MessageBox.Show("History exported.");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged in full and reported briefly, and execution then falls
                // through to ResumeBySystem.
                Utils.AddLog(ex.ToString());
                MessageBox.Show("Could not export to Excel file! \n\n" + ex.Message);
            }

            mainWindow.ResumeBySystem();
        }

        private void exportTradesBtn_Click(object sender, EventArgs e)
        {
            // Same flow as the history export, but rows come from sortedClosedOrders, so the sheet
            // follows the grid's current sort.
            mainWindow.PauseBySystem();
            exportExcelDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            exportExcelDialog.FileName = "Trades.xlsx";
            DialogResult res = exportExcelDialog.ShowDialog(this);

            try
            {
                if (res == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(exportExcelDialog.FileName);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                    using (ExcelPackage xlPackage = new ExcelPackage())
                    {
                        String workSheetName = "Trades";
                        var worksheet = xlPackage.Workbook.Worksheets.Add(workSheetName);
                        worksheet.Name = workSheetName;

                        int priceDigitsAfterComma = sim.settings.pipSizePts.ToString().Length - 1;
                        int pointDigitsAfterComma = sim.settings.digits;
                        string pipsFormat = "0";
                        string pointsFormat = "0";
                        string floatFormat = "0.00";
                        if (priceDigitsAfterComma > 0)
                            pipsFormat += "." + new string('0', priceDigitsAfterComma);
                        if (pointDigitsAfterComma > 0)
                            pointsFormat += "." + new string('0', pointDigitsAfterComma);

                        // headers
                        for (int i = 0; i < closedTradesGrid.Columns.Count; i++)
                        {
                            ExcelRange cell = worksheet.Cells[1, i + 1];
                            cell.Value = closedTradesGrid.Columns[i].HeaderText;
                            var fill = cell.Style.Fill;
                            fill.PatternType = ExcelFillStyle.Solid;
                            fill.BackgroundColor.SetColor(Color.LightGray);
                            cell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                        }

                        // data
                        for (int i = 0; i < sortedClosedOrders.Count; i++)
                        {
                            Order op = sortedClosedOrders[i];
                            worksheet.Cells[i + 2, 1].Value = op.ticket;
                            worksheet.Cells[i + 2, 2].Value = op.TypeStr;
                            worksheet.Cells[i + 2, 3].Value = ((decimal)op.lots) * 0.01M;
                            worksheet.Cells[i + 2, 4].Value = Utils.FromUnixTime(op.openTime);
                            worksheet.Cells[i + 2, 4].Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            worksheet.Cells[i + 2, 5].Value = Utils.PriceAsDouble(op.openPrice);
                            if (op.stopLoss > 0)
                            {
                                // In pips mode the distance from open is taken as an absolute
                                // value, so the sheet shows unsigned distances while the grid
                                // shows signed ones.
                                if (slTpInPipsClsd.Checked)
                                    worksheet.Cells[i + 2, 6].Value = Utils.PointsToPips(Math.Abs(op.openPrice - op.stopLoss));
                                else
                                    worksheet.Cells[i + 2, 6].Value = Utils.PriceAsDouble(op.stopLoss);
                            }
                            if (op.initialSL > 0)
                            {
                                if (slTpInPipsClsd.Checked)
                                    worksheet.Cells[i + 2, 7].Value = Utils.PointsToPips(Math.Abs(op.openPrice - op.initialSL));
                                else
                                    worksheet.Cells[i + 2, 7].Value = Utils.PriceAsDouble(op.initialSL);
                            }
                            if (op.takeProfit > 0)
                            {
                                if (slTpInPipsClsd.Checked)
                                    worksheet.Cells[i + 2, 8].Value = Utils.PointsToPips(Math.Abs(op.openPrice - op.takeProfit));
                                else
                                    worksheet.Cells[i + 2, 8].Value = Utils.PriceAsDouble(op.takeProfit);
                            }
                            worksheet.Cells[i + 2, 9].Value = Utils.FromUnixTime(op.closeTime);
                            worksheet.Cells[i + 2, 9].Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            worksheet.Cells[i + 2, 10].Value = Utils.PriceAsDouble(op.closePrice);
                            worksheet.Cells[i + 2, 11].Value = op.GetProfit();
                            worksheet.Cells[i + 2, 12].Value = Utils.PointsToPips(op.GetPointProfit());
                            worksheet.Cells[i + 2, 13].Value = -op.GetCommission();
                            // Drawdown is written as the same display string the grid shows, in
                            // pips or money according to the box.
                            if (drawdownInPipsBox.Checked)
                                worksheet.Cells[i + 2, 14].Value = op.DrawdownPipsStr;
                            else
                                worksheet.Cells[i + 2, 14].Value = op.DrawdownStr;
                            worksheet.Cells[i + 2, 15].Value = op.DurationAsString();
                            worksheet.Cells[i + 2, 16].Value = op.comment;
                        }
                        worksheet.Column(3).Style.Numberformat.Format = floatFormat;
                        worksheet.Column(5).Style.Numberformat.Format = pointsFormat;
                        // SL, initial SL and TP columns take the pip or price format to match what
                        // was written above.
                        if (slTpInPipsClsd.Checked)
                        {
                            worksheet.Column(6).Style.Numberformat.Format = pipsFormat;
                            worksheet.Column(7).Style.Numberformat.Format = pipsFormat;
                            worksheet.Column(8).Style.Numberformat.Format = pipsFormat;
                        }
                        else
                        {
                            worksheet.Column(6).Style.Numberformat.Format = pointsFormat;
                            worksheet.Column(7).Style.Numberformat.Format = pointsFormat;
                            worksheet.Column(8).Style.Numberformat.Format = pointsFormat;
                        }
                        worksheet.Column(10).Style.Numberformat.Format = pointsFormat;
                        worksheet.Column(11).Style.Numberformat.Format = floatFormat;
                        worksheet.Column(12).Style.Numberformat.Format = pipsFormat;
                        worksheet.Column(13).Style.Numberformat.Format = floatFormat;
                        if (drawdownInPipsBox.Checked)
                            worksheet.Column(14).Style.Numberformat.Format = pipsFormat;
                        else
                            worksheet.Column(14).Style.Numberformat.Format = floatFormat;

                        for (int i = 0; i < closedTradesGrid.Columns.Count; i++)
                        {
                            worksheet.Column(i + 1).AutoFit();
                        }

                        xlPackage.SaveAs(fi);
                    }
                    MessageBox.Show("Closed trades exported.");
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog(ex.ToString());
                MessageBox.Show("Could not export to Excel file! \n\n" + ex.Message);
            }

            mainWindow.ResumeBySystem();
        }

        private void slTpInPipsClsd_CheckedChanged(object sender, EventArgs e)
        {
            // The stop, initial stop and take profit columns depend on this box.
            closedTradesGrid.InvalidateColumn(5);
            closedTradesGrid.InvalidateColumn(6);
            closedTradesGrid.InvalidateColumn(7);
        }

        /// <summary>
        /// Renders the graph to a file at a requested form size, whatever the form's current state.
        /// It temporarily shows the form, restores it to normal, selects the graph tab and resizes;
        /// w and h come back as the chart's actual pixel size.
        /// </summary>
        public void SaveGraphToFile(string file, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat format, ref int w, ref int h)
        {
            bool before = this.Visible; // to TRUE
            FormWindowState beforeState = this.WindowState; // to Normal
            TabPage beforeTab = this.tabControl.SelectedTab; // to graph tab
            int oldW = this.Width;
            int oldH = this.Height;
            try
            {
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
                // The size is read again after leaving minimised or maximised state, so the
                // restore puts back the normal-state size.
                oldW = this.Width;
                oldH = this.Height;
                this.tabControl.SelectedTab = this.graphTab;
                this.Width = w;
                this.Height = h;
                // A forced graph rebuild followed by Invalidate and Update paints the chart
                // synchronously before SaveImage captures it.
                UpdateGraph(true);
                this.Invalidate();
                this.Update();
                chart.SaveImage(file, format);
                // The returned size is the chart's own, which the tab strip and form borders make
                // smaller than the requested form size.
                w = chart.Width;
                h = chart.Height;
            }
            finally
            {
                // Restoring runs in the finally block, so visibility, window state, tab and size
                // come back even if saving throws.
                this.Visible = before;
                this.WindowState = beforeState;
                this.tabControl.SelectedTab = beforeTab;
                this.Width = oldW;
                this.Height = oldH;
                this.Invalidate();
                this.Update();
            }
        }

        private void statsExportBtn_Click(object sender, EventArgs e)
        {
            // Same flow as the other exports; worksheet row r corresponds to stats grid row r-1.
            mainWindow.PauseBySystem();
            exportExcelDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            exportExcelDialog.FileName = "Statistics.xlsx";
            DialogResult res = exportExcelDialog.ShowDialog(this);

            try
            {
                if (res == DialogResult.OK)
                {
                    FileInfo fi = new FileInfo(exportExcelDialog.FileName);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                    using (ExcelPackage xlPackage = new ExcelPackage())
                    {
                        String workSheetName = "Statistics";
                        var worksheet = xlPackage.Workbook.Worksheets.Add(workSheetName);
                        worksheet.Name = workSheetName;


                        Account account = Simulation.Instance.account;
                        Statistics stats = Simulation.Instance.statistics;

                        int priceDigitsAfterComma = sim.settings.pipSizePts.ToString().Length - 1;
                        string pipsFormat = "0";
                        string floatFormat = "0.00";
                        string percentFormat = "0.00%";
                        if (priceDigitsAfterComma > 0)
                            pipsFormat += "." + new string('0', priceDigitsAfterComma);

                        // headers
                        for (int i = 1; i <= 4; i++)
                        {
                            // Rows 1 and 13 are the two section headers, matching grid rows 0 and
                            // 12, and are shaded and bolded across columns 1 to 4.
                            ExcelRange cell = worksheet.Cells[1, i];
                            var fill = cell.Style.Fill;
                            fill.PatternType = ExcelFillStyle.Solid;
                            fill.BackgroundColor.SetColor(Color.LightGray);
                            cell.Style.Font.Bold = true;

                            cell = worksheet.Cells[13, i];
                            fill = cell.Style.Fill;
                            fill.PatternType = ExcelFillStyle.Solid;
                            fill.BackgroundColor.SetColor(Color.LightGray);
                            cell.Style.Font.Bold = true;
                        }

                        // first column data
                        for (int i = 0; i < firstStatsColumn.Length; i++)
                        {
                            // Labels go to column 1 and descriptions to column 4; column 3 carries
                            // the secondary percentage or money value of the drawdown rows.
                            worksheet.Cells[i + 1, 1].Value = firstStatsColumn[i];
                        }

                        // description column data
                        for (int i = 0; i < thirdStatsColumn.Length; i++)
                        {
                            worksheet.Cells[i + 1, 4].Value = thirdStatsColumn[i];
                        }

                        // Values go in column 2 as numbers with their own formats, unlike the
                        // grid's preformatted strings.
                        worksheet.Cells[2, 2].Value = account.balance - account.initialBalance;
                        worksheet.Cells[2, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[3, 2].Value = account.profit;
                        worksheet.Cells[3, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[4, 2].Value = account.equity - account.initialBalance;
                        worksheet.Cells[4, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[5, 2].Value = stats.absoluteDrawdown;
                        worksheet.Cells[5, 2].Style.Numberformat.Format = floatFormat;
                        // The "0.00%" format multiplies by 100 on display, so percent values are
                        // scaled by 0.01 first: 12.5 becomes 0.125 and shows as 12.50%.
                        worksheet.Cells[5, 3].Value = stats.absoluteDrawdownPercent * 0.01;
                        worksheet.Cells[5, 3].Style.Numberformat.Format = percentFormat;
                        worksheet.Cells[6, 2].Value = stats.maxMoneyDrawdown;
                        worksheet.Cells[6, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[6, 3].Value = stats.maxMoneyDrawdownPercent * 0.01;
                        worksheet.Cells[6, 3].Style.Numberformat.Format = percentFormat;
                        // Relative drawdown keeps the grid's order here too: percentage in column
                        // 2 and money in column 3.
                        worksheet.Cells[7, 2].Value = stats.maxRelativeDrawdown * 0.01;
                        worksheet.Cells[7, 2].Style.Numberformat.Format = percentFormat;
                        worksheet.Cells[7, 3].Value = stats.maxRelativeDrawdownMoney;
                        worksheet.Cells[7, 3].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[8, 2].Value = Utils.PointsToPips(stats.maxSpread);
                        worksheet.Cells[8, 2].Style.Numberformat.Format = pipsFormat;
                        // The unset minimum spread sentinel is written as 0, matching the grid.
                        worksheet.Cells[9, 2].Value = Utils.PointsToPips(stats.minSpread == Int32.MaxValue ? 0 : stats.minSpread);
                        worksheet.Cells[9, 2].Style.Numberformat.Format = pipsFormat;
                        worksheet.Cells[10, 2].Value = Utils.PointsToPips(stats.avgSpread);
                        worksheet.Cells[10, 2].Style.Numberformat.Format = pipsFormat;
                        // The tick count has no number format.
                        worksheet.Cells[11, 2].Value = stats.ticks;

                        worksheet.Cells[14, 2].Value = stats.grossProfit;
                        worksheet.Cells[14, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[15, 2].Value = stats.grossLoss;
                        worksheet.Cells[15, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[16, 2].Value = stats.expectedPayoff;
                        worksheet.Cells[16, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[17, 2].Value = stats.profitFactor;
                        worksheet.Cells[17, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[18, 2].Value = stats.nClosedTrades;
                        worksheet.Cells[19, 2].Value = stats.profitTrades;
                        worksheet.Cells[20, 2].Value = stats.lossTrades;
                        worksheet.Cells[21, 2].Value = stats.largestProfitTrade;
                        worksheet.Cells[21, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[22, 2].Value = stats.largestLossTrade;
                        worksheet.Cells[22, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[23, 2].Value = stats.avgProfitTrade;
                        worksheet.Cells[23, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[24, 2].Value = stats.avgLossTrade;
                        worksheet.Cells[24, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[25, 2].Value = stats.longTrades;
                        worksheet.Cells[26, 2].Value = stats.shortTrades;
                        worksheet.Cells[27, 2].Value = stats.longTradesWon;
                        worksheet.Cells[28, 2].Value = stats.shortTradesWon;
                        worksheet.Cells[29, 2].Value = stats.maxConsecutiveNumberOfWins;
                        worksheet.Cells[30, 2].Value = stats.maxConsecutiveNumberOfLosses;
                        worksheet.Cells[31, 2].Value = stats.maxConsecutiveProfit;
                        worksheet.Cells[31, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[32, 2].Value = stats.maxConsecutiveLoss;
                        worksheet.Cells[32, 2].Style.Numberformat.Format = floatFormat;
                        worksheet.Cells[33, 2].Value = -account.paidCommissions;
                        worksheet.Cells[33, 2].Style.Numberformat.Format = floatFormat;

                        // Only the four used columns are auto-fitted.
                        for (int i = 0; i < 4; i++)
                        {
                            worksheet.Column(i + 1).AutoFit();
                        }

                        xlPackage.SaveAs(fi);
                    }
                    MessageBox.Show("Statistics exported.");
                }
            }
            catch (Exception ex)
            {
                Utils.AddLog(ex.ToString());
                MessageBox.Show("Could not export to Excel file! \n\n" + ex.Message);
            }

            mainWindow.ResumeBySystem();
        }

        private void TradeListWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so key presses reach this handler before
            // the focused control and go on to the main window's key handling.
            if (mainWindow != null)
                mainWindow.HandleKeyDown(e);
        }

        private void closedTradesGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the closed trades grid follow the same gating and link-cell checks as the
            // open orders grid.
            if (!mainWindow.UserActionsAllowed()) return;

            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0 || row >= closedTradesGrid.RowCount) return;
            if (!(closedTradesGrid.Rows[row].Cells[col] is DataGridViewLinkCell)) return;

            // The ticket from column 0 is looked up among closed market orders only.
            String ticketStr = closedTradesGrid.Rows[row].Cells[0].Value.ToString();
            if (ticketStr.Length == 0) return;
            Order order = sim.FindClosedMarketOrder(Convert.ToInt32(ticketStr));
            if (order == null) return;

            try
            {
                // Only the comment column has an action on closed trades.
                if (col == 15) // add/modify comment
                {
                    mainWindow.PauseBySystem();
                    new CommentWindow(order).ShowDialog(this);
                    UpdateAll(true);
                    mainWindow.ResumeBySystem();
                }
            }
            catch (Exception ex) { mainWindow.ShowPausedMessage(ex.Message, ""); }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container when it exists, then defers to the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The tab order is open orders, history, closed trades, statistics,
        /// graph. The four grids are read-only virtual grids whose column order sets the indexes
        /// used throughout this class. The closed-trades columns use programmatic sorting so header
        /// clicks reach closedTradesGrid_ColumnHeaderMouseClick. The chart stacks two areas,
        /// balance and equity on the top 75 percent and trade size on the bottom 25 percent,
        /// aligned on X.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.exportExcelDialog = new SaveFileDialog();
            this.tabControl = new TabControl();
            this.openOrdersTab = new TabPage();
            this.panel2 = new Panel();
            this.openOrdersGrid = new DataGridView();
            this.closeBtn = new DataGridViewLinkColumn();
            this.ticket = new DataGridViewTextBoxColumn();
            this.type = new DataGridViewTextBoxColumn();
            this.lots = new DataGridViewTextBoxColumn();
            this.open = new DataGridViewTextBoxColumn();
            this.sl = new DataGridViewTextBoxColumn();
            this.slBtn = new DataGridViewLinkColumn();
            this.tp = new DataGridViewTextBoxColumn();
            this.tpBtn = new DataGridViewLinkColumn();
            this.pl = new DataGridViewTextBoxColumn();
            this.comm = new DataGridViewTextBoxColumn();
            this.be = new DataGridViewLinkColumn();
            this.autoBE = new DataGridViewLinkColumn();
            this.trailing = new DataGridViewLinkColumn();
            this.mod = new DataGridViewLinkColumn();
            this.oco = new DataGridViewLinkColumn();
            this.close = new DataGridViewLinkColumn();
            this.comment = new DataGridViewLinkColumn();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.slTpPipsBox = new CheckBox();
            this.pendingBox = new CheckBox();
            this.pipsPlBox = new CheckBox();
            this.marketBox = new CheckBox();
            this.closeLosersBtn = new Button();
            this.closeWinnersBtn = new Button();
            this.delAllBtn = new Button();
            this.closeAllBtn = new Button();
            this.operationsTab = new TabPage();
            this.panel5 = new Panel();
            this.historyGrid = new DataGridView();
            this._num = new DataGridViewTextBoxColumn();
            this._type = new DataGridViewTextBoxColumn();
            this._ticket = new DataGridViewTextBoxColumn();
            this._time = new DataGridViewTextBoxColumn();
            this._lots = new DataGridViewTextBoxColumn();
            this._price = new DataGridViewTextBoxColumn();
            this._sl = new DataGridViewTextBoxColumn();
            this._tp = new DataGridViewTextBoxColumn();
            this._pl = new DataGridViewTextBoxColumn();
            this._pips = new DataGridViewTextBoxColumn();
            this._comm = new DataGridViewTextBoxColumn();
            this._balance = new DataGridViewTextBoxColumn();
            this._comment = new DataGridViewTextBoxColumn();
            this.panel4 = new Panel();
            this.exportHistoryBtn = new Button();
            this.tradesOnChartBox = new CheckBox();
            this.closedTradesTab = new TabPage();
            this.closedTradesGrid = new DataGridView();
            this.corder = new DataGridViewTextBoxColumn();
            this.ctype = new DataGridViewTextBoxColumn();
            this.csize = new DataGridViewTextBoxColumn();
            this.copentime = new DataGridViewTextBoxColumn();
            this.copenprice = new DataGridViewTextBoxColumn();
            this.csl = new DataGridViewTextBoxColumn();
            this.cInitialSL = new DataGridViewTextBoxColumn();
            this.ctp = new DataGridViewTextBoxColumn();
            this.cclosetime = new DataGridViewTextBoxColumn();
            this.ccloseprice = new DataGridViewTextBoxColumn();
            this.cpl = new DataGridViewTextBoxColumn();
            this.cpips = new DataGridViewTextBoxColumn();
            this.ccomm = new DataGridViewTextBoxColumn();
            this.cdrawdown = new DataGridViewTextBoxColumn();
            this.cduration = new DataGridViewTextBoxColumn();
            this.ccomment = new DataGridViewLinkColumn();
            this.panel6 = new Panel();
            this.slTpInPipsClsd = new CheckBox();
            this.exportTradesBtn = new Button();
            this.drawdownInPipsBox = new CheckBox();
            this.statsTab = new TabPage();
            this.panel8 = new Panel();
            this.statsDataGrid = new DataGridView();
            this.stat = new DataGridViewTextBoxColumn();
            this.value = new DataGridViewTextBoxColumn();
            this.desc = new DataGridViewTextBoxColumn();
            this.panel7 = new Panel();
            this.statsExportBtn = new Button();
            this.graphTab = new TabPage();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControl.SuspendLayout();
            this.openOrdersTab.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.openOrdersGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.operationsTab.SuspendLayout();
            this.panel5.SuspendLayout();
            ((ISupportInitialize)(this.historyGrid)).BeginInit();
            this.panel4.SuspendLayout();
            this.closedTradesTab.SuspendLayout();
            ((ISupportInitialize)(this.closedTradesGrid)).BeginInit();
            this.panel6.SuspendLayout();
            this.statsTab.SuspendLayout();
            this.panel8.SuspendLayout();
            ((ISupportInitialize)(this.statsDataGrid)).BeginInit();
            this.panel7.SuspendLayout();
            this.graphTab.SuspendLayout();
            ((ISupportInitialize)(this.chart)).BeginInit();
            this.SuspendLayout();
            // 
            // exportExcelDialog
            // 
            this.exportExcelDialog.DefaultExt = "xlsx";
            this.exportExcelDialog.FileName = "History.xlsx";
            this.exportExcelDialog.Filter = "Excel files|*.xlsx";
            this.exportExcelDialog.Title = "Export to Excel";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.openOrdersTab);
            this.tabControl.Controls.Add(this.operationsTab);
            this.tabControl.Controls.Add(this.closedTradesTab);
            this.tabControl.Controls.Add(this.statsTab);
            this.tabControl.Controls.Add(this.graphTab);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Margin = new Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(916, 315);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // openOrdersTab
            // 
            this.openOrdersTab.Controls.Add(this.panel2);
            this.openOrdersTab.Controls.Add(this.panel1);
            this.openOrdersTab.Location = new Point(4, 22);
            this.openOrdersTab.Margin = new Padding(3, 4, 3, 4);
            this.openOrdersTab.Name = "openOrdersTab";
            this.openOrdersTab.Padding = new Padding(3, 4, 3, 4);
            this.openOrdersTab.Size = new Size(943, 191);
            this.openOrdersTab.TabIndex = 0;
            this.openOrdersTab.Text = "Market & pending";
            this.openOrdersTab.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.openOrdersGrid);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(3, 4);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(937, 158);
            this.panel2.TabIndex = 2;
            // 
            // openOrdersGrid
            // 
            this.openOrdersGrid.AllowUserToAddRows = false;
            this.openOrdersGrid.AllowUserToDeleteRows = false;
            this.openOrdersGrid.AllowUserToResizeColumns = false;
            this.openOrdersGrid.AllowUserToResizeRows = false;
            this.openOrdersGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.openOrdersGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.closeBtn,
            this.ticket,
            this.type,
            this.lots,
            this.open,
            this.sl,
            this.slBtn,
            this.tp,
            this.tpBtn,
            this.pl,
            this.comm,
            this.be,
            this.autoBE,
            this.trailing,
            this.mod,
            this.oco,
            this.close,
            this.comment});
            this.openOrdersGrid.Dock = DockStyle.Fill;
            this.openOrdersGrid.Location = new Point(0, 0);
            this.openOrdersGrid.Margin = new Padding(0);
            this.openOrdersGrid.MultiSelect = false;
            this.openOrdersGrid.Name = "openOrdersGrid";
            this.openOrdersGrid.ReadOnly = true;
            this.openOrdersGrid.RowHeadersVisible = false;
            this.openOrdersGrid.Size = new Size(937, 158);
            this.openOrdersGrid.TabIndex = 0;
            this.openOrdersGrid.TabStop = false;
            this.openOrdersGrid.VirtualMode = true;
            this.openOrdersGrid.CellContentClick += new DataGridViewCellEventHandler(this.openOrdersGrid_CellContentClick);
            this.openOrdersGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(this.openOrdersGrid_CellValueNeeded);
            this.openOrdersGrid.SelectionChanged += new EventHandler(this.openOrdersGrid_SelectionChanged);
            // 
            // closeBtn
            // 
            this.closeBtn.ActiveLinkColor = Color.Crimson;
            this.closeBtn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.closeBtn.DefaultCellStyle = dataGridViewCellStyle1;
            this.closeBtn.HeaderText = "";
            this.closeBtn.LinkBehavior = LinkBehavior.NeverUnderline;
            this.closeBtn.LinkColor = Color.Crimson;
            this.closeBtn.MinimumWidth = 20;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.ReadOnly = true;
            this.closeBtn.Resizable = DataGridViewTriState.False;
            this.closeBtn.TrackVisitedState = false;
            this.closeBtn.Width = 20;
            // 
            // ticket
            // 
            this.ticket.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ticket.HeaderText = "Order";
            this.ticket.MinimumWidth = 40;
            this.ticket.Name = "ticket";
            this.ticket.ReadOnly = true;
            this.ticket.Resizable = DataGridViewTriState.False;
            this.ticket.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ticket.Width = 40;
            // 
            // type
            // 
            this.type.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.type.HeaderText = "Type";
            this.type.MinimumWidth = 60;
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Resizable = DataGridViewTriState.False;
            this.type.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.type.Width = 60;
            // 
            // lots
            // 
            this.lots.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.lots.HeaderText = "Size";
            this.lots.MinimumWidth = 45;
            this.lots.Name = "lots";
            this.lots.ReadOnly = true;
            this.lots.Resizable = DataGridViewTriState.False;
            this.lots.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.lots.Width = 45;
            // 
            // open
            // 
            this.open.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.open.HeaderText = "Open";
            this.open.MinimumWidth = 65;
            this.open.Name = "open";
            this.open.ReadOnly = true;
            this.open.Resizable = DataGridViewTriState.False;
            this.open.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.open.Width = 65;
            // 
            // sl
            // 
            this.sl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.sl.HeaderText = "Stop Loss";
            this.sl.MinimumWidth = 65;
            this.sl.Name = "sl";
            this.sl.ReadOnly = true;
            this.sl.Resizable = DataGridViewTriState.False;
            this.sl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.sl.Width = 65;
            // 
            // slBtn
            // 
            this.slBtn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.slBtn.DefaultCellStyle = dataGridViewCellStyle2;
            this.slBtn.HeaderText = "+/-";
            this.slBtn.LinkBehavior = LinkBehavior.NeverUnderline;
            this.slBtn.LinkColor = Color.Green;
            this.slBtn.MinimumWidth = 30;
            this.slBtn.Name = "slBtn";
            this.slBtn.ReadOnly = true;
            this.slBtn.Resizable = DataGridViewTriState.False;
            this.slBtn.Text = "";
            this.slBtn.TrackVisitedState = false;
            this.slBtn.Width = 30;
            // 
            // tp
            // 
            this.tp.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.tp.HeaderText = "Take Profit";
            this.tp.MinimumWidth = 65;
            this.tp.Name = "tp";
            this.tp.ReadOnly = true;
            this.tp.Resizable = DataGridViewTriState.False;
            this.tp.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.tp.Width = 65;
            // 
            // tpBtn
            // 
            this.tpBtn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.tpBtn.DefaultCellStyle = dataGridViewCellStyle3;
            this.tpBtn.HeaderText = "+/-";
            this.tpBtn.LinkBehavior = LinkBehavior.NeverUnderline;
            this.tpBtn.LinkColor = Color.Green;
            this.tpBtn.MinimumWidth = 30;
            this.tpBtn.Name = "tpBtn";
            this.tpBtn.ReadOnly = true;
            this.tpBtn.Resizable = DataGridViewTriState.False;
            this.tpBtn.Text = "";
            this.tpBtn.TrackVisitedState = false;
            this.tpBtn.Width = 30;
            // 
            // pl
            // 
            this.pl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.pl.HeaderText = "P/L";
            this.pl.MinimumWidth = 60;
            this.pl.Name = "pl";
            this.pl.ReadOnly = true;
            this.pl.Resizable = DataGridViewTriState.False;
            this.pl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.pl.Width = 60;
            // 
            // comm
            // 
            this.comm.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.comm.HeaderText = "Commission";
            this.comm.MinimumWidth = 60;
            this.comm.Name = "comm";
            this.comm.ReadOnly = true;
            this.comm.Resizable = DataGridViewTriState.False;
            this.comm.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.comm.Width = 68;
            // 
            // be
            // 
            this.be.ActiveLinkColor = Color.Blue;
            this.be.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.be.DefaultCellStyle = dataGridViewCellStyle4;
            this.be.HeaderText = "B/E";
            this.be.LinkBehavior = LinkBehavior.NeverUnderline;
            this.be.LinkColor = Color.Blue;
            this.be.MinimumWidth = 30;
            this.be.Name = "be";
            this.be.ReadOnly = true;
            this.be.Resizable = DataGridViewTriState.False;
            this.be.TrackVisitedState = false;
            this.be.Width = 32;
            // 
            // autoBE
            // 
            this.autoBE.ActiveLinkColor = Color.Blue;
            this.autoBE.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.autoBE.DefaultCellStyle = dataGridViewCellStyle5;
            this.autoBE.HeaderText = "Auto B/E";
            this.autoBE.LinkBehavior = LinkBehavior.NeverUnderline;
            this.autoBE.LinkColor = Color.Blue;
            this.autoBE.MinimumWidth = 70;
            this.autoBE.Name = "autoBE";
            this.autoBE.ReadOnly = true;
            this.autoBE.Resizable = DataGridViewTriState.False;
            this.autoBE.TrackVisitedState = false;
            this.autoBE.Width = 70;
            // 
            // trailing
            // 
            this.trailing.ActiveLinkColor = Color.Blue;
            this.trailing.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.trailing.DefaultCellStyle = dataGridViewCellStyle6;
            this.trailing.HeaderText = "Trailing Stop";
            this.trailing.LinkBehavior = LinkBehavior.NeverUnderline;
            this.trailing.LinkColor = Color.Blue;
            this.trailing.MinimumWidth = 85;
            this.trailing.Name = "trailing";
            this.trailing.ReadOnly = true;
            this.trailing.Resizable = DataGridViewTriState.False;
            this.trailing.TrackVisitedState = false;
            this.trailing.Width = 85;
            // 
            // mod
            // 
            this.mod.ActiveLinkColor = Color.Blue;
            this.mod.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.mod.DefaultCellStyle = dataGridViewCellStyle7;
            this.mod.HeaderText = "Modify";
            this.mod.LinkBehavior = LinkBehavior.NeverUnderline;
            this.mod.LinkColor = Color.Blue;
            this.mod.MinimumWidth = 45;
            this.mod.Name = "mod";
            this.mod.ReadOnly = true;
            this.mod.Resizable = DataGridViewTriState.False;
            this.mod.TrackVisitedState = false;
            this.mod.Width = 45;
            // 
            // oco
            // 
            this.oco.ActiveLinkColor = Color.Blue;
            this.oco.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.oco.DefaultCellStyle = dataGridViewCellStyle8;
            this.oco.HeaderText = "OCO";
            this.oco.LinkBehavior = LinkBehavior.NeverUnderline;
            this.oco.LinkColor = Color.Blue;
            this.oco.MinimumWidth = 40;
            this.oco.Name = "oco";
            this.oco.ReadOnly = true;
            this.oco.Resizable = DataGridViewTriState.False;
            this.oco.TrackVisitedState = false;
            this.oco.Width = 40;
            // 
            // close
            // 
            this.close.ActiveLinkColor = Color.Crimson;
            this.close.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.close.DefaultCellStyle = dataGridViewCellStyle9;
            this.close.HeaderText = "Close Part";
            this.close.LinkBehavior = LinkBehavior.NeverUnderline;
            this.close.LinkColor = Color.Crimson;
            this.close.MinimumWidth = 60;
            this.close.Name = "close";
            this.close.ReadOnly = true;
            this.close.Resizable = DataGridViewTriState.False;
            this.close.TrackVisitedState = false;
            this.close.Width = 61;
            // 
            // comment
            // 
            this.comment.ActiveLinkColor = Color.Blue;
            this.comment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.comment.DefaultCellStyle = dataGridViewCellStyle10;
            this.comment.HeaderText = "Comment";
            this.comment.LinkBehavior = LinkBehavior.NeverUnderline;
            this.comment.LinkColor = Color.Blue;
            this.comment.MinimumWidth = 80;
            this.comment.Name = "comment";
            this.comment.ReadOnly = true;
            this.comment.Resizable = DataGridViewTriState.False;
            this.comment.TrackVisitedState = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.closeLosersBtn);
            this.panel1.Controls.Add(this.closeWinnersBtn);
            this.panel1.Controls.Add(this.delAllBtn);
            this.panel1.Controls.Add(this.closeAllBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(3, 162);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(937, 25);
            this.panel1.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panel3.Controls.Add(this.slTpPipsBox);
            this.panel3.Controls.Add(this.pendingBox);
            this.panel3.Controls.Add(this.pipsPlBox);
            this.panel3.Controls.Add(this.marketBox);
            this.panel3.Location = new Point(472, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(467, 22);
            this.panel3.TabIndex = 4;
            // 
            // slTpPipsBox
            // 
            this.slTpPipsBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.slTpPipsBox.AutoSize = true;
            this.slTpPipsBox.Location = new Point(369, 5);
            this.slTpPipsBox.Margin = new Padding(3, 4, 3, 4);
            this.slTpPipsBox.Name = "slTpPipsBox";
            this.slTpPipsBox.Size = new Size(91, 17);
            this.slTpPipsBox.TabIndex = 3;
            this.slTpPipsBox.Text = "SL/TP in pips";
            this.slTpPipsBox.UseVisualStyleBackColor = true;
            this.slTpPipsBox.CheckedChanged += new EventHandler(this.slTpPipsBox_CheckedChanged);
            // 
            // pendingBox
            // 
            this.pendingBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pendingBox.AutoSize = true;
            this.pendingBox.Checked = true;
            this.pendingBox.CheckState = CheckState.Checked;
            this.pendingBox.Location = new Point(127, 5);
            this.pendingBox.Name = "pendingBox";
            this.pendingBox.Size = new Size(97, 17);
            this.pendingBox.TabIndex = 1;
            this.pendingBox.Text = "Pending orders";
            this.pendingBox.UseVisualStyleBackColor = true;
            this.pendingBox.CheckedChanged += new EventHandler(this.pendingBox_CheckedChanged);
            // 
            // pipsPlBox
            // 
            this.pipsPlBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.pipsPlBox.AutoSize = true;
            this.pipsPlBox.Location = new Point(275, 5);
            this.pipsPlBox.Margin = new Padding(3, 4, 3, 4);
            this.pipsPlBox.Name = "pipsPlBox";
            this.pipsPlBox.Size = new Size(77, 17);
            this.pipsPlBox.TabIndex = 2;
            this.pipsPlBox.Text = "P/L in pips";
            this.pipsPlBox.UseVisualStyleBackColor = true;
            this.pipsPlBox.CheckedChanged += new EventHandler(this.pipsPlBox_CheckedChanged);
            // 
            // marketBox
            // 
            this.marketBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.marketBox.AutoSize = true;
            this.marketBox.Checked = true;
            this.marketBox.CheckState = CheckState.Checked;
            this.marketBox.Location = new Point(17, 5);
            this.marketBox.Name = "marketBox";
            this.marketBox.Size = new Size(91, 17);
            this.marketBox.TabIndex = 0;
            this.marketBox.Text = "Market trades";
            this.marketBox.UseVisualStyleBackColor = true;
            this.marketBox.CheckedChanged += new EventHandler(this.marketBox_CheckedChanged);
            // 
            // closeLosersBtn
            // 
            this.closeLosersBtn.ForeColor = Color.Crimson;
            this.closeLosersBtn.Location = new Point(295, 2);
            this.closeLosersBtn.Margin = new Padding(3, 4, 3, 4);
            this.closeLosersBtn.Name = "closeLosersBtn";
            this.closeLosersBtn.Size = new Size(90, 23);
            this.closeLosersBtn.TabIndex = 3;
            this.closeLosersBtn.Text = "Close losers";
            this.closeLosersBtn.UseVisualStyleBackColor = false;
            this.closeLosersBtn.Click += new EventHandler(this.closeLosersBtn_Click);
            // 
            // closeWinnersBtn
            // 
            this.closeWinnersBtn.ForeColor = Color.Crimson;
            this.closeWinnersBtn.Location = new Point(199, 2);
            this.closeWinnersBtn.Margin = new Padding(3, 4, 3, 4);
            this.closeWinnersBtn.Name = "closeWinnersBtn";
            this.closeWinnersBtn.Size = new Size(90, 23);
            this.closeWinnersBtn.TabIndex = 2;
            this.closeWinnersBtn.Text = "Close winners";
            this.closeWinnersBtn.UseVisualStyleBackColor = false;
            this.closeWinnersBtn.Click += new EventHandler(this.closeWinnersBtn_Click);
            // 
            // delAllBtn
            // 
            this.delAllBtn.ForeColor = Color.Crimson;
            this.delAllBtn.Location = new Point(92, 2);
            this.delAllBtn.Margin = new Padding(3, 4, 3, 4);
            this.delAllBtn.Name = "delAllBtn";
            this.delAllBtn.Size = new Size(85, 23);
            this.delAllBtn.TabIndex = 1;
            this.delAllBtn.Text = "Delete All";
            this.delAllBtn.UseVisualStyleBackColor = false;
            this.delAllBtn.Click += new EventHandler(this.delAllBtn_Click);
            // 
            // closeAllBtn
            // 
            this.closeAllBtn.ForeColor = Color.Crimson;
            this.closeAllBtn.Location = new Point(1, 2);
            this.closeAllBtn.Margin = new Padding(3, 4, 3, 4);
            this.closeAllBtn.Name = "closeAllBtn";
            this.closeAllBtn.Size = new Size(85, 23);
            this.closeAllBtn.TabIndex = 0;
            this.closeAllBtn.Text = "Close All";
            this.closeAllBtn.UseVisualStyleBackColor = false;
            this.closeAllBtn.Click += new EventHandler(this.closeAllBtn_Click);
            // 
            // operationsTab
            // 
            this.operationsTab.Controls.Add(this.panel5);
            this.operationsTab.Controls.Add(this.panel4);
            this.operationsTab.Location = new Point(4, 22);
            this.operationsTab.Margin = new Padding(3, 4, 3, 4);
            this.operationsTab.Name = "operationsTab";
            this.operationsTab.Padding = new Padding(3, 4, 3, 4);
            this.operationsTab.Size = new Size(943, 191);
            this.operationsTab.TabIndex = 1;
            this.operationsTab.Text = "History";
            this.operationsTab.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.historyGrid);
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new Point(3, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(937, 158);
            this.panel5.TabIndex = 3;
            // 
            // historyGrid
            // 
            this.historyGrid.AllowUserToAddRows = false;
            this.historyGrid.AllowUserToDeleteRows = false;
            this.historyGrid.AllowUserToResizeColumns = false;
            this.historyGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.BackColor = Color.WhiteSmoke;
            this.historyGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            this.historyGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.historyGrid.Columns.AddRange(new DataGridViewColumn[] {
            this._num,
            this._type,
            this._ticket,
            this._time,
            this._lots,
            this._price,
            this._sl,
            this._tp,
            this._pl,
            this._pips,
            this._comm,
            this._balance,
            this._comment});
            this.historyGrid.Dock = DockStyle.Fill;
            this.historyGrid.Location = new Point(0, 0);
            this.historyGrid.Margin = new Padding(3, 4, 3, 4);
            this.historyGrid.MultiSelect = false;
            this.historyGrid.Name = "historyGrid";
            this.historyGrid.ReadOnly = true;
            this.historyGrid.RowHeadersVisible = false;
            dataGridViewCellStyle12.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = SystemColors.HighlightText;
            this.historyGrid.RowsDefaultCellStyle = dataGridViewCellStyle12;
            this.historyGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.historyGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.historyGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.historyGrid.Size = new Size(937, 158);
            this.historyGrid.TabIndex = 0;
            this.historyGrid.TabStop = false;
            this.historyGrid.VirtualMode = true;
            this.historyGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(this.historyGrid_CellValueNeeded);
            this.historyGrid.SelectionChanged += new EventHandler(this.historyGrid_SelectionChanged);
            // 
            // _num
            // 
            this._num.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._num.HeaderText = "#";
            this._num.MinimumWidth = 50;
            this._num.Name = "_num";
            this._num.ReadOnly = true;
            this._num.Resizable = DataGridViewTriState.False;
            this._num.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._num.Width = 50;
            // 
            // _type
            // 
            this._type.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._type.HeaderText = "Type";
            this._type.MinimumWidth = 110;
            this._type.Name = "_type";
            this._type.ReadOnly = true;
            this._type.Resizable = DataGridViewTriState.False;
            this._type.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._type.Width = 110;
            // 
            // _ticket
            // 
            this._ticket.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._ticket.HeaderText = "Order";
            this._ticket.MinimumWidth = 50;
            this._ticket.Name = "_ticket";
            this._ticket.ReadOnly = true;
            this._ticket.Resizable = DataGridViewTriState.False;
            this._ticket.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._ticket.Width = 50;
            // 
            // _time
            // 
            this._time.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._time.HeaderText = "Time";
            this._time.MinimumWidth = 120;
            this._time.Name = "_time";
            this._time.ReadOnly = true;
            this._time.Resizable = DataGridViewTriState.False;
            this._time.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._time.Width = 120;
            // 
            // _lots
            // 
            this._lots.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._lots.HeaderText = "Size";
            this._lots.MinimumWidth = 50;
            this._lots.Name = "_lots";
            this._lots.ReadOnly = true;
            this._lots.Resizable = DataGridViewTriState.False;
            this._lots.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._lots.Width = 50;
            // 
            // _price
            // 
            this._price.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._price.HeaderText = "Price";
            this._price.MinimumWidth = 80;
            this._price.Name = "_price";
            this._price.ReadOnly = true;
            this._price.Resizable = DataGridViewTriState.False;
            this._price.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._price.Width = 80;
            // 
            // _sl
            // 
            this._sl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._sl.HeaderText = "SL";
            this._sl.MinimumWidth = 80;
            this._sl.Name = "_sl";
            this._sl.ReadOnly = true;
            this._sl.Resizable = DataGridViewTriState.False;
            this._sl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._sl.Width = 80;
            // 
            // _tp
            // 
            this._tp.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._tp.HeaderText = "TP";
            this._tp.MinimumWidth = 80;
            this._tp.Name = "_tp";
            this._tp.ReadOnly = true;
            this._tp.Resizable = DataGridViewTriState.False;
            this._tp.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._tp.Width = 80;
            // 
            // _pl
            // 
            this._pl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._pl.HeaderText = "P/L";
            this._pl.MinimumWidth = 80;
            this._pl.Name = "_pl";
            this._pl.ReadOnly = true;
            this._pl.Resizable = DataGridViewTriState.False;
            this._pl.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._pl.Width = 80;
            // 
            // _pips
            // 
            this._pips.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._pips.HeaderText = "Pips";
            this._pips.MinimumWidth = 80;
            this._pips.Name = "_pips";
            this._pips.ReadOnly = true;
            this._pips.Resizable = DataGridViewTriState.False;
            this._pips.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._pips.Width = 80;
            // 
            // _comm
            // 
            this._comm.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._comm.HeaderText = "Commission";
            this._comm.MinimumWidth = 80;
            this._comm.Name = "_comm";
            this._comm.ReadOnly = true;
            this._comm.Resizable = DataGridViewTriState.False;
            this._comm.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._comm.Width = 80;
            // 
            // _balance
            // 
            this._balance.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this._balance.HeaderText = "Balance";
            this._balance.MinimumWidth = 80;
            this._balance.Name = "_balance";
            this._balance.ReadOnly = true;
            this._balance.Resizable = DataGridViewTriState.False;
            this._balance.SortMode = DataGridViewColumnSortMode.NotSortable;
            this._balance.Width = 80;
            // 
            // _comment
            // 
            this._comment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._comment.HeaderText = "Comment";
            this._comment.MinimumWidth = 80;
            this._comment.Name = "_comment";
            this._comment.ReadOnly = true;
            this._comment.Resizable = DataGridViewTriState.False;
            this._comment.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.exportHistoryBtn);
            this.panel4.Controls.Add(this.tradesOnChartBox);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new Point(3, 162);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(937, 25);
            this.panel4.TabIndex = 2;
            // 
            // exportHistoryBtn
            // 
            this.exportHistoryBtn.Location = new Point(3, 3);
            this.exportHistoryBtn.Name = "exportHistoryBtn";
            this.exportHistoryBtn.Size = new Size(193, 23);
            this.exportHistoryBtn.TabIndex = 0;
            this.exportHistoryBtn.Text = "Export History to Excel";
            this.exportHistoryBtn.UseVisualStyleBackColor = true;
            this.exportHistoryBtn.Click += new EventHandler(this.exportHistoryBtn_Click);
            // 
            // tradesOnChartBox
            // 
            this.tradesOnChartBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tradesOnChartBox.AutoSize = true;
            this.tradesOnChartBox.Checked = true;
            this.tradesOnChartBox.CheckState = CheckState.Checked;
            this.tradesOnChartBox.Location = new Point(761, 3);
            this.tradesOnChartBox.Name = "tradesOnChartBox";
            this.tradesOnChartBox.Size = new Size(171, 17);
            this.tradesOnChartBox.TabIndex = 1;
            this.tradesOnChartBox.Text = "Show historical trades on chart";
            this.tradesOnChartBox.UseVisualStyleBackColor = true;
            this.tradesOnChartBox.CheckedChanged += new EventHandler(this.tradesOnChartBox_CheckedChanged);
            // 
            // closedTradesTab
            // 
            this.closedTradesTab.Controls.Add(this.closedTradesGrid);
            this.closedTradesTab.Controls.Add(this.panel6);
            this.closedTradesTab.Location = new Point(4, 22);
            this.closedTradesTab.Margin = new Padding(3, 4, 3, 4);
            this.closedTradesTab.Name = "closedTradesTab";
            this.closedTradesTab.Padding = new Padding(3, 4, 3, 4);
            this.closedTradesTab.Size = new Size(943, 191);
            this.closedTradesTab.TabIndex = 4;
            this.closedTradesTab.Text = "Closed trades";
            this.closedTradesTab.UseVisualStyleBackColor = true;
            // 
            // closedTradesGrid
            // 
            this.closedTradesGrid.AllowUserToAddRows = false;
            this.closedTradesGrid.AllowUserToDeleteRows = false;
            this.closedTradesGrid.AllowUserToResizeColumns = false;
            this.closedTradesGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle13.BackColor = Color.WhiteSmoke;
            this.closedTradesGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle13;
            this.closedTradesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.closedTradesGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.corder,
            this.ctype,
            this.csize,
            this.copentime,
            this.copenprice,
            this.csl,
            this.cInitialSL,
            this.ctp,
            this.cclosetime,
            this.ccloseprice,
            this.cpl,
            this.cpips,
            this.ccomm,
            this.cdrawdown,
            this.cduration,
            this.ccomment});
            this.closedTradesGrid.Dock = DockStyle.Fill;
            this.closedTradesGrid.Location = new Point(3, 4);
            this.closedTradesGrid.Margin = new Padding(3, 4, 3, 4);
            this.closedTradesGrid.MultiSelect = false;
            this.closedTradesGrid.Name = "closedTradesGrid";
            this.closedTradesGrid.ReadOnly = true;
            this.closedTradesGrid.RowHeadersVisible = false;
            dataGridViewCellStyle14.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = SystemColors.HighlightText;
            this.closedTradesGrid.RowsDefaultCellStyle = dataGridViewCellStyle14;
            this.closedTradesGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.closedTradesGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.closedTradesGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.closedTradesGrid.Size = new Size(937, 158);
            this.closedTradesGrid.TabIndex = 0;
            this.closedTradesGrid.TabStop = false;
            this.closedTradesGrid.VirtualMode = true;
            this.closedTradesGrid.CellContentClick += new DataGridViewCellEventHandler(this.closedTradesGrid_CellContentClick);
            this.closedTradesGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(this.closedTradesGrid_CellValueNeeded);
            this.closedTradesGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.closedTradesGrid_ColumnHeaderMouseClick);
            this.closedTradesGrid.SelectionChanged += new EventHandler(this.closedTradesGrid_SelectionChanged);
            // 
            // corder
            // 
            this.corder.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.corder.HeaderText = "Order";
            this.corder.MinimumWidth = 60;
            this.corder.Name = "corder";
            this.corder.ReadOnly = true;
            this.corder.Resizable = DataGridViewTriState.False;
            this.corder.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.corder.Width = 60;
            // 
            // ctype
            // 
            this.ctype.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ctype.HeaderText = "Type";
            this.ctype.MinimumWidth = 60;
            this.ctype.Name = "ctype";
            this.ctype.ReadOnly = true;
            this.ctype.Resizable = DataGridViewTriState.False;
            this.ctype.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ctype.Width = 60;
            // 
            // csize
            // 
            this.csize.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.csize.HeaderText = "Size";
            this.csize.MinimumWidth = 60;
            this.csize.Name = "csize";
            this.csize.ReadOnly = true;
            this.csize.Resizable = DataGridViewTriState.False;
            this.csize.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.csize.Width = 60;
            // 
            // copentime
            // 
            this.copentime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.copentime.HeaderText = "Open Time";
            this.copentime.MinimumWidth = 120;
            this.copentime.Name = "copentime";
            this.copentime.ReadOnly = true;
            this.copentime.Resizable = DataGridViewTriState.False;
            this.copentime.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.copentime.Width = 120;
            // 
            // copenprice
            // 
            this.copenprice.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.copenprice.HeaderText = "Open Price";
            this.copenprice.MinimumWidth = 90;
            this.copenprice.Name = "copenprice";
            this.copenprice.ReadOnly = true;
            this.copenprice.Resizable = DataGridViewTriState.False;
            this.copenprice.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.copenprice.Width = 90;
            // 
            // csl
            // 
            this.csl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.csl.HeaderText = "SL";
            this.csl.MinimumWidth = 80;
            this.csl.Name = "csl";
            this.csl.ReadOnly = true;
            this.csl.Resizable = DataGridViewTriState.False;
            this.csl.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.csl.Width = 80;
            // 
            // cInitialSL
            // 
            this.cInitialSL.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cInitialSL.HeaderText = "Initial SL";
            this.cInitialSL.MinimumWidth = 80;
            this.cInitialSL.Name = "cInitialSL";
            this.cInitialSL.ReadOnly = true;
            this.cInitialSL.Resizable = DataGridViewTriState.False;
            this.cInitialSL.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cInitialSL.Width = 80;
            // 
            // ctp
            // 
            this.ctp.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ctp.HeaderText = "TP";
            this.ctp.MinimumWidth = 80;
            this.ctp.Name = "ctp";
            this.ctp.ReadOnly = true;
            this.ctp.Resizable = DataGridViewTriState.False;
            this.ctp.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ctp.Width = 80;
            // 
            // cclosetime
            // 
            this.cclosetime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cclosetime.HeaderText = "Close Time";
            this.cclosetime.MinimumWidth = 120;
            this.cclosetime.Name = "cclosetime";
            this.cclosetime.ReadOnly = true;
            this.cclosetime.Resizable = DataGridViewTriState.False;
            this.cclosetime.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cclosetime.Width = 120;
            // 
            // ccloseprice
            // 
            this.ccloseprice.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ccloseprice.HeaderText = "Close Price";
            this.ccloseprice.MinimumWidth = 90;
            this.ccloseprice.Name = "ccloseprice";
            this.ccloseprice.ReadOnly = true;
            this.ccloseprice.Resizable = DataGridViewTriState.False;
            this.ccloseprice.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ccloseprice.Width = 90;
            // 
            // cpl
            // 
            this.cpl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cpl.HeaderText = "P/L";
            this.cpl.MinimumWidth = 80;
            this.cpl.Name = "cpl";
            this.cpl.ReadOnly = true;
            this.cpl.Resizable = DataGridViewTriState.False;
            this.cpl.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cpl.Width = 80;
            // 
            // cpips
            // 
            this.cpips.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cpips.HeaderText = "Pips";
            this.cpips.MinimumWidth = 80;
            this.cpips.Name = "cpips";
            this.cpips.ReadOnly = true;
            this.cpips.Resizable = DataGridViewTriState.False;
            this.cpips.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cpips.Width = 80;
            // 
            // ccomm
            // 
            this.ccomm.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.ccomm.HeaderText = "Commission";
            this.ccomm.MinimumWidth = 80;
            this.ccomm.Name = "ccomm";
            this.ccomm.ReadOnly = true;
            this.ccomm.Resizable = DataGridViewTriState.False;
            this.ccomm.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ccomm.Width = 87;
            // 
            // cdrawdown
            // 
            this.cdrawdown.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cdrawdown.HeaderText = "Drawdown";
            this.cdrawdown.MinimumWidth = 80;
            this.cdrawdown.Name = "cdrawdown";
            this.cdrawdown.ReadOnly = true;
            this.cdrawdown.Resizable = DataGridViewTriState.False;
            this.cdrawdown.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cdrawdown.Width = 83;
            // 
            // cduration
            // 
            this.cduration.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cduration.HeaderText = "Duration";
            this.cduration.MinimumWidth = 80;
            this.cduration.Name = "cduration";
            this.cduration.ReadOnly = true;
            this.cduration.Resizable = DataGridViewTriState.False;
            this.cduration.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.cduration.Width = 80;
            // 
            // ccomment
            // 
            this.ccomment.ActiveLinkColor = Color.Blue;
            this.ccomment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ccomment.HeaderText = "Comment";
            this.ccomment.LinkBehavior = LinkBehavior.NeverUnderline;
            this.ccomment.MinimumWidth = 80;
            this.ccomment.Name = "ccomment";
            this.ccomment.ReadOnly = true;
            this.ccomment.Resizable = DataGridViewTriState.False;
            this.ccomment.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ccomment.TrackVisitedState = false;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.slTpInPipsClsd);
            this.panel6.Controls.Add(this.exportTradesBtn);
            this.panel6.Controls.Add(this.drawdownInPipsBox);
            this.panel6.Dock = DockStyle.Bottom;
            this.panel6.Location = new Point(3, 162);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(937, 25);
            this.panel6.TabIndex = 0;
            // 
            // slTpInPipsClsd
            // 
            this.slTpInPipsClsd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.slTpInPipsClsd.AutoSize = true;
            this.slTpInPipsClsd.Location = new Point(700, 3);
            this.slTpInPipsClsd.Margin = new Padding(3, 4, 3, 4);
            this.slTpInPipsClsd.Name = "slTpInPipsClsd";
            this.slTpInPipsClsd.Size = new Size(91, 17);
            this.slTpInPipsClsd.TabIndex = 1;
            this.slTpInPipsClsd.Text = "SL/TP in pips";
            this.slTpInPipsClsd.UseVisualStyleBackColor = true;
            this.slTpInPipsClsd.CheckedChanged += new EventHandler(this.slTpInPipsClsd_CheckedChanged);
            // 
            // exportTradesBtn
            // 
            this.exportTradesBtn.Location = new Point(3, 3);
            this.exportTradesBtn.Name = "exportTradesBtn";
            this.exportTradesBtn.Size = new Size(202, 23);
            this.exportTradesBtn.TabIndex = 0;
            this.exportTradesBtn.Text = "Export Closed Trades to Excel";
            this.exportTradesBtn.UseVisualStyleBackColor = true;
            this.exportTradesBtn.Click += new EventHandler(this.exportTradesBtn_Click);
            // 
            // drawdownInPipsBox
            // 
            this.drawdownInPipsBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.drawdownInPipsBox.AutoSize = true;
            this.drawdownInPipsBox.Checked = true;
            this.drawdownInPipsBox.CheckState = CheckState.Checked;
            this.drawdownInPipsBox.Location = new Point(812, 3);
            this.drawdownInPipsBox.Name = "drawdownInPipsBox";
            this.drawdownInPipsBox.Size = new Size(110, 17);
            this.drawdownInPipsBox.TabIndex = 2;
            this.drawdownInPipsBox.Text = "Drawdown in pips";
            this.drawdownInPipsBox.UseVisualStyleBackColor = true;
            this.drawdownInPipsBox.CheckedChanged += new EventHandler(this.tradesOnChartBox2_CheckedChanged);
            // 
            // statsTab
            // 
            this.statsTab.Controls.Add(this.panel8);
            this.statsTab.Controls.Add(this.panel7);
            this.statsTab.Location = new Point(4, 22);
            this.statsTab.Margin = new Padding(3, 4, 3, 4);
            this.statsTab.Name = "statsTab";
            this.statsTab.Size = new Size(943, 191);
            this.statsTab.TabIndex = 2;
            this.statsTab.Text = "Statistics";
            this.statsTab.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.statsDataGrid);
            this.panel8.Dock = DockStyle.Fill;
            this.panel8.Location = new Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(943, 166);
            this.panel8.TabIndex = 2;
            // 
            // statsDataGrid
            // 
            this.statsDataGrid.AllowUserToAddRows = false;
            this.statsDataGrid.AllowUserToDeleteRows = false;
            this.statsDataGrid.AllowUserToResizeColumns = false;
            this.statsDataGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle15.BackColor = Color.WhiteSmoke;
            this.statsDataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle15;
            this.statsDataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.statsDataGrid.ColumnHeadersVisible = false;
            this.statsDataGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.stat,
            this.value,
            this.desc});
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle16.BackColor = SystemColors.Window;
            dataGridViewCellStyle16.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle16.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle16.SelectionBackColor = SystemColors.HighlightText;
            dataGridViewCellStyle16.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle16.WrapMode = DataGridViewTriState.False;
            this.statsDataGrid.DefaultCellStyle = dataGridViewCellStyle16;
            this.statsDataGrid.Dock = DockStyle.Fill;
            this.statsDataGrid.GridColor = SystemColors.Control;
            this.statsDataGrid.Location = new Point(0, 0);
            this.statsDataGrid.Margin = new Padding(3, 4, 3, 4);
            this.statsDataGrid.MultiSelect = false;
            this.statsDataGrid.Name = "statsDataGrid";
            this.statsDataGrid.ReadOnly = true;
            this.statsDataGrid.RowHeadersVisible = false;
            this.statsDataGrid.Size = new Size(943, 166);
            this.statsDataGrid.TabIndex = 0;
            this.statsDataGrid.TabStop = false;
            this.statsDataGrid.VirtualMode = true;
            this.statsDataGrid.CellValueNeeded += new DataGridViewCellValueEventHandler(this.statsDataGrid_CellValueNeeded);
            this.statsDataGrid.SelectionChanged += new EventHandler(this.statsDataGrid_SelectionChanged);
            // 
            // stat
            // 
            this.stat.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.stat.HeaderText = "";
            this.stat.MinimumWidth = 200;
            this.stat.Name = "stat";
            this.stat.ReadOnly = true;
            this.stat.Resizable = DataGridViewTriState.False;
            this.stat.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.stat.Width = 200;
            // 
            // value
            // 
            this.value.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.value.HeaderText = "";
            this.value.MinimumWidth = 170;
            this.value.Name = "value";
            this.value.ReadOnly = true;
            this.value.Resizable = DataGridViewTriState.False;
            this.value.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.value.Width = 170;
            // 
            // desc
            // 
            this.desc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.desc.HeaderText = "";
            this.desc.Name = "desc";
            this.desc.ReadOnly = true;
            this.desc.Resizable = DataGridViewTriState.False;
            this.desc.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.statsExportBtn);
            this.panel7.Dock = DockStyle.Bottom;
            this.panel7.Location = new Point(0, 166);
            this.panel7.MinimumSize = new Size(0, 25);
            this.panel7.Name = "panel7";
            this.panel7.Size = new Size(943, 25);
            this.panel7.TabIndex = 1;
            // 
            // statsExportBtn
            // 
            this.statsExportBtn.Location = new Point(8, 3);
            this.statsExportBtn.Name = "statsExportBtn";
            this.statsExportBtn.Size = new Size(193, 23);
            this.statsExportBtn.TabIndex = 0;
            this.statsExportBtn.Text = "Export Statistics to Excel";
            this.statsExportBtn.UseVisualStyleBackColor = true;
            this.statsExportBtn.Click += new EventHandler(this.statsExportBtn_Click);
            // 
            // graphTab
            // 
            this.graphTab.Controls.Add(this.chart);
            this.graphTab.Location = new Point(4, 22);
            this.graphTab.Margin = new Padding(3, 4, 3, 4);
            this.graphTab.Name = "graphTab";
            this.graphTab.Size = new Size(908, 289);
            this.graphTab.TabIndex = 3;
            this.graphTab.Text = "Graph";
            this.graphTab.UseVisualStyleBackColor = true;
            // 
            // chart
            // 
            this.chart.BorderlineWidth = 0;
            chartArea1.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 7F);
            chartArea1.AxisX.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisX2.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisX2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisX2.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisX2.Minimum = 0D;
            chartArea1.AxisX2.MinorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisY.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY.MinorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisY2.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea1.AxisY2.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea1.AxisY2.IsLabelAutoFit = false;
            chartArea1.AxisY2.IsStartedFromZero = false;
            chartArea1.AxisY2.LabelStyle.Font = new Font("Microsoft Sans Serif", 7F);
            chartArea1.AxisY2.LabelStyle.Format = "{0:0.00}";
            chartArea1.AxisY2.LabelStyle.Interval = 0D;
            chartArea1.AxisY2.LabelStyle.IntervalOffset = 0D;
            chartArea1.AxisY2.LabelStyle.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea1.AxisY2.MajorGrid.Interval = 0D;
            chartArea1.AxisY2.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisY2.MajorTickMark.Interval = 0D;
            chartArea1.AxisY2.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.AxisY2.MinorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 75F;
            chartArea1.Position.Width = 99F;
            chartArea1.Position.X = 1F;
            chartArea2.AlignWithChartArea = "ChartArea1";
            chartArea2.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea2.AxisX.IsLabelAutoFit = false;
            chartArea2.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 7F);
            chartArea2.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea2.AxisX.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 0D;
            chartArea2.AxisX2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisX2.Minimum = 0D;
            chartArea2.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea2.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea2.AxisY2.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea2.AxisY2.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea2.AxisY2.IsLabelAutoFit = false;
            chartArea2.AxisY2.LabelStyle.Font = new Font("Microsoft Sans Serif", 7F);
            chartArea2.AxisY2.LabelStyle.Format = "{0.00}";
            chartArea2.AxisY2.MajorGrid.Interval = 0D;
            chartArea2.AxisY2.MajorGrid.LineColor = Color.LightGray;
            chartArea2.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea2.AxisY2.MajorTickMark.Interval = 0D;
            chartArea2.AxisY2.MajorTickMark.TickMarkStyle = System.Windows.Forms.DataVisualization.Charting.TickMarkStyle.InsideArea;
            chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea2.Name = "ChartArea2";
            chartArea2.Position.Auto = false;
            chartArea2.Position.Height = 25F;
            chartArea2.Position.Width = 99F;
            chartArea2.Position.X = 1F;
            chartArea2.Position.Y = 75F;
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.ChartAreas.Add(chartArea2);
            this.chart.Dock = DockStyle.Fill;
            legend1.DockedToChartArea = "ChartArea1";
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.Font = new Font("Microsoft Sans Serif", 7F);
            legend1.IsEquallySpacedItems = true;
            legend1.IsTextAutoFit = false;
            legend1.LegendStyle = System.Windows.Forms.DataVisualization.Charting.LegendStyle.Row;
            legend1.MaximumAutoSize = 20F;
            legend1.Name = "Legend1";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new Point(0, 0);
            this.chart.Margin = new Padding(0);
            this.chart.Name = "chart";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = Color.Navy;
            series1.Legend = "Legend1";
            series1.LegendText = "Balance";
            series1.LegendToolTip = "Balance";
            series1.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            series1.Name = "balance";
            series1.ToolTip = "#VAL{0.00} ";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Int32;
            series1.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = Color.Green;
            series2.LabelFormat = "{0.00}";
            series2.LabelToolTip = "#VAL{D1}";
            series2.Legend = "Legend1";
            series2.LegendText = "Equity";
            series2.LegendToolTip = "Equity";
            series2.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            series2.Name = "equity";
            series2.ToolTip = "#VAL{0.00}";
            series2.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Int32;
            series2.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series2.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            series3.ChartArea = "ChartArea2";
            series3.Color = Color.DarkGoldenrod;
            series3.Font = new Font("Microsoft Sans Serif", 7F);
            series3.LabelFormat = "{0.00}";
            series3.LabelToolTip = "#VAL{D2} lots";
            series3.Legend = "Legend1";
            series3.LegendText = "Trade size";
            series3.Name = "lots";
            series3.ToolTip = "#VAL{0.00} lots";
            series3.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Int32;
            series3.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series3.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            this.chart.Series.Add(series1);
            this.chart.Series.Add(series2);
            this.chart.Series.Add(series3);
            this.chart.Size = new Size(908, 289);
            this.chart.TabIndex = 0;
            this.chart.TabStop = false;
            // 
            // TradeListWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(916, 315);
            this.Controls.Add(this.tabControl);
            this.KeyPreview = true;
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "TradeListWindow";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Trade List";
            this.FormClosing += new FormClosingEventHandler(this.TradeListWindow_FormClosing);
            this.Load += new EventHandler(this.TradeListWindow_Load);
            this.VisibleChanged += new EventHandler(this.TradeListWindow_VisibleChanged);
            this.KeyDown += new KeyEventHandler(this.TradeListWindow_KeyDown);
            this.tabControl.ResumeLayout(false);
            this.openOrdersTab.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.openOrdersGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.operationsTab.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((ISupportInitialize)(this.historyGrid)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.closedTradesTab.ResumeLayout(false);
            ((ISupportInitialize)(this.closedTradesGrid)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.statsTab.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((ISupportInitialize)(this.statsDataGrid)).EndInit();
            this.panel7.ResumeLayout(false);
            this.graphTab.ResumeLayout(false);
            ((ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
