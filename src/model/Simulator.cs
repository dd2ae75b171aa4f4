/*
 * Defines simulation options: timeframes valued in minutes, spread kinds and tick generation
 * modes.
 */
namespace Trading_Simulator.model
{	
    public enum STANDARD_TIMEFRAMES {M1 = 1, M5 = 5, M15 = 15, M30 = 30, H1 = 60, H4 = 240, Daily = 1440};    

    public enum SPREAD_TYPE { FIXED, REAL };

	public enum TICK_GENERATION_MODE { ALL_TICKS, OHLC_ONLY };
}
