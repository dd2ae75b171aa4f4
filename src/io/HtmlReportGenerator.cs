/*
 * Builds an HTML account statement for the running simulation in a MetaTrader-style layout and
 * saves it to disk. Save stores the simulation singleton and the formatting settings in fields,
 * then calls the section writers in a fixed order. Each writer appends rows to one shared
 * StringBuilder inside a single 14-column table, and the text is written to the file only at the
 * end. The writers read orders, account figures and statistics from the simulation without
 * changing them. The fields are set only by Save, so the private writers work only when called
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using Trading_Simulator.model;
using System.IO;

namespace Trading_Simulator.io
{
    // Is used to save HTML statement about simulation
    public class HtmlReportGenerator
    {
        /// <summary>
        /// Holds the whole document; Save replaces it on every call, so one instance can produce
        /// several reports one after another.
        /// </summary>
        private StringBuilder output;
        /// <summary>
        /// Simulation singleton captured by Save; every section writer reads orders, settings,
        /// account and statistics through it.
        /// </summary>
        private Simulation sim;
        /// <summary>
        /// Invariant-culture copy with a space as thousands separator, used only by MoneyToStr so
        /// money output doesn't depend on the machine's locale.
        /// </summary>
        private CultureInfo moneyCulture;
        /// <summary>
        /// Goes into the mso-number-format styles of price cells so spreadsheet tools show the
        /// quote precision; e.g. 5 digits gives "00000" and the format 0.00000.
        /// </summary>
        private string nZerosStr; // string containing N zeros, where N is the number of digits for quotes.
        
        // Saves the statement in HTML file.
        //   file - path to file to save statement to.
        //   imgFile - path to image that contains graphic details about simulation
        //   saveDetails - determines whether we should save detailed simulation information or just short statement
        //   imgW - image width
        //   imgH - image height
        public void Save(string file, string imgFile, bool saveDetails, int imgW, int imgH)
        {
            // These fields have to be set before any writer runs, because every writer reads them.
            sim = Simulation.Instance;
            output = new StringBuilder();
            // Cloned because InvariantCulture is read-only and setting its NumberFormat properties
            // directly would throw.
            moneyCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            moneyCulture.NumberFormat.NumberGroupSeparator = " ";
            // One group size of 3 repeats for all groups, so 1234567.891 formats as "1 234
            // 567.89".
            moneyCulture.NumberFormat.NumberGroupSizes = new int[1] {3};
            nZerosStr = new string('0', sim.settings.digits);

            // The call order is the row order of the page; WriteHeader opens html, body and a
            // centered div that the closing lines below rely on.
            WriteHeader();
            output.AppendLine("<table cellspacing=1 cellpadding=3 border=0>");

            WriteAccountInfo();
            WriteClosedOrders();
            WriteOpenOrders();
            WriteWorkingOrders();
            // Thin spacer row spanning all 14 columns, separating the order lists from the
            // summary.
            output.AppendLine("<tr><td colspan=14 style=\"font: 1pt arial\">&nbsp;</td></tr>");
            WriteSummary();
            
            // With details, the statistics block and a reference to the image are added; the image
            // file is only linked by name here and is not written by this class.
            if (saveDetails)
            {
                output.AppendLine("<tr><td colspan=14 style=\"font: 1pt arial\">&nbsp;</td></tr>");
                WriteStatistics(imgFile, imgW, imgH);
            }

            // Closes the table and then the div, body and html elements that WriteHeader left
            // open.
            output.AppendLine("</table>");
            output.AppendLine("</div></body></html>");
            // Replaces any existing file with the finished text in UTF-8.
            File.WriteAllText(file, output.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Writes the doctype, the head with screen and print fonts, the msdate and mspt classes
        /// used by cells below, and the title heading; body and the centered div stay open until
        /// Save closes them.
        /// </summary>
        private void WriteHeader()
        {
            output.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">");
            output.AppendLine("<html>");
            output.AppendLine("<head>");
            output.AppendLine("<title>Statement: " + sim.globalSettings.accountNumber.ToString() + " - simulation</title>");
            output.AppendLine("<meta name=\"generator\" content=\"MetaQuotes Software Corp.\">");
            output.AppendLine("<link rel=\"help\" href=\"http://www.metaquotes.net\">");
            output.AppendLine("<style type=\"text/css\" media=\"screen\">");
            output.AppendLine("<!--");
            output.AppendLine("td { font: 8pt Tahoma, Arial; }");
            output.AppendLine("//-->");
            output.AppendLine("</style>");
            output.AppendLine("<style type=\"text/css\" media=\"print\">");
            output.AppendLine("<!--");
            output.AppendLine("td { font: 7pt Tahoma, Arial; }");
            output.AppendLine("//-->");
            output.AppendLine("</style>");
            output.AppendLine("<style type=\"text/css\">");
            output.AppendLine("<!--");
            // The mso-number-format rules let spreadsheet tools read msdate cells as dates and
            // mspt cells as two-decimal numbers with grouping when the HTML is opened there.
            output.AppendLine(".msdate { mso-number-format:\"General Date\"; }");
            output.AppendLine(".mspt  {");
            output.AppendLine("mso-number-format:\\#\\,\\#\\#0\\.00; }");
            output.AppendLine("//-->");
            output.AppendLine("</style>");
            output.AppendLine("</head>");
            output.AppendLine("<body topmargin=1 marginheight=1>");
            output.AppendLine("<div align=center>");

            // The heading sits above the table, which Save opens after this method returns.
            output.AppendLine("<div style=\"font: 20pt Times New Roman\"><b>Forex Simulator - " + sim.settings.symbol + "</b></div><br>");
        }
        
        /// <summary>
        /// One row with account number, a fixed name, currency, leverage and the time of the last
        /// tick as the report time; the colspans add up to the 14 table columns.
        /// </summary>
        private void WriteAccountInfo()
        {
            output.AppendLine("<tr align=left>");
            output.AppendLine("<td colspan=2><b>Account: " + sim.globalSettings.accountNumber.ToString() + "</b></td>");
            output.AppendLine("<td colspan=5><b>Name: simulation</b></td>");
            output.AppendLine("<td colspan=2><b>Currency: " + sim.settings.accountCurrency + "</b></td>");
            output.AppendLine("<td colspan=2><b>Leverage: 1:" + sim.settings.leverage.ToString() + "</b></td>");
            output.AppendLine("<td colspan=3 align=right><b>" + DateToLongStr(sim.LastTick.Time) + "</b></td></tr>");
        }

        /// <summary>
        /// Writes the closed-transaction section: a synthetic initial-deposit row, each closed
        /// market order sorted by ticket with an optional note row, a totals row and the Closed P/L
        /// row.
        /// </summary>
        private void WriteClosedOrders()
        {
            output.AppendLine("<tr align=left><td colspan=14><b>Closed Transactions:</b></td></tr>");
            output.AppendLine("<tr align=center bgcolor=\"#C0C0C0\">");
            output.AppendLine("<td>Ticket</td><td nowrap>Open Time</td><td>Type</td><td>Size</td><td>Item</td>");
            output.AppendLine("<td>Price</td><td>S / L</td><td>T / P</td><td nowrap>Close Time</td>");
            output.AppendLine("<td>Price</td><td>Commission</td><td>Taxes</td><td>Swap</td><td>Profit</td></tr>");

            // The deposit row uses ticket 0 and the start of the starting day, startingDay *
            // DAY_SECONDS seconds, as its time; its 1+1+1+10+1 cells fill all 14 columns.
            output.AppendLine("<tr align=right>"
                + "<td title=\"Initial deposit\">0</td>" // ticket
                + "<td class=msdate nowrap>"
                + DateToShortStr(sim.settings.startingDay * Utils.DAY_SECONDS) // open time
                + "</td>" // 
                + "<td>balance</td><td colspan=10 align=left>Initial deposit</td>" // type, size, item, prices
                + "<td class=mspt>" + MoneyToStr(sim.settings.startingBalance) + "</td>" // profit
                + "</tr>");

            // Sorts a copy so the simulation's own list keeps its order.
            List<Order> ordClosed = new List<Order>();
            ordClosed.AddRange(sim.closedMarketOrders);
            ordClosed.Sort(CompareByTickets);
            // Starts at 1 because the deposit row is already written, so shading keeps
            // alternating: deposit plain, first order shaded, second plain.
            int nOrdersInserted = 1; // first transaction (balance) was inserted 
            double totalProfit = 0;

            foreach (Order o in ordClosed)
            {
                // A split link replaces the comment (toTicket before fromTicket) and a stop-loss
                // or take-profit close appends a tag; e.g. comment "x", toTicket 57, closed by SL
                // gives "to #57[sl]".
                string title = o.comment == null ? "" : o.comment;
                bool colorDiff = nOrdersInserted % 2 == 1;
                if (o.toTicket > 0) title = "to #" + o.toTicket.ToString();
                else if (o.fromTicket > 0) title = "from #" + o.fromTicket.ToString();

                if (o.closeOperationType == OperationType.SL) 
                    title += "[sl]";
                else if (o.closeOperationType == OperationType.TP)
                    title += "[tp]";

                // A non-empty title is shown as a tooltip on the ticket cell and again below in a
                // note row with the same shading.
                output.AppendLine("<tr" + (colorDiff ? " bgcolor=#E0E0E0" : "") + " align=right>"
                    + (title.Length > 0 ? "<td title=\"" + title + "\">" : "<td>")
                    + o.ticket.ToString() // ticket
                    + "</td>"
                    + "<td class=msdate nowrap>"
                    + DateToShortStr(o.openTime) // open time
                    + "</td>" // 
                    + "<td>" + o.TypeStr.ToLower() + "</td>" // type
                    + "<td class=mspt>" + Utils.LotsToStr(o.lots) + "</td>" // size
                    + "<td>" + sim.settings.symbol.ToLower() + "</td>" // item
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.openPrice) + "</td>" // open price
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.stopLoss) + "</td>" // sl
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.takeProfit) + "</td>" // tp
                    + "<td class=msdate nowrap>"
                    + DateToShortStr(o.closeTime) // close time
                    + "</td>" // 
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.closePrice) + "</td>" // close price
                    + "<td class=mspt>" + MoneyToStr(-o.GetCommission()) + "</td>" // commission
                    + "<td class=mspt>0.00</td>" // taxes
                    + "<td class=mspt>0.00</td>" // swap
                    + "<td class=mspt>" + MoneyToStr(o.GetProfit()) + "</td>" // profit
                    + "</tr>");

                // The note row shows the title as visible text under the close-price side of the
                // order row.
                if (title.Length > 0)
                {
                    output.AppendLine("<tr" + (colorDiff ? " bgcolor=#E0E0E0" : "") + " align=right>"
                        + "<td colspan=9>&nbsp;</td>" // number, open time, type, size, item, price, sl, tp
                        + "<td>&nbsp;</td>" // close time
                        + "<td colspan=3>" + title + "</td>" // close price, commission, taxes, swap
                        + "</tr>");
                }

                // The counter drives shading; totalProfit adds up GetProfit of the listed orders
                // for the totals row.
                nOrdersInserted++;
                totalProfit += o.GetProfit();
            }

            // summary
            
            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=10>&nbsp;</td>");
            // The commission total comes from the account's paidCommissions rather than from the
            // rows above, while the profit total is the sum built in the loop; both are rounded to
            // two digits before formatting.
            output.AppendLine("<td class=mspt>" + MoneyToStr(Utils.FastRoundToTwoDigits(-sim.account.paidCommissions)) + "</td>");
            output.AppendLine("<td class=mspt>0.00</td>");
            output.AppendLine("<td class=mspt>0.00</td>");
            output.AppendLine("<td class=mspt>" + MoneyToStr(Utils.FastRoundToTwoDigits(totalProfit)) + "</td>");
            output.AppendLine("</tr>");
            
            // closed p/l
            string closedProfit = MoneyToStr(sim.account.balance - sim.account.initialBalance);
            // Closed P/L shown below is the balance change since the start, so it covers
            // everything posted to the balance, not only the profit column.
            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=12 align=right><b>Closed P/L:</b></td>");
            output.AppendLine("<td colspan=2 align=right title=\"Commission + Swap + Profit + Taxes\" class=mspt><b>" + closedProfit + "</b></td>");
            output.AppendLine("</tr>");
        }

        /// <summary>
        /// Writes the open-trade section in the closed layout, with an empty close-time cell and
        /// the order's current close price; totals come from the listed orders and Floating P/L
        /// from the account.
        /// </summary>
        private void WriteOpenOrders()
        {
            output.AppendLine("<tr align=left><td colspan=14><b>Open Trades:</b></td></tr>");
            output.AppendLine("<tr align=center bgcolor=\"#C0C0C0\">");
            output.AppendLine("<td>Ticket</td><td nowrap>Open Time</td><td>Type</td><td>Size</td><td>Item</td>");
            output.AppendLine("<td>Price</td><td>S / L</td><td>T / P</td><td>&nbsp;</td>");
            output.AppendLine("<td>Price</td><td>Commission</td><td>Taxes</td><td>Swap</td><td>Profit</td></tr>");

            List<Order> ordOpen = new List<Order>();
            ordOpen.AddRange(sim.marketOrders);
            ordOpen.Sort(CompareByTickets);
            // Starts at 0 here, so the first open trade is plain and the second shaded.
            int nOrdersInserted = 0;
            double totalCommission = 0;
            double totalProfit = 0;

            foreach (Order o in ordOpen)
            {
                string title = o.comment == null ? "" : o.comment;
                bool colorDiff = nOrdersInserted % 2 == 1;
                // Only fromTicket replaces the comment; open trades get no SL or TP tag.
                if (o.fromTicket > 0) title = "from #" + o.fromTicket.ToString();

                output.AppendLine("<tr" + (colorDiff ? " bgcolor=#E0E0E0" : "") + " align=right>"
                    + (title.Length > 0 ? "<td title=\"" + title + "\">" : "<td>")
                    + o.ticket.ToString() // ticket
                    + "</td>"
                    + "<td class=msdate nowrap>"
                    + DateToShortStr(o.openTime) // open time
                    + "</td>" // 
                    + "<td>" + o.TypeStr.ToLower() + "</td>" // type
                    + "<td class=mspt>" + Utils.LotsToStr(o.lots) + "</td>" // size
                    + "<td>" + sim.settings.symbol.ToLower() + "</td>" // item
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.openPrice) + "</td>" // open price
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.stopLoss) + "</td>" // sl
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.takeProfit) + "</td>" // tp
                    + "<td class=msdate nowrap>" // close time
                    + "&nbsp;" // empty
                    + "</td>" // 
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.closePrice) + "</td>" // close price
                    + "<td class=mspt>" + MoneyToStr(-o.GetCommission()) + "</td>" // commission
                    + "<td class=mspt>0.00</td>" // taxes
                    + "<td class=mspt>0.00</td>" // swap
                    + "<td class=mspt>" + MoneyToStr(o.GetProfit()) + "</td>" // profit
                    + "</tr>");

                if (title.Length > 0)
                {
                    output.AppendLine("<tr" + (colorDiff ? " bgcolor=#E0E0E0" : "") + " align=right>"
                        + "<td colspan=9>&nbsp;</td>" // number, open time, type, size, item, price, sl, tp
                        + "<td>&nbsp;</td>" // close time
                        + "<td colspan=3>" + title + "</td>" // close price, commission, taxes, swap
                        + "</tr>");
                }

                nOrdersInserted++;
                // Unlike the closed section, both totals here are summed from the listed orders.
                totalCommission += o.GetCommission();
                totalProfit += o.GetProfit();
            }

            // A placeholder row marks an empty list; the totals row below is still written, with
            // zeros.
            if (ordOpen.Count == 0)
                output.AppendLine("<tr align=right><td colspan=13 align=center>No transactions</td></tr>");

            // summary

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=10>&nbsp;</td>");
            output.AppendLine("<td class=mspt>" + MoneyToStr(Utils.FastRoundToTwoDigits(-totalCommission)) + "</td>");
            output.AppendLine("<td class=mspt>0.00</td>");
            output.AppendLine("<td class=mspt>0.00</td>");
            output.AppendLine("<td class=mspt>" + MoneyToStr(Utils.FastRoundToTwoDigits(totalProfit)) + "</td>");
            output.AppendLine("</tr>");

            // floating p/l
            string floatingProfit = MoneyToStr(sim.account.profit);
            // Floating P/L is taken from account.profit, not from the totalProfit summed above.
            output.AppendLine("<tr><td colspan=10>&nbsp;</td><td colspan=2 align=right><b>Floating P/L:</b></td><td colspan=2 align=right title=\"Commission + Swap + Profit + Taxes\" class=mspt><b>" + floatingProfit + "</b></td></tr>");
        }

        /// <summary>
        /// Writes pending orders: no money columns, the market price in the close-price column and
        /// the comment in the last four cells; no totals row follows.
        /// </summary>
        private void WriteWorkingOrders()
        {
            output.AppendLine("<tr align=left><td colspan=14><b>Working Orders:</b></td></tr>");
            output.AppendLine("<tr align=center bgcolor=\"#C0C0C0\">");
            output.AppendLine("<td>Ticket</td><td nowrap>Open Time</td><td>Type</td><td>Size</td><td>Item</td>");
            output.AppendLine("<td>Price</td><td>S / L</td><td>T / P</td><td colspan=2 nowrap>Market Price</td><td colspan=4>&nbsp;</td></tr>");

            List<Order> ordOpen = new List<Order>();
            ordOpen.AddRange(sim.pendingOrders);
            ordOpen.Sort(CompareByTickets);
            int nOrdersInserted = 0;

            foreach (Order o in ordOpen)
            {
                // Shading restarts from 0 for this list, so the first pending order is plain.
                bool colorDiff = nOrdersInserted % 2 == 1;

                // Pending orders show their comment inline, or a non-breaking space when it is
                // null or empty, instead of as a tooltip.
                output.AppendLine("<tr" + (colorDiff ? " bgcolor=#E0E0E0" : "") + " align=right>"
                    + "<td>"
                    + o.ticket.ToString() // ticket
                    + "</td>"
                    + "<td class=msdate nowrap>"
                    + DateToShortStr(o.openTime) // open time
                    + "</td>" // 
                    + "<td>" + o.TypeStr.ToLower() + "</td>" // type
                    + "<td class=mspt>" + Utils.LotsToStr(o.lots) + "</td>" // size
                    + "<td>" + sim.settings.symbol.ToLower() + "</td>" // item
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.openPrice) + "</td>" // open price
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.stopLoss) + "</td>" // sl
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.takeProfit) + "</td>" // tp
                    + "<td class=msdate nowrap>" // close time
                    + "&nbsp;" // empty
                    + "</td>" // 
                    + "<td style=\"mso-number-format:0\\." + nZerosStr + ";\">" + Utils.PriceAsString(o.closePrice) + "</td>" // close price
                    + "<td colspan=4>" + (o.comment == null || o.comment == "" ? "&nbsp;" : o.comment) + "</td>"// commission
                    + "</tr>");

                nOrdersInserted++;
            }

            // Placeholder row when there are no pending orders.
            if (ordOpen.Count == 0)
                output.AppendLine("<tr align=right><td colspan=13 align=center>No transactions</td></tr>");
        }

        /// <summary>
        /// Three rows of account totals; Closed Trade P/L uses the same balance minus initial
        /// balance as WriteClosedOrders, and credit is always 0.00.
        /// </summary>
        private void WriteSummary()
        {
            output.AppendLine("<tr align=left><td colspan=14><b>Summary:</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Deposit/Withdrawal:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.settings.startingBalance) + "</b></td>");
            output.AppendLine("<td colspan=4><b>Credit Facility:</b></td>");
            output.AppendLine("<td class=mspt><b>0.00</b></td>");
            output.AppendLine("<td colspan=5>&nbsp;</td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Closed Trade P/L:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.account.balance - sim.account.initialBalance) + "</b></td>");
            output.AppendLine("<td colspan=4><b>Floating P/L:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.account.profit) + "</b></td>");
            output.AppendLine("<td colspan=3><b>Margin:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.account.usedMargin) + "</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Balance:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.account.balance) + "</b></td>");
            output.AppendLine("<td colspan=4><b>Equity:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.account.equity) + "</b></td>");
            output.AppendLine("<td colspan=3><b>Free Margin:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.account.freeMargin) + "</b></td></tr>");
        }

        /// <summary>
        /// Writes the details block: the image link, then rows of figures read from sim.statistics,
        /// which are only formatted here, apart from the net profit and the win percentages
        /// computed below.
        /// </summary>
        private void WriteStatistics(string imgFile, int w, int h)
        {
            // details
            output.AppendLine("<tr align=left><td colspan=14><b>Details:</b></td></tr>");
            // Only the file name of imgFile goes into the link, so the image resolves only when it
            // sits in the same folder as the saved HTML.
            output.AppendLine("<tr align=center><td colspan=14><img src=\"" + Path.GetFileName(imgFile) + "\" width=" + w.ToString() + " height=" + h.ToString() + " border=0 alt=\"Graph\"></td></tr>");
            
            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Gross Profit:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.grossProfit) + "</b></td>");
            output.AppendLine("<td colspan=4><b> Gross Loss:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.grossLoss) + "</b></td>");
            output.AppendLine("<td colspan=3><b>Total Net Profit:</b></td>");
            // Net profit is the sum of the two gross figures; gross loss is added, not subtracted.
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.grossProfit + sim.statistics.grossLoss) + "</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Profit Factor:</b></td>");
            // Profit factor, percentages and money all go through MoneyToStr, so each shows two
            // decimals with grouping.
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.profitFactor) + "</b></td>");
            output.AppendLine("<td colspan=4><b>Expected Payoff:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.expectedPayoff) + "</b></td>");
            output.AppendLine("<td colspan=5>&nbsp;</td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Absolute Drawdown:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.absoluteDrawdown) + "</b></td>");
            output.AppendLine("<td colspan=4><b>Maximal Drawdown:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.maxMoneyDrawdown) + " (" + MoneyToStr(sim.statistics.maxMoneyDrawdownPercent) + "%)</b></td>");
            output.AppendLine("<td colspan=3><b>Relative Drawdown:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.maxRelativeDrawdown) + "% (" + MoneyToStr(sim.statistics.maxRelativeDrawdownMoney) + ")</b></td></tr>");

            output.AppendLine("<tr><td colspan=14 style=\"font: 1pt arial\">&nbsp;</td></tr>");

            // Each guard keeps the percentage at 0 when there are no trades of that side; e.g. 3
            // won of 4 long trades gives 75 and prints "4(75.00%)".
            double percentLongTradeWon = sim.statistics.longTrades > 0 ? (double)sim.statistics.longTradesWon / sim.statistics.longTrades * 100 : 0;
            double percentShortTradeWon = sim.statistics.shortTrades > 0 ? (double)sim.statistics.shortTradesWon / sim.statistics.shortTrades * 100 : 0;
            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2>" + "<b>Total Trades:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + sim.statistics.nClosedTrades.ToString() + "</b></td>");
            output.AppendLine("<td colspan=4><b>Short Positions(won %):</b></td>");
            output.AppendLine("<td class=mspt><b>" + sim.statistics.shortTrades.ToString() + "(" + MoneyToStr(percentShortTradeWon) + "%)</b></td>");
            output.AppendLine("<td colspan=3><b>Long Positions(won %):</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + sim.statistics.longTrades.ToString() + "(" + MoneyToStr(percentLongTradeWon) + "%)</b></td>");
            output.AppendLine("</tr>");

            // The guards test the numerator, so a count of 0 gives 0%; e.g. 6 profit trades of 10
            // closed gives "6(60.00%)".
            double percentProfitTrades = sim.statistics.profitTrades > 0 ? (double)sim.statistics.profitTrades / sim.statistics.nClosedTrades * 100 : 0;
            double percentLossTrades = sim.statistics.lossTrades > 0 ? (double)sim.statistics.lossTrades / sim.statistics.nClosedTrades * 100 : 0;
            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=8><b>Profit Trades(% of total):</b></td>");
            output.AppendLine("<td class=mspt><b>" + sim.statistics.profitTrades.ToString() + "(" + MoneyToStr(percentProfitTrades) + "%)</b></td>");
            output.AppendLine("<td colspan=3><b>Loss trades(% of total):</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + sim.statistics.lossTrades.ToString() + "(" + MoneyToStr(percentLossTrades) + "%)</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Largest</b></td>");
            output.AppendLine("<td colspan=6><b>profit trade:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.largestProfitTrade) + "</b></td>");
            output.AppendLine("<td colspan=3><b>loss trade:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.largestLossTrade) + "</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Average</b></td>");
            output.AppendLine("<td colspan=6><b>profit trade:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.avgProfitTrade) + "</b></td>");
            output.AppendLine("<td colspan=3><b>loss trade:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.avgLossTrade) + "</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Maximum</b></td>");
            output.AppendLine("<td colspan=6><b>consecutive wins:</b></td>");
            output.AppendLine("<td class=mspt><b>" + sim.statistics.maxConsecutiveNumberOfWins.ToString() + "</b></td>");
            output.AppendLine("<td colspan=3><b>consecutive losses:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + sim.statistics.maxConsecutiveNumberOfLosses.ToString() + "</b></td></tr>");

            output.AppendLine("<tr align=right>");
            output.AppendLine("<td colspan=2><b>Maximal</b></td>");
            output.AppendLine("<td colspan=6><b>consecutive profit:</b></td>");
            output.AppendLine("<td class=mspt><b>" + MoneyToStr(sim.statistics.maxConsecutiveProfit) + "</b></td>");
            output.AppendLine("<td colspan=3><b>consecutive loss:</b></td>");
            output.AppendLine("<td colspan=2 class=mspt><b>" + MoneyToStr(sim.statistics.maxConsecutiveLoss) + "</b></td></tr>");
        }

        /// <summary>
        /// Comparison passed to List.Sort; orders come out by ascending ticket number.
        /// </summary>
        private int CompareByTickets(Order ord1, Order ord2)
        {
            return ord1.ticket.CompareTo(ord2.ticket);
        }

        /// <summary>
        /// Converts Unix seconds to a long form with the full month name; the invariant culture
        /// keeps month names in English on any machine.
        /// </summary>
        private string DateToLongStr(int time)
        {
            return Utils.FromUnixTime(time).ToString("yyyy MMMM d, HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fixed numeric date-time form used for every open and close time cell marked msdate.
        /// </summary>
        private string DateToShortStr(int time)
        {
            return Utils.FromUnixTime(time).ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private string MoneyToStr(double amount)
        {
            // Two decimals with a space as thousands separator, e.g. -1234.5 gives "-1 234.50".
            return amount.ToString("#,0.00", moneyCulture);
        }
    }
}
