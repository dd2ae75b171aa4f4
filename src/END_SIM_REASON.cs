/*
 * Reasons a simulation ends: bankruptcy, no more ticks, or demo expiry.
 */
namespace Trading_Simulator
{
    public enum END_SIM_REASON
    {
        BANKRUPT,
        NO_MORE_TICKS,
        DEMO_EXPIRED
    }
}
