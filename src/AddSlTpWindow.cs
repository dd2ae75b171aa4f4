/*
 * Lets the user set a stop loss or take profit on one order, as a pip distance from the open
 * price, as an absolute price, or by dragging a line on an open chart. The constructor fills both
 * boxes with a level three pips away. Each change of radio or box registers a refresh listener
 * with the main window so the chart shows the candidate level, then refreshes the info label,
 * which runs the simulation's checks. Accept sends only the edited side to the simulation and
 * keeps the other side as it is. Closing the window removes the listener.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.model;

namespace Trading_Simulator {
    public partial class AddSlTpWindow : MyFormBase {
        /// <summary>
        /// Distance in pips for the first suggested level, multiplied by the pip size in points;
        /// e.g. 3 pips × 10 points = 30 points from the open price.
        /// </summary>
        public const int DEFAULT_SL_TP_DIST_PIPS = 3;

        Simulation sim;
        Order order;
        bool stopLoss; // determines if we are adding SL (true) or TP (false)
        MainWindow mainWin;
        /// <summary>
        /// Price in points chosen in visual mode. It starts at the default level and is replaced by
        /// LinesMoved when the user drags the chart line.
        /// </summary>
        int line;


        public AddSlTpWindow(Order ord, bool stopLoss, MainWindow main) {
            this.mainWin = main;
            order = ord;
            this.stopLoss = stopLoss;
            sim = Simulation.Instance;
            InitializeComponent();
            orderLbl.Text = "Order: #" + ord.ticket + " " + ord.TypeStr + " " + ord.LotsStr + " lots";
            this.Text = "Add " + (stopLoss ? "SL" : "TP");
            this.ActiveControl = acceptBtn;
            int def = stopLoss ? DefaultSlPrice() : DefaultTpPrice();
            // One arrow click steps the price by one pip, shown with as many decimals as the
            // instrument's digits setting.
            priceBox.Increment = Utils.ToDecimal(Simulation.Instance.settings.pipSizePts);
            priceBox.Minimum = Utils.ToDecimal(1);
            priceBox.DecimalPlaces = Simulation.Instance.settings.digits;
            // These assignments raise the ValueChanged handlers when the value actually changes,
            // so each one registers a no-move listener and updates the label. pipsBox is set last,
            // so its pip-derived price is what the chart shows unless visual mode is chosen below.
            priceBox.Value = Utils.ToDecimal(def);
            pipsBox.Value = DEFAULT_SL_TP_DIST_PIPS;
            this.line = stopLoss ? DefaultSlPrice() : DefaultTpPrice();
            // if visual mode on, select visual
            if(main.IsVisualMode() && main.CheckIfAnyChartOpen()) {
                // Checking this raises visualRadio_CheckedChanged, which registers the draggable
                // listener and disables Accept until a line is moved.
                visualRadio.Checked = true;
            }
            UpdateInfoLabel();
        }

        /// <summary>
        /// Asks the main window to draw the edited level as a movable line and to report drags
        /// through LinesMoved. Only the edited side gets the current line price; the other price is
        /// 0.
        /// </summary>
        void RegisterListener(bool dontMove = false) {
            mainWin.RegisterRefreshListener(
                new RefreshListener(
                    new VisualLinesPositionsDelegate(LinesMoved),
                    (stopLoss ? pipe.VISUAL_MODE.SL : pipe.VISUAL_MODE.TP),
                    (stopLoss ? pipe.VISUAL_MODE.TP : pipe.VISUAL_MODE.SL),
                    pipe.VISUAL_MODE.NONE,
                    stopLoss ? line : 0,
                    !stopLoss ? line : 0,
                    0));
        }

        void RegisterNoMoveListener(int price) {
            mainWin.RegisterRefreshListener(
                new RefreshListener(
                    null,
                    stopLoss ? pipe.VISUAL_MODE.NO_MOVE_SL : pipe.VISUAL_MODE.TP,
                    !stopLoss ? pipe.VISUAL_MODE.NO_MOVE_SL : pipe.VISUAL_MODE.TP,
                    pipe.VISUAL_MODE.NONE,
                    stopLoss ? price : 0,
                    !stopLoss ? price : 0,
                    0));
        }

        /// <summary>
        /// Long orders get the SL below the open price and the TP above it; short orders get the
        /// reverse. E.g. a long at 10000 with pipSizePts 10 gives SL = 10000 - 3*10 = 9970 and TP =
        /// 10030.
        /// </summary>
        int DefaultSlPrice() {
            return order.openPrice + (order.IsLong ? -1 : 1) * DEFAULT_SL_TP_DIST_PIPS * sim.settings.pipSizePts;
        }

        int DefaultTpPrice() {
            return order.openPrice + (order.IsLong ? 1 : -1) * DEFAULT_SL_TP_DIST_PIPS * sim.settings.pipSizePts;
        }

        /// <summary>
        /// Builds the new level from the selected mode and passes it to the market or pending
        /// modify call. The order's other level is kept, and so is the open price of a pending
        /// order. If the simulation throws, the message is shown and the window stays open. On
        /// success, Close also unregisters the listener through FormClosing.
        /// </summary>
        private void acceptBtn_Click(object sender, EventArgs e) {
            try {
                if(pipsRadio.Checked) {
                    // Both sides are computed, but only the one matching stopLoss is passed on.
                    int sl = order.openPrice + (order.IsLong ? -1 : 1) * (int)pipsBox.Value * sim.settings.pipSizePts;
                    int tp = order.openPrice + (order.IsLong ? 1 : -1) * (int)pipsBox.Value * sim.settings.pipSizePts;
                    if(order.IsMarket) sim.ModifyMarketOrder(order, stopLoss ? sl : order.stopLoss, stopLoss ? order.takeProfit : tp);
                    else sim.ModifyPendingOrder(order, order.openPrice, stopLoss ? sl : order.stopLoss, stopLoss ? order.takeProfit : tp);

                } else if(priceRadio.Checked) {
                    int price = Utils.PriceToInt(priceBox.Value);
                    if(order.IsMarket) sim.ModifyMarketOrder(order, stopLoss ? price : order.stopLoss, stopLoss ? order.takeProfit : price);
                    else sim.ModifyPendingOrder(order, order.openPrice, stopLoss ? price : order.stopLoss, stopLoss ? order.takeProfit : price);

                } else if(visualRadio.Checked) {
                    if(order.IsMarket) sim.ModifyMarketOrder(order, stopLoss ? line : order.stopLoss, stopLoss ? order.takeProfit : line);
                    else sim.ModifyPendingOrder(order, order.openPrice, stopLoss ? line : order.stopLoss, stopLoss ? order.takeProfit : line);

                } else return;
                Close();

            } catch(Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e) {
            Close();
        }

        private void pipsRadio_CheckedChanged(object sender, EventArgs e) {
            RadiosChanged();
        }

        private void priceRadio_CheckedChanged(object sender, EventArgs e) {
            RadiosChanged();
        }

        private void visualRadio_CheckedChanged(object sender, EventArgs e) {
            RadiosChanged();
        }

        /// <summary>
        /// Runs for both the radio that was unchecked and the one that was checked, so it reads the
        /// current state rather than the sender. Pips and price modes show a fixed level on the
        /// chart. Visual mode needs a chart and keeps Accept disabled until LinesMoved fires.
        /// </summary>
        private void RadiosChanged() {
            if(pipsRadio.Checked) {
                pipsBox.Enabled = true;
                priceBox.Enabled = false;
                acceptBtn.Enabled = true;
                RegisterNoMoveListener(PriceFromPipsBox());
            } else if(priceRadio.Checked) {
                pipsBox.Enabled = false;
                priceBox.Enabled = true;
                acceptBtn.Enabled = true;
                RegisterNoMoveListener(PriceFromPriceBox());
            } else if(visualRadio.Checked) {
                pipsBox.Enabled = false;
                priceBox.Enabled = false;
                // With no chart open, unchecking visual leaves no radio selected. That raises
                // CheckedChanged again and lands in the last branch, which disables every input
                // and removes the listener.
                if(!mainWin.CheckIfAnyChartOpen()) {
                    visualRadio.Checked = false;
                    return;
                }
                RegisterListener();
                acceptBtn.Enabled = false;
            } else {
                pipsBox.Enabled = false;
                priceBox.Enabled = false;
                acceptBtn.Enabled = false;
                mainWin.UnregisterRefreshListener();
            }
            UpdateInfoLabel();
        }

        private void AddSlTpWindow_FormClosing(object sender, FormClosingEventArgs e) {            
            mainWin.UnregisterRefreshListener();
        }

        /// <summary>
        /// Chart callback with the dragged prices. Only the side this window edits is kept, and the
        /// entry price is not used.
        /// </summary>
        public void LinesMoved(int ap, int sl, int tp) {
            acceptBtn.Enabled = true;
            if(stopLoss) line = sl;
            else line = tp;
            UpdateInfoLabel();
        }

        private int PriceFromPipsBox() {
            // Sign trace: an SL on a long gives (1)(-1) = -1, so 3 pips with pipSizePts 10 at open
            // 10000 gives 9970. A TP on a long gives +1, so 10030.
            return order.openPrice + (stopLoss ? 1 : -1) * (order.IsLong ? -1 : 1) * (int)pipsBox.Value * sim.settings.pipSizePts;
        }

        private int PriceFromPriceBox() {
            return Utils.PriceToInt(priceBox.Value);
        }

        /// <summary>
        /// Validates the selected level by running the simulation's market or pending checks with
        /// the other side unchanged. A too-close exception turns into an error text; otherwise the
        /// label shows the level, its pip distance and its money value. Other exceptions are not
        /// caught here.
        /// </summary>
        private void UpdateInfoLabel() {
            // if SL/TP not valid, print error msg in info label
            try {
                int ln = 0;
                if(pipsRadio.Checked) ln = PriceFromPipsBox();
                else if(priceRadio.Checked) ln = PriceFromPriceBox();
                else if(visualRadio.Checked) ln = line;
                else {
                    infoLbl.Text = "";
                    return;
                }
                if(ln <= 0) {
                    ShowErrorInfo(stopLoss ? "Invalid SL" : "Invalid TP");
                    return;
                }
                // Any too-close exception thrown by this check skips the label text below and
                // lands in the matching catch.
                if(order.IsMarket) sim.CheckMarket(order.type, stopLoss ? ln : order.stopLoss, stopLoss ? order.takeProfit : ln, 0, order);
                else sim.CheckPending(order.type, order.openPrice, stopLoss ? ln : order.stopLoss, stopLoss ? order.takeProfit : ln, order);

                infoLbl.Text = (stopLoss ? "SL: " : "TP: ") + 
                    Utils.PriceAsString(ln) +
                    "  (" + Utils.PointsToPipsString(Dist(ln)) + " pips,  " + Utils.MoneyToStr(PointDistanceMoneyValue(Dist(ln))) + " " + sim.settings.accountCurrency + ")";
            } catch(Trading_Simulator.exception.TpTooCloseException) {
                ShowErrorInfo("Invalid TP");
            } catch(Trading_Simulator.exception.SlTooCloseException) {
                ShowErrorInfo("Invalid SL");
            }
        }

        /** Returns a money value in the account's currency of how much <points> points at order's lot size would be. */
        double PointDistanceMoneyValue(int points) {
            // Rounded to two decimals, with the sign taken from Dist, so an SL usually gives a
            // negative amount. E.g. lots 100, PointValue 1 and points -30 give 100*0.01*1*-30 =
            // -30.00.
            return Math.Round(order.lots * 0.01 * sim.account.PointValue() * points, 2);
        }

        /** Returns distance from order's open price to given line in points. */
        int Dist(int ln) {
            // Positive when the level is on the profit side: a long at 10000 with SL 9970 gives
            // -30, and a short at 10000 with TP 9970 gives +30.
            if(order.IsLong) return ln - order.openPrice;
            else return order.openPrice - ln;
        }

        private void ShowErrorInfo(string txt) {
            infoLbl.Text = txt;
        }

        private void pipsBox_ValueChanged(object sender, EventArgs e) {
            // Moves the fixed chart line to the new price before the label is validated again.
            RegisterNoMoveListener(PriceFromPipsBox());
            UpdateInfoLabel();
        }

        private void priceBox_ValueChanged(object sender, EventArgs e) {
            RegisterNoMoveListener(PriceFromPriceBox());
            UpdateInfoLabel();
        }

        private void AddSlTpWindow_Load(object sender, EventArgs e) {

        }
    }
}
