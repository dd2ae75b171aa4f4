/*
 * Holds the display mode and starting price for the entry, SL and TP chart lines, together with a
 * callback that receives moved line positions through NotifyUpdate.
 */
namespace Trading_Simulator
{
    public class RefreshListener
    {
        public pipe.VISUAL_MODE apMode;
        public pipe.VISUAL_MODE slMode;
        public pipe.VISUAL_MODE tpMode;

        public int apPrice;
        public int slPrice;
        public int tpPrice;

        public VisualLinesPositionsDelegate linesDelegate;

        public RefreshListener(VisualLinesPositionsDelegate del, pipe.VISUAL_MODE slMode, pipe.VISUAL_MODE tpMode, pipe.VISUAL_MODE apMode, int slPrice = 0, int tpPrice = 0, int apPrice = 0)
        {
            linesDelegate = del;
            this.apMode = apMode;
            this.slMode = slMode;
            this.tpMode = tpMode;

            this.apPrice = apPrice;
            this.slPrice = slPrice;
            this.tpPrice = tpPrice;
        }

        /// <summary>
        /// Leaves all modes at their enum default, prices at 0 and no delegate, so NotifyUpdate
        /// does nothing.
        /// </summary>
        public RefreshListener()
        {

        }

        /// <summary>
        /// Forwards positions in entry, SL, TP order; without a delegate it does nothing.
        /// </summary>
        public void NotifyUpdate(int ap, int sl, int tp)
        {
            if (linesDelegate != null)
            {
                linesDelegate(ap, sl, tp);
            }
        }
    }
}
