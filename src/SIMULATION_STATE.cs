/*
 * Lifecycle stages of a simulation: starting, running, and ended.
 */
namespace Trading_Simulator
{
    using System.Runtime.CompilerServices;
    using Trading_Simulator;

    public enum SIMULATION_STATE
    {
        STARTING,
        RUNNING,
        ENDED
    }
}
