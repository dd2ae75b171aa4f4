using Trading_Simulator.io;

namespace Trading_Simulator
{
    /// <summary>
    /// One tick file download or update: what to fetch, from which day, where to write it, and the
    /// Data Center row that shows its progress.
    /// </summary>
    public class DownloadParams
    {
        public string symbol;
        public int digits;
        public int fromDay;
        public TICK_PROVIDER provider;
        public int row;
        public string tickFilePath;
        public bool update;
    }
}
