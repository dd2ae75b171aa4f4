/*
 * Refresh request with the opcode, a historical-trades flag, the last tick's bid, ask and time,
 * three visual modes, and three prices that default to 0; the 64-byte buffer fits these eleven
 * ints.
 */
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class RefreshMessage : PipeMessage
    {
        public RefreshMessage(bool showHistoricalTrades, VISUAL_MODE slMode, VISUAL_MODE tpMode, VISUAL_MODE apMode, int slPrice=0, int tpPrice=0, int apPrice=0) : base(16*4)
        {
            Simulation sim = Simulation.Instance;
            Add((int)OP.REFRESH);
            Add(showHistoricalTrades ? 1 : 0);
            Add(sim.LastTick.Bid);
            Add(sim.LastTick.Ask);
            Add(sim.LastTick.Time);
            Add((int)slMode);
            Add((int)tpMode);
            Add((int)apMode);
            Add(slPrice);
            Add(tpPrice);
            Add(apPrice);
        }
    }
}
