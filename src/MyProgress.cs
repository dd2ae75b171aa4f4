using Trading_Simulator.model;

namespace Trading_Simulator
{
    /// <summary>
    /// Progress of the download on a Data Center row, in percent. ToString is the text the grid
    /// and the label show, for example "Downloading 12.50%"; a negative progress shows the text
    /// alone.
    /// </summary>
    public class MyProgress
    {
        public int row;
        public double progress;
        private string text;

        public MyProgress(int row, double progress, string text)
        {
            this.row = row;
            this.progress = progress;
            this.text = text;
        }

        public override string ToString()
        {
            return progress < 0 ? text : text + " " + progress.ToString("0.00", Simulation.Instance.globalSettings.cultureInfo) + "%";
        }
    }
}
