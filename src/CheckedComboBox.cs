/*
 * Keeps each item's check state in a set keyed by the item object, apart from any list control. On
 * every drop-down the CheckedListBox is rebuilt from Items, with marks taken from that set, and
 * shown in a ToolStripDropDown under the box. Checking an entry there goes through SetItemChecked,
 * which updates the set and rewrites Text. Closing the popup raises this control's DropDownClosed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Trading_Simulator
{
    /// <summary>
    /// A combo box whose drop-down is a list of check boxes. The text shows the checked items
    /// joined by ValueSeparator; DropDownClosed is raised when the check list closes.
    /// </summary>
    public class CheckedComboBox : ComboBox
    {
        /// <summary>
        /// Holds items, not indexes. Items that are equal by Equals share one check state, and an
        /// item stays in the set even after it is removed from Items.
        /// </summary>
        private readonly HashSet<object> checkedSet = new HashSet<object>();
        private readonly CheckedListBox listBox = new CheckedListBox();
        private readonly ToolStripDropDown popup = new ToolStripDropDown();

        public CheckedComboBox()
        {
            ValueSeparator = ", ";
            listBox.BorderStyle = BorderStyle.None;
            listBox.ItemCheck += listBox_ItemCheck;
            ToolStripControlHost host = new ToolStripControlHost(listBox);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            popup.Padding = Padding.Empty;
            popup.Items.Add(host);
            popup.Closed += (sender, e) => OnDropDownClosed(EventArgs.Empty);
        }

        public bool CheckOnClick
        {
            get { return listBox.CheckOnClick; }
            set { listBox.CheckOnClick = value; }
        }

        public string ValueSeparator { get; set; }

        public List<object> CheckedItems
        {
            // Follows the order of Items, not the order of checking. Set entries no longer in
            // Items are left out.
            get { return Items.Cast<object>().Where(checkedSet.Contains).ToList(); }
        }

        public bool GetItemChecked(int index)
        {
            return checkedSet.Contains(Items[index]);
        }

        public void SetItemChecked(int index, bool value)
        {
            if (value)
            {
                checkedSet.Add(Items[index]);
            }
            else
            {
                checkedSet.Remove(Items[index]);
            }
            // Rebuilt after every change from each item's ToString. For example, checking "EURUSD"
            // and then "GBPUSD" gives "EURUSD, GBPUSD".
            Text = string.Join(ValueSeparator, CheckedItems);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            listBox.Items.Clear();
            foreach (object item in Items)
            {
                listBox.Items.Add(item, checkedSet.Contains(item));
            }
            listBox.Font = Font;
            ToolStripItem host = popup.Items[0];
            // Shows at most 12 rows, each the item height plus 2, plus 4 for the border. For
            // example, 20 items 13 pixels high give 12 * 15 + 4 = 184.
            host.Size = new Size(Width, Math.Min(Items.Count, 12) * (listBox.GetItemHeight(0) + 2) + 4);
            // The popup opens at the box's left edge, directly below it.
            popup.Show(this, 0, Height);
        }

        private void listBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the list changes its own state, so NewValue is the state
            // being set.
            SetItemChecked(e.Index, e.NewValue == CheckState.Checked);
        }
    }
}
