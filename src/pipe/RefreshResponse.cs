/*
 * Reads the reply to a refresh: seven ints in fixed order, giving three prices, a chart count, two
 * chart ids for skipping a bar back or forward, and the active chart id.
 */
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class RefreshResponse : PipeResponse
    {
	public int slPrice;
        public int tpPrice;
        public int apPrice;
        public int numOfCharts;
        public int skipBarBackOnThisChartId;
        public int skipBarForwardOnThisChartId;
        public int activeChartId;
	    
        public RefreshResponse(MT4Server srv) : base(srv, 8*4)
        {
            
        }
        
        public void Receive()
        {
            // Each read reuses the first four bytes of the buffer, and the order must match the
            // sender's.
            slPrice = ReadInt();
            tpPrice = ReadInt();
            apPrice = ReadInt();
            numOfCharts = ReadInt();
            skipBarBackOnThisChartId = ReadInt();
            skipBarForwardOnThisChartId = ReadInt();
            activeChartId = ReadInt();
        }
    }
}
