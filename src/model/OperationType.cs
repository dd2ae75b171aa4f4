/*
 * Names each kind of order operation, with fixed numbers from 0 through 14.
 */
namespace Trading_Simulator.model
{
	/// <summary>
	/// Each number is set explicitly, so adding or reordering members does not shift the others.
	/// </summary>
	public enum OperationType { OPEN_MARKET=0,
                                	PLACE_PENDING=1,
                                	EXECUTE_PENDING=2,
                                	CLOSE_MARKET=3,
                                	DEL_PENDING=4, 
                                	DEL_PENDING_NO_MARGIN=5,
                                	SL=6,
                                	TP=7,
                                	STOPOUT=8,
                                	PARTIAL_CLOSE=9,
                                	DEL_PENDING_OCO=10,
                                	PARTIAL_TP=11,
                                    CLOSE_AT_END=12,
                                    DEL_AT_END=13,
                                    DEL_PENDING_NO_EQ_FOR_COMMISSION=14 };
}
