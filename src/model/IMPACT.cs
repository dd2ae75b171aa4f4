/*
 * Ranks event impact, with HIGH as 1 and NON_ECONOMIC as 4.
 */
namespace Trading_Simulator.model
{
	public enum IMPACT {HIGH = 1, MEDIUM = 2, LOW = 3, NON_ECONOMIC = 4};
}
