/*
 * Edits an order's automatic break-even: once the order is a given number of pips in profit, its
 * SL moves to a smaller profit. With an order, Accept and Remove write both values onto the order
 * and record a ModAutoBEAction at the last tick. Without an order, the dialog only stores the
 * values, and the caller reads them through At and To after it closes.
 */
using System;
using System.Windows.Forms;
using Trading_Simulator.model;
using Trading_Simulator.userActions;

namespace Trading_Simulator {
    public partial class BEWindow : MyFormBase {

        Order order;
        int to, at;

        public BEWindow(Order ord) {
            this.order=ord;
            InitializeComponent();
            orderLbl.Text=("Order: #"+ord.ticket+" "+ord.TypeStr+" "+ord.LotsStr+" lots");
            beAtBox.Value=ord.breakEvenAt;
            beToBox.Value=ord.breakEvenMoveTo;
        }

        public BEWindow(int at, int to) {
            this.order=null;
            this.to=to;
            this.at=at;
            InitializeComponent();
            orderLbl.Text="";
            beAtBox.Value=at;
            beToBox.Value=to;
        }

        public int At { get { return at; } }

        public int To { get { return to; } }

        private void acceptBtn_Click(object sender, EventArgs e) {
            int at = (int)beAtBox.Value;
            int to = (int)beToBox.Value;
            // The move-to profit must stay below the trigger; e.g. at 10 and to 10 is rejected and
            // the window stays open.
            if(to >= at) {
                MessageBox.Show("Invalid settings.");
                return;
            }
            this.at=at;
            this.to=to;
            if(order != null) {
                order.breakEvenAt=at;
                order.breakEvenMoveTo=to;
                Simulation sim = Simulation.Instance;
                UserAction ua = new ModAutoBEAction(sim.LastTick, order.ticket, at, to);
                sim.AddUserAction(ua);
            }
            Close();
        }

        private void removeBtn_Click(object sender, EventArgs e) {
            at=0;
            to=0;
            if(order != null) {
                order.breakEvenAt=0;
                order.breakEvenMoveTo=0;
                Simulation sim = Simulation.Instance;
                UserAction ua = new ModAutoBEAction(sim.LastTick, order.ticket, 0, 0);
                sim.AddUserAction(ua);
            }
            Close();
        }

    }
}
