/*
 * Outcome values for a download: success, no new data, or stopped.
 */
namespace Trading_Simulator
{
    public enum DOWNLOAD_RESULT
    {
        OK,
        NO_NEW_DATA,
        STOPPED
    }
}
