/*
 * Numbers the time zones: GMT 0, NEW_YORK 1, OTHER 2.
 */
namespace Trading_Simulator.model
{
	public enum TIME_ZONE {GMT=0, NEW_YORK=1, OTHER=2 };
}
