/*
 * Serializable holder of three auto-pause switches and a bid price level, all off or zero by
 * default.
 */
using System;

namespace Trading_Simulator.model
{
    [Serializable]
    public class AutoPause
    {
        public bool onSlTp = false;
        public bool onPendingExecution = false;
        public bool onBidPrice = false;
        public int bidPrice = 0;
	
        public AutoPause()
        {
        }
    }
}
