/*
 * Settings request with the opcode, the simulation's digits, symbol, pip size in points and a news
 * flag.
 */
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class SettingsMessage : PipeMessage
    {
        public SettingsMessage(bool newsEnabled) : base(16*4)
        {
            Simulation sim = Simulation.Instance;
            Add((int)OP.SETTINGS);
            Add(sim.settings.digits);
            Add(sim.settings.symbol);
            Add(sim.settings.pipSizePts);
            Add(newsEnabled ? 1 : 0);
        }
    }
}
