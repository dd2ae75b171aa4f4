/*
 * Four availability states for news data used by the simulator.
 */
namespace Trading_Simulator
{
    using System.Runtime.CompilerServices;

    public enum NEWS_STATE
    {
        NEWS_AVAILABLE,
        NEWS_NOT_DOWNLOADED,
        USING_MT4_DATA,
        NEWS_NOT_AVAILABLE
    }
}
