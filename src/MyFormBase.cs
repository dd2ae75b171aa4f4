/*
 * Base form whose OnLoad, at run time only, replaces the font with an 8.25pt font scaled by
 * DEBUG_DISPLAY_SCALING_FACTOR before Load handlers run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Trading_Simulator
{
    public class MyFormBase : Form
    {
        public static float DEBUG_DISPLAY_SCALING_FACTOR;

        public MyFormBase()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Factors at or below 1, including the unset default of 0, leave the size at 8.25pt; a
            // factor of 1.5 gives 12.375pt.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // apply disaply scaling
                this.Font = new Font("Microsoft Sans Serif", 8.25f * (DEBUG_DISPLAY_SCALING_FACTOR > 1f ? DEBUG_DISPLAY_SCALING_FACTOR : 1f), FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            }
            base.OnLoad(e);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MyFormBase
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "MyFormBase";
            this.ResumeLayout(false);
        }
    }
}
