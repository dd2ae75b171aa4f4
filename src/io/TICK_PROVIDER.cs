/*
 * Identifies which of four tick data sources a tick file belongs to.
 */
namespace Trading_Simulator.io
{
    public enum TICK_PROVIDER
    {
        Dukascopy,
        TrueFX,
        HistDataCom,
        Metatrader
    }
}
