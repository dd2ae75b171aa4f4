/*
 * Numbers order types: BUY and SELL first, then the limit and stop pairs.
 */
namespace Trading_Simulator.model
{
	public enum OrderType {BUY=0, SELL=1, BUYLIMIT=2, SELLLIMIT=3, BUYSTOP=4, SELLSTOP=5 };
}
