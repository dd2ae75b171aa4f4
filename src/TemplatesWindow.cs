/*
 * A dialog for order templates. The first tab lists templates from the global settings, shows the
 * selected one's values as read-only labels, and can remove it or hand it back to the caller
 * through TemplateToApply. The second tab edits a draft, validates it on Save, stores and persists
 * it, then rebuilds the list. Each of the four unit combo boxes (lots, SL, TP, pending) works with
 * its value box and a per-unit memory array. ValueChanged writes the box value into the slot for
 * the current unit. SelectedIndexChanged reads that slot back, so switching units restores what
 * was last typed for that unit.
 */
using System;
using System.Windows.Forms;
using Trading_Simulator.model;
using System.Text.RegularExpressions;

namespace Trading_Simulator
{
    public partial class TemplatesWindow : MyFormBase
    {
        /// <summary>
        /// Template passed in by the caller; it is only read by "Use Last Settings" and may be
        /// null.
        /// </summary>
        OrderTemplate currentSettingsTemplate;
        /// <summary>
        /// Stays null unless Apply is clicked, so the caller can tell an apply from a plain close.
        /// </summary>
        OrderTemplate templateToApply;
        GlobalSettings globSet;

        /// <summary>
        /// Last value per unit, indexed by the matching combo's SelectedIndex: lots, risk percent
        /// and risk money for lots; pips and price for the others.
        /// </summary>
        decimal[] lastLotsValues = { 0.01m, 1.0m, 100.0m };
        decimal[] lastSlValues = { 0, 0 };
        decimal[] lastTpValues = { 0, 0 };
        decimal[] lastPendingVal = { 20, 0 };

        /// <summary>
        /// Captures the global settings once, before the controls are built, so every handler uses
        /// the same instance.
        /// </summary>
        public TemplatesWindow(OrderTemplate curTpl)
        {
            currentSettingsTemplate = curTpl;
            globSet = Simulation.Instance.globalSettings;
            InitializeComponent();
        }

        public OrderTemplate TemplateToApply
        {
            get
            {
                return templateToApply;
            }
        }

        private void TemplatesWindow_Load(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 0;

            // The memory arrays are cleared before the draft is loaded, so unit switches start
            // from the default values.
            ResetLastValArrays();

            FillList();

            // The combos start with no selection, so setting them here raises each
            // SelectedIndexChanged handler once and sets decimals, increments and limits before
            // the values are assigned.
            UpdateFieldsOnNewTab(new OrderTemplate(), true);
        }

        private void ResetLastValArrays()
        {
            lastLotsValues = new decimal[] { 0.01m, 1.0m, 100.0m };
            lastSlValues = new decimal[] { 0, 0 };
            lastTpValues = new decimal[] { 0, 0 };
            lastPendingVal = new decimal[] { 20, 0 };
        }

        /// <summary>
        /// Clearing the items also clears the selection, so the refresh below shows placeholders
        /// and disables Apply and Remove until a new pick is made.
        /// </summary>
        private void FillList()
        {
            templatesList.Items.Clear();

            // The list box shows each template through its own ToString.
            foreach (OrderTemplate ot in globSet.ListOrderTemplates())
            {
                templatesList.Items.Add(ot);
            }

            UpdateFieldsOnApplyTab();
        }

        private void templatesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFieldsOnApplyTab();
        }

