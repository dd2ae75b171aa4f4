/*
 * How trade size is set: fixed lots, percent risk, or money risk.
 */
namespace Trading_Simulator
{
    public enum TRADE_SIZE_MODE
    {
        FIXED_LOTS,
        PERCENT_RISK,
        MONEY_RISK
    }
}