        /// <summary>
        /// Fills the read-only labels from the selected template, or shows dashes and disables the
        /// action buttons when nothing is selected.
        /// </summary>
        private void UpdateFieldsOnApplyTab()
        {
            if (templatesList.SelectedIndex >= 0)
            {
                OrderTemplate ot = (OrderTemplate)templatesList.SelectedItem;

                switch (ot.tradeSizeMode)
                {
                    case TRADE_SIZE_MODE.FIXED_LOTS:
                        lotsLbl.Text = "Lots:  " + ot.lots.ToString(globSet.cultureInfo);
                        break;
                    case TRADE_SIZE_MODE.PERCENT_RISK:
                        lotsLbl.Text = "Risk:  " + ot.lots.ToString(globSet.cultureInfo) + " %";
                        break;
                    case TRADE_SIZE_MODE.MONEY_RISK:
                        lotsLbl.Text = "Risk:  " + ot.lots.ToString(globSet.cultureInfo) + " $";
                        break;
                    default:
                        break;
                }

                if (ot.slAsPrice)
                {
                    slLbl.Text = Utils.PriceAsString(Utils.PriceToInt(ot.sl));
                }
                else
                {
                    // A pip distance is cast to int, which truncates, so a stored 12.7 shows as
                    // "12 pips".
                    slLbl.Text = ((int)ot.sl).ToString() + " pips";
                }

                if (ot.tpAsPrice)
                {
                    tpLbl.Text = Utils.PriceAsString(Utils.PriceToInt(ot.tp));
                }
                else
                {
                    tpLbl.Text = ((int)ot.tp).ToString() + " pips";
                }

                commentLbl.Text = ot.comment;

                if (ot.pendingAsPrice)
                {
                    pendingLbl.Text = Utils.PriceAsString(Utils.PriceToInt(ot.pending));
                }
                else
                {
                    pendingLbl.Text = ((int)ot.pending).ToString() + " pips";
                }

                tsStartLbl.Text = ot.tsStart.ToString() + " pips in profit";
                tsStopLbl.Text = ot.tsStop.ToString() + " pips";
                beAtLbl.Text = ot.beAt.ToString() + " pips in profit";
                beToLbl.Text = ot.beTo.ToString() + " pips of profit";

                applyBtn.Enabled = true;
                removeBtn.Enabled = true;
            }
            else
            {
                lotsLbl.Text = "Lots:  -";
                slLbl.Text = "-";
                tpLbl.Text = "-";
                commentLbl.Text = "";
                pendingLbl.Text = "-";
                tsStartLbl.Text = "- pips in profit";
                tsStopLbl.Text = "- pips";
                beAtLbl.Text = "- pips in profit";
                beToLbl.Text = "- pips of profit";
                applyBtn.Enabled = false;
                removeBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the template, saves the settings right away, then rebuilds the list, which
        /// leaves nothing selected.
        /// </summary>
        private void removeBtn_Click(object sender, EventArgs e)
        {
            if (templatesList.SelectedIndex >= 0)
            {
                OrderTemplate ot = (OrderTemplate)templatesList.SelectedItem;

                globSet.RemoveOrderTemplate(ot);
                globSet.SaveSettings();

                FillList();
            }
        }

        /// <summary>
        /// Stores the pick and closes; the caller reads TemplateToApply afterwards.
        /// </summary>
        private void applyBtn_Click(object sender, EventArgs e)
        {
            if (templatesList.SelectedIndex >= 0)
            {
                templateToApply = (OrderTemplate)templatesList.SelectedItem;

                Close();
            }
        }

        /// <summary>
        /// Loads a template into the New tab. Each combo is set before its value box, so the combo
        /// handler first sets the value from memory and the right precision. The template's own
        /// value then overwrites it and is saved back into memory. updateNameField false keeps
        /// whatever name was typed.
        /// </summary>
        private void UpdateFieldsOnNewTab(OrderTemplate tpl, bool updateNameField)
        {
            if (updateNameField)
            {
                nameBox.Text = tpl.name;
            }

            // Relies on the enum's numeric values matching the combo item order: Lots, Risk %,
            // Risk $.
            lotsBtnNew.SelectedIndex = (int)tpl.tradeSizeMode;
            lotsBoxNew.Value = tpl.lots;
            // Only money risk is unbounded; lots and percent risk are capped at 100.
            lotsBoxNew.Maximum = (tpl.tradeSizeMode == TRADE_SIZE_MODE.MONEY_RISK ?
                decimal.MaxValue : 100);

            slBtnNew.SelectedIndex = (tpl.slAsPrice ? 1 : 0);
            slBoxNew.Value = tpl.sl;

            tpBtnNew.SelectedIndex = (tpl.tpAsPrice ? 1 : 0);
            tpBoxNew.Value = tpl.tp;

            pendingBtnNew.SelectedIndex = (tpl.pendingAsPrice ? 1 : 0);
            pendingBoxNew.Value = tpl.pending;

            tsStartBoxNew.Value = tpl.tsStart;
            tsStopBoxNew.Value = tpl.tsStop;

            beAtBoxNew.Value = tpl.beAt;
            beToBoxNew.Value = tpl.beTo;

            commentBoxNew.Text = tpl.comment;
        }

        private void useLastBtn_Click(object sender, EventArgs e)
        {
            // With no template passed in, the button does nothing.
            if (currentSettingsTemplate != null)
            {
                UpdateFieldsOnNewTab(currentSettingsTemplate, false);
            }
        }

        private void resetBtn_Click(object sender, EventArgs e)
        {
            // Clears the per-unit memory as well, so later unit switches also go back to defaults
            // rather than to earlier entries.
            ResetLastValArrays();
            UpdateFieldsOnNewTab(new OrderTemplate(), false);
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Trimming first means an all-space name fails the empty check instead of being saved.
            string name = nameBox.Text.Trim();
            string comment = commentBoxNew.Text.Trim();

            string errorMessage = "";

            if (name.Length == 0)
            {
                MessageBox.Show("Please enter a name for new template.", "Save template");
                return;
            }

            // The pattern allows ASCII letters, digits and whitespace, such as "Scalp 10", but not
            // "Scalp-10".
            if (!Regex.IsMatch(name, @"^[a-zA-Z0-9\s]+$"))
            {
                MessageBox.Show("Name of the template may conatin only English letters and digits.", "Save template");
                return;
            }

            // Order.IsCommentAccepted fills errorMessage, and that text is shown as is.
            if (!Order.IsCommentAccepted(comment, ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            int beAt = (int)beAtBoxNew.Value;
            int beTo = (int)beToBoxNew.Value;

            // Break-even must move the SL to less profit than the trigger, unless both are 0
            // (off). For example, at 20 and to 5 passes, 10 and 10 fails, and 0 and 0 passes.
            if (beTo >= beAt && (beTo != 0 || beAt != 0))
            {
                MessageBox.Show("Invalid Auto Break/Even settings.", "Save template");
                return;
            }

            int tsStart = (int)tsStartBoxNew.Value;
            int tsStop = (int)tsStopBoxNew.Value;

            // A nonzero start needs a positive trail distance. Start 30 with stop 0 fails; start 0
            // with stop 15 passes.
            if (tsStop <= 0 && tsStart != 0)
            {
                MessageBox.Show("Invalid Trailing Stop settings.", "Save template");
                return;
            }

            OrderTemplate newTpl = new OrderTemplate();

            newTpl.name = name;
            // Reverses the enum and index mapping used in UpdateFieldsOnNewTab.
            newTpl.tradeSizeMode = (TRADE_SIZE_MODE)lotsBtnNew.SelectedIndex;
            newTpl.lots = lotsBoxNew.Value;
            newTpl.slAsPrice = slBtnNew.SelectedIndex == 1;
            newTpl.sl = slBoxNew.Value;
            newTpl.tpAsPrice = tpBtnNew.SelectedIndex == 1;
            newTpl.tp = tpBoxNew.Value;
            newTpl.pendingAsPrice = pendingBtnNew.SelectedIndex == 1;
            newTpl.pending = pendingBoxNew.Value;

            newTpl.tsStart = (int)tsStartBoxNew.Value;
            newTpl.tsStop = (int)tsStopBoxNew.Value;

            newTpl.beAt = (int)beAtBoxNew.Value;
            newTpl.beTo = (int)beToBoxNew.Value;
            newTpl.comment = comment;

            // If the user answers No to the overwrite prompt, nothing is stored or saved.
            if (globSet.OrderTemplateExists(newTpl))
            {
                if (MessageBox.Show(name + " template already exists. Would you like to overwrite it?", "Save template", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
            }

            globSet.AddOrderTemplate(newTpl);
            globSet.SaveSettings();

            // Rebuilding the list makes the saved template appear on the Apply tab at once.
            FillList();

            MessageBox.Show(name + " saved successfully.");
        }

        private void lotsBtnNew_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Read before the Maximum is changed; setting Value last lets a stored money-risk
            // amount above 100 fit under the raised limit.
            decimal lastVal = lastLotsValues[lotsBtnNew.SelectedIndex];

            lotsBoxNew.Maximum = (lotsBtnNew.SelectedIndex == 2 ?
                decimal.MaxValue : 100);

            lotsBoxNew.Value = lastVal;
        }

        private void slBtnNew_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Taken before DecimalPlaces changes, because changing them can raise ValueChanged and
            // overwrite the slot for the new unit.
            decimal lastVal = lastSlValues[slBtnNew.SelectedIndex];

            if (slBtnNew.SelectedIndex == 0)
            {
                slBoxNew.DecimalPlaces = 0;
                slBoxNew.Increment = (decimal)1;
            }
            else
            {
                // Price mode uses the symbol's digits and steps by one pip; pips mode uses whole
                // numbers stepping by 1.
                slBoxNew.DecimalPlaces = Simulation.Instance.settings.digits;
                slBoxNew.Increment = Utils.ToDecimal(Simulation.Instance.settings.pipSizePts);
            }

            slBoxNew.Value = lastVal;
        }

        private void tpBtnNew_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal lastVal = lastTpValues[tpBtnNew.SelectedIndex];

            if (tpBtnNew.SelectedIndex == 0)
            {
                tpBoxNew.DecimalPlaces = 0;
                tpBoxNew.Increment = (decimal)1;
            }
            else
            {
                tpBoxNew.DecimalPlaces = Simulation.Instance.settings.digits;
                tpBoxNew.Increment = Utils.ToDecimal(Simulation.Instance.settings.pipSizePts);
            }

            tpBoxNew.Value = lastVal;
        }

        private void pendingBtnNew_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal lastVal = lastPendingVal[pendingBtnNew.SelectedIndex];

            if (pendingBtnNew.SelectedIndex == 0)
            {
                pendingBoxNew.DecimalPlaces = 0;
                pendingBoxNew.Increment = (decimal)1;
            }
            else
            {
                pendingBoxNew.DecimalPlaces = Simulation.Instance.settings.digits;
                pendingBoxNew.Increment = Utils.ToDecimal(Simulation.Instance.settings.pipSizePts);
            }

            pendingBoxNew.Value = lastVal;
        }

        private void editBtn_Click(object sender, EventArgs e)
        {
            if (templatesList.SelectedIndex >= 0)
            {
                OrderTemplate ot = (OrderTemplate)templatesList.SelectedItem;

                // Copies the template, name included, into the New tab and switches to it so it
                // can be changed and saved again.
                UpdateFieldsOnNewTab(ot, true);
                tabControl.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Requires the combo to have a selection, since its index picks the slot;
        /// UpdateFieldsOnNewTab keeps this by setting combos before values.
        /// </summary>
        private void lotsBoxNew_ValueChanged(object sender, EventArgs e)
        {
            lastLotsValues[lotsBtnNew.SelectedIndex] = lotsBoxNew.Value;
        }

        private void slBoxNew_ValueChanged(object sender, EventArgs e)
        {
            lastSlValues[slBtnNew.SelectedIndex] = slBoxNew.Value;
        }

        private void tpBoxNew_ValueChanged(object sender, EventArgs e)
        {
            lastTpValues[tpBtnNew.SelectedIndex] = tpBoxNew.Value;
        }

        private void pendingBoxNew_ValueChanged(object sender, EventArgs e)
        {
            lastPendingVal[pendingBtnNew.SelectedIndex] = pendingBoxNew.Value;
        }
    }
}
